/*
 * Drives the Edit menu the way a player does, by tapping named buttons, typing names on the
 * on-screen letter grid, picking palette swatches and dragging sliders. Each test then checks what
 * reached the save files and what a restart reads back. Glyphs rebuilds text from the letters
 * drawn this frame, so both typing and name display are checked from the screen itself. Cancel
 * paths compare the file text from before the edit with the text after it. Rivals are edited in
 * slots whose names show on the block select screen.
 */
using System.IO;
using System.Text;
using UnityEngine;
using Xunit;

//edit the player and the rivals, through the Edit menu
public class EditTests
{
	//the glyphs drawn this frame (upper layer), in drawing order
	static string Glyphs()
	{
		StringBuilder sb = new StringBuilder();
		foreach (GUI.Draw draw in GUI.Draws)
		{
			// Only textures named '#' plus one character count as letters; a draw named "#A" adds
			// 'A', and button frames and other textures are skipped.
			if (draw.texture != null && draw.texture.name.Length == 2 && draw.texture.name[0] == '#')
			{
				sb.Append(draw.texture.name[1]);
			}
		}
		return sb.ToString();
	}

	//in the name input: for each box, select it, switch the letter type and tap the letter in the grid
	static void TypeName(Player player, string strName)
	{
		for (int i = 0; i < strName.Length; i++)
		{
			char c = strName[i];
			player.Tap("Name_" + i.ToString());
			// The grid is chosen from the character: upper case opens Alapha_L, lower case
			// Alapha_S and anything else Number, so the '3' in "Ab3Cd7" is typed from the number
			// grid. The one-frame wait lets the grid draw before it is searched.
			player.Tap(char.IsUpper(c) ? "Alapha_L" : char.IsLower(c) ? "Alapha_S" : "Number", 1);
			// The 46-wide rect picks the grid cell rather than the same letter drawn elsewhere,
			// such as in a name box that already shows it.
			GUI.Draw cell = GUI.Draws.Find(d => d.texture != null && d.texture.name == "#" + c && d.rect.width == 46f);
			Assert.NotNull(cell.texture);
			// GUI rects count y from the top of the screen, while the tap takes a screen position
			// counted from the bottom, so y is flipped against Screen.height.
			player.Tap(new Vector3(cell.rect.center.x, Screen.height - cell.rect.center.y, 0f));
		}
		player.Open("OK");
	}

	//opens the colour select strName and picks swatch iSwatch (after iPage palette pages)
	static void PickColor(Player player, string strName, int iPage, int iSwatch)
	{
		// The palette gets 40 frames to open, and each page turn gets 20 before the swatch is
		// tapped.
		player.Tap(strName, 40);
		for (int i = 0; i < iPage; i++)
		{
			player.Tap(strName + "_Next", 20);
		}
		player.Open(strName + "_" + iSwatch.ToString());
	}

	static string Name(CharacterParam character)
	{
		string strName = "";
		foreach (NWTextData data in character.m_arrayName)
		{
			strName += data.m_strText;
		}
		return strName;
	}

	[Fact]
	public void EditPlayerSavesNameColoursTextureAndTuning()
	{
		Player player = Game.Start();
		// Everything runs with a comma decimal separator, so the save must still write floats with
		// a dot, as the "999.99," check below requires.
		Game.InCommaCulture(() =>
		{
			player.Open("Edit", "EditPlayer", "Button_Input");
			TypeName(player, "Ab3Cd7");
			PickColor(player, "Color_F", 0, 3);
			PickColor(player, "Color_B", 1, 1);
			player.Open("Button_NextTexture", "Texture_1");
			player.Drag("Button_Tuning", 205f, 110f);
			player.Open("Button_OK");
			Assert.Equal(MasterControl.RunMode.Mode_Edit_Title, player.RunMode);
			Assert.StartsWith("999.99,999.99,", Game.Read("PlayerData.txt").Split('\n')[7]);	//the learned course data

			// Restart keeps the save folder, so the checks below see what was read back from the
			// files, not what the edit left in memory.
			player = Game.Restart();
			CharacterParam me = Game.Characters[0];
			Assert.Equal(999.99f, me.m_arrayStageParam[0].GetBestTime());
			Assert.Equal("Ab3Cd7", Name(me));
			// Color_F sets the upper colour and Color_B the lower one.
			Assert.Equal(new Color(0.05f, 1f, 1f, 1f), me.m_colorUpper);
			Assert.Equal(new Color(0.5f, 1f, 0.05f, 1f), me.m_colorLower);
			Assert.Equal(5, me.m_iTextureID);
			// The tuning slider dragged to x 205 stores 0.55.
			Assert.Equal(0.55f, me.m_fTuning, 3);
			player.Open("Edit", "EditPlayer");
			Assert.Contains("Ab3Cd7", Glyphs());
		});
	}

	[Fact]
	public void NameTurnIsKeptWhenTheNameInputOpensAgain()
	{
		Player player = Game.Start();
		player.Open("Edit", "EditPlayer", "Button_Input");
		player.Drag("Size_R", 768f, 232f);	//the dial's pointer to the upper right
		player.Open("OK", "Button_OK");
		// The dial's upper-right position stands for 45 degrees. Reopening the input and
		// confirming without touching the dial must leave it at 45, so the input loads the stored
		// turn instead of resetting it.
		Assert.Equal(45f, Game.Characters[0].m_arrayName[0].m_fRotate, 0);
		player.Open("EditPlayer", "Button_Input", "OK", "Button_OK");
		Assert.Equal(45f, Game.Characters[0].m_arrayName[0].m_fRotate, 0);
	}

	[Fact]
	public void EditPlayerCancelKeepsTheFile()
	{
		Player player = Game.Start();
		string strBefore = Game.Read("PlayerData.txt");
		player.Open("Edit", "EditPlayer", "Button_Input");
		TypeName(player, "Zz");
		PickColor(player, "Color_F", 0, 1);
		player.Open("Button_NextTexture", "Texture_2");
		player.Drag("Button_Tuning", 215f, 110f);
		player.Open("Button_Cancel");
		Assert.Equal(MasterControl.RunMode.Mode_Edit_Title, player.RunMode);
		// Cancel must leave the player file identical even after the name, colour, texture and
		// tuning were all changed.
		Assert.Equal(strBefore, Game.Read("PlayerData.txt"));
	}

	[Fact]
	public void NextModelOnlyOnceASecondBoatIsUnlocked()
	{
		Player player = Game.Start();
		player.Open("Edit", "EditPlayer");
		// With only the first boat enabled, the button is not drawn, and tapping its name anyway
		// leaves the boat type at 0.
		Assert.DoesNotContain("Button_NextModel", player.Screen());
		player.Open("Button_NextModel", "Button_OK");
		Assert.Equal(0, Game.Characters[0].m_iBoatType);

		// Enabling boat 3 directly makes it the next choice, so one NextModel press goes from 0 to
		// 3. The boat type is the eleventh comma field of PlayerData.txt.
		MasterControl.g_MasterControl.m_raceManage.m_iEnableBoat[3] = 1;
		player.Open("EditPlayer");
		Assert.Contains("Button_NextModel", player.Screen());
		player.Open("Button_NextModel", "Button_OK");
		Assert.Equal(3, Game.Characters[0].m_iBoatType);
		Assert.Equal("3", Game.Read("PlayerData.txt").Split(',')[10]);
	}

	[Fact]
	public void EditRivalSavesTheSlotAndShowsItsName()
	{
		Player player = Game.Start();
		MasterControl.g_MasterControl.m_raceManage.m_iEnableBoat[2] = 1;
		player.Open("Edit", "EditRival");
		// A fresh game shows every slot under its placeholder name.
		Assert.Contains("Block1Block2Block3", Glyphs());
		player.Open("Button_Edit1", "Button_Input");
		TypeName(player, "Zx9Qw2");
		player.Open("Button_NextTexture_Face", "Face_2", "Button_NextModel");
		PickColor(player, "Color_F", 0, 0);
		PickColor(player, "Color_B", 0, 4);
		player.Open("Button_NextTexture", "Texture_3");
		player.Drag("Button_ForceSelect", 262f, 120f);
		player.Drag("Button_AbilitySelect", 172f, 80f);
		// These drags store a force of 0.7 and split a total of 1.2 between control and course
		// analysis, here 46% and 54%, as asserted after the restart.
		player.Drag("Button_Tuning", 175f, 40f);
		player.Open("Button_OK");
		// OK goes back to block select, where only slot 1 shows the new name.
		Assert.Equal(MasterControl.RunMode.Mode_Edit_Rival_SelectBlock, player.RunMode);
		Assert.Equal("Zx9Qw2Block2Block3", Glyphs());

		Game.Restart();
		// The first rival slot is stored as character 17.
		CharacterParam rival = Game.Characters[17];
		Assert.Equal("Zx9Qw2", Name(rival));
		Assert.Equal(9, rival.m_iFaceTextureID);
		Assert.Equal(2, rival.m_iBoatType);
		Assert.Equal(new Color(1f, 0.05f, 0.05f, 1f), rival.m_colorUpper);
		Assert.Equal(new Color(0.05f, 0.05f, 1f, 1f), rival.m_colorLower);
		Assert.Equal(7, rival.m_iTextureID);
		Assert.Equal(0.7f, rival.m_fType_Force, 3);
		Assert.Equal(1.2f * 0.46f, rival.m_fControl, 3);
		Assert.Equal(1.2f * 0.54f, rival.m_fCourseAnalysis, 3);
		Assert.Equal(0.45f, rival.m_fTuning, 3);
	}

	[Fact]
	public void EditRivalCancelChangesNothing()
	{
		Player player = Game.Start();
		string strBefore = Game.Read("RivalCharacter_1.txt");
		player.Open("Edit", "EditRival", "Button_Edit2", "Button_Input");
		TypeName(player, "Qq");
		player.Open("Button_NextTexture_Face", "Face_0");
		player.Drag("Button_ForceSelect", 262f, 120f);
		player.Open("Button_Cancel");
		Assert.Equal(MasterControl.RunMode.Mode_Edit_Rival_SelectBlock, player.RunMode);
		Assert.Equal("Block1Block2Block3", Glyphs());
		// After Cancel, both the block names on screen and the rival file read before the edit
		// must be unchanged.
		Assert.Equal(strBefore, Game.Read("RivalCharacter_1.txt"));
	}
}
