// Stand-in for Small Visual Basic's runtime library (no registry serves it): texts and characters,
// written for Sahla from how its code uses them. Positions count from 1. See README.md.
using System;
using System.Collections.Generic;
using Microsoft.SmallVisualBasic.Library;

namespace Microsoft.SmallVisualBasic.Library
{
    public static class Text
    {
        public static Primitive NewLine { get { return "\r\n"; } }

        public static Primitive GetLength(Primitive text) { return text.ToString().Length; }
        public static Primitive Trim(Primitive text) { return text.ToString().Trim(); }
        public static Primitive IsNumeric(Primitive text) { return text.IsNumber; }
        public static Primitive ToNumber(Primitive text) { return text.Number; }

        public static Primitive StartsWith(Primitive text, Primitive start)
        {
            return text.ToString().StartsWith(start.ToString(), StringComparison.Ordinal);
        }

        public static Primitive EndsWith(Primitive text, Primitive end)
        {
            return text.ToString().EndsWith(end.ToString(), StringComparison.Ordinal);
        }

        public static Primitive AreEquals(Primitive text1, Primitive text2, Primitive ignoreCase)
        {
            return string.Equals(text1.ToString(), text2.ToString(),
                ignoreCase ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal);
        }

        public static Primitive GetSubText(Primitive text, Primitive start, Primitive length)
        {
            string s = text.ToString();
            int from = System.Math.Max((int)start.Number, 1) - 1;
            if (from >= s.Length) return "";
            return s.Substring(from, System.Math.Max(0, System.Math.Min((int)length.Number, s.Length - from)));
        }

        public static Primitive GetSubTextToEnd(Primitive text, Primitive start)
        {
            return GetSubText(text, start, text.ToString().Length);
        }

        /// <summary>The position of the first match at or after start, or 0.</summary>
        public static Primitive IndexOf(Primitive text, Primitive search, Primitive start, Primitive ignoreCase)
        {
            string s = text.ToString();
            int from = System.Math.Max((int)start.Number, 1) - 1;
            if (from > s.Length) return 0;
            return s.IndexOf(search.ToString(), from,
                ignoreCase ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal) + 1;
        }

        public static Primitive Repeat(Primitive text, Primitive count)
        {
            var sb = new System.Text.StringBuilder();
            for (int i = 0; i < (int)count.Number; i++) sb.Append(text.ToString());
            return sb.ToString();
        }

        public static Primitive Replace(Primitive text, Primitive oldText, Primitive newText)
        {
            if (oldText.ToString() == "") return text;
            return text.ToString().Replace(oldText.ToString(), newText.ToString());
        }

        /// <summary>The parts of the text between the separators, as an array.</summary>
        public static Primitive Split(Primitive text, Primitive separator, Primitive trim, Primitive removeEmpty)
        {
            var result = Primitive.NewArray();
            foreach (string part in text.ToString().Split(new[] { separator.ToString() }, StringSplitOptions.None))
            {
                string item = trim ? part.Trim() : part;
                if (item == "" && removeEmpty) continue;
                Array.AddNextItem(result, item);
            }
            return result;
        }
    }
}

namespace Microsoft.SmallVisualBasic.WinForms
{
    public static class TextEx
    {
        public static Primitive GetIsNumeric(Primitive text) { return Text.IsNumeric(text); }

        public static Primitive IndexOf(Primitive text, Primitive search, Primitive start, Primitive ignoreCase)
        {
            return Text.IndexOf(text, search, start, ignoreCase);
        }

        public static Primitive Replace(Primitive text, Primitive oldText, Primitive newText)
        {
            return Text.Replace(text, oldText, newText);
        }

        public static Primitive Split(Primitive text, Primitive separator, Primitive trim, Primitive removeEmpty)
        {
            return Text.Split(text, separator, trim, removeEmpty);
        }
    }

    public static class Chars
    {
        public static Primitive Cr { get { return "\r"; } }
        public static Primitive Lf { get { return "\n"; } }
        public static Primitive CrLf { get { return "\r\n"; } }

        public static Primitive IsDigit(Primitive character)
        {
            string s = character.ToString();
            return s != "" && char.IsDigit(s[0]);
        }

        public static Primitive IsLetter(Primitive character)
        {
            string s = character.ToString();
            return s != "" && char.IsLetter(s[0]);
        }
    }
}
