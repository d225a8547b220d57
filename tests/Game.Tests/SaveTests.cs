using System.Collections;
using System.IO;
using UnityEngine;
using Xunit;

// Settings, game state and the settings UI pieces (issue 8); saves, audio and language are in SaveGameTests.cs. Each test has its own data folder.
public class SaveTests : HostTest
{
	public SaveTests()
	{
		Directory.CreateDirectory(saveFolder);
		UnityHost.SetDataFolder(saveFolder);
	}

	string IniPath { get { return Path.Combine(saveFolder, "setting.ini"); } }

	[Fact]
	public void SettingsSurviveANewSettingManager()
	{
		File.WriteAllText(IniPath, "; server\n[Server]\nIP=127.0.0.1\nPort=7086\n");
		GameSettingManager settings = new GameSettingManager();
		settings.Init();
		Assert.Equal(0, settings.getCurrQuality());
		Assert.Equal(new ArrayList { 0, 0 }, settings.getResolution());
		settings.setCurrQuality(2);
		settings.setResolution(1600, 900);

		GameSettingManager again = new GameSettingManager();
		again.Init();
		Assert.Equal(2, again.getCurrQuality());
		Assert.Equal(new ArrayList { 1600, 900 }, again.getResolution());
		Assert.Equal(1600, Screen.width);
		IniHelper ini = new IniHelper(IniPath);
		Assert.Equal("7086", ini.IniReadValue("Server", "Port"));
		Assert.StartsWith("; server", File.ReadAllText(IniPath));
	}

	[Fact]
	public void IniWritesReplaceOrAddKeysInTheirSection()
	{
		File.WriteAllText(IniPath, "[A]\nx=1\n\n[B]\ny=2\n");
		IniHelper ini = new IniHelper(IniPath);
		ini.IniWriteValue("A", "x", "3");
		ini.IniWriteValue("A", "z", "4");
		ini.IniWriteValue("C", "x", "5");
		Assert.Equal("3", ini.IniReadValue("A", "x"));
		Assert.Equal("4", ini.IniReadValue("A", "z"));
		Assert.Equal("2", ini.IniReadValue("B", "y"));
		Assert.Equal("5", ini.IniReadValue("C", "x"));
		Assert.Equal("", ini.IniReadValue("B", "x"));
		Assert.Equal("[A]\nx=3\nz=4\n\n[B]\ny=2\n\n[C]\nx=5\n", File.ReadAllText(IniPath).Replace("\r", ""));
		Assert.Equal("", new IniHelper(Path.Combine(saveFolder, "none.ini")).IniReadValue("A", "x"));
	}

	class SetPanel : MonoBehaviour
	{
		public int calls;
		void SliderSetCurrHuaZhiPos() { calls++; }
	}

	[Fact]
	public void QualitySliderStopsAtTheButtonPositions()
	{
		SliderReceiveEvent ev = null;
		UISlider slider = null;
		SetPanel panel = null;
		UnityHost.SetUp(() =>
		{
			GameObject root = new GameObject("SystemUI");
			panel = new GameObject("SystemSetPanel").AddComponent<SetPanel>();
			panel.transform.parent = root.transform;
			GameObject grid = new GameObject("HuaZhiBtnGrid");
			grid.transform.parent = root.transform;
			for (int i = 0; i < 4; i++)
				new GameObject("HuaZhiButton" + i).transform.parent = grid.transform;
			GameObject go = new GameObject("Slider");
			go.transform.parent = root.transform;
			slider = go.AddComponent<UISlider>();
			ev = go.AddComponent<SliderReceiveEvent>();
		});
		ev.SetScrollValuePoint(2);
		Assert.Equal(2f / 3f, slider.sliderValue, 4);
		Assert.Equal(0, panel.calls);
		slider.sliderValue = 0.9f;
		Assert.Equal(1f, slider.sliderValue);
		Assert.Equal(3, ev.currPosition);
		Assert.Equal(1, panel.calls);
		ev.SetScrollValuePoint(7);
		Assert.Equal(3, ev.currPosition);
	}

	[Fact]
	public void SystemTabShowsTheChosenButtonPressed()
	{
		SystemButtonStateSet set = null;
		UIImageButton[] btns = new UIImageButton[3];
		UnityHost.SetUp(() =>
		{
			set = new GameObject("LeftButtonGrid").AddComponent<SystemButtonStateSet>();
			for (int i = 0; i < 3; i++)
			{
				GameObject tab = new GameObject("LeftButton" + (i + 1));
				tab.transform.parent = set.transform;
				tab.AddComponent<BoxCollider>();
				new GameObject("Background").AddComponent<UISprite>().transform.parent = tab.transform;
				btns[i] = tab.AddComponent<UIImageButton>();
				btns[i].normalSprite = "n";
				btns[i].pressedSprite = "p";
			}
		});
		set.OnClickSelectedSystem(btns[2].gameObject);
		Assert.Equal(new[] { "n", "n", "p" }, System.Array.ConvertAll(btns, b => b.target.spriteName));
		Assert.False(btns[2].enabled);
		set.ClearData();
		Assert.True(System.Array.TrueForAll(btns, b => b.enabled && b.target.spriteName == "n"));
		set.SetBoxEnabled(false, btns[0].gameObject);
		Assert.False(btns[0].GetComponent<BoxCollider>().enabled);
	}

	[Fact]
	public void CheatItemInputsGiveTheItemIdAndCount()
	{
		CheatItemAndSkillSetManage cheat = null;
		UIInput id = null, num = null;
		UnityHost.SetUp(() =>
		{
			cheat = new GameObject("ItemUI").AddComponent<CheatItemAndSkillSetManage>();
			id = new GameObject("SkillInput").AddComponent<UIInput>();
			num = new GameObject("SkillNumInput").AddComponent<UIInput>();
			id.transform.parent = cheat.transform;
			num.transform.parent = cheat.transform;
		});
		cheat.InitAwake();
		Assert.Equal(0, cheat.GetItemID());
		Assert.Equal(1, cheat.GetItemNum());
		id.text = "11100";
		num.text = "3";
		Assert.Equal(11100, cheat.GetItemID());
		Assert.Equal(3, cheat.GetItemNum());
		num.text = "-3";
		Assert.Equal(0, cheat.GetItemNum());
	}
}
