/*
 * Pairs a reward type with an amount and names the sprite for that type.
 */
using UnityEngine;

public class AwardSmallIconData
{
	public AwardSmallIcon.IconType type ;
	public int value ;

	public AwardSmallIconData (AwardSmallIcon.IconType type, int value)
	{
		this.type = type;
		this.value = value;
	}

	/// <summary>
	/// Jinbi and any value outside the enum both map to the same sprite name.
	/// </summary>
	public string GetSprName ()
	{
		if (type == AwardSmallIcon.IconType.Zaohua) {
			return "xinghun";
		} else if (type == AwardSmallIcon.IconType.Exp) {
			return "exp";
		}else if(type == AwardSmallIcon.IconType.Jinbi){
			return "bindmoney";
		}
		return "bindmoney";
	}
}
