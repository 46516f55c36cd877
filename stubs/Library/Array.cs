// Stand-in for Small Visual Basic's runtime library (no registry serves it): arrays and named stacks,
// written for Sahla from how its code uses them. See README.md.
using System.Collections.Generic;
using System.Linq;
using Microsoft.SmallVisualBasic.Library;

namespace Microsoft.SmallVisualBasic.Library
{
    public static class Array
    {
        /// <summary>A new empty array each time, so that changing one changes no other.</summary>
        public static Primitive EmptyArray { get { return Primitive.NewArray(); } }

        public static Primitive GetValue(Primitive array, Primitive index) { return Primitive.GetArrayValue(array, index); }

        /// <summary>Adds the value after the last item of the array it is given, which it changes.</summary>
        public static Primitive AddNextItem(Primitive array, Primitive value)
        {
            if (array.Items != null) array.Items[(array.Items.Count + 1).ToString()] = value;
            return array;
        }

        /// <summary>The indices of an array, or 1 to the length of a text.</summary>
        public static Primitive GetAllIndices(Primitive array)
        {
            var result = Primitive.NewArray();
            IEnumerable<string> keys = array.Items != null ? array.Items.Keys
                : Enumerable.Range(1, array.ToString().Length).Select(i => i.ToString());
            foreach (string key in keys) AddNextItem(result, key);
            return result;
        }

        public static Primitive GetItemCount(Primitive array)
        {
            return array.Items != null ? array.Items.Count : array.ToString().Length;
        }

        public static Primitive Join(Primitive array, Primitive separator)
        {
            return array.Items == null ? array.ToString()
                : string.Join(separator.ToString(), array.Items.Values.Select(v => v.ToString()));
        }
    }

    public static class Stack
    {
        static readonly Dictionary<string, Stack<Primitive>> Stacks = new Dictionary<string, Stack<Primitive>>();

        static Stack<Primitive> Named(Primitive name)
        {
            Stack<Primitive> stack;
            if (!Stacks.TryGetValue(name.ToString(), out stack)) Stacks[name.ToString()] = stack = new Stack<Primitive>();
            return stack;
        }

        public static void PushValue(Primitive name, Primitive value) { Named(name).Push(value); }
        public static Primitive PopValue(Primitive name) { return Named(name).Count > 0 ? Named(name).Pop() : (Primitive)""; }
        public static Primitive PeekValue(Primitive name) { return Named(name).Count > 0 ? Named(name).Peek() : (Primitive)""; }
        public static Primitive GetCount(Primitive name) { return Named(name).Count; }
        public static void Clear(Primitive name) { Named(name).Clear(); }
    }
}

namespace Microsoft.SmallVisualBasic.WinForms
{
    public static class ArrayEx
    {
        public static Primitive GetCount(Primitive array) { return Array.GetItemCount(array); }
        public static void Append(Primitive array, Primitive value) { Array.AddNextItem(array, value); }
        public static Primitive Join(Primitive array, Primitive separator) { return Array.Join(array, separator); }

        public static Primitive ContainsIndex(Primitive array, Primitive index)
        {
            return array.Items != null && array.Items.ContainsKey(index.ToString());
        }

        public static Primitive ContainsValue(Primitive array, Primitive value)
        {
            return array.Items != null && array.Items.Values.Any(v => Primitive.AreEqual(v, value));
        }
    }
}
