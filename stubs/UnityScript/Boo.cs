// Stand-in for the Boo runtime that decompiled UnityScript calls: its operators and truth test, by the values' types.
using System;
using System.Globalization;

namespace Boo.Lang.Runtime
{
    public static class RuntimeServices
    {
        static bool IsNumber(object v) { return v is int || v is float || v is double || v is long || v is short || v is byte; }

        public static string op_Addition(string a, string b) { return a + b; }
        public static string op_Addition(string a, object b) { return (string)op_Addition((object)a, b); }
        public static string op_Addition(object a, string b) { return (string)op_Addition(a, (object)b); }

        /// <summary>A string on either side concatenates; two numbers add.</summary>
        public static object op_Addition(object a, object b)
        {
            if (IsNumber(a) && IsNumber(b))
            {
                if (a is int && b is int) return (int)a + (int)b;
                return Convert.ToDouble(a, CultureInfo.InvariantCulture) + Convert.ToDouble(b, CultureInfo.InvariantCulture);
            }
            return Convert.ToString(a, CultureInfo.InvariantCulture) + Convert.ToString(b, CultureInfo.InvariantCulture);
        }

        public static bool EqualityOperator(object a, object b)
        {
            if (a is UnityEngine.Object || b is UnityEngine.Object) return (UnityEngine.Object)a == (UnityEngine.Object)b;
            if (a == null || b == null) return a == null && b == null;
            if (IsNumber(a) && IsNumber(b)) return Convert.ToDouble(a, CultureInfo.InvariantCulture) == Convert.ToDouble(b, CultureInfo.InvariantCulture);
            return a.Equals(b);
        }

        public static bool ToBool(object v)
        {
            if (v == null) return false;
            if (v is bool b) return b;
            if (v is UnityEngine.Object o) return o;
            if (IsNumber(v)) return Convert.ToDouble(v, CultureInfo.InvariantCulture) != 0;
            if (v is string s) return s.Length > 0;
            return true;
        }
    }
}
