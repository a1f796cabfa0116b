using System.IO;
using UnityEngine;
using Xunit;

//issue 5: character details and course ranking, through the Information menu
public class InformationTests
{
	static CharacterParam[] Characters
	{
		get { return MasterControl.g_MasterControl.m_arrayCharacterParam; }
	}

	static T Open<T>(Player player, string strButton, string strPrefab) where T : Component
	{
		player.Tap("Information");
		player.Wait(15);
		player.Tap(strButton);
		player.Wait(15);
		return Engine.Find(strPrefab + "(Clone)").GetComponent<T>();
	}

	static GUI_CharacterInformation OpenCharacter(Player player)
	{
		return Open<GUI_CharacterInformation>(player, "Character", "__GUI_Information_Character");
	}

	static void Tap(Player player, string strName)
	{
		player.Tap(strName);
		player.Wait(3);
	}

	[Fact]
	public void CharacterPrevNextSkipNewcomersAndEmptyRivalsAndShowTheRecords()
	{
		Player player = Game.Start();
		Characters[1].m_arrayStageParam[1].m_arrayBestLap3[0] = 123.45f;
		Characters[1].m_arrayStageParam[1].m_iWin = 1;
		Characters[1].m_arrayStageParam[1].m_iLaps = 4;
		GUI_CharacterInformation gui = OpenCharacter(player);
		Assert.Equal(MasterControl.RunMode.Mode_Information_Character, player.RunMode);

		//a fresh game has no rivals (17-19); 15 and 16 wait as newcomers
		Tap(player, "Button_Prev");
		Assert.Equal(14, gui.m_iNowSelectIndex);
		Tap(player, "Button_Next");
		Assert.Equal(0, gui.m_iNowSelectIndex);
		Tap(player, "Button_Next");
		Tap(player, "Button_NextStage");
		Assert.Equal(1, gui.m_iNowSelectIndex);
		string strScreen = player.Screen();
		Assert.Contains("texture Face (100,370,80,80) Texture/__Face/" + Characters[1].m_iFaceTextureID.ToString() + "\n", strScreen);
		Assert.Contains("StageMap (670,240,110,80) Stage/Map_Stage1", strScreen);
		Assert.Contains("\"123.45s\"", strScreen);
		Assert.Contains("\"25.00%(1/4)\"", strScreen);
		Assert.Contains("\"" + Characters[1].m_iLevel.ToString() + "\"", strScreen);
		Assert.Equal(Characters[1].m_colorUpper, gui.m_modelDisp.m_modelControl.m_arrayChildMeshRender[0].material.color);
	}

	[Fact]
	public void RecolourSavesTheCpuCharacterToItsFile()
	{
		Player player = Game.Start();
		OpenCharacter(player);
		Tap(player, "Button_Next");
		string strFile = "CharacterA" + Characters[1].m_iFaceTextureID.ToString() + ".txt";
		File.Delete(Path.Combine(Game.Folder, strFile));
		Tap(player, "Button_Color");
		Assert.True(File.Exists(Path.Combine(Game.Folder, strFile)));
		Color colorUpper = Characters[1].m_colorUpper;
		Color colorLower = Characters[1].m_colorLower;
		int iTextureID = Characters[1].m_iTextureID;

		Game.Restart();
		Assert.Equal(colorUpper, Characters[1].m_colorUpper);
		Assert.Equal(colorLower, Characters[1].m_colorLower);
		Assert.Equal(iTextureID, Characters[1].m_iTextureID);
	}

	[Fact]
	public void RenameThroughTheTextInputSavesTheName()
	{
		Player player = Game.Start();
		OpenCharacter(player);
		Tap(player, "Button_Next");
		Tap(player, "Button_Input");
		//first name box is selected; the letter grid's first cell is "A"
		player.Tap(new Vector3(223f, 361f, 0f));
		player.Wait(3);
		Tap(player, "OK");
		Assert.Equal("A", Characters[1].m_arrayName[0].m_strText);

		Game.Restart();
		Assert.Equal("A", Characters[1].m_arrayName[0].m_strText);
	}

	[Fact]
	public void RecolourOfThePlayerWritesPlayerData()
	{
		Player player = Game.Start();
		OpenCharacter(player);
		File.Delete(Path.Combine(Game.Folder, "PlayerData.txt"));
		Tap(player, "Button_Color");
		Assert.True(File.Exists(Path.Combine(Game.Folder, "PlayerData.txt")));
		Assert.False(File.Exists(Path.Combine(Game.Folder, "CharacterA0.txt")));
	}

	[Fact]
	public void CourseRankingTakesTheTopTimesOfTheCourseWithTheNewcomerHandicap()
	{
		Player player = Game.Start();
		Characters[3].m_arrayStageParam[2].m_arrayBestLap3[0] = 100f;
		Characters[0].m_arrayStageParam[2].m_arrayBestLap3[1] = 105f;
		Characters[15].m_arrayStageParam[2].m_arrayBestLap3[0] = 60f;
		Characters[4].m_arrayStageParam[2].m_arrayNonCrashBestTime[0] = 30f;
		Characters[4].m_arrayStageParam[2].m_arrayCrashedBestTime[0] = 20f;
		GUI_RankingInformation gui = Open<GUI_RankingInformation>(player, "Course", "__GUI_Information_Course");
		Assert.Equal(MasterControl.RunMode.Mode_Information_Course, player.RunMode);

		Tap(player, "Button_Next");
		Tap(player, "Button_Next");
		Assert.Equal(2, gui.m_iNowSelectCourse);
		Assert.Equal(new int[] { 3, 0, 15 }, gui.m_arrayLapTime3_CharacterID[0..3]);
		Assert.Equal(110f, gui.m_arrayLapTime3_Time[2]);
		Assert.Equal(4, gui.m_arrayLapTime1_CharacterID[0]);
		Assert.Equal(30f, gui.m_arrayLapTime1_Time[0]);
		Assert.Contains("texture Lap3_1 (60,320,40,40) Texture/__Face/" + Characters[3].m_iFaceTextureID.ToString() + "\n", player.Screen());
		Tap(player, "Button_Next");
		Tap(player, "Button_Next");
		Assert.Equal(0, gui.m_iNowSelectCourse);
	}
}
