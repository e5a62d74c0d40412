using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Sprite;
using Server.Data;
using UnityEngine;

namespace AldaRix.GameEngine.Scene
{
    /// <summary>
    /// The roles' models: built by a RoleLoader from the worn equipment, and the worn guardian pet by a ShouHuChongLoader,
    /// each put under the sprite when its loader completes.
    /// </summary>
    public partial class GScene
    {
        private void LoadRoleModel(GSprite sprite, RoleData roleData)
        {
            int layer = LayerMask.NameToLayer("Sprites");
            string skeleton = Global.GetSkeletonNameByOccupation(roleData.Occupation);
            RoleLoader loader = sprite.The3DGameObject.AddComponent<RoleLoader>();
            loader.SkeletonName = skeleton;
            loader.DefaultPartNames = new string[] { skeleton };
            loader.GoodsDataList = roleData.GoodsDataList;
            loader.Occupation = roleData.Occupation;
            loader.ToLayer = layer;
            loader.ReplaceChildLayer = true;
            loader.Complete = (l, go) => AttachModel(sprite, go, 0);
            GoodsData pet = roleData.GoodsDataList == null ? null : roleData.GoodsDataList.Find(g => g.Using > 0 && Global.GetGoodsCatetoriy(g.GoodsID) == (int)ItemCategories.ShouHuChong);
            if (pet != null)
            {
                ShouHuChongLoader petLoader = sprite.The3DGameObject.AddComponent<ShouHuChongLoader>();
                petLoader.ShouHuChongGoodsData = pet;
                petLoader.Occupation = roleData.Occupation;
                petLoader.ToLayer = layer;
                petLoader.ReplaceChildLayer = true;
                petLoader.Complete = (l, go) => AttachModel(sprite, go, l.PetHigh);
            }
        }

        /// <summary>
        /// Puts a loaded model under the sprite, high above its feet, and logs what it is made of.
        /// </summary>
        private static void AttachModel(GSprite sprite, GameObject go, float high)
        {
            if (go == null || sprite.The3DGameObject == null)
            {
                return;
            }
            go.transform.parent = sprite.The3DGameObject.transform;
            go.transform.localPosition = new Vector3(0, high, 0);
            SkinnedMeshRenderer[] mesh = go.GetComponents<SkinnedMeshRenderer>();
            GCDDebug.Log(sprite.Name + " model " + go.name + (mesh.Length > 0 ? " mesh " + mesh[0].sharedMesh.name : "") + " layer " + LayerMask.LayerToName(go.layer));
        }
    }
}
