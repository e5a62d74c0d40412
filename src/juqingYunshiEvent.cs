using System.Collections.Generic;
using UnityEngine;
using HSUnityEngine;
using AldaRix.GameEngine.Data;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Logic.UI;
using AldaRix.GameEngine.Logic.Net;
using AldaRix.GameEngine.Logic.Chroma;
using AldaRix.GameEngine.Logic.Effect;
using AldaRix.GameEngine.Logic.AI;
using AldaRix.GameEngine.Logic.Skill;
using AldaRix.GameEngine.Logic.PlayZone.Interface;
using AldaRix.GameEngine.Logic.ResourcesDynamicLoader;
using AldaRix.Resource;
using AldaRix.GameEngine.Logic.Resource;
using AldaRix.GameEngine.Logic.Camera;
using AldaRix.File;
using AldaRix.GameCommon;
using AldaRix.GameEngine.Logic.Interface;
using AldaRix.Drawing;
using AldaRix.GameEngine.Logic.UnityPreferences;
using AldaRix.GameEngine.Logic.AssetBundlePackager;
using AldaRix.GameEngine.Logic.Download;
using AldaRix.GameEngine.Logic.Cache;
using AldaRix.GameFramework.StateMachine;
/// <summary>
/// Watches the listed falling objects. One whose local x is at least 26 and local y is at most
/// -24.99 fires a shock at its position and is dropped.
/// </summary>
public class juqingYunshiEvent : MonoBehaviour
{
    private int index;
    public List<GameObject> list;

    public int shockDistance = 500;
    public int effectRange = 1500;

    private void  fireEvent(GameObject go)
    {
        ModelCtrlWrapper.Instance.Fire(go.transform.position , shockDistance,effectRange);
    }

    private void  Update()
    {
        int len= list.Count;
        // When the list is empty, the bridge units are killed and this object is destroyed. The
        // loop below does nothing for a length of zero.
        if (len == 0)
        {
            alldie();
        }
        for(int i=0;i<len;i++)
        {
            Vector3 _localPos= list[i].transform.localPosition;
            if(_localPos.x>=26f)
            {
               if(list[i].transform.localPosition.y<=-24.99f)
               {
                   fireEvent(list[i]);
                   // Returning right after the removal handles at most one object per frame and
                   // never reads the shifted indices.
                   list.Remove(list[i]);
                   return;
               }
            }

        }

    }

    private void  alldie()
    {
        ModelCtrlWrapper.Instance.KillAllInbridge(1);
        Destroy(base.gameObject);
    }

}
