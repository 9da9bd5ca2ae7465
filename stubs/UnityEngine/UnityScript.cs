// Stand-in for the UnityScript runtime helper that the converted scripts call.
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
}
