/*
 * Starts drama DramaID when an object named Leader enters the box collider, then destroys this
 * component so it fires once. The collider is enabled at Awake only if Trigger is already set.
 */
using UnityEngine;

public class DramaTrigger : MonoBehaviour 
{
	public int DramaID;
	bool m_bTrigger = false;
	public bool Trigger
	{
		set
		{
			m_bTrigger = value;
		}
		
		get
		{
			return m_bTrigger;
		}
	}
	
	void Awake()
	{
		BoxCollider collider = GetComponent<BoxCollider>();
		if(null != collider)
		{
			collider.enabled = Trigger;
		}
	}
	
	void OnTriggerEnter(Collider collider)
	{
		if(collider.transform.name == "Leader")
		{
			// trigger
			DramaManager.Instance.CreateDramaByID(DramaID);
			
			// destroy
			Destroy(this);
		}
	}
}
