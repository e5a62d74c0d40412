/*
 * Wraps a single wrapping text block in a control, so callers set its formatted text, height and
 * width through write-only properties.
 */
using AldaRix.GameEngine.SilverLight;
using AldaRix.GameEngine.Logic;
using U3D = AldaRix.GameEngine.Logic.U3DUtils;
using AldaRix.GameFramework;
using AldaRix.GameFramework.Logic;

public class RecordItem : UserControl
{
	private GTextBlockEx textEx = new GTextBlockEx(string.Empty, 0xffffff, -1, -1, -1, 0);

	public RecordItem ()
	{
		this.Container.Children.Add ((UnityEngine.Component)this.textEx);
		this.textEx.TextWrapping = TextWrapping.Wrap;
	}

	public string Text
	{
		set { Super.FormatTextBlockEx2 (this.textEx, value); }
	}

	public double BodyHeight
	{
		set { this.textEx.TextHeight = value; }
	}

	public double BodyWidth
	{
		set
		{
			this.textEx.TextWidth = value;
			// Both widths take the same value, so wrapping and body layout agree.
			this.textEx.BodyWidth = value;
		}
	}
}
