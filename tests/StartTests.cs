using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

//the start, the title menu, options and help
public class StartTests
{
	//every save file with its contents and write time
	static Dictionary<string, string> Snapshot()
	{
		return Directory.GetFiles(Game.Folder).ToDictionary(f => Path.GetFileName(f), f => File.ReadAllText(f) + File.GetLastWriteTimeUtc(f).Ticks);
	}

	//name and face of every character
	static string[] Characters()
	{
		return MasterControl.g_MasterControl.m_arrayCharacterParam.Select(c => string.Concat(c.m_arrayName.Select(n => n.m_strText)) + c.m_iFaceTextureID).ToArray();
	}

	[Fact]
	public void FirstStartWritesTheCharactersAndTheNextStartReadsThemBack()
	{
		Player player = Game.Start();
		Assert.Equal(MasterControl.RunMode.Mode_Title, player.RunMode);
		string[] arrayInfo = Game.Read("CharacterInfo.txt").Trim().TrimEnd(',').Split(',');
		Assert.Equal(20, arrayInfo.Length);
		Assert.Equal(16, Directory.GetFiles(Game.Folder, "CharacterA*.txt").Length);
		foreach (string strFile in arrayInfo)
		{
			Assert.True(File.Exists(Path.Combine(Game.Folder, strFile.Replace(".txt", "") + ".txt")), strFile);
		}
		string[] arrayCharacter = Characters();
		Dictionary<string, string> dictionaryFile = Snapshot();

		player = Game.Restart();
		Assert.Equal(MasterControl.RunMode.Mode_Title, player.RunMode);
		Assert.Equal(arrayCharacter, Characters());
		Assert.Equal(dictionaryFile, Snapshot());
	}

	[Fact]
	public void EachTitleButtonOpensItsScreenAndItsBackButtonReturns()
	{
		Player player = Game.Start();
		var arrayScreen = new (string, MasterControl.RunMode, string)[]
		{
			("Race", MasterControl.RunMode.Mode_Race_Title, "Back"),
			("Edit", MasterControl.RunMode.Mode_Edit_Title, "Back"),
			("Information", MasterControl.RunMode.Mode_Information_Title, "Back"),
			("Option", MasterControl.RunMode.Mode_Option, "Back"),
			("Help", MasterControl.RunMode.Mode_Help, "OK"),
		};
		foreach (var (strButton, runMode, strBack) in arrayScreen)
		{
			player.Open(strButton);
			Assert.Equal(runMode, player.RunMode);
			player.Open(strBack);
			Assert.Equal(MasterControl.RunMode.Mode_Title, player.RunMode);
		}
	}

	[Fact]
	public void OptionsAreSavedAndUsedByTheNextStart()
	{
		Player player = Game.Start();
		Game.InCommaCulture(() =>
		{
			player.Open("Option");
			//sliders are 300 px wide, both start at 0.5
			Vector3 vecBGM = Player.Center("Control_BGM");
			player.Drag("Control_BGM", vecBGM.x + 90f, vecBGM.y);
			Vector3 vecSound = Player.Center("Control_Sound");
			player.Drag("Control_Sound", vecSound.x - 120f, vecSound.y);
			player.Tap("Control_Tilt");
			player.Tap("Control_HUD_OFF");
			player.Open("Back");
			Assert.Equal(MasterControl.RunMode.Mode_Title, player.RunMode);
			float[] arrayValue = Game.Read("OptionSetting.txt").Trim().Split(',').Select(s => float.Parse(s, CultureInfo.InvariantCulture)).ToArray();
			Assert.Equal(new float[] { 0.1f, 0.8f, 0f, 0f }, arrayValue, new Near());

			Game.Restart();
			Assert.Equal(0.1f, OptionSetting.g_Sound, 3);
			Assert.Equal(0.8f, OptionSetting.g_BGM, 3);
			Assert.Equal(0, OptionSetting.g_Control);
			Assert.Equal(0, OptionSetting.g_HUD);
		});
	}

	class Near : IEqualityComparer<float>
	{
		public bool Equals(float a, float b) { return Mathf.Abs(a - b) < 0.001f; }
		public int GetHashCode(float f) { return 0; }
	}

	[Fact]
	public void HelpTabsShowTheirPages()
	{
		Player player = Game.Start();
		player.Open("Help");
		Assert.Equal("Texture/Help/_info_Operation_E", Page());
		player.Tap("League");
		Assert.Equal("Texture/Help/_info_Leaguegame_E", Page());
		player.Tap("Rival", 5);
		Assert.Equal("Texture/Help/_info_Rival_E", Page());
		player.Tap("Operation");
		Assert.Equal("Texture/Help/_info_Operation_E", Page());
		player.Open("OK");
		Assert.Equal(MasterControl.RunMode.Mode_Title, player.RunMode);
	}

	static string Page()
	{
		return Engine.Find("Page").GetComponent<GUITexture>().texture.name;
	}
}
