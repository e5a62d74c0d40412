/*
 * Turns a shown role model about the vertical axis on OnDrag, using the assigned
 * Show3DRoleModelNoStatic if set, otherwise Show3DRoleModel.Instance.
 */
using UnityEngine;

public class RoleModel3DShow : MonoBehaviour
{
	public Show3DRoleModelNoStatic  show3DRoleModelNoStatic;
	public void Awake()
	{
	}


	void OnDrag (Vector2 delta)
	{
		if(show3DRoleModelNoStatic != null )
		{
			GameObject go = show3DRoleModelNoStatic.gameObject;
			if(null != go)
			{
				// Rotates by |delta.x| degrees, with the axis picked by sign: delta.x = -5 turns 5
				// degrees about Vector3.down.
				go.transform.Rotate( delta.x > 0 ? Vector3.up :Vector3.down , Mathf.Abs(delta.x));
			}
		}
		else
		{
			if (Show3DRoleModel.Instance != null && Show3DRoleModel.Instance.gameObject != null)
			{
				GameObject go = Show3DRoleModel.Instance.gameObject;
				if(null != go)
				{
					go.transform.Rotate( delta.x > 0 ? Vector3.up :Vector3.down , Mathf.Abs(delta.x));
				}
			}

		}

	}
}
