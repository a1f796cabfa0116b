/*
 * Opens the Information menu's character and course screens and checks their selection, what they
 * draw and what they save. Open taps through the menu, then finds the spawned screen by its prefab
 * name to reach its component, so tests can read its selected index and ranking arrays directly.
 * Records are written into characters before a screen opens, so its text and ranking must come
 * from them. Recolour and rename are checked by whether the file exists and by what a restart
 * reads back.
 */
using System.IO;
using UnityEngine;
using Xunit;

//character details and course ranking, through the Information menu
public class InformationTests
{
	static T Open<T>(Player player, string strButton, string strPrefab) where T : Component
	{
		player.Open("Information", strButton);
		// The spawned object carries Unity's "(Clone)" suffix after the prefab name.
		return Engine.Find(strPrefab + "(Clone)").GetComponent<T>();
	}

	static GUI_CharacterInformation OpenCharacter(Player player)
	{
		return Open<GUI_CharacterInformation>(player, "Character", "__GUI_Information_Character");
	}

	[Fact]
	public void CharacterPrevNextSkipNewcomersAndEmptyRivalsAndShowTheRecords()
	{
		Player player = Game.Start();
		Game.Characters[1].m_arrayStageParam[1].m_arrayBestLap3[0] = 123.45f;
		Game.Characters[1].m_arrayStageParam[1].m_iWin = 1;
		Game.Characters[1].m_arrayStageParam[1].m_iLaps = 4;
		GUI_CharacterInformation gui = OpenCharacter(player);
		Assert.Equal(MasterControl.RunMode.Mode_Information_Character, player.RunMode);

		//a fresh game has no rivals (17-19); 15 and 16 wait as newcomers
		player.Tap("Button_Prev", 3);
		// From index 0, Prev wraps to 14 because 15 to 19 are skipped, and Next from 14 wraps back
		// to 0.
		Assert.Equal(14, gui.m_iNowSelectIndex);
		player.Tap("Button_Next", 3);
		Assert.Equal(0, gui.m_iNowSelectIndex);
		player.Tap("Button_Next", 3);
		// NextStage moves to stage 1, whose records were set above.
		player.Tap("Button_NextStage", 3);
		Assert.Equal(1, gui.m_iNowSelectIndex);
		string strScreen = player.Screen();
		Assert.Contains("texture Face (100,370,80,80) Texture/__Face/" + Game.Characters[1].m_iFaceTextureID.ToString() + "\n", strScreen);
		Assert.Contains("StageMap (670,240,110,80) Stage/Map_Stage1", strScreen);
		// The best three-lap time is shown with two decimals and an "s". The win rate is 1 win in
		// 4, shown as 25.00%(1/4).
		Assert.Contains("\"123.45s\"", strScreen);
		Assert.Contains("\"25.00%(1/4)\"", strScreen);
		Assert.Contains("\"" + Game.Characters[1].m_iLevel.ToString() + "\"", strScreen);
		// The displayed model's first mesh is tinted with the character's upper colour.
		Assert.Equal(Game.Characters[1].m_colorUpper, gui.m_modelDisp.m_modelControl.m_arrayChildMeshRender[0].material.color);
	}

	[Fact]
	public void RecolourSavesTheCpuCharacterToItsFile()
	{
		Player player = Game.Start();
		OpenCharacter(player);
		player.Tap("Button_Next", 3);
		string strFile = "CharacterA" + Game.Characters[1].m_iFaceTextureID.ToString() + ".txt";
		// Deleting the file first shows that the colour tap itself writes it. A CPU character's
		// file is named CharacterA plus its face ID.
		File.Delete(Path.Combine(Game.Folder, strFile));
		player.Tap("Button_Color", 3);
		Assert.True(File.Exists(Path.Combine(Game.Folder, strFile)));
		Color colorUpper = Game.Characters[1].m_colorUpper;
		Color colorLower = Game.Characters[1].m_colorLower;
		int iTextureID = Game.Characters[1].m_iTextureID;

		Game.Restart();
		Assert.Equal(colorUpper, Game.Characters[1].m_colorUpper);
		Assert.Equal(colorLower, Game.Characters[1].m_colorLower);
		Assert.Equal(iTextureID, Game.Characters[1].m_iTextureID);
	}

	[Fact]
	public void RenameThroughTheTextInputSavesTheName()
	{
		Player player = Game.Start();
		OpenCharacter(player);
		player.Tap("Button_Next", 3);
		player.Tap("Button_Input", 3);
		//first name box is selected; the letter grid's first cell is "A"
		player.Tap(new Vector3(223f, 361f, 0f));
		// The wait lets the typed letter land in the name box before OK.
		player.Wait(3);
		player.Tap("OK", 3);
		Assert.Equal("A", Game.Characters[1].m_arrayName[0].m_strText);

		Game.Restart();
		Assert.Equal("A", Game.Characters[1].m_arrayName[0].m_strText);
	}

	[Fact]
	public void RecolourOfThePlayerWritesPlayerData()
	{
		Player player = Game.Start();
		OpenCharacter(player);
		File.Delete(Path.Combine(Game.Folder, "PlayerData.txt"));
		player.Tap("Button_Color", 3);
		Assert.True(File.Exists(Path.Combine(Game.Folder, "PlayerData.txt")));
		// For the player, the colour tap writes PlayerData.txt and no CharacterA file named after
		// face 0.
		Assert.False(File.Exists(Path.Combine(Game.Folder, "CharacterA0.txt")));
	}

	[Fact]
	public void CourseRankingTakesTheTopTimesOfTheCourseWithTheNewcomerHandicap()
	{
		Player player = Game.Start();
		Game.Characters[3].m_arrayStageParam[2].m_arrayBestLap3[0] = 100f;
		// The player's time sits in the second slot of the best-lap array and must still be
		// ranked, so every slot counts, not only the first.
		Game.Characters[0].m_arrayStageParam[2].m_arrayBestLap3[1] = 105f;
		Game.Characters[15].m_arrayStageParam[2].m_arrayBestLap3[0] = 60f;
		// The one-lap ranking must take the non-crash 30 s and not the crashed 20 s.
		Game.Characters[4].m_arrayStageParam[2].m_arrayNonCrashBestTime[0] = 30f;
		Game.Characters[4].m_arrayStageParam[2].m_arrayCrashedBestTime[0] = 20f;
		GUI_RankingInformation gui = Open<GUI_RankingInformation>(player, "Course", "__GUI_Information_Course");
		Assert.Equal(MasterControl.RunMode.Mode_Information_Course, player.RunMode);

		player.Tap("Button_Next", 3);
		player.Tap("Button_Next", 3);
		Assert.Equal(2, gui.m_iNowSelectCourse);
		// Character 15 has the fastest raw lap, 60 s, but it ranks third, shown as 110 s, behind
		// 100 and 105.
		Assert.Equal(new int[] { 3, 0, 15 }, gui.m_arrayLapTime3_CharacterID[0..3]);
		Assert.Equal(110f, gui.m_arrayLapTime3_Time[2]);
		Assert.Equal(4, gui.m_arrayLapTime1_CharacterID[0]);
		Assert.Equal(30f, gui.m_arrayLapTime1_Time[0]);
		Assert.Contains("texture Lap3_1 (60,320,40,40) Texture/__Face/" + Game.Characters[3].m_iFaceTextureID.ToString() + "\n", player.Screen());
		player.Tap("Button_Next", 3);
		player.Tap("Button_Next", 3);
		// Two more Next presses go from course 2 to 3 and back to 0, so the screen cycles over
		// four courses.
		Assert.Equal(0, gui.m_iNowSelectCourse);
	}
}
