/*
 * Each test builds one UI script on new game objects, advances the test host by frames or seconds,
 * and checks what the script changed on its sprites, labels, colliders or transforms. The bar and
 * the fade are handed Receiver's object and the method name "Done". They call back by that name,
 * and Receiver's counter and last sender show how often they did and which component it was.
 */
using UnityEngine;
using Xunit;

// The UI scripts: bars, prompts, fades, digits, tabs, traps, model drag, backdrop.
public class UiJobsTests : HostTest
{
	class Receiver : MonoBehaviour
	{
		public int calls;
		public object last;
		/// <summary>
		/// Done takes the sender so a test can check, with Assert.Same, which component sent the
		/// message.
		/// </summary>
		void Done(object sender) { calls++; last = sender; }
	}

	[Fact]
	public void BarFillFollowsTheScaleTweenAndTellsTheReceiverWhenDone()
	{
		MyTweenScale bar = null;
		UISprite sprite = null;
		Receiver receiver = null;
		// All the bar's parts are created and wired inside UnityHost.SetUp, and only then is the
		// first frame run.
		UnityHost.SetUp(() =>
		{
			GameObject go = new GameObject("HpBar");
			sprite = new GameObject("Fill").AddComponent<UISprite>();
			receiver = new GameObject("Receiver").AddComponent<Receiver>();
			bar = go.AddComponent<MyTweenScale>();
			bar.MySprite = sprite;
			bar.isSpUseEffect = true;
			bar.eventReceiverObj = receiver.gameObject;
			bar.callWhenFinishedFun = "Done";
		});
		UnityHost.RunFrame();

		// Lowering the value to 0.3 starts a tween, so after 0.5 s the fill must still be on its
		// way down: anywhere from 0.31 to 0.99, with no callback yet.
		bar.CurrentUIValue = 0.3f;
		Run(0.5f);
		Assert.InRange(sprite.fillAmount, 0.31f, 0.99f);
		Assert.Equal(0, receiver.calls);

		// At 1.1 s in total the tween is over: the fill rests at 0.3, saveUIValue holds it, and
		// the bar has called Done exactly once with itself as sender.
		Run(0.6f);
		Assert.Equal(0.3f, sprite.fillAmount, 3);
		Assert.Equal(0.3f, bar.saveUIValue);
		Assert.Equal(1, receiver.calls);
		Assert.Same(bar, receiver.last);

		// a rise above the last finished value is shown at once, without a tween
		bar.CurrentUIValue = 0.8f;
		UnityHost.RunFrame();
		Assert.Equal(0.8f, sprite.fillAmount, 3);
	}

	[Fact]
	public void TimedPromptShowsItsTextThenHidesItself()
	{
		GameObject go = new GameObject("Prompt");
		UILabel label = new GameObject("Label").AddComponent<UILabel>();
		label.transform.parent = go.transform;
		go.AddComponent<UIAnchor>();
		ShowTimeLabelPrompt prompt = go.AddComponent<ShowTimeLabelPrompt>();
		prompt.InitAwake();

		prompt.ShowNGUIText("Saved", 2f);
		Assert.Equal(UIAnchor.Side.Bottom, go.GetComponent<UIAnchor>().side);
		// At 1.5 s into a 2 s display the text is still up. By 2.5 s the label is emptied and the
		// object is hidden.
		Run(1.5f);
		Assert.Equal("Saved", label.text);
		Assert.True(go.activeSelf);

		Run(1f);
		Assert.Equal("", label.text);
		Assert.False(go.activeSelf);
	}

	[Fact]
	public void FadeOutSendsItsMessageOnceWhenOpaque()
	{
		Receiver receiver = new GameObject("Ship").AddComponent<Receiver>();
		CameraFadeInOrOut fade = new GameObject("Fade").AddComponent<CameraFadeInOrOut>();
		fade.eventObj = receiver.gameObject;
		fade.cameraOutFunName = "Done";
		UnityHost.RunFrame();

		fade.FadeOut();
		// The message must arrive between 0.5 s and 1.5 s. A further second then must not send it
		// a second time.
		Run(0.5f);
		Assert.Equal(0, receiver.calls);
		Run(1f);
		Assert.Equal(1, receiver.calls);
		Assert.Same(fade, receiver.last);
		Run(1f);
		Assert.Equal(1, receiver.calls);
	}

	[Fact]
	public void ImageNumberShowsEachDigitInItsSlotAndHidesSmallValues()
	{
		GameObject go = new GameObject("Number");
		UISprite[] slots = new UISprite[4];
		for (int i = 0; i < slots.Length; i++)
		{
			slots[i] = new GameObject("ImgNum" + i).AddComponent<UISprite>();
			slots[i].transform.parent = go.transform;
		}
		ImageNumberSet number = go.AddComponent<ImageNumberSet>();
		number.InitAwake();

		// For 305 the three digits go into slots 0 to 2, one sprite each, and the unused fourth
		// slot is hidden.
		number.SetShowNumber(305);
		Assert.Equal("zd_60", slots[0].spriteName);
		Assert.Equal("zd_65", slots[1].spriteName);
		Assert.Equal("zd_58", slots[2].spriteName);
		Assert.True(slots[2].gameObject.activeSelf);
		Assert.False(slots[3].gameObject.activeSelf);

		number.SetShowNumber(1);
		Assert.False(slots[0].gameObject.activeSelf);
	}

	[Fact]
	public void ShopTabIsHighlightedAtTheEndOfTheFrame()
	{
		GameObject bar = new GameObject("Titles");
		UIImageButton[] tabs = new UIImageButton[3];
		for (int i = 0; i < tabs.Length; i++)
		{
			GameObject tab = new GameObject("Button" + i);
			tab.transform.parent = bar.transform;
			tab.AddComponent<BoxCollider>();
			new GameObject("Sprite").transform.parent = tab.transform;
			tabs[i] = tab.AddComponent<UIImageButton>();
			tabs[i].target = tab.transform.Find("Sprite").gameObject.AddComponent<UISprite>();
			tabs[i].normalSprite = "normal";
			tabs[i].pressedSprite = "pressed";
		}
		ShopTitleManage titles = bar.AddComponent<ShopTitleManage>();
		titles.InitAwake();

		// The highlight is applied later in the frame, so directly after the call the tab's sprite
		// is still unset.
		titles.SetIndexShowItemList(1);
		Assert.Null(tabs[1].target.spriteName);
		UnityHost.RunFrame();
		// The chosen tab shows its pressed sprite, sits 6 units lower and loses its collider,
		// while the other tabs keep the normal sprite.
		Assert.Equal("pressed", tabs[1].target.spriteName);
		Assert.Equal(-6f, tabs[1].transform.localPosition.y);
		Assert.False(tabs[1].GetComponent<BoxCollider>().enabled);
		Assert.Equal("normal", tabs[0].target.spriteName);

		// Index 5 is past the three tabs, and tab 1 stays highlighted.
		titles.SetIndexShowItemList(5);
		UnityHost.RunFrame();
		Assert.Equal("pressed", tabs[1].target.spriteName);
	}

	[Fact]
	public void GasTrapTurnsOnAndOffOnItsTimer()
	{
		GameObject trap = new GameObject("Trap");
		GameObject gas = new GameObject("E_DiGongpendu");
		gas.transform.parent = trap.transform;
		HandleGas handle = trap.AddComponent<HandleGas>();
		handle.OpenTime = 3;

		// The gas is off after the first frame and on after the second. It is still on at 1.5 s
		// and off again by 2.1 s.
		UnityHost.RunFrame();
		Assert.False(gas.activeSelf);
		UnityHost.RunFrame();
		Assert.True(gas.activeSelf);
		Run(1.5f);
		Assert.True(gas.activeSelf);
		Run(0.6f);
		Assert.False(gas.activeSelf);
	}

	[Fact]
	public void DraggingTurnsTheModelAboutItsUpAxis()
	{
		GameObject model = new GameObject("Model");
		GameObject shadow = new GameObject("Shadow");
		MouseDragModelRotation drag = new GameObject("DragArea").AddComponent<MouseDragModelRotation>();
		drag.target = model.transform;
		drag.target2 = shadow.transform;
		UnityHost.RunFrame();

		// A 10-pixel drag to the right turns the model and its shadow alike by -5 degrees about y,
		// read back as 355. The drag also clears the touch's click notification, so it is not
		// taken as a click.
		drag.gameObject.SendMessage("OnDrag", new Vector2(10f, 0f), SendMessageOptions.DontRequireReceiver);
		Assert.Equal(355f, model.transform.localEulerAngles.y, 3);
		Assert.Equal(355f, shadow.transform.localEulerAngles.y, 3);
		Assert.Equal(UICamera.ClickNotification.None, UICamera.currentTouch.clickNotification);
	}

	[Fact]
	public void BackdropCoversTheScreenAndCloseRestoresItsVisibility()
	{
		GameObject window = new GameObject("BG");
		GameObject sprite = new GameObject("Sprite");
		sprite.transform.parent = window.transform;
		BoxCollider box = sprite.AddComponent<BoxCollider>();
		UISprite bg = sprite.AddComponent<UISprite>();
		UIBGWindow backdrop = window.AddComponent<UIBGWindow>();
		backdrop.InitAwake();

		// Open(false) hides the sprite and sizes the collider to the screen. It scales the sprite
		// to the screen plus 10 in each direction, with a depth of 1.
		backdrop.Open(false);
		Assert.False(bg.enabled);
		Assert.Equal(new Vector3(Screen.width, Screen.height, 0), box.size);
		Assert.Equal(new Vector3(Screen.width + 10, Screen.height + 10, 1), sprite.transform.localScale);

		// Close hides the whole window and turns the sprite back on.
		backdrop.Close();
		Assert.False(window.activeSelf);
		Assert.True(bg.enabled);
	}
}
