using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

//the training race (boats, gates, laps, HUD, pause, spectating) and its result
public class RaceTests
{
	static MasterControl Master
	{
		get { return MasterControl.g_MasterControl; }
	}

	static BoatController Boat(int i)
	{
		return Master.m_arrayBoatController[i];
	}

	//a save whose LeagueData.txt has every training course unlocked
	static Player UnlockedCourses()
	{
		Player player = Game.Start();
		TrainingTests.LineUp(player);
		player.Open("Button_OK");
		string strFile = Path.Combine(Game.Folder, "LeagueData.txt");
		string[] arrayLine = File.ReadAllLines(strFile);
		string[] arrayData = arrayLine[arrayLine.Length - 1].Split(',');
		arrayData[7] = arrayData[8] = arrayData[9] = "1";
		arrayLine[arrayLine.Length - 1] = string.Join(",", arrayData);
		File.WriteAllLines(strFile, arrayLine);
		return Game.Restart();
	}

	//line-up on a course -> tuning -> race; then the camera flies in and the countdown's GO unfreezes the boats
	static void Race(Player player, string strStage)
	{
		TrainingTests.LineUp(player);
		player.Tap(strStage, 5);
		player.Open("Button_OK", "Start");
		Assert.Equal(MasterControl.RunMode.Mode_Race_Single_Race, player.RunMode);
		WaitStart(player);
	}

	static void WaitStart(Player player)
	{
		player.Wait(290);
		Assert.True(Boat(0).IsCheckFreeze());
		Assert.True(WaitFor(player, () => !Boat(0).IsCheckFreeze(), 150));
	}

	static bool WaitFor(Player player, Func<bool> condition, int iFrames)
	{
		for (int i = 0; i < iFrames && !condition(); i++)
		{
			player.Wait(1);
		}
		return condition();
	}

	//gates boat iBoat passed since gate iLast: forward only, a cut corner may skip up to two
	static int GatesPassed(int iBoat, ref int iLast)
	{
		int iGates = Master.m_checkPointManage.m_arrayChekPoint.Length;
		int iStep = (Master.m_arrayLastCheckPoint[iBoat] - iLast + iGates) % iGates;
		Assert.InRange(iStep, 0, 3);
		iLast = Master.m_arrayLastCheckPoint[iBoat];
		return iStep;
	}

	//pause -> Exit -> training result
	static void Exit(Player player)
	{
		player.Tap("Buttonl_Pause", 5);
		player.Open("Buttonl_Exit");
		Assert.Equal(MasterControl.RunMode.Mode_TraningResult, player.RunMode);
	}

	//steers the player's boat at the middle of the next gate, boosting on the straights
	internal static void Drive(Player player, Func<bool> until, int iFrames)
	{
		BoatController boat = InputControllerData.g_InputControl.m_boatController;
		CheckPointManage course = Master.m_checkPointManage;
		player.Run("input T_3 1");
		for (int i = 0; i < iFrames && !until(); i += 3)
		{
			int iNext = boat.m_iLastPassCheckPoint;
			course.NextIndex(ref iNext);
			float fAngle = BaseControl.GetDiffAngle(boat.transform.forward, course.m_arrayChekPoint[iNext].GetPointDataPosition(0.5f) - boat.transform.position);
			player.Run("input Horizontal " + (fAngle > 5f ? "-1" : fAngle < -5f ? "1" : "0"));
			player.Run("input Booster " + (Mathf.Abs(fAngle) < 2f ? "1" : "0"));
			player.Wait(3);
		}
	}

	[Fact]
	public void RaceRunsOnEveryCourseCpuBoatsPassTheGatesInOrderAndLapsAreTimed()
	{
		Player player = UnlockedCourses();
		for (int iStage = 1; iStage <= 4; iStage++)
		{
			CheckPointManage last = Master.m_checkPointManage;
			Race(player, "Button_Stage" + iStage.ToString());
			Assert.Equal(iStage - 1, Master.m_checkPointManage.m_iStageNo);
			Assert.True(last == null);	//the stage before, with its lake bed, is gone
			if (iStage == 1)
			{
				string strScreen = player.Screen();
				Assert.Contains("texture HUD_Face", strScreen);
				Assert.StartsWith("Position ", Master.m_arrayHUDData[0].m_txtData.m_nwTextData.m_strText);
				Assert.Contains("draw (608,168,96,48) GUI/Boost", strScreen);
				player.Run("input T_3 1");
				player.Wait(30);
				Assert.Matches("texture Speed_10 .* GUI/SpeedNum[1-9]", player.Screen());
			}

			//each CPU boat's gates go forward (a cut corner may skip up to two)
			int[] arrayLast = new int[5];
			int[] arrayPassed = new int[5];
			//a CPU boat's count of rechecks that kept the same target goes back to 0 when it picks a new one (1: counted, 2: reset)
			FieldInfo fieldRepeat = typeof(AI_Control).GetField("m_iLastCheckPointCount", BindingFlags.NonPublic | BindingFlags.Instance);
			int[] arrayRepeat = new int[5];
			Func<bool> lap = () =>
			{
				for (int i = 1; i < 5; i++)
				{
					arrayPassed[i] += GatesPassed(i, ref arrayLast[i]);
					int iRepeat = (int)fieldRepeat.GetValue(Boat(i).m_aiControl);
					arrayRepeat[i] = iRepeat > 0 && arrayRepeat[i] == 0 ? 1 : iRepeat == 0 && arrayRepeat[i] == 1 ? 2 : arrayRepeat[i];
				}
				return iStage == 1 ? Master.m_arrayLastLap[1] + Master.m_arrayLastLap[2] + Master.m_arrayLastLap[3] + Master.m_arrayLastLap[4] > 0 : Math.Min(Math.Min(arrayPassed[1], arrayPassed[2]), Math.Min(arrayPassed[3], arrayPassed[4])) >= 3;
			};
			Assert.True(WaitFor(player, lap, 2400));
			if (iStage == 1)
			{
				int iBoat = Array.FindIndex(Master.m_arrayLastLap, i => i == 1);
				Assert.True(iBoat > 0);
				Assert.Equal(new int[] { 0, 2, 2, 2, 2 }, arrayRepeat);
				CharacterParam param = Boat(iBoat).m_characterParam;
				Assert.True(param.GetTotalExp() > Game.Characters[Boat(iBoat).m_iCharacterID].GetTotalExp());
				//the lap's learned line aims at the gates ahead, not at the start gate
				Assert.Contains(param.m_arrayStageParam[0].m_arrayCheckPointData, data => Array.Exists(data.m_arrayTargetCheckPoint, i => i > 0));
				player.Wait(5);
				Assert.Matches("word \"Lap1Time\".*\nword \"[0-9.]+\\[[0-9.]+\\]\"", player.Screen());
			}
			Exit(player);
			player.Open("OK");
			Assert.Equal(MasterControl.RunMode.Mode_Race_Title, player.RunMode);
			Assert.DoesNotContain("texture Position ", player.Screen());
			player.Open("Back");
		}
	}

	[Fact]
	public void PlayersBoatDrivesTurnsLeftAndBoostsWhileTheGaugeLasts()
	{
		Player player = Game.Start();
		TrainingTests.LineUp(player);
		player.Open("Button_OK");
		player.Tap("Start");
		player.Run("input T_3 1");
		player.Wait(300);
		BoatController boat = InputControllerData.g_InputControl.m_boatController;
		Assert.Equal(0f, boat.m_fSpeed);
		Assert.True(WaitFor(player, () => !boat.IsCheckFreeze(), 150));

		Vector3 vecStart = boat.transform.position;
		player.Wait(60);
		Assert.True(Vector3.Dot(boat.transform.position - vecStart, boat.transform.forward) > 100f);
		Assert.True(boat.m_fSpeed > 50f);
		Vector3 vecForward = boat.transform.forward;
		player.Run("input Horizontal -1");
		player.Wait(15);
		Assert.InRange(BaseControl.GetDiffAngle(vecForward, boat.transform.forward), 10f, 90f);

		player.Run("input Horizontal 0");
		float fSpeed = boat.m_fSpeed;
		player.Run("input Booster 1");
		player.Wait(30);
		Assert.Equal(1f, boat.m_fBoost);
		Assert.True(boat.m_fSpeed > fSpeed);
		Assert.True(WaitFor(player, () => boat.m_fBoost == 0f, 600));
		Assert.InRange(boat.m_boosterPanel.m_fNowRate, 0f, 0.01f);
		player.Wait(30);
		Assert.Equal(0f, boat.m_fBoost);
		player.Run("input Booster 0");
		player.Wait(30);
		Assert.True(boat.m_boosterPanel.m_fNowRate > 0.1f);
	}

	[Fact]
	public void PauseStopsTheRaceTheOptionsChangeResumeGoesOnAndExitEndsTheRace()
	{
		Player player = Game.Start();
		Race(player, "Button_Stage1");
		Assert.Contains("texture Control_Left ", player.Screen());	//Pad, the default, shows the touch pads
		player.Run("input T_3 1");
		player.Wait(30);
		player.Tap("Buttonl_Pause", 5);
		Vector3 vecBoat = Boat(0).transform.position;
		player.Wait(30);
		Assert.Equal(vecBoat, Boat(0).transform.position);
		Assert.Equal(0.5f, OptionSetting.g_BGM, 3);
		Assert.Equal(0.5f, OptionSetting.g_Sound, 3);

		player.Drag("Index_Control_BGM", 480f, 264f);
		player.Drag("Index_Control_Sound", 300f, 216f);
		player.Tap("Index_Control_Tilt");
		player.Tap("Index_Control_HUD_OFF", 5);
		Assert.Equal(0.8f, OptionSetting.g_BGM, 2);
		Assert.Equal(0.2f, OptionSetting.g_Sound, 2);
		Assert.Equal(0.04f, Boat(1).m_audioClip.volume, 3);
		Assert.Equal(0, OptionSetting.g_Control);
		Assert.Equal(0, OptionSetting.g_HUD);

		player.Tap("Buttonl_Pause", 10);
		Assert.NotEqual(vecBoat, Boat(0).transform.position);
		Assert.False(Master.m_arrayHUDData[0].m_bEnable);
		Assert.DoesNotContain("texture Control_Left ", player.Screen());
		Exit(player);
		string[] arrayOption = Game.Read("OptionSetting.txt").Split(',');
		Assert.Equal(0.2f, float.Parse(arrayOption[0]), 2);
		Assert.Equal(0.8f, float.Parse(arrayOption[1]), 2);
		Assert.Equal("0", arrayOption[2]);
		Assert.Equal("0", arrayOption[3].Trim());
	}

	[Fact]
	public void WithoutThePlayerTheFaceButtonsSwitchTheCameraBetweenBoats()
	{
		Player player = Game.Start();
		TrainingTests.LineUp(player);
		player.Tap("Slot0", 10);
		player.Tap("Next", 10);
		player.Tap("Entry0", 10);
		player.Open("Button_OK");
		Assert.Equal(MasterControl.RunMode.Mode_Race_Single_Race, player.RunMode);
		Assert.Null(InputControllerData.g_InputControl.m_boatController);
		player.Wait(290);
		Assert.Same(Boat(0), CameraControl.g_CameraControl.m_bcTarget);
		player.Tap("Face3", 2);
		Assert.Same(Boat(3), CameraControl.g_CameraControl.m_bcTarget);
		Assert.Equal(3, Master.m_arrayHUDData[0].m_iThis);

		//the position picture follows the watched boat: on the fixed grid of the countdown, five boats in five places
		string[] arrayPlace = new string[5];
		for (int i = 0; i < 5; i++)
		{
			player.Tap("Face" + i.ToString(), 4);
			arrayPlace[i] = Regex.Match(player.Screen(), "texture Position .* (GUI/Position[0-4])\n").Groups[1].Value;
		}
		Assert.True(Boat(0).IsCheckFreeze());
		Assert.Equal(5, arrayPlace.Where(s => s != "").Distinct().Count());
	}

	//a level-up at a lap's end re-inits the AI; its fallback target stays the last point it selected
	[Fact]
	public void CpuBoatWhoseLevelRisesMidRaceKeepsItsLastTargetAndPassesTheGatesInOrder()
	{
		//a rival made in the editor starts at level 0 and rises at its first lap's end
		Player player = Game.Start();
		player.Open("Edit", "EditRival", "Button_Edit1", "Button_OK", "Button_Back", "Back");
		TrainingTests.LineUp(player);
		player.Tap("Slot1", 10);
		player.Open("Next", "Next", "Next");
		player.Tap("Entry0", 10);
		Assert.Equal(17, Master.m_raceManage.m_arrayTraingCharacterID[1]);
		player.Open("Button_OK", "Start");
		WaitStart(player);
		FieldInfo fieldCourse = typeof(AI_Control).GetField("m_evaluateCourse", BindingFlags.NonPublic | BindingFlags.Instance);
		FieldInfo fieldTarget = typeof(AI_Control).GetField("m_vecNextTargetPosition", BindingFlags.NonPublic | BindingFlags.Instance);
		int[] arrayLevel = Master.m_arrayBoatController.Select(b => b.m_characterParam.m_iLevel).ToArray();
		int iBoat = 0;
		Assert.True(WaitFor(player, () => (iBoat = Enumerable.Range(1, 4).FirstOrDefault(i => Boat(i).m_characterParam.m_iLevel > arrayLevel[i])) > 0, 6000));
		foreach (EvaluateCourse course in (EvaluateCourse[])fieldCourse.GetValue(Boat(iBoat).m_aiControl))
		{
			Assert.DoesNotContain(Vector3.zero, course.Stack_Position);
		}

		//after that lap: the gates in order, never the world origin as the target
		int iGates = Master.m_checkPointManage.m_arrayChekPoint.Length;
		int iLast = Master.m_arrayLastCheckPoint[iBoat];
		int iPassed = 0;
		Assert.True(WaitFor(player, () =>
		{
			Assert.NotEqual(Vector3.zero, (Vector3)fieldTarget.GetValue(Boat(iBoat).m_aiControl));
			iPassed += GatesPassed(iBoat, ref iLast);
			return iPassed >= iGates;
		}, 2400));
	}

	[Fact]
	public void TrainingResultShowsTheGainsSavesTheRacersGivesTheItemAndTheInformationShowsTheExp()
	{
		Player player = Game.Start();
		Race(player, "Button_Stage1");
		Drive(player, () => Boat(0).m_characterParam.m_iLevel >= 5, 9000);
		Assert.True(Master.m_arrayLastLap[0] >= 5);
		Exit(player);

		CharacterParam param = Boat(0).m_characterParam;
		int iExp = param.GetTotalExp();
		Assert.Equal(0, Game.Characters[0].GetTotalExp());
		string strScreen = player.Screen();
		Assert.Contains("\"Exp+" + iExp.ToString() + "Level0(+" + param.m_iLevel.ToString() + ")\"", strScreen);
		CharacterParam cpu = Boat(1).m_characterParam;
		Assert.True(cpu.GetTotalExp() > Game.Characters[Boat(1).m_iCharacterID].GetTotalExp());
		player.Open("OK");
		Assert.Equal(MasterControl.RunMode.Mode_Item, player.RunMode);
		CharacterParam saved = new CharacterParam();
		saved.ReadData("PlayerData");
		Assert.Equal(iExp, saved.GetTotalExp());
		saved.ReadData("CharacterA" + cpu.m_iFaceTextureID.ToString());
		Assert.Equal(cpu.GetTotalExp(), saved.GetTotalExp());
		player.Open("OK");
		Assert.Equal(MasterControl.RunMode.Mode_Race_Title, player.RunMode);
		Assert.Equal(1, Master.m_raceManage.m_iAdvanceTuningLevel);

		player = Game.Restart();
		Assert.Equal(iExp, Game.Characters[0].GetTotalExp());
		player.Open("Information", "Character");
		Assert.Contains("\"" + iExp.ToString() + "\"", player.Screen());
	}
}
