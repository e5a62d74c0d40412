using System.Collections.Generic;

namespace AldaRix.GameEngine.Logic
{
    public static partial class Global
    {
        /// <summary>
        /// Whether the bag has no free grid.
        /// </summary>
        public static bool IsBagFull()
        {
            return GetBaoGuoSpaceCount() <= 0;
        }

        /// <summary>
        /// How many of the required goods ("goodsID,count,...") the role holds; 0 for no requirement.
        /// </summary>
        public static int GetTotalGoodsCountByRequire(string require)
        {
            int goodsID;
            return !string.IsNullOrEmpty(require) && int.TryParse(require.Split(',')[0], out goodsID) ? GetTotalGoodsCountByID(goodsID) : 0;
        }
    }

    /// <summary>
    /// Dictionary lookups.
    /// </summary>
    public static class DictionaryExt
    {
        /// <summary>
        /// The value of the key; the type's default when it is not there.
        /// </summary>
        public static TValue GetValue<TKey, TValue>(this Dictionary<TKey, TValue> dict, TKey key)
        {
            TValue value;
            dict.TryGetValue(key, out value);
            return value;
        }
    }
}
