using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;
using LitJson;

// The game server stand-in on 127.0.0.1 at the port of Assets/setting.ini, once for a test class.
public class NetServerFixture : IDisposable
{
	public readonly GameServer server = new GameServer();

	public NetServerFixture()
	{
		server.Start(GameServer.ReadPort(Path.Combine(HostTest.RepoRoot(), "Assets", "setting.ini")));
	}

	public void Dispose() { server.Stop(); }
}

// The network: the game booted while the server stand-in runs, through JXNetManager's own code.
public class NetServerTests : HostTest, IClassFixture<NetServerFixture>
{
	const BindingFlags Any = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;

	readonly NetServerFixture fixture;

	public NetServerTests(NetServerFixture fixture)
	{
		this.fixture = fixture;
		BootToMenu();
	}

	public override void Dispose()
	{
		Main.netMgr.GameSocket.CloseConnection();
		Main.netMgr.ChatSocket.CloseConnection();
		base.Dispose();
	}

	// Replies come on the sockets' own threads: frames until the condition holds (at most ~10 s).
	static bool RunUntil(Func<bool> done)
	{
		for (int i = 0; i < 600 && !done(); i++)
			UnityHost.RunFrame();
		return done();
	}

	static object Field(object o, string name) { return o.GetType().GetField(name, Any).GetValue(o); }
	static GameObject Panel(string name) { return GameObject.Find("UI Root").transform.Find(name).gameObject; }
	static string Prompt() { return (string)Field(Field(FightUIInterface.uiInterface, "timeText"), "mTexts"); }

	[Fact]
	public void ServerListFetchedAtStartThenLoginWindow()
	{
		foreach (ServerIpPort[] kind in new[] { JXNetConfig.LoginServers, JXNetConfig.GameServers, JXNetConfig.ChatServers })
		{
			Assert.Equal("127.0.0.1", kind[0].serverIP);
			Assert.Equal(JXNetConfig.portServer, kind[0].serverPort);
		}
		// no saved account: the login window, not the menu
		Assert.True(Panel("NetDengLuWindow").activeSelf);
		Assert.False(Panel("EnterGameButtonPanel").activeSelf);
	}

	[Fact]
	public void LoginIsRefused()
	{
		DengLuZhuCeWindow wnd = Panel("NetDengLuWindow").GetComponent<DengLuZhuCeWindow>();
		((UIInput)Field(wnd, "userInput")).text = "player";
		((UIInput)Field(wnd, "passwordInput")).text = "secret";
		foreach (UIInput box in Panel("NetDengLuWindow").transform.Find("DengLuUI/JiHuoMaUI/InputGrid").GetComponentsInChildren<UIInput>())
			box.text = "ABCDE";
		wnd.OnClickDengLu(null);
		string refusal = Localization.Localize("GameTip-badactkey");
		Assert.True(RunUntil(() => Prompt() == refusal));
		Assert.Equal("player", JXNetConfig.userAccount);
		Assert.Equal("ABCDEABCDEABCDEABCDE", JXNetConfig.activateKey);
		Assert.True(Panel("NetDengLuWindow").activeSelf);
		Assert.False(Main.netMgr.loginFlag);
	}

	// Typed a key a frame into a form's first code box: each box takes five, then the next is selected.
	static void Type(Transform grid, string code)
	{
		grid.Find("Input0").GetComponent<UIInput>().selected = true;
		foreach (char c in code)
		{
			UnityHost.SetInputString(c.ToString());
			UnityHost.RunFrame();
		}
	}

	[Fact]
	public void TypedCodeReachesTheServer()
	{
		const string code = "AAAA1BBBB2CCCC3DDDD4";
		List<string> keys = fixture.server.Keys;
		Transform login = Panel("NetDengLuWindow").transform;
		Type(login.Find("DengLuUI/JiHuoMaUI/InputGrid"), code);
		login.GetComponent<DengLuZhuCeWindow>().OnClickDengLu(null);
		Assert.True(RunUntil(() => { lock (keys) return keys.Count > 0 && keys[keys.Count - 1] == code; }));
		// the deactivation and redeem forms
		FightUIInterface.uiInterface.EnterGameOpenJiHuo();
		UnJiHuoWindow forms = Panel("JiHuoPanel").GetComponent<UnJiHuoWindow>();
		Type(forms.transform.Find("BottomAnchor/JiHuoMaUI/InputGrid"), code.ToLower());
		keys.Clear();
		forms.OnClickUnGame();
		Assert.True(RunUntil(() => { lock (keys) return keys.Count > 0; }));
		Assert.Equal(code.ToLower(), keys[0]);
		Type(forms.transform.Find("CenterAnchor/DuiHuanJiHuoUI/InputGrid"), code);
		keys.Clear();
		forms.OnClickDuiHuanJiHuoMa();
		Assert.True(RunUntil(() => { lock (keys) return keys.Count > 0; }));
		Assert.Equal(code, keys[0]);
		Assert.Empty(UnityHost.Errors);
	}

	[Fact]
	public void ChatRoundTrip()
	{
		GameObject chat = GameObject.Find("ChatUI");
		chat.transform.Find("ChatWindow/ChatInput").GetComponent<UIInput>().text = "大家好";
		UIEventListener.Get(chat.transform.Find("ChatWindow/SendButton").gameObject).onClick(null);
		UILabel shown = chat.transform.Find("ChatWindow/ChatLabel").GetComponent<UILabel>();
		Assert.True(RunUntil(() => shown.text.Contains("大家好")));
	}

	[Fact]
	public void NetShopListsServerGoodsAndPurchaseIsUnpaid()
	{
		Main.netMgr.GetShopItemsFromServer();
		Assert.True(RunUntil(() => Main.netMgr.GetShopData() != null));
		JsonData good = Main.netMgr.GetShopData()[0];
		// behind the gate: the first scene, until its entry sends the user check (answered two frames later at the soonest)
		Panel("EnterGameButtonPanel").GetComponent<MainMenu>().EnterStartGame();
		Assert.True(RunUntil(() => GameObject.Find("SceneInitControl").GetComponent<SceneInitControl>().state == SceneInitState.Finish));
		// the net shop NPC's window (the hub's way in waits for the opening talk, which the refusal cuts short)
		NetShopWindows shop = (NetShopWindows)Field(FightUIInterface.uiInterface, "netShop");
		shop.Open(FightUIInterface.netShopNpcID);
		OneItemDragEvent slot = shop.transform.Find("TopAnchor/BuyItemUI/ItemListUI/ShopSlot000/ItemIconUI").GetComponent<OneItemDragEvent>();
		Assert.Equal((int)good["nub"], slot.GetItemData().itemID);
		Assert.Equal((int)good["price"], slot.GetItemData().itemPrice);
		// a double-click on it, then the dialog's confirmation: the server answers unpaid
		UIEventListener.Get(slot.gameObject).onDoubleClick(slot.gameObject);
		GameObject buy = ShopAlertManage.myShopAlert.transform.Find("ShopBuyAlert/BuyButton").gameObject;
		UIEventListener.Get(buy).onClick(buy);
		Assert.True(RunUntil(() => UnityHost.Log.Exists(l => l.Contains("购买物品失败"))));
		Assert.Null(Main.itemMgr.GetItem((int)good["nub"]));
		Assert.Equal(0, Main.itemMgr.GetGold());
		Assert.False(Main.netMgr.loginFlag);
	}
}
