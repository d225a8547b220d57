/*
 * Gives six named menu buttons a hover highlight. Each button's child named Sprite appears while
 * the pointer is over the button and hides again on click. Open and Close only show or hide the
 * window.
 */
using UnityEngine;

public class ChooseSystemWindow : MonoBehaviour {
	
	// Use this for initialization
	void Awake () {
		// Only children with one of these six names are wired. Every other child is ignored.
		this.transform.localPosition = Vector3.zero;
		Transform[] trans = this.transform.GetComponentsInChildren<Transform>();
		foreach(Transform child in trans)
		{
			if(child.name == "Attribute Button")
			{
				AddBtnEvent(child);
			}
			else if(child.name == "Item Button")
			{
				AddBtnEvent(child);
			}
			else if(child.name == "Map Button")
			{
				AddBtnEvent(child);
			}
			else if(child.name == "Skill Button")
			{
				AddBtnEvent(child);
			}
			else if(child.name == "System Button")
			{
				AddBtnEvent(child);
			}
			else if(child.name == "Task Button")
			{
				AddBtnEvent(child);
			}
		}
	}
	
	/// <summary>
	/// The listener sits on the button itself, and its Sprite child starts hidden.
	/// </summary>
	void AddBtnEvent(Transform child)
	{
		GameObject go = child.Find("Sprite").gameObject;
		UIEventListener listener = UIEventListener.Get(child.gameObject);
		listener.onHover += OnHoverBtn;
		listener.onClick += OnClickBtn;
		go.SetActive(false);
	}
	
	void OnClickBtn(GameObject go)
	{
		// Hides the highlight on click even while the pointer is still over the button.
		go.transform.Find("Sprite").gameObject.SetActive(false);
	}
	
	public void Open()
	{
		this.gameObject.SetActive(true);
	}
	
	public void Close()
	{
		this.gameObject.SetActive(false);
	}
	
	public void OnHoverBtn(GameObject go,bool isShow)
	{
		
		go.transform.Find("Sprite").gameObject.SetActive(isShow); 
	}
}
