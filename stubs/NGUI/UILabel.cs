// Stand-in for the NGUI toolkit's UILabel: holds the label's text, font and outline.
using System.Text.RegularExpressions;
using UnityEngine;

public class UILabel : UIWidget
{
	public enum Effect { None, Outline }

	public UIFont font;
	public Effect effectStyle = Effect.None;
	public Color effectColor = Color.black;
	public Vector2 effectDistance = Vector2.one;
	string mText = "";

	public string text
	{
		get { return mText; }
		set { if (value != null) mText = value; }
	}

	// Printed size in font units: full-width characters are 1 wide, others 0.5, lines 1 high; colour codes take no room.
	public override Vector2 relativeSize
	{
		get
		{
			string s = Regex.Replace(mText, @"\[([0-9a-fA-F]{6}|-)\]", "");
			if (s.Length == 0) return Vector2.one;
			string[] lines = s.Split('\n');
			float w = 0f;
			foreach (string line in lines)
			{
				float lw = 0f;
				foreach (char c in line) lw += c >= 0x2E80 ? 1f : 0.5f;
				if (lw > w) w = lw;
			}
			return new Vector2(w, lines.Length);
		}
	}
}
