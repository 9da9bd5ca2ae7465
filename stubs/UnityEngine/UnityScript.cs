// Stand-in for the UnityScript and Boo runtime helpers that the converted scripts call.
using System;

namespace Boo.Lang.Runtime
{
    public static class RuntimeServices
    {
        // UnityScript's + on untyped operands: string concatenation when either side is a string, else numeric addition.
        public static string op_Addition(string a, string b) { return a + b; }
        public static object op_Addition(object a, object b)
        {
            if (a is string || b is string) return string.Concat(a, b);
            if (a is int && b is int) return (int)a + (int)b;
            return Convert.ToDouble(a) + Convert.ToDouble(b);
        }
    }
}

namespace UnityScript.Lang
{
    public static class UnityBuiltins
    {
        // parseInt: the leading integer of the text (0 when there is none).
        public static int parseInt(string value)
        {
            value = (value ?? "").Trim();
            int end = 0;
            if (end < value.Length && (value[end] == '-' || value[end] == '+')) end++;
            while (end < value.Length && char.IsDigit(value[end])) end++;
            int result;
            return int.TryParse(value.Substring(0, end), out result) ? result : 0;
        }
        public static int parseInt(float value) { return (int)value; }
    }

    public static class Extensions
    {
        public static int get_length(Array a) { return a.Length; }
        public static int get_length(string s) { return s.Length; }
    }
}
