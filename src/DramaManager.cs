/*
 * Lazily created singleton that lets only one drama play at a time: CurDramaID is -1 when idle,
 * and both create methods refuse while it holds another id. A drama is chosen directly by id, or
 * by mode and time parameter, through Global lookups. Its ResName attribute becomes the resource
 * path Drama/<ResName>, and it is loaded under the name Drama_<id>. DramaComplete frees the slot
 * again and may show a hint or start the flying image animation from the drama's config.
 */
using UnityEngine;
using AldaRix.GameFramework.Logic;
using System.Xml.Linq;
using Global = AldaRix.GameEngine.Logic.Global;
using U3DUtils = AldaRix.GameEngine.Logic.U3DUtils;
using static BasePlayZone;

public class DramaManager
{
	static DramaManager m_instance  = null;
	int m_nCurDramaID = -1;
	public static DramaManager Instance
	{
		get
		{
			if (m_instance == null)
			{
				m_instance = new DramaManager();
			}
			
			return m_instance;
		}
	}
	
	public int CurDramaID{
		get{ return m_nCurDramaID; }
	}
	
	public bool CreateDramaByID(int dramaID)
	{
		if(m_nCurDramaID != -1)
		{
			GCDDebug.Log("CreateDramaByID: drama is playing");
			return false;
		}
		
		XElement item = Global.GetDramaItemByID(dramaID);
		if(item != null)
		{
			// The id is claimed before loading starts, so any request made while this drama loads
			// or plays is refused.
			m_nCurDramaID = dramaID;
			
			string strResName = Global.GetXElementAttributeStr(item, "ResName");
			string strDramaFullName = string.Format("Drama/{0}", strResName);
			
			U3DUtils.LoadDrama(string.Format("Drama_{0}", m_nCurDramaID), strDramaFullName, null, null);
			return true;
		}
		
		return false;
	}
	
	public bool CreateDramaByMode(int mode, int timeParameters)
	{
		if(m_nCurDramaID != -1)
		{
			GCDDebug.Log("CreateDramaByMode: drama is playing");
			return false;
		}
		
		int nDramaID = Global.GetDramaItemByMode(mode, timeParameters);
		if(nDramaID != -1)
		{
			m_nCurDramaID = nDramaID;
			
			XElement item = Global.GetDramaItemByID(m_nCurDramaID);
			string strResName = Global.GetXElementAttributeStr(item, "ResName");
			string strDramaFullName = string.Format("Drama/{0}", strResName);
			
			U3DUtils.LoadDrama(string.Format("Drama_{0}", m_nCurDramaID), strDramaFullName, null, null);
			return true;
		}
		
		return false;
	}
	
	public void DramaComplete()
	{
		XElement item = Global.GetDramaItemByID(m_nCurDramaID);
		if(item != null)
		{
			int nPostWizardID = Global.GetXElementAttributeInt(item, "PostWizardID");
			int nPostOpenID = Global.GetXElementAttributeInt(item, "PostOpenID");
			
			// PostWizardID takes priority; PostOpenID is used only when there is no positive
			// wizard id. With neither, nothing follows.
			if(nPostWizardID > 0)
			{
				SystemHelpMgr.ShowHint(nPostWizardID, 0);
			}
			else if(nPostOpenID > 0)
			{
				GongnengYugaoMgr.ReadyFlyingImgAnimation(GlobalPlayZone, nPostOpenID);
			}
		}
		
		m_nCurDramaID = -1;
	}
}
