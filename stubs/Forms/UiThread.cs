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
                    Ui.Invoker = invoker;
                    Ui.Context = new WF.ApplicationContext();
                    ready.Set();
                    WF.Application.Run(Ui.Context);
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
        /// reach the caller. Once the loop has ended, runs body on the calling thread.
        /// </summary>
        internal static T Get<T>(Func<T> body)
        {
            if (!Started) SmallBasicApplication.BeginProgram();
            if (!Running || Thread.CurrentThread == UiThread) return body();
            T result = default(T);
            Exception error = null;
            Invoker.Invoke((Action)(() => { try { result = body(); } catch (Exception e) { error = e; } }));
            if (error != null) ExceptionDispatchInfo.Capture(error).Throw();
            return result;
        }

        internal static void Do(Action body) { Get(() => { body(); return 0; }); }

        /// <summary>Ends the message loop; called on the UI thread when the last form of ours closed.</summary>
        internal static void End()
        {
            lock (Gate) Running = false;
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
