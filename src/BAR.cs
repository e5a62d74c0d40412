/*
 * Shows a value against a maximum by setting the front sprite's x scale in proportion and writing
 * current/max into the label.
 */
using UnityEngine;

/// <summary>
/// 伤害条
/// </summary>
public class BAR : MonoBehaviour
{

	public UISprite m_BG;
	public UISprite m_FRONT;
	public UILabel m_txt;

	/// <summary>
	/// Full x scale of the front sprite, reached when current equals max.
	/// </summary>
	public int InitBarMax;
	public int max = 100;		//最大值
	public int current = 10;	//当前值

	void Start ()
	{
	}

	// 设置max
	private void SetMax (int max)
	{
		this.max = max;
	}

	// 设置当前生命值
	private void SetCurrent (int current)
	{
		this.current = current;
	}


	/// <summary>
	/// 设置值
	/// </summary>
	/// <param name="current">当前值</param>
	/// <param name="max">最大值</param>
	public void SetValue (int current, int max)
	{
		SetCurrent (current);
		SetMax (max);
		// Without both sprites, the stored values change but neither the bar nor the text is
		// updated.
		if (m_FRONT != null && m_BG != null) {
			SetBarW ();
		}
	}

	/// <summary>
	/// Editor menu entry that reapplies the current and max set in the inspector.
	/// </summary>
	[ContextMenu ("TEST")]
	void TEST ()
	{
		SetValue (current, max);
	}
	// 改变BG和FG的分配
	private void SetBarW ()
	{
		// The width is current/max of InitBarMax. For example, current 10, max 100 and InitBarMax
		// 200 give 0.1 × 200 = 20; the y and z scales are kept.
		float percentage = current * 1f / (max * 1f);
		float w = percentage * InitBarMax;
		m_FRONT.transform.localScale = new Vector3 (w, m_FRONT.transform.localScale.y, m_FRONT.transform.localScale.z);

		m_txt.text = current + "/" + max;
	}

	void Update ()
	{

	}
}
