// Stand-in for the UnityScript runtime: its growing Array and the parse built-ins (invariant culture).
using System.Collections;
using System.Collections.Generic;
using System.Globalization;

namespace UnityScript.Lang
{
    public class Array : IEnumerable
    {
        readonly List<object> items = new List<object>();

        public Array() { }
        public Array(IEnumerable values) { foreach (object v in values) items.Add(v); }

        public int length { get { return items.Count; } }

        /// <summary>Setting an index past the end grows the array, filling the gap with null.</summary>
        public object this[int index]
        {
            get { return items[index]; }
            set
            {
                while (items.Count <= index) items.Add(null);
                items[index] = value;
            }
        }

        public void Add(object value) { items.Add(value); }
        public void Push(object value) { items.Add(value); }
        public void RemoveAt(int index) { items.RemoveAt(index); }

        /// <summary>A typed array of the items, e.g. ToBuiltin(typeof(bool)) as bool[].</summary>
        public System.Array ToBuiltin(System.Type type)
        {
            System.Array result = System.Array.CreateInstance(type, items.Count);
            for (int i = 0; i < items.Count; i++) result.SetValue(items[i], i);
            return result;
        }

        public static implicit operator Array(System.Array values) { return values == null ? null : new Array(values); }
        public IEnumerator GetEnumerator() { return items.GetEnumerator(); }
    }

    public static class UnityBuiltins
    {
        public static int parseInt(string value)
        {
            int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out int result);
            return result;
        }

        public static float parseFloat(string value)
        {
            float.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out float result);
            return result;
        }
    }
}
