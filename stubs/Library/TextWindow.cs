// Stand-in for Small Visual Basic's runtime library (no registry serves it): the text window is the
// terminal that Sahla was started from. Pressing Ctrl+C there stands for closing the window: the
// running Sahla program stops, Sahla goes on. See README.md.
using System;

namespace Microsoft.SmallVisualBasic.Library
{
    public static class TextWindow
    {
        static volatile bool _closed = true;
        static bool _listening;

        /// <summary>"True" until the window opens, and again after Close or Ctrl+C.</summary>
        public static Primitive IsClosed { get { return _closed; } }

        static void Open()
        {
            _closed = false;
            if (_listening) return;
            _listening = true;
            Console.CancelKeyPress += (sender, e) =>
            {
                if (_closed) return; // no program runs: Ctrl+C ends Sahla as usual
                e.Cancel = true;
                _closed = true;
            };
        }

        public static void Clear()
        {
            Open();
            if (!Console.IsOutputRedirected) Console.Write("\x1b[2J\x1b[H");
        }

        public static void Close() { _closed = true; }

        public static void Write(Primitive text)
        {
            Open();
            Console.Write(text.ToString());
        }

        public static void WriteLine(Primitive text)
        {
            Open();
            Console.WriteLine(text.ToString());
        }

        /// <summary>Writes the text, in its colours and weight where the terminal shows them.</summary>
        public static void AppendFormatted(Primitive text, Primitive fontName, Primitive fontSize, Primitive bold,
            Primitive italic, Primitive underlined, Primitive foreColor, Primitive backColor)
        {
            Open();
            if (Console.IsOutputRedirected)
            {
                Console.Write(text.ToString());
                return;
            }
            string style = (bold ? "1;" : "") + (italic ? "3;" : "") + (underlined ? "4;" : "")
                + "38;2;" + Rgb(foreColor) + ";48;2;" + Rgb(backColor);
            Console.Write("\x1b[" + style + "m" + text.ToString() + "\x1b[0m");
        }

        /// <summary>"r;g;b" of a colour written "#RRGGBB" or "#AARRGGBB".</summary>
        static string Rgb(Primitive color)
        {
            int argb = Convert.ToInt32(color.ToString().TrimStart('#'), 16);
            return ((argb >> 16) & 255) + ";" + ((argb >> 8) & 255) + ";" + (argb & 255);
        }

        public static Primitive Read()
        {
            Open();
            return Console.In.ReadLine() ?? "";
        }

        /// <summary>A number; other input is asked for again. 0 at the end of input or once the window is closed.</summary>
        public static Primitive ReadNumber()
        {
            Open();
            while (!_closed)
            {
                string line = Console.In.ReadLine();
                if (line == null) break;
                Primitive number = line.Trim();
                if (number.IsNumber) return number.Number;
            }
            return 0;
        }

        /// <summary>Waits for a key, or the end of input.</summary>
        public static void PauseWithoutMessage()
        {
            if (Console.IsInputRedirected) Console.In.Read();
            else Console.ReadKey(true);
        }

        public static void PauseThenClose()
        {
            if (_closed) return;
            PauseWithoutMessage();
            Close();
        }
    }
}
