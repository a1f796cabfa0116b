/*
 * Plays the league from the race-mode menu: starting or continuing a league, then skipping,
 * watching or playing each race of a day. Each test checks points, stored times, stage and league
 * totals, newcomers and what the save files keep over a restart. Race and Day read the shared
 * RaceManage and the current day's result, and the game advances both as races pass. They are
 * therefore read at the moment of use, and copied to a local before a screen change when the old
 * day is still needed. Race tests wait frame by frame, up to 12000 frames, for the result screen.
 */
using System.Linq;
using UnityEngine;
using Xunit;

//the league: new or continue, race days, results, stage and league totals, newcomers
public class LeagueTests
{
	static RaceManage Race
	{
		get { return MasterControl.g_MasterControl.m_raceManage; }
	}

	static LeagueStageResult Day
	{
		// m_iCurrentLeagueStage counts race days, four per stage, so after the first stage's four
		// days it is 4.
		get { return Race.m_arrayStageResult[Race.m_iCurrentLeagueStage]; }
	}

	//title -> race-mode select -> league menu
	static Player League(Player player)
	{
		player.Open("Race", "League");
		Assert.Equal(MasterControl.RunMode.Mode_Race_League_NewGame, player.RunMode);
		return player;
	}

	static bool Visible(Player player, string strName)
	{
		// The screen dump lists each texture as "texture Name (rect) path", so the trailing space
		// stops "Button" from also matching "Button_Play".
		return player.Screen().Contains("texture " + strName + " ");
	}

	//from the league title: the day's three races skipped
	static void SkipDay(Player player)
	{
		player.Open("Next");
		// A day has three races, and each Next press skips one; the day title must still be
		// showing before each press.
		for (int i = 0; i < 3; i++)
		{
			Assert.Equal(MasterControl.RunMode.Mode_Race_League_RaceADayTitle, player.RunMode);
			player.Open("Button_Next");
		}
	}

	static int[] Group(LeagueStageResult day, int iRace)
	{
		// Race 0 maps to group 1 and race 1 to group 2; any other value gives group 3.
		return iRace == 0 ? day.m_arrayGroup1 : iRace == 1 ? day.m_arrayGroup2 : day.m_arrayGroup3;
	}

	//new league, day title, then the day's races skipped while bSkip says so
	static Player DayTitle(System.Func<bool> bSkip)
	{
		Player player = League(Game.Start());
		player.Tap("ButtonNewGame", 75);
		player.Open("Next");
		// The predicate is checked again after each skip, because every Next moves
		// Day.m_iCurrentRace on to the next group.
		while (bSkip())
		{
			player.Open("Button_Next");
		}
		return player;
	}

	static bool PlayerInRace()
	{
		// The player is character 0; this finds its league slot and checks whether that slot is in
		// the current race's group.
		return Group(Day, Day.m_iCurrentRace).Contains(Race.GetIndexfromCharacterID(0));
	}

	//face textures of league racers, and of the day title's five lines
	static string[] Faces(int[] arrayIndex)
	{
		// The indexes are league slots, mapped through m_arrayLeagueCharacterID to characters and
		// then to face texture names.
		return arrayIndex.Select(i => ObjectManage.g_ObjectManage.LoadFace(Game.Characters[Race.m_arrayLeagueCharacterID[i]].m_iFaceTextureID).name).ToArray();
	}

	static string[] Shown()
	{
		// The day title has five racer lines, Racer0_Face to Racer4_Face.
		return Enumerable.Range(0, 5).Select(i => Engine.Find("Racer" + i + "_Face").GetComponent<GUITexture>().texture.name).ToArray();
	}

	[Fact]
	public void NewLeagueHoldsTheEditedRivalAndContinueResumesItAfterARestart()
	{
		Player player = Game.Start();
		// Opening rival slot 1 and confirming it makes character 17 available when the new league
		// is drawn up.
		player.Open("Edit", "EditRival", "Button_Edit1", "Button_OK", "Button_Back", "Back");
		League(player);
		Assert.False(Visible(player, "ButtonContinue"));
		player.Tap("ButtonNewGame", 75);
		Assert.Equal(MasterControl.RunMode.Mode_Race_League_RaceTitle, player.RunMode);
		int[] arrayID = Race.m_arrayLeagueCharacterID.ToArray();
		// The league holds 15 different racers, the player and the rival among them. The three
		// groups of the first day split the slots 0 to 14 between them, with none shared and none
		// left out.
		Assert.Equal(15, arrayID.Distinct().Count());
		Assert.Contains(0, arrayID);
		Assert.Contains(17, arrayID);
		Assert.Equal(Enumerable.Range(0, 15), Day.m_arrayGroup1.Concat(Day.m_arrayGroup2).Concat(Day.m_arrayGroup3).OrderBy(i => i));

		//the title shows the stage and day; the tabs switch the standings
		GUI_LeagueTitle title = Engine.Find("__GUI_LeagueTitle(Clone)").GetComponent<GUI_LeagueTitle>();
		Assert.Equal("Lake", title.m_arrayNwText[0].m_nwTextData.m_strText);
		// Text 6 holds the day number: "1" on the first day and "2" after continuing at day index
		// 1.
		Assert.Equal("1", title.m_arrayNwText[6].m_nwTextData.m_strText);
		player.Tap("Button_Stage", 5);
		Assert.False(title.m_totalLineRacers.m_bLastModeTotal);
		player.Tap("Button_Total", 5);
		Assert.True(title.m_totalLineRacers.m_bLastModeTotal);

		SkipDay(player);
		Assert.Equal(MasterControl.RunMode.Mode_Race_League_RaceTitle, player.RunMode);
		Assert.Equal(1, Race.m_iCurrentLeagueStage);
		// The first day's points are copied before the restart so they can be compared with what
		// Continue loads.
		int[] arrayPoint = Race.m_arrayStageResult[0].m_arrayResultPoint.ToArray();

		player = League(Game.Restart());
		player.Tap("ButtonContinue", 75);
		Assert.Equal(MasterControl.RunMode.Mode_Race_League_RaceTitle, player.RunMode);
		Assert.Equal(1, Race.m_iCurrentLeagueStage);
		Assert.Equal(arrayID, Race.m_arrayLeagueCharacterID);
		Assert.Equal(arrayPoint, Race.m_arrayStageResult[0].m_arrayResultPoint);
		Assert.Equal("2", Engine.Find("__GUI_LeagueTitle(Clone)").GetComponent<GUI_LeagueTitle>().m_arrayNwText[6].m_nwTextData.m_strText);
	}

	[Fact]
	public void DayShowsTheRaceGroupAndSkipScoresItFromTheRecords()
	{
		Player player = DayTitle(() => false);
		int[] arrayGroup = Day.m_arrayGroup1;
		Assert.Equal(Faces(arrayGroup), Shown());
		// Exactly one of Play and Watch is drawn: Play when the player races in this group, Watch
		// otherwise.
		Assert.NotEqual(Visible(player, "Button_Play"), Visible(player, "Button_Watch"));
		Assert.Equal(arrayGroup.Contains(Race.GetIndexfromCharacterID(0)), Visible(player, "Button_Play"));

		player.Open("Button_Next");
		Assert.Equal(MasterControl.RunMode.Mode_Race_League_RaceADayTitle, player.RunMode);
		Assert.Equal(1, Day.m_iCurrentRace);
		//the faster time takes the more points, 5 down to 1; nobody else scored;
		//a time is three best laps (each at most 50 s) times 1.1-1.3, times 1.1
		int[] arrayByTime = arrayGroup.OrderBy(i => Day.m_arrayResultTime[i]).ToArray();
		Assert.Equal(new int[] { 5, 4, 3, 2, 1 }, arrayByTime.Select(i => Day.m_arrayResultPoint[i]));
		// The upper bound comes from 3 × 50 s × 1.3 × 1.1 = 214.5 s, which is stored as 21450
		// hundredths.
		Assert.All(arrayGroup, i => Assert.InRange(Day.m_arrayResultTime[i], 1, 21450));
		// 5+4+3+2+1 = 15, so only the first group has scored after one race.
		Assert.Equal(15, Day.m_arrayResultPoint.Sum());
		// Once the first race is skipped, the day title shows the second group's faces.
		Assert.Equal(Faces(Day.m_arrayGroup2), Shown());
	}

	[Fact]
	public void WholeLeagueBySkipsEndsWithStageResultsTotalsNewcomersAndIsSaved()
	{
		Player player = League(Game.Start());
		player.Tap("ButtonNewGame", 75);
		// Four stages of four days make sixteen days; the last day of stage s is at index s*4+3.
		for (int iStage = 0; iStage < 4; iStage++)
		{
			for (int iDay = 0; iDay < 4; iDay++)
			{
				SkipDay(player);
			}
			//the final day: the top five of the stage race last, for 10 extra points
			LeagueStageResult final = Race.m_arrayStageResult[iStage * 4 + 3];
			// The final day's third group has five places with points 1 to 5, which become 11 to
			// 15 with the extra 10.
			Assert.Equal(new int[] { 11, 12, 13, 14, 15 }, final.m_arrayGroup3.Select(i => final.m_arrayResultPoint[i]).OrderBy(i => i));
			Assert.Equal(MasterControl.RunMode.Mode_Race_League_StageResult, player.RunMode);
			//it shows the best three-lap time of the stage first
			player.Wait(20);
			// Slots with a time of 0 are left out before taking the minimum. The time is shown in
			// seconds, so 8348 hundredths becomes "83.48s".
			int iBest = Enumerable.Range(iStage * 4, 4).SelectMany(i => Race.m_arrayStageResult[i].m_arrayResultTime).Where(t => t > 0).Min();
			Assert.Equal((iBest / 100f).ToString("0.00") + "s", Engine.Find("__GUI_League_StageResult(Clone)").GetComponent<GUI_LeagueStage_Result>().m_arrayNwText[4].m_nwTextData.m_strText);
			player.Tap("OK", 75);
			if (iStage < 3)
			{
				Assert.Equal(MasterControl.RunMode.Mode_Race_League_RaceTitle, player.RunMode);
				// After stages 0, 1 and 2, the league goes on at days 4, 8 and 12.
				Assert.Equal(iStage * 4 + 4, Race.m_iCurrentLeagueStage);
			}
		}
		Assert.Equal(MasterControl.RunMode.Mode_Race_League_ResultTotal, player.RunMode);
		// The totals are read before the newcomer screen so they can be compared with the reloaded
		// league.
		int[] arrayTotal = Race.m_arrayLeagueCharacterID.Select(Race.GetTotalPoint).ToArray();
		int iPlayerTotal = Race.GetTotalPoint(0);
		player.Wait(15);
		player.Tap("OK", 20);

		//the two lowest CPU racers drop out for characters 15 and 16
		Assert.Equal(MasterControl.RunMode.Mode_NewComer, player.RunMode);
		int[] arrayDrop = Engine.Find("Pre_Newcommer(Clone)").GetComponent<GUI_NewComer>().m_arrayDrop_CharacterID.ToArray();
		int[] arrayCPU = Race.m_arrayLeagueCharacterID.Where(i => i != 0 && i < 17).ToArray();
		// Points are compared rather than IDs, so two CPU racers with the same low total still
		// match. Only characters 1 to 16 that are in the league count.
		Assert.Equal(arrayCPU.Select(Race.GetTotalPoint).OrderBy(p => p).Take(2), arrayDrop.Select(Race.GetTotalPoint).OrderBy(p => p));
		int[] arrayNewFace = { Game.Characters[15].m_iFaceTextureID, Game.Characters[16].m_iFaceTextureID };
		player.Tap("OK", 20);
		// Up to five item screens may follow the newcomers, and each is closed with OK.
		for (int i = 0; i < 5 && player.RunMode == MasterControl.RunMode.Mode_Item; i++)
		{
			player.Tap("OK", 20);
		}
		Assert.Equal(MasterControl.RunMode.Mode_Race_League_NewGame, player.RunMode);
		// The two dropped characters now carry the faces that characters 15 and 16 had.
		Assert.Equal(arrayNewFace, new int[] { Game.Characters[arrayDrop[0]].m_iFaceTextureID, Game.Characters[arrayDrop[1]].m_iFaceTextureID });
		int[] arrayFace = Game.Characters.Select(c => c.m_iFaceTextureID).Where(f => f >= 0).ToArray();
		// No face ID of 0 or more is used by two characters.
		Assert.Equal(arrayFace.Length, arrayFace.Distinct().Count());
		Assert.Equal(iPlayerTotal, Game.Characters[0].m_iLeague_PointTotal);
		// A player total of 60 or more enables a second boat; a lower total leaves only one.
		Assert.Equal(iPlayerTotal >= 60 ? 2 : 1, Race.GetEnableBoatCount());
		Assert.False(Visible(player, "ButtonContinue"));

		//saved: the next start has the finished league, its points and the new faces
		player = League(Game.Restart());
		// A restart keeps the finished flag, the totals and the new faces, and Continue stays
		// hidden.
		Assert.True(Race.m_bFinishRace);
		Assert.Equal(arrayTotal, Race.m_arrayLeagueCharacterID.Select(Race.GetTotalPoint));
		Assert.Equal(iPlayerTotal, Game.Characters[0].m_iLeague_PointTotal);
		Assert.Equal(arrayNewFace, new int[] { Game.Characters[arrayDrop[0]].m_iFaceTextureID, Game.Characters[arrayDrop[1]].m_iFaceTextureID });
		Assert.False(Visible(player, "ButtonContinue"));
	}

	[Fact]
	public void WatchedRaceEndsWhenTheCameraBoatFinishesAndIsRankedByFinish()
	{
		// Races with the player in them are skipped, so the day stops at a race the player can
		// only watch.
		Player player = DayTitle(PlayerInRace);
		int iRace = Day.m_iCurrentRace;
		player.Open("Button_Watch");
		//settings changed in the league pause are saved
		player.Tap("Buttonl_Pause", 5);
		player.Tap("Index_Control_Tilt");
		player.Tap("Buttonl_Pause", 5);
		// Choosing tilt control in the pause writes "0" to the third field of OptionSetting.txt.
		Assert.Equal("0", Game.Read("OptionSetting.txt").Split(',')[2]);
		MasterControl master = MasterControl.g_MasterControl;
		int iTarget = -1;
		//on a device whose decimal separator is a comma, the finish times are kept as they are
		Game.InCommaCulture(() =>
		{
			// The camera's boat is recorded every frame, so iTarget ends as the boat it followed
			// when the race ended.
			for (int i = 0; i < 12000 && player.RunMode == MasterControl.RunMode.Mode_Race_League_Race; i++)
			{
				if (CameraControl.g_CameraControl.m_bcTarget != null)
				{
					iTarget = CameraControl.g_CameraControl.m_bcTarget.m_iBoatID;
				}
				player.Wait(1);
			}
		});
		Assert.Equal(MasterControl.RunMode.Mode_Race_League_RaceResult, player.RunMode);
		// The race ends when the camera's boat completes lap 3, and its finish time is also stored
		// as its best three-lap time.
		Assert.Equal(3, master.m_arrayLastLap[iTarget]);
		Assert.Equal(master.m_arrayFinishTime[iTarget], master.m_arrayBoatController[iTarget].m_characterParam.m_arrayStageParam[master.m_checkPointManage.m_iStageNo].m_arrayBestLap3[0], 0.01);
		int[] arrayFinish = master.m_arrayFinish.ToArray();
		float[] arrayTime = master.m_arrayFinishTime.ToArray();
		int[] arrayIndex = master.m_arrayBoatController.Select(b => Race.GetIndexfromCharacterID(b.m_iCharacterID)).ToArray();
		LeagueStageResult day = Day;
		Game.InCommaCulture(() => player.Open("OK"));

		Assert.Equal(MasterControl.RunMode.Mode_Race_League_RaceADayTitle, player.RunMode);
		Assert.Equal(iRace + 1, day.m_iCurrentRace);
		// The five boats on course share 5+4+3+2+1 = 15 points.
		Assert.Equal(15, arrayIndex.Sum(i => day.m_arrayResultPoint[i]));
		for (int i = 0; i < 5; i++)
		{
			if (arrayFinish[i] > 0)
			{
				// First place gets 5 points and fifth gets 1. Boats with no finish place of 1 or
				// more are not checked here.
				Assert.Equal(6 - arrayFinish[i], day.m_arrayResultPoint[arrayIndex[i]]);
				Assert.Equal(arrayTime[i] * 100f, day.m_arrayResultTime[arrayIndex[i]], 2f);	//stored x100 at 0.01 s
			}
		}
	}

	[Fact]
	public void LeavingTheResultBeforeTheGoalBannerEndsKeepsTheDayTitleAndTheLeagueGoesOn()
	{
		Player player = DayTitle(PlayerInRace);
		LeagueStageResult day = Day;
		player.Open("Button_Watch");
		//the watched boat home: its "Goal" banner is up for 3 s; the race left from the pause
		for (int i = 0; i < 12000 && Engine.Find("pre_Goal_Fisnish(Clone)") == null; i++)
		{
			player.Wait(1);
		}
		player.Tap("Buttonl_Pause", 5);
		player.Open("Buttonl_Exit", "OK");
		// The 120 frames give the Goal banner's timer time to run out after the race is left.
		player.Wait(120);

		Assert.Equal(MasterControl.RunMode.Mode_Race_League_RaceADayTitle, player.RunMode);
		player.Open("Button_Next");
		// 30 is two races' worth of 5+4+3+2+1, so the race that was left early still scored all
		// five boats.
		Assert.Equal(30, day.m_arrayResultPoint.Sum());
	}

	[Fact]
	public void LevelBoatsLeftOnTheRaceResultTakeDistinctPlacesTheLowerIndexAheadAndAllFiveAreScored()
	{
		Player player = DayTitle(PlayerInRace);
		LeagueStageResult day = Day;
		player.Open("Button_Watch");
		MasterControl master = MasterControl.g_MasterControl;
		for (int i = 0; i < 12000 && master.m_arrayFinish.Max() < 0; i++)
		{
			player.Wait(1);
		}
		//once a boat is home the race can be left from the pause; two boats still racing are
		//held level there: same lap, gate and spot (not boat 0, which the result's unset slots hold)
		player.Tap("Buttonl_Pause", 5);
		// Takes the first two of boats 1 to 4 that have not finished.
		int[] arrayLevel = Enumerable.Range(1, 4).Where(i => master.m_arrayFinish[i] < 0).Take(2).ToArray();
		foreach (BoatController boat in master.m_arrayBoatController)
		{
			// Freezing every boat keeps the positions still while the two boats are made level.
			boat.LockFreeze();
		}
		master.m_arrayLastLap[arrayLevel[1]] = master.m_arrayLastLap[arrayLevel[0]];
		master.m_arrayLastCheckPoint[arrayLevel[1]] = master.m_arrayLastCheckPoint[arrayLevel[0]];
		// Copying the lap, the last gate and the position makes the second boat level with the
		// first.
		master.m_arrayBoatController[arrayLevel[1]].m_currentBody.transform.position = master.m_arrayBoatController[arrayLevel[0]].m_currentBody.transform.position;
		player.Open("Buttonl_Exit");
		Assert.Equal(MasterControl.RunMode.Mode_Race_League_RaceResult, player.RunMode);
		int[] arrayIndex = master.m_arrayBoatController.Select(b => Race.GetIndexfromCharacterID(b.m_iCharacterID)).ToArray();
		player.Open("OK");

		Assert.Equal(new int[] { 1, 2, 3, 4, 5 }, arrayIndex.Select(i => day.m_arrayResultPoint[i]).OrderBy(p => p));
		// Of two level boats, the lower boat index is placed one ahead and takes one point more.
		Assert.Equal(day.m_arrayResultPoint[arrayIndex[arrayLevel[1]]] + 1, day.m_arrayResultPoint[arrayIndex[arrayLevel[0]]]);
	}

	[Fact]
	public void PlayGoesThroughTuningIntoARaceWithThePlayersBoatAndWinningItOnLap3GivesTheSecondTrainingCourse()
	{
		// Races without the player are skipped, so the day stops at the player's race.
		Player player = DayTitle(() => !PlayerInRace());
		player.Open("Button_Play");
		Assert.Equal(MasterControl.RunMode.Mode_Race_League_SelectTuning, player.RunMode);
		player.Open("Start");
		Assert.Equal(MasterControl.RunMode.Mode_Race_League_Race, player.RunMode);
		BoatController[] arrayBoat = MasterControl.g_MasterControl.m_arrayBoatController;
		// The boats on the course are exactly the characters of the current group.
		Assert.Equal(Group(Day, Day.m_iCurrentRace).Select(i => Race.m_arrayLeagueCharacterID[i]).OrderBy(i => i), arrayBoat.Select(b => b.m_iCharacterID).OrderBy(i => i));
		Assert.True(CameraControl.g_CameraControl.m_bcTarget.m_bPlayer);
		Assert.Equal(0, CameraControl.g_CameraControl.m_bcTarget.m_iCharacterID);
		//steered at the gates with throttle and boost, the player beats the CPU boats fairly
		RaceTests.Drive(player, () => player.RunMode != MasterControl.RunMode.Mode_Race_League_Race, 12000);
		Assert.Equal(MasterControl.RunMode.Mode_Race_League_RaceResult, player.RunMode);
		Assert.Equal(3, MasterControl.g_MasterControl.m_arrayLastLap[InputControllerData.g_InputControl.m_boatController.m_iBoatID]);
		LeagueStageResult day = Day;
		player.Open("OK");
		// Winning gives the player 5 points. The item screen then shows the second training
		// course, which is enabled and saved as the eighth field of LeagueData.txt's last line.
		Assert.Equal(5, day.m_arrayResultPoint[Race.GetIndexfromCharacterID(0)]);
		Assert.Equal(MasterControl.RunMode.Mode_Item, player.RunMode);
		Assert.Contains(" Items/traningstage2\n", player.Screen());
		player.Open("OK");
		Assert.Equal(1, Race.m_iEnableTraningStage[1]);
		Assert.Equal("1", Game.Read("LeagueData.txt").Trim().Split('\n').Last().Split(',')[7]);
	}
}
