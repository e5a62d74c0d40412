/*
 * Shows one battle task's title and progress, read from the role's battle task dictionary. Once
 * progress reaches the target, the description label becomes a clickable award request. SetData
 * fills the labels and sets CanPickAward, and Clear hides the item and resets that state. The
 * click handler registered in Start sends the stored TaskID only while CanPickAward is true.
 */
using DataProxy.Base;
using System;
using System.Collections.Generic;
using UnityEngine;

public class Battle2TaskItem : MonoBehaviour
{
    public UILabel m_LbTitle;
    public UILabel m_LbDes;

    private bool CanPickAward;
    private int TaskID = -1;
    void Start()
    {
        UIEventListener.Get(m_LbDes.gameObject).onClick = obj =>
            {
                if (CanPickAward)
                {
                    AldaRix.GameEngine.Network.GameInstance.Game.RequestPickNextBattleTask(TaskID);
                }
            };

    }

    void Update()
    {
    }

    public void Clear(int taskID)
    {
        gameObject.SetActive(false);
        m_LbDes.text = string.Empty;
        m_LbTitle.text = string.Empty;
        TaskID = -1;
        CanPickAward = false;
    }
    public void SetData(int tID,int status)
    {
        gameObject.SetActive(true);
        TaskID = tID;
        Dictionary<int, BattleTaskData> taskIdAndData = DataProxyInstance.GetInstance().roleDataProxy.dict_BattleTask;
        if(taskIdAndData.ContainsKey(tID))
        {
            BattleTaskData taskData = taskIdAndData[tID];
            m_LbTitle.text = taskData.Title;
            if(taskData.TargetType == 0)//表示需要杀凶兽
            {
                // TargetID holds '|'-separated monster IDs, and the side decides which one is
                // used: "10|20" with BattleWhichSide 2 parses to 20.
                int tarGetMonsterID = int.Parse(taskData.TargetID.Split('|')[GetTargetIDIndex()]);
                MonsterVO monster = ConfigMonsters.GetMonsterXmlNodeByID(tarGetMonsterID);
                if(monster != null)
                {
                    // Description is used as a format string, and its {0} receives the
                    // green-tagged monster name plus progress such as "(3/10)".
                    m_LbDes.text = string.Format(taskData.Description, "[00ff00]" + monster.SName + "[-] " + string.Format("({0})", status + "/" + taskData.TargetNum));
                }
                else
                {
                    throw new Exception(tarGetMonsterID + " is not exist");
                }
            }
            else
            {
                m_LbDes.text = taskData.Description +" "+ string.Format("({0})", status + "/" + taskData.TargetNum);
            }
            // Meeting or passing the target replaces the progress text with a localized string and
            // enables the click.
            if(status >= taskData.TargetNum)
            {
                m_LbDes.text = AldaRix.GameEngine.Logic.Global.GetLanguagesByName("Battle2TaskItem_djlqjl");
                CanPickAward = true;
            }
            else
            {
                CanPickAward = false;
            }
        }
        else
        {
            // TaskID was already stored above, so an unknown ID throws after changing it.
            throw new Exception(tID + " is not exist");
        }
    }


    int GetTargetIDIndex()
    {
        if (AldaRix.GameEngine.Logic.Global.Data.roleData.BattleWhichSide ==  1)
        {
            return 0;
        }
        else if (AldaRix.GameEngine.Logic.Global.Data.roleData.BattleWhichSide == 2)
        {
            return 1;
        }
        // Any side other than 1 or 2 falls back to the first entry.
        return 0;
    }
}
