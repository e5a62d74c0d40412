 /*
  * Each frame, while both the global joystick and the label are set, shows the joystick position
  * and the angle Global computes from it.
  */
 using AldaRix.GameEngine.Logic;
using UnityEngine;

 

public class ShowJoytickInfo : MonoBehaviour
{

    public UILabel label;

	private void  Start()
    {
		
	}

    private void Update()
    {
        if (null != Global.Joystick && null != label)
        {
            // Each axis is scaled by 100 and truncated before the angle is computed, so x 0.567
            // becomes 56.
            var angle = Global.GetAngle((int)(Global.Joystick.position.x*100), (int)(Global.Joystick.position.y*100));
            label.text = string.Format("joystick.position={0}, angle={1}", Global.Joystick.position, angle);
        }
    }
}
