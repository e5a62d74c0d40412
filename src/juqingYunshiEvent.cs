/*
 * Each frame, checks the listed objects, and the first one found with local x at least 26 and y at
 * or below -24.99 fires a shock at its position and is removed. Once the list is empty, it kills
 * with argument 1 and destroys its own object.
 */
using System.Collections.Generic;
using UnityEngine;
using AldaRix.GameEngine.Data;
using AldaRix.GameEngine.Logic;
using AldaRix.Drawing;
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
                   list.Remove(list[i]);
                   // Returning right after the removal keeps the loop from indexing past the
                   // shortened list, so at most one object fires per frame.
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
