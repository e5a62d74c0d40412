using System;
using System.Collections.Generic;
using AldaRix.GameEngine.Data;
using UnityEngine;

namespace AldaRix.GameEngine.Logic
{
    /// <summary>
    /// What the model loaders look up: bundle addresses, goods categories and effects, and the kept equipment and pet models.
    /// </summary>
    public static partial class Global
    {
        /// <summary>
        /// Whether loaders may keep loaded models for the next time.
        /// </summary>
        public static bool IsAllowCache = true;

        private static Dictionary<string, UnityEngine.Object> cacheRoleEquips = new Dictionary<string, UnityEngine.Object>();
        private static Dictionary<string, UnityEngine.Object> cacheShouHuChongs = new Dictionary<string, UnityEngine.Object>();

        /// <summary>
        /// The address of a resource bundle under the game's resources.
        /// </summary>
        public static string WebPath(string path)
        {
            return Server.Utils.PathUtils.WebPath(path);
        }

        /// <summary>
        /// The category of the goods (ItemCategories); -1 for goods that are not in the config.
        /// </summary>
        public static int GetGoodsCatetoriy(int goodsID)
        {
            GoodVO goods = ConfigGoods.GetGoodsXmlNodeByID(goodsID);
            return goods == null ? -1 : goods.Categoriy;
        }

        public static bool IsCacheRoleEquip(string url)
        {
            return cacheRoleEquips.ContainsKey(url);
        }

        /// <summary>
        /// A new copy of the equipment model kept for url; null when none is kept.
        /// </summary>
        public static GameObject GetCacheRoleEquip(string url)
        {
            return GetCached(cacheRoleEquips, url);
        }

        public static void CacheRoleEquip(string url, UnityEngine.Object asset)
        {
            cacheRoleEquips[url] = asset;
        }

        /// <summary>
        /// A new copy of the pet model kept for url; null when none is kept.
        /// </summary>
        public static GameObject GetCacheShouHuChong(string url)
        {
            return GetCached(cacheShouHuChongs, url);
        }

        public static void CacheShouHuChong(string url, UnityEngine.Object asset)
        {
            cacheShouHuChongs[url] = asset;
        }

        private static GameObject GetCached(Dictionary<string, UnityEngine.Object> cache, string url)
        {
            UnityEngine.Object asset;
            return cache.TryGetValue(url, out asset) && asset != null ? UnityEngine.Object.Instantiate(asset) as GameObject : null;
        }

        /// <summary>
        /// Adds the goods' effect (Goods.xml Effect, from Resources "Effect/") under go, on the layer (unless it is
        /// below 0) and at the scale.
        /// </summary>
        public static void AddSpecialGameObjects4Goods(GameObject go, int goodsID, int layer, float scale)
        {
            GoodVO goods = ConfigGoods.GetGoodsXmlNodeByID(goodsID);
            if (goods == null || string.IsNullOrEmpty(goods.Effect))
            {
                return;
            }
            GameObject effect = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Effect/" + goods.Effect));
            effect.name = goods.Effect;
            effect.transform.parent = go.transform;
            effect.transform.localPosition = Vector3.zero;
            effect.transform.localScale = Vector3.one * scale;
            if (layer >= 0)
            {
                effect.layer = layer;
            }
        }

        /// <summary>
        /// The shaders of the goods' model at the forge level: one strengthen shader per forge level from 1 on.
        /// </summary>
        public static List<int> GetGoodsShaderIDsByID(int goodsID, int forgeLevel)
        {
            List<int> ids = new List<int>();
            if (forgeLevel > 0)
            {
                ids.Add(forgeLevel);
            }
            return ids;
        }

        /// <summary>
        /// The goods category worn on the model part.
        /// </summary>
        public static int GetItemCategoriyByBodyPartID(int bodyPartID)
        {
            switch ((BodyPartID)bodyPartID)
            {
                case BodyPartID.Part_God: return (int)ItemCategories.God;
                case BodyPartID.Part_Armor: return (int)ItemCategories.Armor;
                case BodyPartID.Part_Weapon: return (int)ItemCategories.Weapon;
            }
            return -1;
        }

        /// <summary>
        /// The angle of the direction (x, y) in degrees, 0 to 359, counter-clockwise from +x.
        /// </summary>
        public static int GetAngle(int x, int y)
        {
            return ((int)Math.Round(Math.Atan2(y, x) * 180 / Math.PI) + 360) % 360;
        }
    }
}
