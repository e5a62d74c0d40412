using System.Collections.Generic;
using Server.Data;
using Server.Tools;
using UnityEngine;

namespace AldaRix.GameEngine.Logic
{
    public static partial class Global
    {
        /// <summary>
        /// Shows the texts as labels Item0, Item1 … under the part's child listName, in place of the
        /// ones shown before.
        /// </summary>
        public static void ShowTextList(Component part, string listName, IEnumerable<string> texts)
        {
            Transform list = ClearList(part, listName);
            int index = 0;
            foreach (string text in texts)
            {
                GameObject item = new GameObject("Item" + index++);
                item.transform.parent = list;
                item.AddComponent<UILabel>().text = text;
            }
        }

        /// <summary>
        /// The part's child listName, made when it is missing, emptied of what it held.
        /// </summary>
        public static Transform ClearList(Component part, string listName)
        {
            Transform list = part.transform.Find(listName);
            if (null == list)
            {
                list = new GameObject(listName).transform;
                list.parent = part.transform;
            }
            foreach (Transform old in list)
            {
                old.parent = null;
                Object.Destroy(old.gameObject);
            }
            return list;
        }

        /// <summary>
        /// Each goods as "goods ID x count"; none for a null list.
        /// </summary>
        public static IEnumerable<string> GetGoodsTexts(List<GoodsData> goodsList)
        {
            if (null == goodsList)
            {
                yield break;
            }
            foreach (GoodsData goods in goodsList)
            {
                yield return StringUtil.substitute("{0} x{1}", goods.GoodsID, goods.GCount);
            }
        }
    }
}
