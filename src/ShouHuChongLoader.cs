/*
 * Loads the model for one item, ShouHuChongGoodsData, and passes the instance to Complete.
 * StartDownload reads the item's config entry and stores its PetHigh. It builds a bundle URL from
 * the entry's ResName and takes the model from the Global cache or by instantiating a held or
 * downloaded bundle's main asset. The instance then gets item effects, alpha materials and the
 * target layer, and is hidden while a story plays. Missing data or a download error ends the
 * coroutine early, with Complete given null.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using AldaRix.GameEngine.Data;
using AldaRix.GameEngine.Logic;
using Server.Data;
using UnityEngine;

/// <summary>
/// Shou hu chong loader complete.
/// </summary>
public delegate void ShouHuChongLoaderComplete(ShouHuChongLoader uiControl, GameObject go);
/// <summary>
/// Shou hu chong loader.
/// </summary>
public class ShouHuChongLoader : TTMonoBehaviour {
    private const bool OpenOrCloseCache = false;
	public GoodsData ShouHuChongGoodsData;
	public string EmptyName;
	public int Occupation;
	public ShouHuChongLoaderComplete Complete;
	public bool ReplaceChildLayer;
	public bool HideGameEffect;
	public bool isCache = false;
    /// <summary>
    /// Set from the item's config entry once that entry is found. It stays 0 if the coroutine exits
    /// before then.
    /// </summary>
    public int PetHigh = 0;
	#region Load Param
	public int ToLayer = -1;
	public float Scale = 1f;
    public ItemCategories ItemCategories = ItemCategories.ShouHuChong;
	#endregion

	/// <summary>
	/// Coroutine Exception.
	/// </summary>
	void CoroutineException() {
		if (Complete != null) {
			Complete (this, null);
		}
		GameObject.Destroy (this);
	}


	/// <summary>
	/// Init this instance.
	/// </summary>
    void Start() {
        // The second argument is the callback that reports a null model and removes this
        // component.
        StartCoroutine(StartDownload(), CoroutineException);
    }

	/// <summary>
	/// Start the download.
	/// </summary>
	/// <returns>The download.</returns>
    IEnumerator StartDownload() {
		if (isCache)//先读取GLobal中的参数值
		{
			isCache = Global.IsAllowCache;
		}
		isCache = false;

        GameObject go = null;

		// With no item, or an item that is not in use, there is nothing to show, so Complete gets
		// null right away.
		if (ShouHuChongGoodsData == null || ShouHuChongGoodsData.Using <= 0) {
			if (Complete != null) {
				Complete (this, go);
			}

			yield break;
		}
        GoodVO goodVO = ConfigGoods.GetGoodsXmlNodeByID(ShouHuChongGoodsData.GoodsID);

        if (goodVO == null)
        {
            if (Complete != null)
            {
                Complete(this, go);
            }

            yield break;
        }

		PetHigh = goodVO.PetHigh;

        string resName = goodVO.ResName;

        if (string.IsNullOrEmpty(resName)) {

            if (Complete != null) {
                Complete(this, go);
            }

            yield break;
        }

		string url = Global.WebPath(string.Format("Equip/{0}", resName));


		// A cached instance skips all bundle loading and goes straight to the effect and layer
		// steps.
		go = Global.GetCacheShouHuChong(url);

		if (go == null) {
            AssetBundle bundle = CachingAssetBundleManager.LockAssetBundle(url);

            if (null == bundle) {
                using (WWW download = new WWW(url)) {
                    // Waits for the download. On error, Complete gets null and the coroutine stops
                    // before any bundle is added.
                    yield return download;

                    if (!string.IsNullOrEmpty(download.error)) {
                        if (Complete != null) {
                            Complete(this, go);
                        }

                        yield break;
                    }

                    bundle = CachingAssetBundleManager.AddAssetBundle(url, download);

                    download.Dispose();
                }
            }

			// The bundle's main asset is cast to GameObject and instantiated. If that yields null,
			// the uncast main asset is instantiated as a second try.
			GameObject mainObj= (GameObject)bundle.mainAsset;

            go = (SpawnManager.Instantiate(mainObj)) as GameObject;

            if (null == go) {
                GCDDebug.LogError("ShouHuChongLoader, can not instantiate ShouHuChong1, URL=" + url);
                go = (SpawnManager.Instantiate(bundle.mainAsset)) as GameObject;

                if (null == go) {
                    GCDDebug.LogError("ShouHuChongLoader, can not instantiate ShouHuChong2, URL=" + url);
                }
            }

			if(mainObj != null && isCache)
			{
				Global.CacheShouHuChong(url, mainObj);
			}

            // The bundle is released right after instantiation, so this loader holds no bundle
            // once it finishes.
            CachingAssetBundleManager.ReleaseAssetBundle(url, isCache);
		}

		if (null != go) {		
			if (!HideGameEffect) {
				Global.AddSpecialGameObjects4Goods (go, ShouHuChongGoodsData.GoodsID, ToLayer, Scale);
				U3DUtils.ReplaceAlphaMaterials (go);
			}

			if (ReplaceChildLayer) {
				U3DUtils.ReplaceLayerInChildren (go, ToLayer);
			}
            //播剧情时先隐藏宠物
            if (AldaRix.GameFramework.Story.StoryController.IsPlayStorying)
            {
                go.SetActive(false);
            }
		}

		// Called with whatever was built, possibly null. Only this component is then destroyed,
		// leaving the model to the caller.
		if (Complete != null) {
			Complete (this, go);
		}

        GameObject.Destroy(this);
	}
}
