// Stand-in for Small Visual Basic's runtime library (no registry serves it): Math, Program, File,
// Desktop, Sound and the attribute types, written for Sahla from how its code uses them. See README.md.
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using Microsoft.SmallVisualBasic.Library;

namespace Microsoft.SmallVisualBasic
{
    public enum VariableType { Primitive, Text, String, Number, Integer, Boolean, Array, Control, TextBox }
}

namespace Microsoft.SmallVisualBasic.Library
{
    public delegate void SmallVisualBasicCallback();

    [AttributeUsage(AttributeTargets.All)]
    public sealed class HideFromIntellisenseAttribute : Attribute { }

    public static class Math
    {
        static readonly Random Random = new Random();

        /// <summary>A whole number from 1 to max.</summary>
        public static Primitive GetRandomNumber(Primitive max) { return Random.Next(1, System.Math.Max(1, (int)max.Number) + 1); }
        public static Primitive Power(Primitive value, Primitive exponent) { return System.Math.Pow(value.Number, exponent.Number); }
        public static Primitive Truncate(Primitive value) { return System.Math.Truncate(value.Number); }
    }

    public static class Program
    {
        /// <summary>The folder of the program (Sahla.exe).</summary>
        public static Primitive Directory { get { return AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/', '\\'); } }

        public static void Delay(Primitive milliseconds) { Thread.Sleep(System.Math.Max(0, (int)milliseconds.Number)); }
    }

    public static class File
    {
        /// <summary>The path with %VARIABLES% expanded; %LOCALAPPDATA% is the user's local application-data folder where it isn't set.</summary>
        static string Expand(Primitive path)
        {
            string p = path.ToString();
            if (Environment.GetEnvironmentVariable("LOCALAPPDATA") == null)
                p = p.Replace("%LOCALAPPDATA%", Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData));
            return Environment.ExpandEnvironmentVariables(p);
        }

        /// <summary>The lines of the file as an array, or "" when the file doesn't exist.</summary>
        public static Primitive ReadLines(Primitive filePath)
        {
            string path = Expand(filePath);
            if (!System.IO.File.Exists(path)) return "";
            var result = Array.EmptyArray;
            foreach (string line in System.IO.File.ReadAllLines(path)) Array.AddNextItem(result, line);
            return result;
        }

        /// <summary>Writes the values of the array, one a line.</summary>
        public static void WriteLines(Primitive filePath, Primitive lines)
        {
            string path = Expand(filePath);
            System.IO.Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(path)));
            System.IO.File.WriteAllLines(path, lines.Items.Values.Select(v => v.ToString()));
        }
    }

    public static class Desktop
    {
        /// <summary>The names of the installed font families.</summary>
        public static Primitive FontNames
        {
            get
            {
                var result = Array.EmptyArray;
                foreach (string name in FontFamily.Families.Select(f => f.Name).Distinct().OrderBy(n => n))
                    Array.AddNextItem(result, name);
                return result;
            }
        }
    }

    /// <summary>Sound is a device: this plain stand-in writes the sound's name (or file) to standard error.</summary>
    public static class Sound
    {
        /// <summary>
        /// Plays no sound, unlike Small Visual Basic's Sound, which plays the named sound or the
        /// file.
        /// </summary>
        static void Say(string name) { Console.Error.WriteLine("Sound: " + name); }
        public static void Play(Primitive filePath) { Say(filePath.ToString()); }
        public static void PlayBeep() { Say("Beep"); }
        public static void PlayBellRing() { Say("BellRing"); }
        public static void PlayChime() { Say("Chime"); }
        public static void PlayClick() { Say("Click"); }
        public static void PlayDing() { Say("Ding"); }
    }
}

namespace Microsoft.SmallVisualBasic.WinForms
{
    [AttributeUsage(AttributeTargets.All)]
    public sealed class ReturnValueTypeAttribute : Attribute
    {
        public ReturnValueTypeAttribute(VariableType type) { Type = type; }
        public VariableType Type { get; private set; }
    }
}
