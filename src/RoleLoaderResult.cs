using UnityEngine;

/// <summary>
/// One equipped goods a RoleLoader found: its bundle address, the bundle (null when the equipment is cached) and the goods.
/// </summary>
public class RoleLoaderResult
{
    public string Url;
    public AssetBundle MyAssetBundle;
    public Server.Data.GoodsData MyGoodsData;
}
