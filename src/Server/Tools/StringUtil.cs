using System.Text.RegularExpressions;

namespace Server.Tools
{
    /// <summary>
    /// Text helpers of the protocol code.
    /// </summary>
    public static class StringUtil
    {
        public static bool IsNullOrEmpty(string s)
        {
            return string.IsNullOrEmpty(s);
        }

        /// <summary>
        /// Puts args[n] in place of each {n}; other text, braces included, stays as it is.
        /// </summary>
        public static string trim(string s)
        {
            return null == s ? null : s.Trim();
        }

        public static string substitute(string fmt, params object[] args)
        {
            return Regex.Replace(fmt, @"\{(\d+)\}", m =>
            {
                int i = int.Parse(m.Groups[1].Value);
                return i < args.Length ? (args[i] == null ? "" : args[i].ToString()) : m.Value;
            });
        }
    }
}
