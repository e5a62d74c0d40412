/*
 * Builds a character model from a skeleton and the character's in-use equipment, hands it to
 * Complete, then removes this component. Start runs StartDownload as a coroutine. For each
 * qualifying item, it gets an asset bundle (already held, cached or downloaded) and stores one
 * result per item category in GoDict. It then picks one body mesh (God before Armor, else a
 * default model), merges it into the skeleton, and attaches item effects, material replacements
 * and strengthen effects. OnDestroy runs when Destroy(this) removes the component; it destroys the
 * part objects and releases the bundle URL of every GoDict entry.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.U3D;

/// <summary>
/// 资源加载类
/// </summary>
public delegate void RoleLoaderComplete(RoleLoader uiControl, GameObject go);
public class RoleLoader : TTMonoBehaviour
{
    private const bool OpenOrCloseCache = false;
    public string SkeletonName;//骨架名字
    public string VSName = string.Empty;//VS名字
    public List<Server.Data.GoodsData> GoodsDataList;
    //加载完成回调
    public RoleLoaderComplete Complete;
    /// <summary>
    /// Only element 0 is read: it is the model loaded when no equipped mesh can be used, so it must
    /// hold at least one name whenever that fallback is reached.
    /// </summary>
    public string[] DefaultPartNames;
    public int Occupation;
    #region 加载参数
    /// <summary>
    /// Passed to AddSpecialGameObjects4Goods for every attached effect, and to
    /// ReplaceLayerInChildren when ReplaceChildLayer is set.
    /// </summary>
    public int ToLayer = -1;
    public float Scale = 1f;
    /// <summary>
    /// When true, the body asset is found by name with LoadAsync and awaited, falling back to the
    /// bundle's main asset. When false, the main asset is instantiated at once.
    /// </summary>
    public bool ForceSyncLoad = true;
    #endregion
    private GameObject newGameObject;
    public bool ReplaceChildLayer;
    public bool HideGameEffect;
    public bool IsSelf;
    public int GuidCurrentId;
    public Server.Data.WingData wingData;
    //加载器
    private Dictionary<int, RoleLoaderResult> GoDict = new Dictionary<int, RoleLoaderResult>();
    /// <summary>
    /// Mesh parts that are merged into the skeleton. They are kept only until OnDestroy, which
    /// destroys them.
    /// </summary>
    private List<GameObject> partsList = new List<GameObject>();
    public bool isCache = false;

    /// <summary>
    /// 协程异常退出回调
    /// </summary>
    void CoroutineException()
    {
        if (Complete != null)
        {
            Complete(this, null);
        }
        GameObject.Destroy(this);
    }


    /// <summary>
    /// Inits this instance.
    /// </summary>
    void Start()
    {
        StartCoroutine(StartDownload(), CoroutineException);
    }

    /// <summary>
    /// Starts the download.
    /// </summary>
    /// <returns>The download.</returns>
    IEnumerator StartDownload()
    {
        if (isCache)//先读取GLobal中的参数值
        {
            isCache = Global.IsAllowCache;
        }

        isCache = false;
        //先查看有没有这些对象
        if (GoodsDataList != null && GoodsDataList.Count > 0)
        {
            for (var i = 0; i < GoodsDataList.Count; i++)
            {
                Server.Data.GoodsData each = GoodsDataList[i];
                // Items whose Using is zero or below are not worn and add nothing to the model.
                if (each.Using <= 0)
                {
                    continue;
                }

                {
                    int categoriey = Global.GetGoodsCatetoriy(each.GoodsID);

                    // An item passes only if its category is God or lies in the BodyParts range
                    // from Weapon through Foot, both ends included. Any other category is skipped.
                    if (categoriey != (int)ItemCategories.God && (categoriey < (int)BodyParts.Weapon || categoriey > (int)BodyParts.Foot))
                    {
                        continue;
                    }

                    string resName = Global.GetGoods3DResNameByID(each.GoodsID);

                    if (string.IsNullOrEmpty(resName))
                    {
                        continue;
                    }

                    string url = Global.WebPath(string.Format("Equip/{0}", resName));

                    // For a URL in the role-equip cache, only the URL and item are recorded, with
                    // no bundle. The body model is later taken from that cache by the same URL.
                    if (Global.IsCacheRoleEquip(url))
                    {
                        RoleLoaderResult result = new RoleLoaderResult();
                        result.Url = url;
                        result.MyGoodsData = each;
                        //
                        GoDict[(int)categoriey] = result;
                    }
                    else
                    {

                        // A bundle that is already held is reused without downloading. Its release
                        // happens in OnDestroy through GoDict.
                        AssetBundle bundle = CachingAssetBundleManager.LockAssetBundle(url);

                        if (null != bundle)
                        {
                            RoleLoaderResult result = new RoleLoaderResult();
                            result.MyAssetBundle = bundle;
                            result.Url = url;
                            result.MyGoodsData = each;
                            //
                            GoDict[(int)categoriey] = result;
                        }
                        else
                        {
                            using (WWW download = new WWW(url))
                            {
                                // Waits for the download to finish. If it reports an error,
                                // nothing is recorded and the item simply contributes nothing.
                                yield return download;
                                if (String.IsNullOrEmpty(download.error))
                                {
                                    bundle = CachingAssetBundleManager.AddAssetBundle(url, download);
                                    RoleLoaderResult result = new RoleLoaderResult();
                                    result.MyAssetBundle = bundle;
                                    result.Url = url;
                                    result.MyGoodsData = each;
                                    //
                                    GoDict[(int)categoriey] = result;


                                }
                                download.Dispose();
                            }
                        }
                    }
                }
            }
        }
        Dictionary<string, int> toReplaceDict = new Dictionary<string, int>();
        Dictionary<string, int> toZhuoYueDict = new Dictionary<string, int>();
        //获得骨架
        GameObject skeleton = U3DUtils.LoadSkeletonByName(SkeletonName);
        int count = GoDict.Count;

        bool isLoadDefault = false;

        if (count > 0)
        {

            //get part
            RoleLoaderResult resultPart = null;


            // Only one body mesh is used: the God item wins over Armor. Other categories only add
            // effect objects in the loop further down.
            if (GoDict.ContainsKey((int)ItemCategories.God))
            {
                resultPart = GoDict[(int)ItemCategories.God];
            }
            else if (GoDict.ContainsKey((int)ItemCategories.Armor))
            {
                resultPart = GoDict[(int)ItemCategories.Armor];
            }


            if (resultPart != null)
            {

                AssetBundle bundle = resultPart.MyAssetBundle;
                //取缓存
                GameObject part = Global.GetCacheRoleEquip(resultPart.Url);

                if (part == null)
                {
                    // The non-forced branch uses the bundle's main asset directly. The other
                    // branch first tries an asset named after the URL's last path segment.
                    if (!ForceSyncLoad)
                    {
                        GameObject mainObj = (GameObject)bundle.mainAsset;

                        if (mainObj != null)
                        {
                            part = (SpawnManager.Instantiate(mainObj)) as GameObject;

                            if (isCache)
                            {
                                Global.CacheRoleEquip(resultPart.Url, mainObj);
                            }
                        }
                    }
                    else
                    {
                        // Takes the text after the last '/' in the URL and passes it through
                        // PathUtils.GetAssetName to get the asset name to load from the bundle.
                        string equipName = PathUtils.GetAssetName(resultPart.Url.Substring(resultPart.Url.LastIndexOf('/') + 1));
                        AssetBundleRequest abr = bundle.LoadAsync(equipName, typeof(UnityEngine.Object));
                        yield return abr;
                        UnityEngine.Object mainObj = abr.asset;

                        if (mainObj != null && isCache)
                        {
                            Global.CacheRoleEquip(resultPart.Url, mainObj);
                        }

                        // If no asset matches that name, the bundle's main asset is tried instead.
                        // If that also gives nothing, part stays null and the default model is
                        // used.
                        if (mainObj == null)
                        {
                            GCDDebug.Log("RoleLoader, can not instantiate abr.asset, URL=" + resultPart.Url);
                            mainObj = bundle.mainAsset;

                            if (mainObj != null && isCache)
                            {
                                Global.CacheRoleEquip(resultPart.Url, mainObj);
                            }


                            if (mainObj != null)
                            {
                                part = (SpawnManager.Instantiate(mainObj)) as GameObject;
                            }

                            if (null == part)
                            {
                                GCDDebug.Log("RoleLoader, can not instantiate go2, URL=" + resultPart.Url);
                            }
                        }
                        else
                        {
                            part = (SpawnManager.Instantiate(mainObj)) as GameObject;
                        }
                    }
                }



                // Shader IDs come from the item's ID and Forge_level and are collected into
                // toReplaceDict. That dictionary is applied to the merged role further down.
                if (!HideGameEffect && part != null)
                {
                    Global.AddSpecialGameObjects4Goods(part, resultPart.MyGoodsData.GoodsID, ToLayer, Scale);
                    U3DUtils.SetToReplaceMaterialsDict(part, toReplaceDict, Global.GetGoodsShaderIDsByID(resultPart.MyGoodsData.GoodsID, resultPart.MyGoodsData.Forge_level));
                    U3DUtils.SetZhuoYueDict(part, toZhuoYueDict, resultPart.MyGoodsData.ExcellenceInfo);
                }

                if (part != null)
                {
                    partsList.Add(part);
                }
                else
                {
                    isLoadDefault = true;
                }

            }
            else
            {

                isLoadDefault = true;
            }
        }
        else
        {
            isLoadDefault = true;
        }

        // Reached when no item qualified, when neither God nor Armor is present, or when the
        // chosen part could not be instantiated.
        if (isLoadDefault)
        {


            GameObject part = U3DUtils.LoadNudeModelByName(DefaultPartNames[0]);
            if (part != null)
            {
                partsList.Add(part);
            }
        }



        // The chosen part is merged into the skeleton, so the skeleton object itself becomes the
        // finished role.
        MergeRoleObject(SkeletonName, skeleton, partsList, new Vector3(0, 1, 0), 0.01f, 2);



        GameObject role = skeleton;
        // Walks each body part ID after Part_Start up to and including Part_Weapon. Each ID is
        // mapped to its item category, and every worn category gets its special objects on the
        // role.
        for (int i = (int)(BodyPartID.Part_Start + 1); i <= (int)BodyPartID.Part_Weapon; i++)
        {

            int cat = Global.GetItemCategoriyByBodyPartID(i);

            if (GoDict.ContainsKey(cat))
            {
                RoleLoaderResult result = GoDict[cat];
                Global.AddSpecialGameObjects4Goods(role, result.MyGoodsData.GoodsID, ToLayer, Scale);

            }

        }

        if (!HideGameEffect)
        {

            U3DUtils.ReplaceMaterials(role, toReplaceDict);
            // The effect parent defaults to the role's first child, which must exist. If that
            // child has children named "QH", the last one found becomes the parent instead.
            Transform effectNode = role.transform.GetChild(0);
            foreach (Transform tran in effectNode)
            {
                if (tran.name == "QH")
                {
                    effectNode = tran;
                }
            }
            U3DUtils.StrengthenLevelEffect(Occupation, GoodsDataList, effectNode);
        }



        if (ReplaceChildLayer)
        {

            U3DUtils.ReplaceLayerInChildren(role, ToLayer);


        }
        // Complete receives the role. Only this component is destroyed, which triggers OnDestroy;
        // the role object stays with the caller.
        if (Complete != null)
        {
            Complete(this, role);
        }



        GameObject.Destroy(this);
    }
    /// <summary>
    /// Merges the role object.
    /// </summary>
    /// <param name="skeletonName">Skeleton name.</param>
    /// <param name="skeleton">Skeleton.</param>
    /// <param name="partsList">Parts list.</param>
    /// <param name="ccCenter">Cc center.</param>
    /// <param name="ccRadius">Cc radius.</param>
    /// <param name="ccHeight">Cc height.</param>
    public void MergeRoleObject(string skeletonName, GameObject skeleton, List<GameObject> partsList, Vector3 ccCenter, float ccRadius, float ccHeight)
    {
        // The skeleton gets a SkinnedMeshRenderer before MeshHelper.MergeMeshes combines the parts
        // into it. The three cc arguments are not read here.
        skeleton.AddComponent<SkinnedMeshRenderer>();
        MeshHelper.MergeMeshes(skeletonName, skeleton, partsList);
    }
    /// <summary>
    /// Raises the destroy event.
    /// </summary>
    void OnDestroy()
    {
        if (partsList != null && partsList.Count > 0)
        {
            // Goes backwards, so removing the current element never shifts an index that has not
            // been visited yet.
            for (var i = partsList.Count - 1; i >= 0; i--)
            {
                var each = partsList[i];
                GameObject.Destroy(each);
                partsList.Remove(each);
                each = null;
            }
            partsList.Clear();
        }

        if (GoDict != null && GoDict.Count > 0)
        {
            foreach (RoleLoaderResult each in GoDict.Values)
            {
                

                // Releases each recorded URL, including those taken with LockAssetBundle or
                // AddAssetBundle while GoDict was filled.
                CachingAssetBundleManager.ReleaseAssetBundle(each.Url);
                
            }
            GoDict.Clear();
        }
    }

}
