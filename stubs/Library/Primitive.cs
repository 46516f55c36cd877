// Stand-in for Small Visual Basic's runtime library (no registry serves it): the value type
// Primitive, written for Sahla from how its code uses it. See README.md.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace Microsoft.SmallVisualBasic.Library
{
    /// <summary>
    /// One value: a text, a number (kept as its text), a boolean ("True"/"False") or an array,
    /// a 1-based map with text keys. An empty array equals "". A text reads and writes as an
    /// array of its characters.
    /// </summary>
    public struct Primitive
    {
        static readonly CultureInfo Invariant = CultureInfo.InvariantCulture;
        readonly string _text;
        readonly Dictionary<string, Primitive> _items;

        Primitive(string text, Dictionary<string, Primitive> items)
        {
            _text = text;
            _items = items;
        }

        internal static Primitive NewArray()
        {
            return new Primitive(null, new Dictionary<string, Primitive>(StringComparer.OrdinalIgnoreCase));
        }

        internal bool IsArray { get { return _items != null && _items.Count > 0; } }

        /// <summary>The items of an array (null for a text), changed in place by AddNextItem.</summary>
        internal Dictionary<string, Primitive> Items { get { return _items; } }

        internal bool IsNumber
        {
            get
            {
                double d;
                return !IsArray && TryNumber(ToString(), out d);
            }
        }

        internal double Number
        {
            get
            {
                double d;
                return !IsArray && TryNumber(ToString(), out d) ? d : 0;
            }
        }

        static bool TryNumber(string s, out double d)
        {
            d = 0;
            string t = s.TrimStart();
            if (t.Length == 0 || !(char.IsDigit(t[0]) || t[0] == '-' || t[0] == '+' || t[0] == '.')) return false;
            return double.TryParse(s, NumberStyles.Float, Invariant, out d) && !double.IsNaN(d) && !double.IsInfinity(d);
        }

        internal static Primitive FromNumber(double d)
        {
            if (d == 0) d = 0; // no "-0"
            return new Primitive(d.ToString("G15", Invariant), null);
        }

        public override string ToString()
        {
            if (_items == null) return _text ?? "";
            var sb = new StringBuilder();
            foreach (var item in _items)
                sb.Append(item.Key).Append('=').Append(item.Value.ToString()).Append(';');
            return sb.ToString();
        }

        public static implicit operator Primitive(string text) { return new Primitive(text ?? "", null); }
        public static implicit operator Primitive(double number) { return FromNumber(number); }
        public static implicit operator Primitive(int number) { return FromNumber(number); }
        public static implicit operator Primitive(bool value) { return new Primitive(value ? "True" : "False", null); }
        public static implicit operator bool(Primitive value) { return ConvertToBoolean(value); }

        /// <summary>"True" (in any case) and numbers other than 0 are true.</summary>
        public static bool ConvertToBoolean(Primitive value)
        {
            string text = value.ToString();
            if (text.Equals("True", StringComparison.OrdinalIgnoreCase)) return true;
            double d;
            return !value.IsArray && TryNumber(text, out d) && d != 0;
        }

        public static Primitive op_And(Primitive left, Primitive right) { return ConvertToBoolean(left) && ConvertToBoolean(right); }
        public static Primitive op_Or(Primitive left, Primitive right) { return ConvertToBoolean(left) || ConvertToBoolean(right); }
        public static Primitive op_Concatenate(Primitive left, Primitive right) { return left.ToString() + right.ToString(); }

        /// <summary>Adds two numbers and joins anything else.</summary>
        public static Primitive operator +(Primitive left, Primitive right)
        {
            if (left.IsNumber && right.IsNumber) return FromNumber(left.Number + right.Number);
            return op_Concatenate(left, right);
        }

        public static Primitive operator -(Primitive left, Primitive right) { return FromNumber(left.Number - right.Number); }
        public static Primitive operator *(Primitive left, Primitive right) { return FromNumber(left.Number * right.Number); }
        public static Primitive operator /(Primitive left, Primitive right) { return FromNumber(left.Number / right.Number); }
        public static Primitive operator %(Primitive left, Primitive right) { return FromNumber(left.Number % right.Number); }
        public static Primitive operator -(Primitive value) { return FromNumber(-value.Number); }
        public static Primitive operator <(Primitive left, Primitive right) { return left.Number < right.Number; }
        public static Primitive operator >(Primitive left, Primitive right) { return left.Number > right.Number; }
        public static Primitive operator <=(Primitive left, Primitive right) { return left.Number <= right.Number; }
        public static Primitive operator >=(Primitive left, Primitive right) { return left.Number >= right.Number; }
        public static Primitive operator ==(Primitive left, Primitive right) { return AreEqual(left, right); }
        public static Primitive operator !=(Primitive left, Primitive right) { return !AreEqual(left, right); }

        /// <summary>Numbers compare as numbers, anything else as text regardless of case.</summary>
        internal static bool AreEqual(Primitive left, Primitive right)
        {
            string l = left.ToString(), r = right.ToString();
            if (string.Equals(l, r, StringComparison.OrdinalIgnoreCase)) return true;
            double a, b;
            return !left.IsArray && !right.IsArray && TryNumber(l, out a) && TryNumber(r, out b) && a == b;
        }

        public override bool Equals(object obj) { return obj is Primitive && AreEqual(this, (Primitive)obj); }
        public override int GetHashCode() { return ToString().ToLowerInvariant().GetHashCode(); }

        public Primitive this[Primitive index]
        {
            get { return GetArrayValue(this, index); }
            set { this = SetArrayValue(value, this, index); }
        }

        /// <summary>The item at the index; character i of a text.</summary>
        public static Primitive GetArrayValue(Primitive array, Primitive index)
        {
            Primitive value;
            if (array._items != null)
                return array._items.TryGetValue(index.ToString(), out value) ? value : (Primitive)"";
            int i = CharIndex(array, index);
            return i > 0 ? (Primitive)array.ToString().Substring(i - 1, 1) : (Primitive)"";
        }

        /// <summary>
        /// Gives back the array with the item set; the array given is not
        /// changed. Setting character i of a text gives back the text with that character replaced.
        /// </summary>
        public static Primitive SetArrayValue(Primitive value, Primitive array, Primitive index)
        {
            int i = CharIndex(array, index);
            if (array._items == null && i > 0)
            {
                string text = array.ToString();
                return text.Substring(0, i - 1) + value.ToString() + text.Substring(i);
            }
            var result = NewArray();
            if (array._items != null)
                foreach (var item in array._items) result._items[item.Key] = item.Value;
            result._items[index.ToString()] = value;
            return result;
        }

        /// <summary>The 1-based position that index names in a text, or 0.</summary>
        static int CharIndex(Primitive text, Primitive index)
        {
            double d;
            if (text._items != null || !TryNumber(index.ToString(), out d)) return 0;
            int length = text.ToString().Length;
            return d >= 1 && d <= length && d == System.Math.Floor(d) ? (int)d : 0;
        }
    }
}
