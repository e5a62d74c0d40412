using System.Collections.Generic;
using Server.Data;
using UnityEngine;

namespace AldaRix.GameEngine.Logic
{
    /// <summary>
    /// Role model helpers of the loaders: skeletons, nude parts, materials, strengthen effects and layers.
    /// </summary>
    public static partial class U3DUtils
    {
        /// <summary>
        /// A new copy of the skeleton (kept for later loads).
        /// </summary>
        public static GameObject LoadSkeletonByName(string name)
        {
            Object skeleton = LoadSkeletonByName(name, true);
            return skeleton == null ? null : (GameObject)Object.Instantiate(skeleton);
        }

        /// <summary>
        /// A new copy of the nude body part of that name (Resources "Nude/").
        /// </summary>
        public static GameObject LoadNudeModelByName(string name)
        {
            Object part = Resources.Load("Nude/" + name);
            return part == null ? null : (GameObject)Object.Instantiate(part);
        }

        /// <summary>
        /// Records, for each renderer of the part by its object's name, the first shader id to use instead.
        /// </summary>
        public static void SetToReplaceMaterialsDict(GameObject part, Dictionary<string, int> dict, List<int> shaderIDs)
        {
            if (shaderIDs.Count == 0)
            {
                return;
            }
            foreach (Renderer r in part.GetComponentsInChildren<Renderer>())
            {
                dict[r.gameObject.name] = shaderIDs[0];
            }
        }

        /// <summary>
        /// Records, for each renderer of the part by its object's name, the excellence info of the goods (when above 0).
        /// </summary>
        public static void SetZhuoYueDict(GameObject part, Dictionary<string, int> dict, int excellenceInfo)
        {
            if (excellenceInfo <= 0)
            {
                return;
            }
            foreach (Renderer r in part.GetComponentsInChildren<Renderer>())
            {
                dict[r.gameObject.name] = excellenceInfo;
            }
        }

        /// <summary>
        /// Gives each renderer of the role named in dict the strengthen shader "Forge/{id}".
        /// </summary>
        public static void ReplaceMaterials(GameObject role, Dictionary<string, int> dict)
        {
            foreach (Renderer r in role.GetComponentsInChildren<Renderer>())
            {
                int id;
                if (dict.TryGetValue(r.gameObject.name, out id))
                {
                    r.material.shader = Shader.Find("Forge/" + id);
                }
            }
        }

        /// <summary>
        /// Gives each renderer of the model a see-through shader.
        /// </summary>
        public static void ReplaceAlphaMaterials(GameObject go)
        {
            foreach (Renderer r in go.GetComponentsInChildren<Renderer>())
            {
                r.material.shader = Shader.Find("Transparent/Diffuse");
            }
        }

        /// <summary>
        /// Puts the glow of the highest forge level among the worn goods under node (Resources
        /// "Effect/QiangHua_{occupation}_{level}"), replacing the glow there was.
        /// </summary>
        public static void StrengthenLevelEffect(int occupation, List<GoodsData> goodsList, Transform node)
        {
            int level = 0;
            if (goodsList != null)
            {
                foreach (GoodsData goods in goodsList)
                {
                    if (goods.Using > 0 && goods.Forge_level > level)
                    {
                        level = goods.Forge_level;
                    }
                }
            }
            Transform old = node.Find("QiangHua");
            if (old != null)
            {
                Object.Destroy(old.gameObject);
            }
            if (level > 0)
            {
                GameObject glow = (GameObject)Object.Instantiate(Resources.Load("Effect/QiangHua_" + occupation + "_" + level));
                glow.name = "QiangHua";
                glow.transform.parent = node;
                glow.transform.localPosition = Vector3.zero;
            }
        }

        /// <summary>
        /// Puts the object and all below it on the layer.
        /// </summary>
        public static void ReplaceLayerInChildren(GameObject go, int layer)
        {
            go.layer = layer;
            foreach (Transform child in go.transform)
            {
                ReplaceLayerInChildren(child.gameObject, layer);
            }
        }
    }
}
