/*
 * Loads the model for one item, ShouHuChongGoodsData, and passes the instance to Complete. The
 * resource name comes from Global.GetGoods3DResNameByID. The model is then taken from the Global
 * cache or by instantiating a held or downloaded asset bundle's main asset. The instance gets item
 * effects, alpha materials, a looping "Run" animation and the target layer. A missing item, empty
 * resource name or download error ends the coroutine early with Complete given null.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using AldaRix.GameEngine.Logic;
using Server.Data;
using UnityEngine;

/// <summary>
/// Shou hu chong loader old complete.
/// </summary>
public delegate void ShouHuChongLoaderOldComplete(ShouHuChongLoaderOld uiControl, GameObject go);


/// <summary>
/// Shou hu chong loader old.
/// </summary>
public class ShouHuChongLoaderOld :TTMonoBehaviour {
    private const bool OpenOrCloseCache = false;
	public GoodsData ShouHuChongGoodsData;
	public string EmptyName;
	public int Occupation;
	public ShouHuChongLoaderOldComplete Complete;
	public bool ReplaceChildLayer;
	public bool HideGameEffect;
	public bool isCache=false;
	#region 加载参数
	public int ToLayer = -1;
	public float Scale = 1f;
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
		StartCoroutine(StartDownload(),CoroutineException);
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
		
		// No item, or an item not in use, means Complete gets null right away.
		if (ShouHuChongGoodsData == null || ShouHuChongGoodsData.Using <= 0) {
			if (Complete != null) {
				Complete (this, go);
			}
			
			yield break;
		}		
		string resName=Global.GetGoods3DResNameByID(ShouHuChongGoodsData.GoodsID);
		
		if (string.IsNullOrEmpty (resName)) {
			
			if (Complete != null) {
				Complete (this, go);
			}
			
			yield break;
		}
		string url = Global.WebPath(string.Format("Equip/{0}", resName));
		

		// A cached instance skips bundle loading entirely.
		go = Global.GetCacheShouHuChong (url);
		
		if (go == null) {
			AssetBundle bundle = CachingAssetBundleManager.LockAssetBundle (url);
			
			if (null == bundle) {
				using (WWW download = new WWW(url)) {
					// Waits for the download. An error reports null and stops before the bundle is
					// added.
					yield return download;
					
					if (!string.IsNullOrEmpty(download.error)) {
						if (Complete != null) {
							Complete (this, go);
						}
						
						yield break;
					}
					
					bundle = CachingAssetBundleManager.AddAssetBundle (url, download);
					
					download.Dispose ();
				}
			}
			
			// The main asset is instantiated as a GameObject. If that yields null, the uncast main
			// asset is tried again.
			GameObject mainObj= (GameObject)bundle.mainAsset;
			
			go = (SpawnManager.Instantiate(mainObj)) as GameObject;
			
			if (null == go) {
				GCDDebug.LogError("ShouHuChongLoader, can not instantiate ShouHuChong1, URL=" + url);
				go = (SpawnManager.Instantiate (bundle.mainAsset)) as GameObject; 
				
				if (null == go) {
					GCDDebug.LogError("ShouHuChongLoader, can not instantiate ShouHuChong2, URL=" + url);
				}
			}
			
			if(mainObj != null && isCache)
			{
				Global.CacheShouHuChong (url, mainObj);
			}
			
			// The bundle is released as soon as the instance exists.
			CachingAssetBundleManager.ReleaseAssetBundle (url,isCache);
			
		} 
		
		if (null != go) {		
			if (!HideGameEffect) {
				Global.AddSpecialGameObjects4Goods (go, ShouHuChongGoodsData.GoodsID, ToLayer, Scale);
				U3DUtils.ReplaceAlphaMaterials (go);
			}
			// A model with an Animation component is set to loop and cross-faded to its "Run"
			// clip.
			Animation ani = go.GetComponent<Animation>();
			if (null != ani)
			{ 
				ani.wrapMode = WrapMode.Loop;
				ani.CrossFade("Run");
			}
			if (ReplaceChildLayer) {
				U3DUtils.ReplaceLayerInChildren (go, ToLayer);
			}
		}
		
		// Complete may receive null here. Afterwards only this component is destroyed.
		if (Complete != null) {
			Complete (this, go);
		}
		
		GameObject.Destroy (this);
	}
}
