// Stands in for Small Visual Basic's library (forms on Windows Forms), see README.md: the UI thread and Timer.
using System;
using System.Runtime.ExceptionServices;
using System.Threading;
using WF = System.Windows.Forms;

namespace Microsoft.SmallVisualBasic.Library.Internal
{
    public static class SmallBasicApplication
    {
        /// <summary>
        /// Starts the UI thread (STA, foreground, running a Windows Forms message loop) and returns once
        /// it is ready. Does nothing while that loop runs; after it ended (the last form closed) starts a new one.
        /// </summary>
        public static void BeginProgram()
        {
            lock (Ui.Gate)
            {
                if (Ui.Running) return;
                var ready = new ManualResetEvent(false);
                var thread = new Thread(() =>
                {
                    var invoker = new WF.Control();
                    IntPtr handle = invoker.Handle; // made on this thread, so Invoke marshals to it
                    var context = new WF.ApplicationContext();
                    Ui.Invoker = invoker;
                    Ui.Context = context;
                    ready.Set();
                    WF.Application.Run(context);
                    if (context.MainForm != null) context.MainForm.Dispose(); // End's quitter
                });
                thread.SetApartmentState(ApartmentState.STA);
                thread.IsBackground = false;
                Ui.UiThread = thread;
                Ui.Running = Ui.Started = true;
                thread.Start();
                ready.WaitOne();
            }
        }
    }

    /// <summary>Runs bodies on the UI thread, from any thread.</summary>
    internal static class Ui
    {
        internal static readonly object Gate = new object();
        internal static Thread UiThread;
        internal static WF.Control Invoker;
        internal static WF.ApplicationContext Context;
        internal static volatile bool Running, Started;

        /// <summary>
        /// Runs body on the UI thread (starting it on first use) and gives back its result; its exceptions
        /// reach the caller. Once the loop has ended (even while waiting for it), runs body on the calling thread.
        /// </summary>
        internal static T Get<T>(Func<T> body)
        {
            if (!Started) SmallBasicApplication.BeginProgram();
            Thread thread = UiThread;
            if (!Running || Thread.CurrentThread == thread) return body();
            T result = default(T);
            Exception error = null;
            Action run = () => { try { result = body(); } catch (Exception e) { error = e; } };
            IAsyncResult done = Invoker.BeginInvoke(run);
            while (!done.AsyncWaitHandle.WaitOne(200))
                if (!thread.IsAlive) { if (!done.IsCompleted) run(); break; }
            if (error != null) ExceptionDispatchInfo.Capture(error).Throw();
            return result;
        }

        internal static void Do(Action body) { Get(() => { body(); return 0; }); }

        /// <summary>Ends the message loop; called on the UI thread when the last form of ours closed.</summary>
        internal static void End()
        {
            lock (Gate) Running = false;
            // Mono posts the quit to the context's MainForm, or else to a window of the first UI thread ever started
            var quitter = new WF.Form();
            IntPtr handle = quitter.Handle;
            Context.MainForm = quitter;
            Context.ExitThread();
        }
    }
}

namespace Microsoft.SmallVisualBasic.Library
{
    using Microsoft.SmallVisualBasic.Library.Internal;

    /// <summary>One timer, ticking on the UI thread once a Tick handler is added.</summary>
    public static class Timer
    {
        static WF.Timer timer;
        static int interval = 100;

        static WF.Timer T() { return timer ?? (timer = new WF.Timer { Interval = interval }); }

        public static Primitive Interval
        {
            get { return interval; }
            set { interval = System.Math.Max(1, (int)value.Number); Ui.Do(() => T().Interval = interval); }
        }

        public static event SmallVisualBasicCallback Tick
        {
            add { Ui.Do(() => { T().Tick += (s, e) => value(); T().Start(); }); }
            remove { }
        }

        public static void Pause() { Ui.Do(() => T().Stop()); }
        public static void Resume() { Ui.Do(() => T().Start()); }
    }
}
