/*
 * Checks the role model loaders, the drag-to-turn model view, the depth-based render queue and the
 * dragon-egg countdown in a running game. Roles are pushed as other-role messages carrying chosen
 * goods. The tests wait for the model child "zhanshi(Clone)" that the loader attaches, then read
 * its mesh, layers and children. The standalone components are added to fresh GameObjects and
 * driven only by pumped frames.
 */
using System.Collections.Generic;
using System.Linq;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network.Protocol;
using AldaRix.GameEngine.Network.Tools;
using AldaRix.GameEngine.Sprite;
using DataProxy.Base;
using Server.Data;
using UnityEngine;
using Xunit;

/// <summary>
/// The roles' models built by their loaders, the dragged model view, the render queue and the dragon-egg countdown.
/// </summary>
public class LoadersTests : InGame
{
    /// <summary>
    /// Places the role at 750,550 on map 1 and returns once its model is attached, which takes
    /// several frames.
    /// </summary>
    GSprite Role(int id, params GoodsData[] goods)
    {
        server.Reply(TCPGameServerCmds.CMD_OTHER_ROLE, Proto(new RoleData { RoleID = id, RoleName = "R" + id, MapCode = 1, PosX = 750, PosY = 550, LifeV = 10, MaxLifeV = 10, GoodsDataList = goods.ToList() }));
        Loopback.Pump(() => scene.FindSprite("Role_" + id)?.The3DGameObject?.transform.Find("zhanshi(Clone)") != null);
        return scene.FindSprite("Role_" + id);
    }

    /// <summary>
    /// The first skinned mesh renderer's shared mesh name tells which model was merged in.
    /// </summary>
    static string Mesh(GSprite s) { return s.The3DGameObject.transform.Find("zhanshi(Clone)").GetComponents<SkinnedMeshRenderer>()[0].sharedMesh.name; }

    [Fact]
    public void ARolesModelMergesTheWornGodElseArmourWithTheEquipmentEffectsOnTheSpritesLayer()
    {
        Loopback.Pump(() => scene.GetLeader().The3DGameObject.transform.Find("zhanshi(Clone)") != null);
        // The leader wears nothing and keeps the base mesh.
        Assert.Equal("zhanshi:zhanshi", Mesh(scene.GetLeader()));
        // Role 9 wears 2101 and 2001 and carries 2201 unworn, so the armour mesh is chosen. Role
        // 11 also wears 2201 and gets the god mesh instead.
        GSprite armour = Role(9, new GoodsData { GoodsID = 2101, Using = 1 }, new GoodsData { GoodsID = 2201 }, new GoodsData { GoodsID = 2001, Using = 1 });
        Assert.Equal("zhanshi:Armor_2101", Mesh(armour));
        Transform model = armour.The3DGameObject.transform.Find("zhanshi(Clone)");
        Assert.Equal("Sprites", LayerMask.LayerToName(model.Find("jianguang").gameObject.layer));
        Assert.Equal("zhanshi:God_2201", Mesh(Role(11, new GoodsData { GoodsID = 2101, Using = 1 }, new GoodsData { GoodsID = 2201, Using = 1 })));
        // The role loader removes itself from the sprite once the model is built.
        Assert.Empty(armour.The3DGameObject.GetComponents<RoleLoader>());
    }

    [Fact]
    public void AFailingLoaderReportsNullOnceAndRemovesItself()
    {
        var go = new GameObject("Loading");
        var got = new List<GameObject>();
        // A loader on an object with no role data calls Complete with null. The extra frame
        // afterwards shows it is not called a second time.
        go.AddComponent<RoleLoader>().Complete = (l, model) => got.Add(model);
        Loopback.Pump(() => got.Count > 0 && go.GetComponents<RoleLoader>().Length == 0);
        Loopback.Pump(() => true);
        Assert.Equal(new GameObject[] { null }, got);
    }

    [Fact]
    public void AWornGuardianPetIsLoadedAboveTheRoleAndTheOldLoaderRunsIt()
    {
        // A worn 3001 hangs its pet two units above the role, on the Sprites layer. The same goods
        // unworn on role 13 brings no pet.
        GSprite role = Role(12, new GoodsData { GoodsID = 3001, Using = 1 });
        Loopback.Pump(() => role.The3DGameObject.GetComponents<ShouHuChongLoader>().Length == 0);
        Transform pet = role.The3DGameObject.transform.Cast<Transform>().Single(t => t.name.EndsWith("Pet_3001(Clone)"));
        Assert.Equal(2f, pet.localPosition.y);
        Assert.Equal("Sprites", LayerMask.LayerToName(pet.gameObject.layer));
        Assert.DoesNotContain(Role(13, new GoodsData { GoodsID = 3001 }).The3DGameObject.transform.Cast<Transform>(), t => t.name.Contains("Pet_"));
        GameObject old = null;
        // The old loader is given its goods directly and hands back a model whose animation loops.
        var loader = new GameObject("Old").AddComponent<ShouHuChongLoaderOld>();
        loader.ShouHuChongGoodsData = new GoodsData { GoodsID = 3001, Using = 1 };
        loader.Complete = (l, go) => old = go;
        Loopback.Pump(() => old != null);
        Assert.Equal(WrapMode.Loop, old.GetComponent<Animation>().wrapMode);
    }

    [Fact]
    public void DraggingTheModelViewTurnsItsOwnModelElseTheSharedOneByTheDragsX()
    {
        var shared = new GameObject("Shared").AddComponent<Show3DRoleModel>();
        var view = new GameObject("View").AddComponent<RoleModel3DShow>();
        view.show3DRoleModelNoStatic = new GameObject("Own").AddComponent<Show3DRoleModelNoStatic>();
        Loopback.Pump(() => true);
        // A drag of -30 in x turns the view's own model to 330 degrees, and the drag's y is
        // ignored. With no own model, a drag of 20 turns the shared one to 20.
        UICamera.Notify(view.gameObject, "OnDrag", new Vector2(-30, 5));
        Assert.Equal(330f, view.show3DRoleModelNoStatic.transform.localEulerAngles.y, 2);
        view.show3DRoleModelNoStatic = null;
        UICamera.Notify(view.gameObject, "OnDrag", new Vector2(20, 0));
        Assert.Equal(20f, shared.transform.localEulerAngles.y, 2);
    }

    [Fact]
    public void TheRenderQueueFollowsTheDepthSeenByTheMainCamera()
    {
        Transform cam = Camera.main.transform;
        var go = new GameObject("Glow");
        go.transform.position = cam.position + cam.forward * 10.7f;
        go.AddComponent<Renderer>();
        go.AddComponent<SetRenderQueue>();
        // The pump waits for the queue to move off 2000; at a depth of 10.7 in front of the camera
        // it becomes 2980.
        Loopback.Pump(() => go.GetComponent<Renderer>() != null && go.GetComponent<Renderer>().material.renderQueue != 2000);
        Assert.Equal(2980, go.GetComponent<Renderer>().material.renderQueue);
    }

    [Fact]
    public void TheDragonEggCountsDownEverySecondAndHidesAtTheEnd()
    {
        RoleDataProxy proxy = DataProxyInstance.GetInstance().roleDataProxy;
        proxy.openedDragonChipCount = 3;
        // Each end time leaves ten seconds of the real clock in which the text keeps its first digits.
        proxy.dragonEggTimeProcess = new TimeProcess(Global.GetCorrectLocalTime() + 99500);
        var panel = new GameObject("Egg").AddComponent<DragonEggMainPanel>();
        // 99500 ms is one minute and 39.5 seconds, shown as minutes and seconds; the description
        // object stays hidden.
        Loopback.Pump(() => System.Text.RegularExpressions.Regex.IsMatch(panel.lb_time.text, "^01:3\\d后可领取$"));
        Assert.False(panel.go_des.activeSelf);
        // 3609500 ms is one hour and 9.5 seconds, so the text gains an hour field.
        proxy.dragonEggTimeProcess = new TimeProcess(Global.GetCorrectLocalTime() + 3609500);
        Loopback.Pump(() => System.Text.RegularExpressions.Regex.IsMatch(panel.lb_time.text, "^01:00:0\\d后可领取$"));
        // An end time already past hides the label and stops the repeating repeatFun invoke.
        proxy.dragonEggTimeProcess = new TimeProcess(Global.GetCorrectLocalTime() - 1);
        Loopback.Pump(() => !panel.lb_time.gameObject.activeSelf);
        Assert.False(panel.IsInvoking("repeatFun"));
    }
}
