using System.Globalization;
using System.Text.RegularExpressions;
using UnityEngine;

namespace Server.Tools
{
    /// <summary>
    /// Text helpers of the protocol code.
    /// </summary>
    public static class StringUtil
    {
        public static string trim(string s)
        {
            return null == s ? string.Empty : s.Trim();
        }

        public static bool IsNullOrEmpty(string s)
        {
            return string.IsNullOrEmpty(s);
        }

        /// <summary>
        /// Puts args[n] in place of each {n}; other text, braces included, stays as it is.
        /// </summary>
        public static string substitute(string fmt, params object[] args)
        {
            return Regex.Replace(fmt, @"\{(\d+)\}", m =>
            {
                int i = int.Parse(m.Groups[1].Value);
                return i < args.Length ? (args[i] == null ? "" : args[i].ToString()) : m.Value;
            });
        }

        /// <summary>
        /// "x,y,z" as a vector; missing or bad parts are 0 (so an empty text is the zero vector).
        /// </summary>
        public static Vector3 StringToVec3(string s)
        {
            string[] f = (s ?? "").Split(',');
            float[] v = new float[3];
            for (int i = 0; i < 3 && i < f.Length; i++)
            {
                float.TryParse(f[i], NumberStyles.Float, CultureInfo.InvariantCulture, out v[i]);
            }
            return new Vector3(v[0], v[1], v[2]);
        }
    }
}
