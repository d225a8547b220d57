// Stand-in for the NGUI toolkit's UIInput: a text field mirrored to its label; while selected it takes Input.inputString.
using UnityEngine;

public class UIInput : MonoBehaviour
{
	public int maxChars;
	UILabel mLabel;
	string mText = "";
	string mDefault = "";
	int mSelectFrame = -1;

	// Found among the children, or made, when the scene gave none.
	public UILabel label
	{
		get
		{
			if (mLabel == null) mLabel = GetComponentInChildren<UILabel>();
			if (mLabel == null) { mLabel = NGUITools.AddChild(gameObject).AddComponent<UILabel>(); mLabel.name = "Label"; }
			return mLabel;
		}
		set { mLabel = value; }
	}

	public string text
	{
		get { return mText; }
		set
		{
			mText = value ?? "";
			if (maxChars > 0 && mText.Length > maxChars) mText = mText.Substring(0, maxChars);
			UpdateLabel();
		}
	}

	public string defaultText
	{
		get { return mDefault; }
		set { mDefault = value ?? ""; UpdateLabel(); }
	}

	public bool selected
	{
		get { return UICamera.selectedObject == gameObject; }
		set
		{
			if (value) UICamera.selectedObject = gameObject;
			else if (selected) UICamera.selectedObject = null;
		}
	}

	void UpdateLabel()
	{
		label.text = (mText.Length == 0 && !selected) ? mDefault : mText;
	}

	// A box selected during a frame takes the typed keys from the next frame on: that frame's keys reached the box before it.
	void OnSelect(bool isSelected)
	{
		if (isSelected) mSelectFrame = UnityHost.frameCount;
		UpdateLabel();
	}

	void Update()
	{
		if (!selected || mSelectFrame == UnityHost.frameCount) return;
		string s = Input.inputString;
		if (!string.IsNullOrEmpty(s)) gameObject.SendMessage("OnInput", s, SendMessageOptions.DontRequireReceiver);
	}

	// Typed characters: backspace deletes, Enter ends the input.
	void OnInput(string input)
	{
		if (!selected || !enabled) return;
		string s = mText;
		bool submit = false;
		foreach (char c in input)
		{
			if (c == '\b') { if (s.Length > 0) s = s.Substring(0, s.Length - 1); }
			else if (c == '\r' || c == '\n') submit = true;
			else if (c >= ' ' && (maxChars <= 0 || s.Length < maxChars)) s += c;
		}
		text = s;
		if (submit) selected = false;
	}
}
