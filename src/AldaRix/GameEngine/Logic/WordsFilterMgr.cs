using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Xml.Linq;

namespace AldaRix.GameEngine.Logic
{
    /// <summary>
    /// The outcome of a word filter: ret above 0 when the filter failed, is_dirty above 0 when the
    /// text held a forbidden word, msg the text with those words starred out.
    /// </summary>
    public class WordsFilterResult
    {
        public int ret;
        public int is_dirty;
        public string msg;
    }

    public delegate void WordsFilterCallback(string content, WordsFilterResult result);

    /// <summary>
    /// Checks player text against the forbidden words of Config/FilterWords.xml.
    /// </summary>
    public static class WordsFilterMgr
    {
        private static List<string> words;

        public static List<string> Words
        {
            get
            {
                if (words == null)
                {
                    words = new List<string>();
                    XElement xml = Global.LoadXml("Config/FilterWords");
                    if (xml != null)
                    {
                        foreach (XElement item in xml.Elements("Word"))
                        {
                            words.Add((string)item.Attribute("Value"));
                        }
                    }
                }
                return words;
            }
        }

        /// <summary>
        /// Filters the text and calls back with it and the result.
        /// </summary>
        public static void ExecWordsFilter(string content, WordsFilterCallback callback)
        {
            WordsFilterResult result = new WordsFilterResult { msg = content };
            foreach (string word in Words)
            {
                string starred = Regex.Replace(result.msg, Regex.Escape(word), new string('*', word.Length), RegexOptions.IgnoreCase);
                if (starred != result.msg)
                {
                    result.is_dirty = 1;
                    result.msg = starred;
                }
            }
            callback(content, result);
        }
    }
}
