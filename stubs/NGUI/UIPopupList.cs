// Stand-in for the NGUI toolkit's UIPopupList: holds the items and the selection; a new selection notifies the receiver and the delegate.
using System.Collections.Generic;
using UnityEngine;

public class UIPopupList : MonoBehaviour
{
	public delegate void OnSelectionChange(string item);

	public List<string> items = new List<string>();
	public GameObject eventReceiver;
	public string functionName = "OnSelectionChange";
	public OnSelectionChange onSelectionChange;
	string mSelected = "";

	public string selection
	{
		get { return mSelected; }
		set
		{
			if (mSelected == value) return;
			mSelected = value;
			Notify();
		}
	}

	// As the toolkit does when the list is first shown: pick the first item, or announce the current one again.
	void Start()
	{
		if (string.IsNullOrEmpty(mSelected)) { if (items.Count > 0) selection = items[0]; }
		else Notify();
	}

	void Notify()
	{
		if (eventReceiver != null && !string.IsNullOrEmpty(functionName))
			eventReceiver.SendMessage(functionName, mSelected, SendMessageOptions.DontRequireReceiver);
		if (onSelectionChange != null) onSelectionChange(mSelected);
	}
}
