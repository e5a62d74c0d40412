/*
 * Shows one attribute row comparing an old and a new value as percentages, with an arrow marking
 * the direction of change.
 */
using UnityEngine;

public class PVPAddAttItem : MonoBehaviour {

    public UILabel m_LbTitle;
    public UILabel m_LbOld;
    public UILabel m_LbNew;
    public UISprite m_SpArrow;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// obj holds the title, old value and new value in that order, both values as fractions, so
    /// "0.25" shows as "25%". The arrow points up or down when the new value is larger or smaller,
    /// and is hidden when they are equal or the new value is empty.
    /// </summary>
    public void SetValue(string[] obj)
    {
        m_LbTitle.text = obj[0];
        m_LbOld.text = parsePercent(obj[1]);
        m_LbNew.text = parsePercent(obj[2]);

        m_SpArrow.gameObject.SetActive(true);
        if (obj[2] != string.Empty)
        {
            if (float.Parse(obj[2]) > float.Parse(obj[1]))
            {
                m_SpArrow.spriteName = "up";
            }
            else if (float.Parse(obj[2]) < float.Parse(obj[1]))
            {
                m_SpArrow.spriteName = "down";
            }
            else
            {
                m_SpArrow.gameObject.SetActive(false);
            }
        }
        else
        {
            m_SpArrow.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Empty stays empty; any other value must parse as a float or float.Parse throws.
    /// </summary>
    private string parsePercent(string v)
    {
        if (v != string.Empty)
        {
            return (float.Parse(v) * 100).ToString() + "%";
        }
        return string.Empty;
    }
}
