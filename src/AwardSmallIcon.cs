/*
 * Renders one reward entry: SetData takes an AwardSmallIconData, shows its sprite at pixel size
 * and writes its value as text.
 */
using UnityEngine;

public class AwardSmallIcon : MonoBehaviour, IRenderer
{
	public enum IconType
	{
		Exp,
		Jinbi,
		Zaohua,
	}

	public UISprite m_Sprite;
	public UILabel m_Label;

	AwardSmallIconData renderData;

	void Start ()
	{
	
	}
	
	void Update ()
	{
	
	}

	#region IRenderer implementation

	public void SetData (object data)
	{
		// Anything other than AwardSmallIconData leaves the display unchanged but clears the
		// stored data, so GetData then returns null.
		renderData = data as AwardSmallIconData;
		if (renderData != null) {
			m_Sprite.spriteName = renderData.GetSprName ();
			m_Sprite.MakePixelPerfect ();
			m_Label.text = renderData.value.ToString ();
		}
	}

	public object GetData ()
	{
		return renderData;
	}

	#endregion
}
