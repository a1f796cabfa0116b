/*
 * Runs the whole game from one MonoBehaviour: a state machine over RunMode, a roster of twenty
 * CharacterParam entries kept in text files, and the setup, scoring and teardown of five-boat
 * races. ChangeRunMode destroys every open screen through GUIRemoveCheck, builds the screen and
 * music for the new mode, and only then stores the mode. Update polls the open screen each frame
 * through ResultModeCheck, whose per-mode handlers wait for IsExit and pick the next mode from the
 * screen's m_iResult. Races are built by Start_Traning or Start_League right after the matching
 * ChangeRunMode, timed through PassCheckPoint and ShowLapTime, and torn down by End_Traning once
 * UpdateDatafromCurrentData has copied results back. After a race, CheckItems inserts Mode_Item to
 * show unlocks and save all data before returning to the mode held in m_runModeBack.
 */
using UnityEngine;
using System;
using System.Collections;

/// <summary>
/// A single instance is expected: Awake stores it in g_MasterControl, and several handlers below
/// reach their own state through that static instead of through this.
/// </summary>
public class MasterControl : MonoBehaviour
{
	/// <summary>
	/// Each value names one screen or phase. ChangeRunMode builds the screen for most of them and
	/// ResultModeCheck routes per-frame polling by the same value; Mode_Item, Mode_NewComer and
	/// Mode_Wait are never passed to ChangeRunMode here but written straight into m_runMode, and
	/// Mode_Wait and Mode_None have no handler, so polling does nothing while they are set.
	/// </summary>
	public enum RunMode
	{
		Mode_None,

		Mode_Title,
		Mode_Help,

		Mode_Race_Title,
		Mode_Race_League_NewGame,
		Mode_Race_League_RaceTitle,
		Mode_Race_League_RaceADayTitle,
		Mode_Race_League_SelectTuning,
		Mode_Race_League_Race,
		Mode_Race_League_RaceResult,
		Mode_Race_League_StageResult,
		Mode_Race_League_LeagueResult,
		Mode_Race_League_ResultTotal,
		Mode_Race_Single_SelectMember,
		Mode_Race_Single_SelectTuning,
		Mode_Race_Single_Race,

		Mode_Race_Tuning,
		Mode_TraningResult,
		Mode_Information_Title,
		Mode_Information_OtherGames,
		Mode_Information_RemoveAd,
		Mode_Information_Character,
		Mode_Information_Course,

		Mode_Option,

		Mode_Edit_Title,
		Mode_Edit_PlayerInformation,
		Mode_Edit_Rival,
		Mode_Edit_Rival_SelectBlock,

		Mode_Item,
		Mode_NewComer,
		Mode_Wait,
	};

	//-------------------------------------------------------//
	public enum RaceMode
	{
		/// <summary>
		/// Decides how a race is scored: only Mode_League turns a third lap into a finish in
		/// ShowLapTime and lets FindPosition_League rank finished boats by finish order; Awake
		/// starts in Mode_Traning.
		/// </summary>
		Mode_League,
		Mode_Traning,
	};

	//-------------------------------------------------------//
	//static---------------------------------------------------
	public static MasterControl g_MasterControl = null;

	//------------------------------------------------//
	// Initialize Game
	public AnimatedGUITexture m_guiInitializeGame;

	/// <summary>
	/// Hiding switches off the three on-screen buttons directly, while showing defers to
	/// CheckControlforAndroid so that the mode and control option still decide which appear.
	/// Booster panels follow the same flag on every boat slot; empty slots and boats without a
	/// panel are skipped, but m_arrayBoatController itself must already exist.
	/// </summary>
	public void ShowControls(bool bShow)
	{
		// android	
		if(!bShow)
		{
			InputControllerData.g_InputControl.m_ucLeft.Show(false);
			InputControllerData.g_InputControl.m_ucRight.Show(false);
			InputControllerData.g_InputControl.m_ucAccel.Show(false);

		}
		else
		{
			CheckControlforAndroid();
		}

		for(int a=0;a<m_arrayBoatController.Length;a++)
		{
			if(m_arrayBoatController[a] != null)
			{
				if(m_arrayBoatController[a].m_boosterPanel != null)
				{
					m_arrayBoatController[a].m_boosterPanel.bHide = !bShow;
				}
			}
		}
		

	}
	//-------------------------------//
	//Mode Set
	public RunMode m_runMode;
	/// <summary>
	/// Mode to return to once the item screen started by CheckItems has shown every award;
	/// CheckItems and ResultModeCheck_Items pass it to ChangeRunMode.
	/// </summary>
	public RunMode m_runModeBack;

	//----------------------------------------
	// GUIs
	protected GUI_Base 			m_gui_Title; 
	/// <summary>
	/// Screen references, one per mode; a non-null field is a live screen. Right after
	/// GUIRemoveCheck none is alive, and each mode's handler expects the field of its own screen to
	/// be set.
	/// </summary>
	protected GUI_Base 			m_gui_Option;
	protected GUI_Base 			m_gui_EditTitle;
	protected GUI_EditPlayer	m_gui_EditPlayer;
	protected GUI_EditRival		m_gui_EditRival;
	protected GUI_SelectSaveBlock	m_gui_EditRival_SelectSaveBlock;
	
	protected GUI_Base 			m_gui_InformationTitle; 
	protected GUI_CharacterInformation		m_gui_Information_Character; 
	protected GUI_RankingInformation		m_gui_Information_Course; 
	protected GUI_Base 			m_gui_RaceTitle; 


	protected GUI_SelectMember m_gui_SelectMemeber;
	protected GUI_OptionInRace m_gui_OptionInRace;
	protected GUI_TraningResult m_gui_TraningResult;
	protected GUI_Tuning	m_gui_Tuning;

	protected GUI_Base 			m_gui_LeagueNewGame;
	protected GUI_LeagueTitle	m_gui_League_RaceTitle; 
	protected GUI_LeagueTitle_ADay		m_gui_League_ADayTitle; 
	protected GUI_LeagueRace_Result		m_gui_League_RaceResult; 
	protected GUI_LeagueStage_Result		m_gui_League_StageResult; 
	protected GUI_Tuning	m_gui_Tuning_League;
	protected GUI_LeagueResultTotal		m_gui_LeagueResultTotal;
	
	protected GUIGetanewItem	m_gui_GetNewItem;

	protected GUI_NewComer	m_gui_NewCommer;

	protected GUI_Helps m_gui_Helps;

	protected void GUIRemoveCheck()
	{
		// Runs while m_runMode still holds the outgoing mode; ChangeRunMode calls
		// CheckControlforAndroid again after storing the new mode, so the on-screen controls end
		// up matching the new one.
		CheckControlforAndroid();

		// Each screen is destroyed and its field cleared together, so later null checks and IsExit
		// polls never reach a destroyed object; fields that are already null are skipped, so a
		// second call in a row does nothing more.
		if(m_gui_Title != null)		{m_gui_Title.DestroyIt();							      m_gui_Title		= null;}
		if(m_gui_Option != null)	{m_gui_Option.DestroyIt();								  m_gui_Option		= null;}
		if(m_gui_EditTitle  != null){m_gui_EditTitle.DestroyIt();							  m_gui_EditTitle	= null;}
		if(m_gui_EditPlayer != null){m_gui_EditPlayer.DestroyIt();							 m_gui_EditPlayer	= null;}
		if(m_gui_EditRival != null){m_gui_EditRival.DestroyIt();							 m_gui_EditRival	= null;}
		if(m_gui_EditRival_SelectSaveBlock != null){m_gui_EditRival_SelectSaveBlock.DestroyIt();	m_gui_EditRival_SelectSaveBlock	= null;}
		
		if(m_gui_InformationTitle != null)	{m_gui_InformationTitle.DestroyIt();			m_gui_InformationTitle	= null;}
		if(m_gui_Information_Character != null)	{m_gui_Information_Character.DestroyIt();	m_gui_Information_Character	= null;}
		if(m_gui_Information_Course != null)	{m_gui_Information_Course.DestroyIt();	m_gui_Information_Course		= null;}
		if(m_gui_RaceTitle != null) {m_gui_RaceTitle.DestroyIt();							m_gui_RaceTitle 	= null;}
		if(m_gui_LeagueNewGame != null) {m_gui_LeagueNewGame.DestroyIt();							m_gui_LeagueNewGame 	= null;}
		if(m_gui_SelectMemeber != null) {m_gui_SelectMemeber.DestroyIt();					m_gui_SelectMemeber = null;}
		if(m_gui_OptionInRace != null) {m_gui_OptionInRace.DestroyIt();						m_gui_OptionInRace  = null;}
		if(m_gui_TraningResult != null) {m_gui_TraningResult.DestroyIt();					m_gui_TraningResult = null;}
		if(m_gui_Tuning != null) {m_gui_Tuning.DestroyIt();									m_gui_Tuning       = null;}
		
		if(m_gui_League_RaceTitle != null) {m_gui_League_RaceTitle.DestroyIt();				m_gui_League_RaceTitle       = null;}
		if(m_gui_League_ADayTitle != null) {m_gui_League_ADayTitle.DestroyIt();				m_gui_League_ADayTitle       = null;}
		if(m_gui_League_RaceResult != null) {m_gui_League_RaceResult.DestroyIt();			m_gui_League_RaceResult       = null;}
		if(m_gui_Tuning_League != null) {m_gui_Tuning_League.DestroyIt();					m_gui_Tuning_League       = null;}
		if(m_gui_League_StageResult != null) {m_gui_League_StageResult.DestroyIt();			m_gui_League_StageResult       = null;}
		if(m_gui_LeagueResultTotal != null) {m_gui_LeagueResultTotal.DestroyIt();			m_gui_LeagueResultTotal       = null;}

		if(m_gui_GetNewItem != null) {m_gui_GetNewItem.DestroyIt();							m_gui_GetNewItem = null;}

		if(m_gui_NewCommer != null){m_gui_NewCommer.DestroyIt();							 m_gui_NewCommer	= null;}
		if(m_gui_Helps!= null){m_gui_Helps.DestroyIt();										m_gui_Helps= null;}
		
	}

	//------------------------------------------------------//
	// Race Option
	public RaceManage m_raceManage;

	//------------------------------------------//
	// Score Control
	public CheckPointManage m_checkPointManage;
	
	//-----------------------------------------//
	public BoatController[] m_arrayBoatController;
	/// <summary>
	/// All per-race arrays from here down are indexed by boat slot 0–4 in m_arrayBoatController,
	/// not by character ID. m_arrayDisplayTime holds each slot's current lap-time popup, replaced
	/// on every lap by ShowLapTime.
	/// </summary>
	public DispLapTime[] m_arrayDisplayTime;
	/// <summary>
	/// Always 0 after RaceTimeReset, so a total time is simply m_fCounterTimer since the last
	/// reset.
	/// </summary>
	public float m_fStartTime;
	/// <summary>
	/// Advanced by Time.deltaTime in every Update, in or out of a race; RaceTimeReset zeroes it,
	/// and StartRace calls that reset, so lap times count from the start signal.
	/// </summary>
	public float m_fCounterTimer;

	/// <summary>
	/// Finish place per slot, 1-based, or -1 while the boat is still racing; set by Finish and
	/// cleared by FinishInfoClear.
	/// </summary>
	public int[] m_arrayFinish;

	/// <summary>
	/// Counter time at which each slot last completed a lap; the next lap time is the difference
	/// from it.
	/// </summary>
	public float[] m_arrayLastLapTime;
	/// <summary>
	/// Total time at finish per slot, -1 until the boat finishes a league race; read into the
	/// league results by ResultModeCheck_LeagueRaceResult.
	/// </summary>
	public float[] m_arrayFinishTime;
	/// <summary>
	/// Laps completed per slot; weighted by 100 in FindPosition_League.
	/// </summary>
	public int[] m_arrayLastLap;
	/// <summary>
	/// Index of the checkpoint each slot passed last, written by PassCheckPoint.
	/// </summary>
	public int[] m_arrayLastCheckPoint;

	/// <summary>
	/// One counter per slot sized to the course's checkpoints; its IsRounded result decides when
	/// passing checkpoint 0 completes a lap.
	/// </summary>
	public CheckPointCounter[] m_arrayCheckPointCounter;


	public RaceMode m_raceMode;

	public UIControl_FaceButton[] m_arrayFaceButton;
	/// <summary>
	/// Course names; league stages are mapped to courses by dividing by four, and the code treats
	/// m_iCurrentLeagueStage + 1 reaching 4 * Length as the last stage of the league.
	/// </summary>
	public string[] m_arrayStageName;
	public Texture[] m_arrayStageTexture;

	/// <summary>
	/// Replacement button textures for a finished boat: [0] normal and [1] pressed, applied in
	/// ShowLapTime.
	/// </summary>
	public Texture[] m_arrayFaceButtonSub;

	/// <summary>
	/// Four HUD entries, one for each boat except the one the camera follows; CreateHUD fills all
	/// four and StartRace enables them.
	/// </summary>
	public HUD_Data[] m_arrayHUDData;
	public BoatPointView m_boatView;

	public SpeedMeter m_speedMeter;

	//--------------------------------------
	// Display Position
	public Vector3 m_vecDisplayTimePosition;
	/// <summary>
	/// True from Start_Traning or Start_League until End_Traning or a quit from the training pause
	/// menu; while true, Update polls the face buttons.
	/// </summary>
	public bool m_bInRace;
	/// <summary>
	/// Slot the camera follows, or -1 when no race is set up; PreStartRace and StartRace do nothing
	/// while it is negative.
	/// </summary>
	protected int m_iCameraAttachTarget;
	/// <summary>
	/// Scratch scores, one per slot, rewritten on every FindPosition_League call.
	/// </summary>
	protected float[] arrayPositionPoint;

	//--------------------------------------------------------//
	public CharacterManage m_characterManage;
	/// <summary>
	/// Twenty entries laid out by the ID constants below; boats work on their own m_characterParam
	/// during a race and UpdateDatafromCurrentData copies it back here.
	/// </summary>
	public CharacterParam[] m_arrayCharacterParam;
	
	private int iAutoLevelUp;


	/// <summary>
	/// Mirrors the in-race pause menu's IsPause each frame while a single race runs.
	/// </summary>
	public bool m_bPauseInGame;

	/// <summary>
	/// User's rank in the last race of the league, kept until the newcomer screen closes and then
	/// passed to CheckItems; -1 when that race was simulated.
	/// </summary>
	private int iLastUserRank;
	/// <summary>
	/// Roster slots of the two lowest-placed characters chosen by Check_ResultTotal; the newcomer
	/// screen and its handler work on these slots together with slots 15 and 16.
	/// </summary>
	private int m_iDropOut1;
	private int m_iDropOut2;

	// Main Script Data Read/Write
	public const int CharacterCount = 20;
	/// <summary>
	/// Roster layout: slot 0 is the user, 1–14 the regular CPU racers, 15 and 16 the waiting
	/// newcomers and 17–19 the user-edited rivals. Save file names and many branches below depend
	/// on these values.
	/// </summary>
	public const int UserCharacterID = 0;
	public const int MainCharacterID_Start = 1;
	public const int MainCharacterID_End = 14;
	public const int NextCharacterID_1 = 15;
	public const int NextCharacterID_2 = 16;
	public const int RivalCharcterID_0 = 17;
	public const int RivalCharcterID_1 = 18;
	public const int RivalCharcterID_2 = 19;
	public const int LeagueRacerCount = 15;

	private bool IsUseFaceID(int iFaceID)
	{
		// Linear scan over all twenty slots, skipping null entries, for a slot whose face texture
		// ID equals iFaceID.
		for(int a=0;a<m_arrayCharacterParam.Length;a++)
		{
			if(m_arrayCharacterParam[a] != null && m_arrayCharacterParam[a].m_iFaceTextureID == iFaceID)
			{
				return true;
			}
		}
		return false;
	}

	private void Init_AllCharacter()
	{
		// Rebuilds every slot in memory without reading CharacterInfo.txt; only CPU slots consult
		// their face file, being read from it when it exists and generated otherwise.
		m_arrayCharacterParam = new CharacterParam[CharacterCount];
		string strName = string.Empty;
		for(int i=0;i<m_arrayCharacterParam.Length;i++)
		{
			m_arrayCharacterParam[i] = new CharacterParam();

			if(i == UserCharacterID)
			{
				strName = "Player";
				m_arrayCharacterParam[i].m_iTextureID = 2;
				// Random.Range with int arguments excludes the upper bound, so colors come from
				// indices 0–70 of m_arrayColors.
				m_arrayCharacterParam[i].m_colorUpper = m_characterManage.m_arrayColors[UnityEngine.Random.Range(0, 71)];
				m_arrayCharacterParam[i].m_colorLower = m_characterManage.m_arrayColors[UnityEngine.Random.Range(0, 71)];
				m_arrayCharacterParam[i].m_iBoatType = 0;
				m_arrayCharacterParam[i].InitData(0);
				// Sets the name and default abilities; SetCharacterDefaultParam needs a name of at
				// least six characters, and Player has exactly six.
				SetCharacterDefaultParam(i, 0, strName, 0.5f, 0.5f, 0.6f, 0.6f, 2, 0);
			}
			else if(i == RivalCharcterID_0 || i == RivalCharcterID_1 || i == RivalCharcterID_2)
			{
				// Slots 17, 18 and 19 become Rival1, Rival2 and Rival3, each exactly six
				// characters long.
				strName = "Rival" + (i + 1 - RivalCharcterID_0).ToString();
				m_arrayCharacterParam[i].m_iTextureID = 2;
				m_arrayCharacterParam[i].m_colorUpper = m_characterManage.m_arrayColors[UnityEngine.Random.Range(0, 71)];
				m_arrayCharacterParam[i].m_colorLower = m_characterManage.m_arrayColors[UnityEngine.Random.Range(0, 71)];
				m_arrayCharacterParam[i].m_iBoatType = 0;
				m_arrayCharacterParam[i].InitData(0);
				SetCharacterDefaultParam(i, 0, strName, 0.5f, 0.5f, 0.6f, 0.6f, 2, 0);
				// Set after SetCharacterDefaultParam, which wrote 0 into the face texture ID.
				m_arrayCharacterParam[i].m_iFaceTextureID = -1;
			}
			else
			{
				FileIO fileio = new FileIO();
				// CPU face ID is slot + 41, with 51 and above folded to 0: slot 1 gets 42, slot 9
				// gets 50, and every slot from 10 to 16 gets 0.
				int iFaceID = i + 41;
				if(iFaceID >= 51)
				{
					iFaceID = 0;
				}

				// With no saved file for that face the character is generated by CharacterManage
				// under a CPU- name built from the face ID; otherwise the saved file is read as it
				// is.
				if(!fileio.IsFind("CharacterA" + iFaceID.ToString() + ".txt"))
				{
					strName = "CPU-" + iFaceID.ToString() + "---";
					m_arrayCharacterParam[i].InitData(0);
					m_characterManage.MakeCharacterFromFaceID(iFaceID, i, strName, 1.2f, 0.03f);
				}
				else
				{
					m_arrayCharacterParam[i].ReadData("CharacterA" + iFaceID.ToString());
				}
			}
		}
	}

	/// <summary>
	/// File name is chosen by slot: PlayerData for the user, RivalCharacter_0/1/2 for the rival
	/// slots, and CharacterA plus the face texture ID for every other slot, so CPU files are keyed
	/// by face and two slots with the same face ID write the same file.
	/// </summary>
	public void SaveData(int iCharacterIndex)
	{
		if(iCharacterIndex == UserCharacterID)
		{
			m_arrayCharacterParam[iCharacterIndex].WriteData("PlayerData");
		}
		else if(iCharacterIndex == RivalCharcterID_0)
		{
			m_arrayCharacterParam[iCharacterIndex].WriteData("RivalCharacter_0");
		}
		else if(iCharacterIndex == RivalCharcterID_1)
		{
			m_arrayCharacterParam[iCharacterIndex].WriteData("RivalCharacter_1");
		}
		else if(iCharacterIndex == RivalCharcterID_2)
		{
			m_arrayCharacterParam[iCharacterIndex].WriteData("RivalCharacter_2");
		}
		else
		{
			m_arrayCharacterParam[iCharacterIndex].WriteData("CharacterA" + m_arrayCharacterParam[iCharacterIndex].m_iFaceTextureID.ToString());
		}
	}
	
	private void WriteCharacterInfo()
	{
		// Writes the roster index: one line of twenty comma-terminated entries in slot order,
		// which ReadAllCharacter splits back; the trailing comma yields an empty twenty-first
		// field on reading.
		FileIO fileio = new FileIO();
		fileio.Open("CharacterInfo.txt");
		
		string strWrite = string.Empty;
		for(int i=0;i<m_arrayCharacterParam.Length;i++)
		{
			if(i == UserCharacterID)
			{
				strWrite += "PlayerData.txt";
			}
			else if(i == RivalCharcterID_0)
			{
				strWrite += "RivalCharacter_0";
			}
			else if(i == RivalCharcterID_1)
			{
				strWrite += "RivalCharacter_1";
			}
			else if(i == RivalCharcterID_2)
			{
				strWrite += "RivalCharacter_2";
			}
			else
			{
				// CPU entries carry CharacterA plus the face ID, e.g. CharacterA42, which
				// ReadSingleCharacter turns back into face ID 42.
				strWrite += "CharacterA" + m_arrayCharacterParam[i].m_iFaceTextureID.ToString();
			}
			strWrite += ",";			
		}
		
		
		
		fileio.WriteOpen();
		fileio.WriteLine(strWrite);
		fileio.WriteClose();
	}

	private bool ReadAllCharacter()
	{
		// Rebuilds every slot from CharacterInfo.txt; Initlized_Character calls it only once
		// IsFind has seen the file.
		string strWrite = string.Empty;
		
		FileIO fileio = new FileIO();
		fileio.Open("CharacterInfo.txt");
		fileio.OpenRead();
		
		string[] arrayCharacterList = fileio.ReadLine().Split(new char[]{','});
		// A line with fewer than twenty fields counts as no saved roster; returning false makes
		// Initlized_Character build a new one from scratch.
		if(arrayCharacterList.Length < m_arrayCharacterParam.Length)
		{
			return false;
		}
		
		// Only CPU slots use their entry from the index line; the user and rival slots always load
		// their fixed file names.
		for(int i=0;i<m_arrayCharacterParam.Length;i++)
		{
			m_arrayCharacterParam[i] = new CharacterParam();
			if(i == UserCharacterID)
			{
				m_arrayCharacterParam[i].ReadData("PlayerData");
			}
			else if(i == RivalCharcterID_0)
			{
				m_arrayCharacterParam[i].ReadData("RivalCharacter_0");
			}
			else if(i == RivalCharcterID_1)
			{
				m_arrayCharacterParam[i].ReadData("RivalCharacter_1");
			}
			else if(i == RivalCharcterID_2)
			{
				m_arrayCharacterParam[i].ReadData("RivalCharacter_2");
			}
			else
			{
				ReadSingleCharacter(arrayCharacterList[i], i);
			}
		}
		
		return true;
	}
	//-------------------------------------------------//
	//-------------------------------------------------//
	// Character Tuning DATA
	
	private void Initlized_Character()
	{
		// Loads the roster from CharacterInfo.txt when it exists and holds twenty entries;
		// otherwise builds a new one, writing each character's file as it goes and the index last.
		m_arrayCharacterParam = new CharacterParam[CharacterCount];
		FileIO fileio = new FileIO();
		if(fileio.IsFind("CharacterInfo.txt"))
		{
			if(ReadAllCharacter())
			{
				return;
			}
		}
		Debug.Log("Readed");

		string strName = string.Empty;
		// Seventeen face IDs (RivalCharcterID_0 elements) are filled by SelectCharacterID; CPU
		// slot i takes element i - 1, so slots 1–16 use elements 0–15.
		int[] arrayCharacterID = new int[RivalCharcterID_0];
		m_characterManage.SelectCharacterID(ref arrayCharacterID);
		for(int i=0;i<m_arrayCharacterParam.Length;i++)
		{
			m_arrayCharacterParam[i] = new CharacterParam();

			if(i == UserCharacterID)
			{
				strName = "Player";
				m_arrayCharacterParam[i].InitData(0);
				m_arrayCharacterParam[i].m_iTextureID = 2;
				// User colors are fixed picks, indices 36 and 74 of m_arrayColors, unlike the
				// random rival colors.
				m_arrayCharacterParam[i].m_colorUpper = m_characterManage.m_arrayColors[36];
				m_arrayCharacterParam[i].m_colorLower = m_characterManage.m_arrayColors[74];
				m_arrayCharacterParam[i].m_iBoatType = 0;
				SetCharacterDefaultParam(i, 0, strName, 0.5f, 0.5f, 0.6f, 0.6f, 2, 0);
				Debug.Log(m_arrayCharacterParam[i].m_colorUpper.ToString());
				// Each slot is written as soon as it is built, so its file exists before
				// WriteCharacterInfo lists it.
				m_arrayCharacterParam[i].WriteData("PlayerData");
			}
			else 
			if(i == RivalCharcterID_0 || i== RivalCharcterID_1 || i== RivalCharcterID_2)
			{
				strName = "Rival" + (i + 1 - RivalCharcterID_0).ToString();
				m_arrayCharacterParam[i].InitData(0);
				m_arrayCharacterParam[i].m_iTextureID = 2;
				m_arrayCharacterParam[i].m_colorUpper = m_characterManage.m_arrayColors[UnityEngine.Random.Range(0, 71)];
				m_arrayCharacterParam[i].m_colorLower = m_characterManage.m_arrayColors[UnityEngine.Random.Range(0, 71)];
				m_arrayCharacterParam[i].m_iBoatType = 0;
				SetCharacterDefaultParam(i, 0, strName, 0.5f, 0.5f, 0.6f, 0.6f, 2, 0);
				m_arrayCharacterParam[i].m_iFaceTextureID = -1;
				// i - 17 gives the file suffix 0, 1 or 2, matching the names SaveData and
				// ReadAllCharacter use.
				m_arrayCharacterParam[i].WriteData("RivalCharacter_" + (i- RivalCharcterID_0).ToString());
			}
			else
			{
				MakeSingleCharacter(i, arrayCharacterID[i-1]);
			}
		}

		WriteCharacterInfo();
	}
	
	private void ReadSingleCharacter(string strFileName, int iTargetCharacterIndex)
	{
		int iFaceID = 0;
		// Strips the CharacterA prefix and any .txt suffix to get the face ID; int.Parse throws if
		// what remains is not an integer.
		string str = strFileName.Replace("CharacterA", string.Empty);
		str = str.Replace(".txt", string.Empty);
		iFaceID = int.Parse(str);
		
		
		FileIO fileio = new FileIO();
		
		// The existence check appends .txt to the entry, so entries are expected without the
		// extension. When no writable copy exists yet, the bundled text asset
		// Character/CharacterA<id> from Resources is cloned, its text written to a new file, and
		// the clone destroyed.
		if(!fileio.IsFind(strFileName + ".txt"))
		{
			TextAsset text = (TextAsset)Instantiate(Resources.Load("Character/CharacterA" + iFaceID.ToString(), typeof(TextAsset)));
			
			fileio = new FileIO();
			fileio.Open("CharacterA" + iFaceID.ToString() + ".txt");
			fileio.WriteCreate();
			fileio.WriteOpen();
			fileio.Write(text.text);
			DestroyObject(text);
			text = null;
			fileio.WriteClose();
			
			
			// After seeding, the file is read, the name is replaced with CPU_ plus a two-digit
			// face texture ID (7 becomes CPU_07, 23 stays CPU_23), and the renamed data is written
			// back, so the next load of this face takes the else branch.
			m_arrayCharacterParam[iTargetCharacterIndex].ReadData("CharacterA" + iFaceID.ToString());
			string strHead = string.Empty;
			if(m_arrayCharacterParam[iTargetCharacterIndex].m_iFaceTextureID < 10)
			{
				strHead = "0" + m_arrayCharacterParam[iTargetCharacterIndex].m_iFaceTextureID.ToString();
			}
			else
			{
				strHead = m_arrayCharacterParam[iTargetCharacterIndex].m_iFaceTextureID.ToString();
			}
			m_arrayCharacterParam[iTargetCharacterIndex].SetNameText("CPU_" + strHead);
			m_arrayCharacterParam[iTargetCharacterIndex].WriteData("CharacterA" + iFaceID.ToString());
		}
		else
		{
			m_arrayCharacterParam[iTargetCharacterIndex].ReadData("CharacterA" + iFaceID.ToString());
		}
	}

	private void MakeSingleCharacter(int iTargetCharacterIndex, int iFaceID)
	{
		// Same seeding as ReadSingleCharacter but takes the face ID directly; used when building a
		// fresh roster and when refilling the newcomer slots.
		FileIO fileio = new FileIO();
		
		if(!fileio.IsFind("CharacterA" + iFaceID.ToString() + ".txt"))
		{
			TextAsset text = (TextAsset)Instantiate(Resources.Load("Character/CharacterA" + iFaceID.ToString(), typeof(TextAsset)));
			
			fileio = new FileIO();
			fileio.Open("CharacterA" + iFaceID.ToString() + ".txt");
			fileio.WriteCreate();
			fileio.WriteOpen();
			fileio.Write(text.text);
			DestroyObject(text);
			text = null;
			fileio.WriteClose();


			m_arrayCharacterParam[iTargetCharacterIndex].ReadData("CharacterA" + iFaceID.ToString());
			string strHead = string.Empty;
			if(m_arrayCharacterParam[iTargetCharacterIndex].m_iFaceTextureID < 10)
			{
				strHead = "0" + m_arrayCharacterParam[iTargetCharacterIndex].m_iFaceTextureID.ToString();
			}
			else
			{
				strHead = m_arrayCharacterParam[iTargetCharacterIndex].m_iFaceTextureID.ToString();
			}
			m_arrayCharacterParam[iTargetCharacterIndex].SetNameText("CPU_" + strHead);
			m_arrayCharacterParam[iTargetCharacterIndex].WriteData("CharacterA" + iFaceID.ToString());
		}
		else
		{
			m_arrayCharacterParam[iTargetCharacterIndex].ReadData("CharacterA" + iFaceID.ToString());
		}

        


		// Runs for loaded and newly seeded data alike, so CharacterManage applies its color and
		// texture choices for this face to the slot in both cases.
		m_characterManage.SetColor(iFaceID, iTargetCharacterIndex);
		m_characterManage.SetRandomMake_TextureID(iFaceID, iTargetCharacterIndex);
	}
	
	private void SetCharacterDefaultParam(int iTargetIndex,
	                                      int iBoatType, 
	                                      string strName,
	                                      float fForce, 
	                                      float fTuning, 
	                                      float fControl,
	                                      float fCourseAnalysis, 
	                                      int iTextureID, 
	                                      int iFaceTextureID
	                                      )
	{
		// Overwrites boat type, abilities, texture IDs and name with the given values; everything
		// else in the entry is left as InitData or ReadData set it.
		m_arrayCharacterParam[iTargetIndex].m_iBoatType				= iBoatType;
		m_arrayCharacterParam[iTargetIndex].m_fType_Force			= fForce;
		m_arrayCharacterParam[iTargetIndex].m_fTuning				= fTuning;
		m_arrayCharacterParam[iTargetIndex].m_fControl				= fControl;
		m_arrayCharacterParam[iTargetIndex].m_fCourseAnalysis		= fCourseAnalysis;
		m_arrayCharacterParam[iTargetIndex].m_iTextureID			= iTextureID;
		m_arrayCharacterParam[iTargetIndex].m_iFaceTextureID		= iFaceTextureID;
		

		// Name glyphs: character k of strName goes into m_arrayName[k] at x offsets 0, 18, 36, 54,
		// 70 and 88, size 36, white on black. Substring throws for a name shorter than six
		// characters, and characters past the sixth are dropped.
		m_arrayCharacterParam[iTargetIndex].m_arrayName[0].SetText(strName.Substring(0,1), 3, 0f, 36,36,0,0,24);
		m_arrayCharacterParam[iTargetIndex].m_arrayName[1].SetText(strName.Substring(1,1), 3, 0f, 36,36,18,0,24);
		m_arrayCharacterParam[iTargetIndex].m_arrayName[2].SetText(strName.Substring(2,1), 3, 0f, 36,36,36,0,24);
		m_arrayCharacterParam[iTargetIndex].m_arrayName[3].SetText(strName.Substring(3,1), 3, 0f, 36,36,54,0,24);
		m_arrayCharacterParam[iTargetIndex].m_arrayName[4].SetText(strName.Substring(4,1), 3, 0f, 36,36,70,0,24);
		m_arrayCharacterParam[iTargetIndex].m_arrayName[5].SetText(strName.Substring(5,1), 3, 0f, 36,36,88,0,24);
		
		m_arrayCharacterParam[iTargetIndex].m_arrayName[0].SetColor_F(1,1,1,1);
		m_arrayCharacterParam[iTargetIndex].m_arrayName[1].SetColor_F(1,1,1,1);
		m_arrayCharacterParam[iTargetIndex].m_arrayName[2].SetColor_F(1,1,1,1);
		m_arrayCharacterParam[iTargetIndex].m_arrayName[3].SetColor_F(1,1,1,1);
		m_arrayCharacterParam[iTargetIndex].m_arrayName[4].SetColor_F(1,1,1,1);
		m_arrayCharacterParam[iTargetIndex].m_arrayName[5].SetColor_F(1,1,1,1);
		
		m_arrayCharacterParam[iTargetIndex].m_arrayName[0].SetColor_B(0,0,0,1);
		m_arrayCharacterParam[iTargetIndex].m_arrayName[1].SetColor_B(0,0,0,1);
		m_arrayCharacterParam[iTargetIndex].m_arrayName[2].SetColor_B(0,0,0,1);
		m_arrayCharacterParam[iTargetIndex].m_arrayName[3].SetColor_B(0,0,0,1);
		m_arrayCharacterParam[iTargetIndex].m_arrayName[4].SetColor_B(0,0,0,1);
		m_arrayCharacterParam[iTargetIndex].m_arrayName[5].SetColor_B(0,0,0,1);
	}
	//-----------------------------------------------//
	//Character Param for UI
	protected int m_iLastSelectedRivalCharacterID;
	//-----------------------------------------------//

	void Awake()
	{
		// Registers the banner ad at the right top in the 320x50 size before anything else is set
		// up.
		AdBannerObserver.SetBanner(
		                           "ca-app-pub-XXXXXXXXXXXXXXXX/XXXXXXXXXX",
		                           string.Empty,
		                           "RightTop",
		                           AdBannerObserver.BS_320x50(),
		                           90f
		                           );
		
		// Option values are initialised before anything below that may read them.
		OptionSetting.Init_OptionSetting();

		// Centers a 512 by 57 pixel texture on its anchor: -256 is half the width and -28.5 half
		// the height.
		m_guiInitializeGame.guiTexture.pixelInset = new Rect(-256, -28.5f, 512, 57);
		m_guiInitializeGame.UpdateBaseSize();

		m_bInRace = false;
		Layer_Type.Init_Type();

		// Set early so any code reached from the setup below can already find this instance
		// through the static.
		g_MasterControl = this;

		m_checkPointManage = null;
		BaseControl.InitData();
		
		
		m_characterManage = new CharacterManage();
		// CharacterManage must be initialised before Initlized_Character, which reads its colors
		// and face selections.
		m_characterManage.Init_Data();
		
		
		Initlized_Character();
		
		
		
		m_vecDisplayTimePosition = new Vector3(0f, .9f, 0f);


		m_runMode = MasterControl.RunMode.Mode_Title;
		m_boatView.Show(false);
		
		m_arrayFaceButton = new UIControl_FaceButton[5];

		m_raceManage = new RaceManage();
		// Race schedule and unlock state, set up before the first mode change in Start.
		m_raceManage.Init_AllGame();


		m_iCameraAttachTarget = -1;

		m_raceMode = RaceMode.Mode_Traning;
		
		
		// Races always use five slots, so these per-slot arrays are sized 5 once here;
		// FinishInfoClear marks all five as unfinished.
		arrayPositionPoint = new float[5];
		m_arrayFinishTime = new float[5];
		FinishInfoClear();
		

	}



	void Start()
	{
		// Start runs after every Awake, so the title screen is created only once the scene is
		// initialised; the loading graphic is removed afterwards and its field cleared.
		ChangeRunMode(MasterControl.RunMode.Mode_Title);

		m_guiInitializeGame.DestroyIt();
		m_guiInitializeGame = null;
	}

	//----------//

	void RaceTimeReset()
	{
		// Resets the clock and allocates fresh per-slot lap state. The checkpoint counters are
		// sized from m_checkPointManage, so a course must exist when this runs; StartRace calls it
		// again after the current race's course has been built.
		m_fCounterTimer = 0f;

		// -1 marks no finish time yet.
		m_arrayFinishTime[0] = -1f;
		m_arrayFinishTime[1] = -1f;
		m_arrayFinishTime[2] = -1f;
		m_arrayFinishTime[3] = -1f;
		m_arrayFinishTime[4] = -1f;

		m_fStartTime = 0;

		m_arrayLastLapTime = new float[5];
		m_arrayLastLap = new int[5];
		m_arrayLastCheckPoint = new int[5];
		m_arrayCheckPointCounter = new CheckPointCounter[5];

		m_arrayLastLapTime[0] = m_fStartTime;
		m_arrayLastLapTime[1] = m_fStartTime;
		m_arrayLastLapTime[2] = m_fStartTime;
		m_arrayLastLapTime[3] = m_fStartTime;
		m_arrayLastLapTime[4] = m_fStartTime;
		m_arrayLastLap[0] = 0;
		m_arrayLastLap[1] = 0;
		m_arrayLastLap[2] = 0;
		m_arrayLastLap[3] = 0;
		m_arrayLastLap[4] = 0;
		m_arrayLastCheckPoint[0] = 0;
		m_arrayLastCheckPoint[1] = 0;
		m_arrayLastCheckPoint[2] = 0;
		m_arrayLastCheckPoint[3] = 0;
		m_arrayLastCheckPoint[4] = 0;
		m_arrayCheckPointCounter[0] = new CheckPointCounter();
		m_arrayCheckPointCounter[1] = new CheckPointCounter();
		m_arrayCheckPointCounter[2] = new CheckPointCounter();
		m_arrayCheckPointCounter[3] = new CheckPointCounter();
		m_arrayCheckPointCounter[4] = new CheckPointCounter();

		m_arrayCheckPointCounter[0].Init_Data(m_checkPointManage.m_arrayChekPoint.Length);
		m_arrayCheckPointCounter[1].Init_Data(m_checkPointManage.m_arrayChekPoint.Length);
		m_arrayCheckPointCounter[2].Init_Data(m_checkPointManage.m_arrayChekPoint.Length);
		m_arrayCheckPointCounter[3].Init_Data(m_checkPointManage.m_arrayChekPoint.Length);
		m_arrayCheckPointCounter[4].Init_Data(m_checkPointManage.m_arrayChekPoint.Length);
	}

	//--------------------Control Facebutton & HUD--------------------------

	void AttachHUD(int iBase)
	{
		// Hands the four HUDs to the boats other than iBase, in slot order: with iBase = 2, HUD 0
		// shows boat 0, HUD 1 boat 1, HUD 2 boat 3 and HUD 3 boat 4.
		int iBase_HUD = 0;

		for(int a=0;a<5;a++)
		{
			if(a == iBase)
			{
				continue;
			}
			m_arrayHUDData[iBase_HUD].SetData(a, iBase);
			
			iBase_HUD++;
		}
	}
	
	void CreateHUD()
	{
		// Old HUDs, if any, are destroyed first; the new ones start disabled and are switched on
		// by StartRace.
		if(m_arrayHUDData[0] != null) m_arrayHUDData[0].DestroyIt();
		if(m_arrayHUDData[1] != null) m_arrayHUDData[1].DestroyIt();
		if(m_arrayHUDData[2] != null) m_arrayHUDData[2].DestroyIt();
		if(m_arrayHUDData[3] != null) m_arrayHUDData[3].DestroyIt();
		
		m_arrayHUDData[0] = ObjectManage.g_ObjectManage.CreateHUD();
		m_arrayHUDData[1] = ObjectManage.g_ObjectManage.CreateHUD();
		m_arrayHUDData[2] = ObjectManage.g_ObjectManage.CreateHUD();
		m_arrayHUDData[3] = ObjectManage.g_ObjectManage.CreateHUD();
		

		
		m_arrayHUDData[0].Enable(false);
		m_arrayHUDData[1].Enable(false);
		m_arrayHUDData[2].Enable(false);
		m_arrayHUDData[3].Enable(false);
	}
	

	public void CreateFaceButton()
	{
		// Rebuilds one button per slot, replacing any existing button; every boat slot must be
		// filled because each button takes the face texture of its boat's character.
		for(int a=0;a<m_arrayFaceButton.Length;a++)
		{
            if (m_arrayFaceButton[a] != null)
            {
                m_arrayFaceButton[a].DestroyIt();
                m_arrayFaceButton[a] = null;
            }

			// Buttons sit in a row at x = 0.01, 0.09, 0.17, 0.25 and 0.33 (0.08 apart) and y =
			// 0.05.
			m_arrayFaceButton[a] = ObjectManage.g_ObjectManage.CreateFaceButton(new Vector3(0.08f * a + 0.01f, 0.05f ,0f));
			m_arrayFaceButton[a].SetFaceIDAndBoat(a, m_arrayCharacterParam[m_arrayBoatController[a].m_iCharacterID].m_iFaceTextureID);
		}
		// Button 0 starts selected, matching the camera target 0 that the race setup picks when
		// the user is not racing.
		m_arrayFaceButton[0].SetState(false, true);
	}

	public void DestroyFaceButton()
	{
		// Nulls every entry so CreateFaceButton and the null checks elsewhere treat the buttons as
		// gone.
		for(int a=0;a<m_arrayFaceButton.Length;a++)
		{
            if (m_arrayFaceButton[a] != null)
            {
                m_arrayFaceButton[a].DestroyIt();
                m_arrayFaceButton[a] = null;
            }
		}
	}
	
	public void CheckFaceButtonState()
	{
		// Only the first clicked button in slot order is handled per frame.
		for(int a=0;a<m_arrayFaceButton.Length;a++)
		{
			if(m_arrayFaceButton[a] != null && m_arrayFaceButton[a].IsClick())
			{
				SelectFaceButton(a);
				break;
			}
		}
	}

	public void SelectFaceButton(int iIndex)
	{		
		// Pauses while the selection changes and afterwards un-pauses only if the game was not
		// paused before.
		int a = 0;
		int iBase_HUD = 0;

		bool bLastPause = BaseControl.bPause;
		BaseControl.Pause(true);

		// The chosen button is marked selected and every other one cleared; each other slot goes
		// to the next HUD in turn, as in AttachHUD. The HUD index only advances past filled
		// entries, so once an entry is null the remaining boats are not assigned.
		for(a=0;a<m_arrayFaceButton.Length;a++)
		{
			if(a == iIndex)
			{
				if(m_arrayFaceButton[a] != null)m_arrayFaceButton[a].SetState(false, true);
			}
			else
			{
				if(m_arrayFaceButton[a] != null)m_arrayFaceButton[a].SetState(false, false);
				
				if(m_arrayHUDData[iBase_HUD] != null)
				{
					m_arrayHUDData[iBase_HUD].SetData(a, iIndex);
					iBase_HUD++;
				}
			}
		}

		if(!bLastPause)
		{
			BaseControl.Pause(false);
		}
	}


	
	public void Start_Traning()
	{
		// The clock and lap state are reset here and again in StartRace, which runs after the
		// course below exists.
		RaceTimeReset();

		m_raceMode = RaceMode.Mode_Traning;
		FPS_Check.g_fpsCheck.LockAble(true);
		
		// Slots follow m_arrayTraingCharacterID order; that array must have at most five entries.
		m_arrayBoatController = new BoatController[5];

		int i;
		int iTargetID;
		int iCameraTarget = -1;
		for(i=0;i<m_raceManage.m_arrayTraingCharacterID.Length;i++)
		{
			iTargetID = m_raceManage.m_arrayTraingCharacterID[i];
			
			bool bSE = false;
			if(iTargetID == UserCharacterID)
			{
				bSE = true;
			}
			
			// Make Boat
			m_arrayBoatController[i] = ObjectManage.g_ObjectManage.CreateReceBoat(m_arrayCharacterParam[iTargetID].m_iBoatType, bSE);
			// Each boat's audio starts 0.11 s further in than the previous slot's, so slot 3
			// starts at 0.33 s and identical clips do not play in step.
			m_arrayBoatController[i].m_audioClip.time = 0.11f * i;
			m_arrayBoatController[i].m_audioClip.volume = OptionSetting.g_Sound;
					
			if(iTargetID == UserCharacterID)
			{	// is user player
				m_arrayBoatController[i].m_bPlayer = true;
				// The user's boat receives input and becomes the camera target.
				InputControllerData.g_InputControl.m_boatController = m_arrayBoatController[i];
				iCameraTarget = i;
			}
			
			// Stores the slot on the roster entry before InitCharacterParam receives that entry by
			// ref.
			m_arrayCharacterParam[iTargetID].m_iBoatID = i;
			// Init Parameter
			m_arrayBoatController[i].InitCharacterParam(ref m_arrayCharacterParam[iTargetID], iTargetID);
		}

		// Make Stage

		if(m_checkPointManage != null)
		{
			m_checkPointManage.DestroyIt();
			m_checkPointManage = null;
		}
		// The course is rebuilt for every race at a fixed world position; m_iTraingStage selects
		// which one.
		m_checkPointManage = ObjectManage.g_ObjectManage.CreateCheckPointManage(BaseControl.GetVector3(5000f, -0.4f, 5000f), m_raceManage.m_iTraingStage);		
		


		m_boatView.Show(true);

		// No user boat means spectating: the camera follows slot 0 and face buttons let the viewer
		// pick another boat.
		if(iCameraTarget == -1)
		{
			iCameraTarget = 0;
			CreateFaceButton();
		}
		m_iCameraAttachTarget = iCameraTarget;
		// HUDs are recreated and assigned here, before StartRace enables them.
		CreateHUD();
		AttachHUD(iCameraTarget);


		m_fCounterTimer = 0f;
		//--------------------	
		m_bInRace = true;
		

	}

	//-----------------------------------

	void FinishInfoClear()
	{
		// -1 in every slot means no boat has finished; Start_League calls this so places start
		// from 1 in each race.
		m_arrayFinish = new int[5];
		m_arrayFinish[0] = -1;
		m_arrayFinish[1] = -1;
		m_arrayFinish[2] = -1;
		m_arrayFinish[3] = -1;
		m_arrayFinish[4] = -1;
	}

	void Finish(int iIndex)
	{
		int i = 0;
		// Place = 1 + number of slots already finished: with two boats in, the next one gets 3. It
		// must be called once per boat, since a second call would count the slot itself.
		int iFinishCount = 1;
		for(i=0;i<m_arrayFinish.Length;i++)
		{
			if(m_arrayFinish[i] >=  0)
			{
				iFinishCount++;
			}
		}
		
		m_arrayFinish[iIndex] = iFinishCount;
	}

	public bool IsAllFinish()
	{
		// True only when every one of the five slots holds a place.
		for(int i=0;i<m_arrayFinish.Length;i++)
		{
			if(m_arrayFinish[i] < 0)
			{
				return false;
			}
		}
		return true;
	}
	
	public int GetFinishRank(int iIndex)
	{
		// Finished boats report their stored place; the rest get their live position.
		if(m_arrayFinish[iIndex] >= 0)
		{
			return m_arrayFinish[iIndex];
		}
		else
		{
			return FindPosition_League(iIndex);
		}
	}
	
	public int FindPosition_League(int iTarget)
	{
		// Scores every slot and counts how many beat the target. A running boat scores laps * 100
		// + last checkpoint plus (10000 - distance to the next checkpoint) * 0.000001: lap 2,
		// checkpoint 5 and 300 units to go give 205.0097. A league boat that has finished scores
		// (6 - place) * 200000, from 1000000 for first to 200000 for fifth, which running boats do
		// not reach. Empty slots score 0.
		int i = 0;
		int iCheckPoint;
		for(i=0;i<m_arrayBoatController.Length;i++)
		{
			if(m_arrayBoatController[i] == null)
			{
				arrayPositionPoint[i] = 0;
			}
			else if(m_raceMode == RaceMode.Mode_League && m_arrayFinish[i] >= 0)
			{
				arrayPositionPoint[i] = ((6-m_arrayFinish[i]) * 200000);
			}
			else
			{
				iCheckPoint = m_arrayLastCheckPoint[i];
				// Laps outweigh checkpoints only while checkpoint indices stay below 100, and the
				// distance term stays between 0 and 0.01 while the distance is within 10000.
				arrayPositionPoint[i] = (m_arrayLastLap[i] * 100) + iCheckPoint;

				// iCheckPoint is advanced to the next checkpoint in place before the distance to
				// it is measured.
				m_checkPointManage.NextIndex(ref iCheckPoint);
				arrayPositionPoint[i] += ((10000) - m_checkPointManage.GetDistance(iCheckPoint, m_arrayBoatController[i].m_currentBody.transform.position)) * 0.000001f;
			}
        }
		
		int iPlace = 0;
		
		for(i=0;i<m_arrayBoatController.Length;i++)
		{
			if(i == iTarget)
			{
				continue;
			}
			//level boats: the lower index ahead
			if(arrayPositionPoint[i] > arrayPositionPoint[iTarget] || (arrayPositionPoint[i] == arrayPositionPoint[iTarget] && i < iTarget))
			{
				iPlace++;
			}
		}
		
		
		// 1-based: a boat with nobody ahead is place 1.
		return iPlace + 1;
	}
	
	public void Start_League(int iCurrentRace, ref int[] arrayTarget)
	{
		// Same setup as Start_Traning, except that finish places are cleared, entrants are looked
		// up through m_arrayLeagueCharacterID by the indices in arrayTarget, and the course is
		// m_iCurrentLeagueStage / 4 (stage 9 runs course 2).
		RaceTimeReset();
        FPS_Check.g_fpsCheck.LockAble(true);
		m_raceMode = RaceMode.Mode_League;
		FinishInfoClear();
		
		m_arrayBoatController = new BoatController[5];
		
		int i;
		int iTargetID;
		
		int iCameraTarget = -1;
		
		for(i=0;i<arrayTarget.Length;i++)
		{
			iTargetID = m_raceManage.m_arrayLeagueCharacterID[arrayTarget[i]];
			
			bool bSE = false;
			if(iTargetID == UserCharacterID)
			{
				bSE = true;
			}
			
			// Make Boat
			m_arrayBoatController[i] = ObjectManage.g_ObjectManage.CreateReceBoat(m_arrayCharacterParam[iTargetID].m_iBoatType, bSE);
			m_arrayBoatController[i].m_audioClip.time = 0.11f * i;
			m_arrayBoatController[i].m_audioClip.volume = OptionSetting.g_Sound;
			
			if(iTargetID == UserCharacterID)
			{	// is user player
				m_arrayBoatController[i].m_bPlayer = true;
				InputControllerData.g_InputControl.m_boatController = m_arrayBoatController[i];
				iCameraTarget = i;
			}
			
			m_arrayCharacterParam[iTargetID].m_iBoatID = i;
			// Init Parameter
			m_arrayBoatController[i].InitCharacterParam(ref m_arrayCharacterParam[iTargetID], iTargetID);
		}
		
		
		// Make Stage
		
		if(m_checkPointManage != null)
		{
			m_checkPointManage.DestroyIt();
			m_checkPointManage = null;
		}
		m_checkPointManage = ObjectManage.g_ObjectManage.CreateCheckPointManage(BaseControl.GetVector3(5000f, -0.4f, 5000f), m_raceManage.m_iCurrentLeagueStage / 4);		
		
		

		
		m_boatView.Show(true);
		
		if(iCameraTarget == -1)
		{
			iCameraTarget = 0;
			CreateFaceButton();
		}
		m_iCameraAttachTarget = iCameraTarget;
		CreateHUD();
		AttachHUD(iCameraTarget);
		
		
		m_fCounterTimer = 0f;
		//--------------------	
		m_bInRace = true;
		
		
	}
		

	bool CheckTargetExp(int iBoatID)
	{
		// Writes the boat's working data to its face file, then reports whether its experience on
		// the current course exceeds the value GetStageExp gives for that face.
		bool bLastPause = BaseControl.bPause;
		
		
		m_arrayBoatController[iBoatID].m_characterParam.WriteData("CharacterA" + m_arrayCharacterParam[m_arrayBoatController[iBoatID].m_iCharacterID].m_iFaceTextureID.ToString());
		Debug.Log("Character " + m_arrayCharacterParam[m_arrayBoatController[iBoatID].m_iCharacterID].m_iFaceTextureID.ToString() + ">>>  " + m_arrayBoatController[iBoatID].m_characterParam.m_arrayStageParam[m_checkPointManage.m_iStageNo].m_iExp.ToString() + " / " + m_characterManage.GetStageExp(m_arrayCharacterParam[m_arrayBoatController[iBoatID].m_iCharacterID].m_iFaceTextureID, m_checkPointManage.m_iStageNo).ToString());
		
		if(m_characterManage.GetStageExp(m_arrayCharacterParam[m_arrayBoatController[iBoatID].m_iCharacterID].m_iFaceTextureID, m_checkPointManage.m_iStageNo) < m_arrayBoatController[iBoatID].m_characterParam.m_arrayStageParam[m_checkPointManage.m_iStageNo].m_iExp)
		{
			return true;
		}
		return false;
	}

	int GetTargetCharacter(int iTarget, int iStage)
	{
		// return ID = -1 > max level;
		
		for(int i=0;i<MainCharacterID_End;i++)
		{
			if(iTarget >= MainCharacterID_End)
			{
				iTarget = 1;
			}
			
			if(m_characterManage.GetStageExp(m_arrayCharacterParam[iTarget].m_iFaceTextureID, iStage) < m_arrayCharacterParam[iTarget].m_arrayStageParam[iStage].m_iExp)
			{
				return iTarget;
			}
			iTarget++;
		}
		return -1;
	}
	
	bool MakeTarget()
	{
		// Fills the five training slots by repeated searches, each starting one past the previous
		// pick; if a search finds nothing it returns false with the slots picked so far already
		// written.
		int iTarget = 0;
		for(int i=0;i<5;i++)
		{
			iTarget = GetTargetCharacter(iTarget, m_raceManage.m_iTraingStage);
			if(iTarget < 0)
			{
				return false;
			}                                                    
			
			m_raceManage.m_arrayTraingCharacterID[i] = iTarget;
			iTarget++;
		}
		return true;
	}
	
	void UpdateDatafromCurrentData()
	{
		
		// Copies each boat's working data into the roster entry of its character ID and saves that
		// entry at once; every slot must hold a boat.
		for(int i=0;i<m_arrayBoatController.Length;i++)
		{
			int iTargetID = m_arrayBoatController[i].m_iCharacterID;
			m_arrayCharacterParam[iTargetID].CopyData(ref m_arrayBoatController[i].m_characterParam);
			SaveData(iTargetID);
		}
		
		
	}
	
	
	public void End_Traning()
    {
        // Tears down any race, league ones included. The camera target and input binding are
        // cleared before the boats are destroyed so neither keeps a destroyed controller.
        FPS_Check.g_fpsCheck.LockAble(false);
		
		
		m_boatView.Show(false);
		
		
		CameraControl.g_CameraControl.m_bcTarget = null;
		InputControllerData.g_InputControl.m_boatController = null;
		for(int i = 0 ;i< m_arrayBoatController.Length;i++)
		{
			m_arrayBoatController[i].DestroyIt();
			m_arrayBoatController[i] = null;
		}
		
		
		
		m_arrayHUDData[0].DestroyIt();
		m_arrayHUDData[1].DestroyIt();
		m_arrayHUDData[2].DestroyIt();
		m_arrayHUDData[3].DestroyIt();
		
		
		
		
		

		// With m_iCameraAttachTarget back at -1, PreStartRace and StartRace do nothing until the
		// next race is set up.
		m_bInRace = false;
		m_iCameraAttachTarget = -1;
		
		DestroyFaceButton();
		
	}
	
	public bool IsInRace()
	{
		return m_bInRace;
	}
	

	public float PassCheckPoint(int iBoatID, int iCheckPoint)
	{
        FPS_Check.g_fpsCheck.CheckSplash();
		// The counter records every checkpoint; a lap completes only when checkpoint 0 is passed
		// and the counter reports the whole round covered.
		m_arrayCheckPointCounter[iBoatID].PassCheckPoint(iCheckPoint);
		m_arrayLastCheckPoint[iBoatID] = iCheckPoint;
		
		if(iCheckPoint == 0 && m_arrayCheckPointCounter[iBoatID].IsRounded())
		{
			float fCurrent = m_fCounterTimer;
			m_arrayLastLap[iBoatID]++;
			// Lap time is now minus the last lap mark, total time now minus the start: at counter
			// 95.2 with the last lap at 48.0, the lap is 47.2 and the total 95.2.
			ShowLapTime(iBoatID, m_arrayLastLap[iBoatID], (fCurrent) - m_arrayLastLapTime[iBoatID], (fCurrent) - m_fStartTime);
			m_arrayLastLapTime[iBoatID] = fCurrent;
			m_arrayCheckPointCounter[iBoatID].Reset();
			// Returns the total elapsed time for a completed lap and 0 otherwise, after resetting
			// the counter for the next round.
			return m_arrayLastLapTime[iBoatID] - m_fStartTime;
		}
		return 0f;
	}
	
	
	
	public void ShowLapTime(int iBoatID, int iLap, float fTime, float fTotalTime)
	{
		int i;



		// -30 is the base height used when no other popup is showing.
		float fMaxY = -30f;
		if(m_arrayDisplayTime[iBoatID] != null) m_arrayDisplayTime[iBoatID].DestroyIt();
		m_arrayDisplayTime[iBoatID] = null;
		// The slot's previous popup is replaced; if the created object has no DispLapTime
		// component the method returns here, before any display, score or finish handling.
		m_arrayDisplayTime[iBoatID]  = ObjectManage.g_ObjectManage.CreateDipslayLapTime(m_vecDisplayTimePosition, Vector3.up).GetComponent<DispLapTime>();
		if(m_arrayDisplayTime[iBoatID] == null)
		{
			return;
		}
		

		
		// Only the user's laps are submitted as scores, under the course's stage number.
		if(m_arrayBoatController[iBoatID].m_bPlayer)
		{
			
			GoogleGamesSampleGUI.g_googleGamesGUI.SubmitScore(m_checkPointManage.m_iStageNo, fTime);
		}
		

		m_arrayDisplayTime[iBoatID].InitData(ref m_arrayBoatController[iBoatID].m_characterParam.m_arrayName);
		// Finds the largest target Y among popups still showing so the new one goes 32 * screen
		// rate past it; with nothing showing and a rate of 1, the target is -30 + 32 = 2.
		for(i=0;i<m_arrayDisplayTime.Length;i++)
		{
			if(m_arrayDisplayTime[i] == null)
			{
				continue;
			}
			if(m_arrayDisplayTime[i].m_fDispTime > 0 && fMaxY < m_arrayDisplayTime[i].m_fTargetY)
			{
				fMaxY = m_arrayDisplayTime[i].m_fTargetY;
			}
		}
		
     	// Offsets scale with ScreenSizeRate_W so spacing keeps its proportion across screen sizes.
     	m_arrayDisplayTime[iBoatID].m_fTargetX = 140f * BaseControl.ScreenSizeRate_W();
		m_arrayDisplayTime[iBoatID].m_fTargetY = fMaxY + 32f * BaseControl.ScreenSizeRate_W();
		m_arrayDisplayTime[iBoatID].m_fOffsetX = 128f * BaseControl.ScreenSizeRate_W();
		m_arrayDisplayTime[iBoatID].m_fOffsetY = -fMaxY;
		m_arrayDisplayTime[iBoatID].ShowData(iLap, fTime, fTotalTime);
		
		if(m_raceMode == RaceMode.Mode_League)
		{
			// In a league race the third completed lap is the finish.
			if(iLap == 3)
			{
				Finish(iBoatID);
				m_arrayFinishTime[iBoatID] = fTotalTime;

				SoundManage.CallButtonSound(SoundManage.GUISound.Finish, new Vector3(0.5f,0.5f,0));


				// The total is formatted by GetTimeText and parsed back with the invariant
				// culture, so the stored finish time has the displayed precision and parsing does
				// not depend on the device's decimal separator.
				m_arrayBoatController[iBoatID].m_characterParam.SetFinishTime(float.Parse(BaseControl.GetTimeText(fTotalTime), System.Globalization.CultureInfo.InvariantCulture));
				
				// check for CameraMode is destroy
				if(CameraControl.g_CameraControl.m_bcTarget != null)
				{
					// If the camera was following this boat, the face buttons are removed, the
					// camera is released and the finish effect is created.
					if(CameraControl.g_CameraControl.m_bcTarget.m_iBoatID == iBoatID)
					{
						DestroyFaceButton();
						CameraControl.g_CameraControl.m_bcTarget = null;
						
						ObjectManage.g_ObjectManage.CreateFinish();
					}
				}
				
				
				if(m_arrayBoatController[iBoatID].m_bPlayer)
				{	
					GoogleGamesSampleGUI.g_googleGamesGUI.SubmitScore_Lap3(m_checkPointManage.m_iStageNo, fTotalTime);
				}
				if(m_arrayFaceButton[iBoatID] != null)
				{
					// Finished boats get the alternative face-button textures.
					m_arrayFaceButton[iBoatID].m_texNormal = m_arrayFaceButtonSub[0];
					m_arrayFaceButton[iBoatID].m_texPress = m_arrayFaceButtonSub[1];
					m_arrayFaceButton[iBoatID].RedrawButtonGUI();
				}


				
	
				// When the user is not racing, the pause menu's exit, disabled when the race mode
				// was entered, is allowed once any boat has finished.
				if(!IsRaceInPlayer() && m_gui_OptionInRace != null)
				{
					m_gui_OptionInRace.Enable_Exit();
				}
			}
			//after every lap, the last one too: the race ends when all have finished
			{
				// The last-lap notice appears when the user's boat completes lap 2.
				if(iLap == 2 && m_arrayBoatController[iBoatID].m_bPlayer)
				{
					ObjectManage.g_ObjectManage.CreateLastLaps();
					GuidArrow.g_guidArrow.CallLastLaps();
				}
				
				// With every boat in, the race result screen opens under a forced pause, and the
				// earlier pause state is restored afterwards.
				if(IsAllFinish())
				{
					bool bLastPause = BaseControl.bPause;
					BaseControl.Pause(true);

					g_MasterControl.ChangeRunMode(MasterControl.RunMode.Mode_Race_League_RaceResult);

					BaseControl.Pause(bLastPause);
				}
			}
		}
	}
	
	public bool IsRaceInPlayer()
	{
		// Stops at the first empty slot and returns false there; a player boat in an earlier slot
		// returns true.
		for(int i=0;i<m_arrayBoatController.Length;i++)
		{
			if(m_arrayBoatController[i] == null)
			{
				return false;
			}
			if(m_arrayBoatController[i].m_bPlayer)
			{
				return true;
			}
		}
		return false;
	}

    public bool IsShowRacerPanels()
    {
        // True only in the two race modes; every other mode, listed or not, returns false.
        if (m_runMode == MasterControl.RunMode.Mode_Title) return false;
        if (m_runMode == MasterControl.RunMode.Mode_Help) return false;
        
        
        if (m_runMode == MasterControl.RunMode.Mode_Race_Title) return false;

        if (m_runMode == MasterControl.RunMode.Mode_Race_League_NewGame) return false;
        if (m_runMode == MasterControl.RunMode.Mode_Race_League_RaceTitle) return false;
        if (m_runMode == MasterControl.RunMode.Mode_Race_League_RaceADayTitle) return false;
        if (m_runMode == MasterControl.RunMode.Mode_Race_League_SelectTuning) return false;
        if (m_runMode == MasterControl.RunMode.Mode_Race_League_Race) return true;
        if (m_runMode == MasterControl.RunMode.Mode_Race_League_RaceResult) return false;
        if (m_runMode == MasterControl.RunMode.Mode_Race_League_StageResult) return false;
        if (m_runMode == MasterControl.RunMode.Mode_Race_League_LeagueResult) return false;
        if (m_runMode == MasterControl.RunMode.Mode_Race_League_ResultTotal) return false;

        if (m_runMode == MasterControl.RunMode.Mode_Race_Single_SelectMember) return false;
        if (m_runMode == MasterControl.RunMode.Mode_Race_Single_SelectTuning) return false;
        if (m_runMode == MasterControl.RunMode.Mode_Race_Single_Race) return true;

        if (m_runMode == MasterControl.RunMode.Mode_Race_Tuning) return false;
        if (m_runMode == MasterControl.RunMode.Mode_TraningResult) return false;

        if (m_runMode == MasterControl.RunMode.Mode_Information_Title) return false;
        if (m_runMode == MasterControl.RunMode.Mode_Information_OtherGames) return false;
        if (m_runMode == MasterControl.RunMode.Mode_Information_RemoveAd) return false;
        if (m_runMode == MasterControl.RunMode.Mode_Information_Character) return false;
        if (m_runMode == MasterControl.RunMode.Mode_Information_Course) return false;

        if (m_runMode == MasterControl.RunMode.Mode_Option) return false;

        if (m_runMode == MasterControl.RunMode.Mode_Edit_Title) return false;
        if (m_runMode == MasterControl.RunMode.Mode_Edit_PlayerInformation) return false;
        if (m_runMode == MasterControl.RunMode.Mode_Edit_Rival) return false;
        if (m_runMode == MasterControl.RunMode.Mode_Edit_Rival_SelectBlock) return false;

        return false;
    }

	
	//--------------------Mode Change-----------------
	public void CheckControlforAndroid()
	{
        // On-screen controls appear only in a race mode with the user's boat present: option 1
        // shows left, right and accelerate, any other value only accelerate. Everywhere else all
        // controls are hidden.
        if (m_runMode == MasterControl.RunMode.Mode_Race_League_Race || m_runMode == RunMode.Mode_Race_Single_Race)
        {
            if (IsRaceInPlayer())
            {
                if (OptionSetting.g_Control == 1)
                {
                    InputControllerData.g_InputControl.m_ucLeft.Show(true);
                    InputControllerData.g_InputControl.m_ucRight.Show(true);
                    InputControllerData.g_InputControl.m_ucAccel.Show(true);
                }
                else
                {

                    InputControllerData.g_InputControl.m_ucLeft.Show(false);
                    InputControllerData.g_InputControl.m_ucRight.Show(false);
                    InputControllerData.g_InputControl.m_ucAccel.Show(true);
                }
            }
            else
            {

                InputControllerData.g_InputControl.ShowControl(false);
            }
        }
        else
        {

            InputControllerData.g_InputControl.ShowControl(false);
        }
	}

    /// <summary>
    /// Only the title mode turns this flag back on; ChangeRunMode switches it off before building
    /// any screen.
    /// </summary>
    private void Use_GoogleGameInterface_Enable()
    {
        GoogleGamesSampleGUI.g_googleGamesGUI.m_bUseGooglePluseInterface = true;
    }

    private void Use_GoogleGameInterface_Disable()
    {
        GoogleGamesSampleGUI.g_googleGamesGUI.m_bUseGooglePluseInterface = false;
    }



	public void ChangeRunMode(RunMode runMode)
	{
		// Every open screen is destroyed first, then the new mode's screen and music are set up,
		// and only then is m_runMode stored, so code run while a screen is built still sees the
		// outgoing mode.
		GUIRemoveCheck();
        Use_GoogleGameInterface_Disable();
		switch(runMode)
		{
		case RunMode.Mode_Title:
			m_gui_Title							= ObjectManage.g_ObjectManage.CreateGUI_Title();
            ObjectManage.g_ObjectManage.LoadBGM(ObjectManage.BGMS.bgm_None);
            Use_GoogleGameInterface_Enable();
			break;
            case RunMode.Mode_Help:
                     ObjectManage.g_ObjectManage.LoadBGM(ObjectManage.BGMS.bgm_Helps);
                     m_gui_Helps = ObjectManage.g_ObjectManage.CreateGUI_Helps();
			break;
		case RunMode.Mode_Race_Title:
			m_gui_RaceTitle						= ObjectManage.g_ObjectManage.CreateGUI_SelectMode();
			break;
		case RunMode.Mode_Race_League_NewGame:
			m_gui_LeagueNewGame			= ObjectManage.g_ObjectManage.CreateGUI_LeagueNewGame();
			// Race manager data is written each time the new-game, race title or day title screen
			// opens.
			m_raceManage.WriteData();
			break;
		case RunMode.Mode_Race_League_RaceTitle:
			m_gui_League_RaceTitle				= ObjectManage.g_ObjectManage.CreateGUI_LeagueTitle();
			ObjectManage.g_ObjectManage.LoadBGM(ObjectManage.BGMS.bgm_Select);
			m_raceManage.WriteData();
			break;
		case RunMode.Mode_Race_League_RaceADayTitle:
			m_gui_League_ADayTitle				= ObjectManage.g_ObjectManage.CreateGUI_LeagueADayTitle();
			m_raceManage.WriteData();
			break;
		case RunMode.Mode_Race_League_SelectTuning:
			// The same tuning screen type serves both race kinds, so m_raceMode is set here and
			// again for Mode_Race_Tuning.
			m_raceMode = RaceMode.Mode_League;
			m_gui_Tuning_League					= ObjectManage.g_ObjectManage.CreateGUI_Tuning();
			break; 
		case RunMode.Mode_Race_League_Race:
		{
			// Music follows the course, stage / 4: 1, 2 and 3 pick stage music 2–4, anything else
			// stage 1; stage 9 gives course 2 and bgm_Stage3.
			switch(m_raceManage.m_iCurrentLeagueStage / 4)
			{
			case 1:
				ObjectManage.g_ObjectManage.LoadBGM(ObjectManage.BGMS.bgm_Stage2);
				break;
			case 2:
				ObjectManage.g_ObjectManage.LoadBGM(ObjectManage.BGMS.bgm_Stage3);
				break;
			case 3:
				ObjectManage.g_ObjectManage.LoadBGM(ObjectManage.BGMS.bgm_Stage4);
				break;
			default:
				ObjectManage.g_ObjectManage.LoadBGM(ObjectManage.BGMS.bgm_Stage1);
				break;
			}
			// Leaving through the pause menu stays disabled until ShowLapTime enables it in a race
			// the user is not in; ResultModeCheck_PauseInRace_League handles this menu.
			m_gui_OptionInRace					= ObjectManage.g_ObjectManage.CreateGUI_OptionInRace();
			m_gui_OptionInRace.Disable_Exit();
			break;
		}
		case RunMode.Mode_Race_League_ResultTotal:
			m_gui_LeagueResultTotal				= ObjectManage.g_ObjectManage.CreateGUI_LeagueResultTotal();
			break;
		case RunMode.Mode_Race_League_StageResult:
			ObjectManage.g_ObjectManage.LoadBGM(ObjectManage.BGMS.bgm_Result);
			m_gui_League_StageResult			= ObjectManage.g_ObjectManage.CreateGUI_League_StageResult();
			break;
		case RunMode.Mode_Race_League_LeagueResult:
			break;
		case RunMode.Mode_Race_League_RaceResult: 
			m_gui_League_RaceResult				= ObjectManage.g_ObjectManage.CreateGUI_LeagueRace_Result();
			break;
		case RunMode.Mode_Race_Single_SelectMember:
			m_gui_SelectMemeber					= ObjectManage.g_ObjectManage.CreateGUI_SelectMember();
			ObjectManage.g_ObjectManage.LoadBGM(ObjectManage.BGMS.bgm_Select);
			break;
		// Selecting tuning shares the race branch: it gets the pause menu and the course music
		// chosen by m_iTraingStage.
		case RunMode.Mode_Race_Single_SelectTuning:
		case RunMode.Mode_Race_Single_Race:
		{
			m_gui_OptionInRace					= ObjectManage.g_ObjectManage.CreateGUI_OptionInRace();
			switch(m_raceManage.m_iTraingStage)
			{
			case 1:
				ObjectManage.g_ObjectManage.LoadBGM(ObjectManage.BGMS.bgm_Stage2);
				break;
			case 2:
				ObjectManage.g_ObjectManage.LoadBGM(ObjectManage.BGMS.bgm_Stage3);
				break;
			case 3:
				ObjectManage.g_ObjectManage.LoadBGM(ObjectManage.BGMS.bgm_Stage4);
				break;
			default:
				ObjectManage.g_ObjectManage.LoadBGM(ObjectManage.BGMS.bgm_Stage1);
				break;
			}
			break;
		}

		case RunMode.Mode_TraningResult:
			m_gui_TraningResult					= ObjectManage.g_ObjectManage.CreateGUI_TraningResult();
			ObjectManage.g_ObjectManage.LoadBGM(ObjectManage.BGMS.bgm_Result);
			break;

		case RunMode.Mode_Race_Tuning:
			m_raceMode = RaceMode.Mode_Traning;
			m_gui_Tuning						= ObjectManage.g_ObjectManage.CreateGUI_Tuning();
			break;


		case RunMode.Mode_Information_Title:
		{
			ObjectManage.g_ObjectManage.LoadBGM(ObjectManage.BGMS.bgm_Information);
			m_gui_InformationTitle				= ObjectManage.g_ObjectManage.CreateGUI_InformationTitle();
			break;
		}
		// OtherGames and RemoveAd open the course ranking screen, and ResultModeCheck routes all
		// three to the same handler.
		case RunMode.Mode_Information_OtherGames:
		case RunMode.Mode_Information_RemoveAd:
		case RunMode.Mode_Information_Course:
			m_gui_Information_Course	= ObjectManage.g_ObjectManage.CreateGUI_Information_Course();
			break;
		case RunMode.Mode_Information_Character:
			m_gui_Information_Character			= ObjectManage.g_ObjectManage.CreateGUI_Information_Character();
			break;
		case RunMode.Mode_Option:
			m_gui_Option						= ObjectManage.g_ObjectManage.CreateGUI_Option();
			ObjectManage.g_ObjectManage.LoadBGM(ObjectManage.BGMS.bgm_Option);
			break;


		case RunMode.Mode_Edit_Title:
			ObjectManage.g_ObjectManage.LoadBGM(ObjectManage.BGMS.bgm_Edit);
            m_gui_EditTitle						= ObjectManage.g_ObjectManage.CreateGUI_EditTitle();
			break;
		case RunMode.Mode_Edit_PlayerInformation:
			m_gui_EditPlayer					= ObjectManage.g_ObjectManage.CreateGUI_EditPlayer();
			break;
		case RunMode.Mode_Edit_Rival:
			m_gui_EditRival						= ObjectManage.g_ObjectManage.CreateGUI_EditRival();
			// The rival slot chosen in the save-block screen, 17 to 19.
			m_gui_EditRival.m_iTargetCharacterID = m_iLastSelectedRivalCharacterID;
			break;
		case RunMode.Mode_Edit_Rival_SelectBlock:
			m_gui_EditRival_SelectSaveBlock		= ObjectManage.g_ObjectManage.CreateGUI_EditRival_SelectBlock();
			break;
		}

		// CheckControlforAndroid runs after the mode is stored so it sees the new mode; boats
		// built after this call by Start_Traning or CallStart_League are covered by the later call
		// in PreStartRace.
		m_runMode							= runMode;
		CheckControlforAndroid();
		// Every mode change forces a collection and unloads assets no longer referenced;
		// GetTotalMemory(true) collects again before the figure is logged.
		System.GC.Collect();
		Resources.UnloadUnusedAssets();
		Debug.Log("Memory " + System.GC.GetTotalMemory(true));
	}
	
	//----------------------//
	//------result Check----//
	//----------------------//
	
	private void ResultModeCheck_Title()
	{
		// Every ResultModeCheck_ handler returns until its screen reports IsExit and then branches
		// on m_iResult; here 0–4 lead to race, edit, information, option and help, and any other
		// value leaves the closed title screen in place.
		if(!m_gui_Title.IsExit())		{return;}

		switch(m_gui_Title.m_iResult)
		{
		case 0:
			ChangeRunMode(RunMode.Mode_Race_Title);
			break;
		case 1:
			ChangeRunMode(RunMode.Mode_Edit_Title);
			break;
		case 2:
			ChangeRunMode(RunMode.Mode_Information_Title);
			break;
		case 3:
			ChangeRunMode(RunMode.Mode_Option);
			break;
        case 4:
                ChangeRunMode(RunMode.Mode_Help);

			break;
		}
	}

	private void ResultModeCheck_Option()
	{
		// Options are written before returning to the title.
		if(!m_gui_Option.IsExit())		{return;}
		
		CheckControlforAndroid();
		OptionSetting.WriteData();
		ChangeRunMode(RunMode.Mode_Title);

	}

	private void ResultModeCheck_RaceTitle()
	{
		// 1 starts the league, 2 training after Init_Traning resets its setup, and anything else
		// returns to the title.
		if(!m_gui_RaceTitle.IsExit()) { return;}

		switch(m_gui_RaceTitle.m_iResult)
		{
		case 1:
			ChangeRunMode(RunMode.Mode_Race_League_NewGame);
			break;
		case 2:
			m_raceManage.Init_Traning();
			ChangeRunMode(RunMode.Mode_Race_Single_SelectMember);
			break;
		default:
			ChangeRunMode(RunMode.Mode_Title);
			break;
		}
	}

	private void ResultModeCheck_SelectMember()
    {
		if(!m_gui_SelectMemeber.IsExit())		{return;}

		// Result 0 confirms the lineup; whether the user is among the five decides if tuning comes
		// first. ChangeRunMode runs before Start_Traning so screens are replaced and the pause
		// menu exists before the boats are built.
		if(m_gui_SelectMemeber.m_iResult == 0)
		{
			m_raceManage.WriteData();
			int i;
			bool bFound = false;
			
			for(i=0;i<m_raceManage.m_arrayTraingCharacterID.Length;i++)
			{
				if(m_raceManage.m_arrayTraingCharacterID[i] == UserCharacterID)
				{
					bFound = true;
					break;
				}
			}
			if(bFound)
			{
				ChangeRunMode(RunMode.Mode_Race_Tuning);
			}
			else
			{
				ChangeRunMode(RunMode.Mode_Race_Single_Race);
				Start_Traning();
			}
		}
		else
		{
			ChangeRunMode(RunMode.Mode_Race_Title);
		}
	}
	
	private void ResultModeCheck_Tuning()
	{
		// 0 goes back to member selection, anything else starts the race.
		if(!m_gui_Tuning.IsExit())		{return;}
		
		if(m_gui_Tuning.m_iResult == 0)
		{
			ChangeRunMode(RunMode.Mode_Race_Single_SelectMember);
		}
		else
		{
			ChangeRunMode(RunMode.Mode_Race_Single_Race);
			Start_Traning();
		}
	}

	private void ResultModeCheck_InformationTitle()
	{
		// 0 returns to the title, 1 opens characters, 2 the course ranking; other values do
		// nothing.
		if(!m_gui_InformationTitle.IsExit())		{return;}
		
		switch(m_gui_InformationTitle.m_iResult)
		{
		case 0:
			ChangeRunMode(RunMode.Mode_Title);
			break;
		case 1:
			ChangeRunMode(RunMode.Mode_Information_Character);
			break;
		case 2:
			ChangeRunMode(RunMode.Mode_Information_Course);
			break;
		}
	}

	private void ResultModeCheck_InformationCharacter()
	{
		if(!m_gui_Information_Character.IsExit())		{return;}
		ChangeRunMode(RunMode.Mode_Information_Title);
	}

	private void ResultModeCheck_InformationRanking()
	{
		if(!m_gui_Information_Course.IsExit())		{return;}
		ChangeRunMode(RunMode.Mode_Information_Title);
	}
	
	private void ResultModeCheck_LeagueResult_Total()
	{
		// The league total screen always leads to the newcomer screen.
		if(!m_gui_LeagueResultTotal.IsExit())		{return;}
		MakeNewCommer();
	}
	
	
	private void ResultModeCheck_EditTitle()
	{
		if(!m_gui_EditTitle.IsExit())		{return;}
		
		switch(m_gui_EditTitle.m_iResult)
		{
		case 0:
			ChangeRunMode(RunMode.Mode_Title);
			break;
		case 1:
			ChangeRunMode(RunMode.Mode_Edit_PlayerInformation);
			break;
		case 2:
			ChangeRunMode(RunMode.Mode_Edit_Rival_SelectBlock);
			break;
		}
	}

	/// <summary>
	/// Result 0 saves: boat model, colors, tuning, texture and the six name glyphs go into slot 0,
	/// which SaveData writes to PlayerData. Any result then returns to the edit title.
	/// </summary>
	private void ResultModeCheck_EditPlayer()
	{
		if(!m_gui_EditPlayer.IsExit())		{return;}


		if(m_gui_EditPlayer.m_iResult == 0)
		{
			m_arrayCharacterParam[0].m_iBoatType				= m_gui_EditPlayer.m_iCurrentModel;
			m_arrayCharacterParam[0].m_colorUpper				= m_gui_EditPlayer.m_colorSelect_F.m_selectedColor;
			m_arrayCharacterParam[0].m_colorLower				= m_gui_EditPlayer.m_colorSelect_B.m_selectedColor;
			m_arrayCharacterParam[0].m_fTuning					= m_gui_EditPlayer.m_drawBar_Tuning.m_fPercent;
			m_arrayCharacterParam[0].m_iTextureID				= m_gui_EditPlayer.m_iLastSelectedTextureID;

			m_arrayCharacterParam[0].m_arrayName[0].FromText(m_gui_EditPlayer.m_arrayNWText[0].m_nwTextData.ToText());
			m_arrayCharacterParam[0].m_arrayName[1].FromText(m_gui_EditPlayer.m_arrayNWText[1].m_nwTextData.ToText());
			m_arrayCharacterParam[0].m_arrayName[2].FromText(m_gui_EditPlayer.m_arrayNWText[2].m_nwTextData.ToText());
			m_arrayCharacterParam[0].m_arrayName[3].FromText(m_gui_EditPlayer.m_arrayNWText[3].m_nwTextData.ToText());
			m_arrayCharacterParam[0].m_arrayName[4].FromText(m_gui_EditPlayer.m_arrayNWText[4].m_nwTextData.ToText());
			m_arrayCharacterParam[0].m_arrayName[5].FromText(m_gui_EditPlayer.m_arrayNWText[5].m_nwTextData.ToText());
			Debug.Log("Tuning " + m_arrayCharacterParam[0].m_fTuning);
			SaveData(0);
		}
		ChangeRunMode(RunMode.Mode_Edit_Title);
		
	}

	private void ResultModeCheck_EditRival()
	{
		if(!m_gui_EditRival.IsExit())		{return;}
		
		

		if(m_gui_EditRival.m_iResult == 0)
		{
			m_arrayCharacterParam[m_iLastSelectedRivalCharacterID].m_iFaceTextureID		= m_gui_EditRival.m_iLastSelectedFaceTextureID;
			m_arrayCharacterParam[m_iLastSelectedRivalCharacterID].m_iBoatType				= m_gui_EditRival.m_iCurrentModel;
			m_arrayCharacterParam[m_iLastSelectedRivalCharacterID].m_colorUpper				= m_gui_EditRival.m_colorSelect_F.m_selectedColor;
			m_arrayCharacterParam[m_iLastSelectedRivalCharacterID].m_colorLower				= m_gui_EditRival.m_colorSelect_B.m_selectedColor;
			m_arrayCharacterParam[m_iLastSelectedRivalCharacterID].m_iTextureID				= m_gui_EditRival.m_iLastSelectedTextureID;

			m_arrayCharacterParam[m_iLastSelectedRivalCharacterID].m_arrayName[0].FromText(m_gui_EditRival.m_arrayNWText[0].m_nwTextData.ToText());
			m_arrayCharacterParam[m_iLastSelectedRivalCharacterID].m_arrayName[1].FromText(m_gui_EditRival.m_arrayNWText[1].m_nwTextData.ToText());
			m_arrayCharacterParam[m_iLastSelectedRivalCharacterID].m_arrayName[2].FromText(m_gui_EditRival.m_arrayNWText[2].m_nwTextData.ToText());
			m_arrayCharacterParam[m_iLastSelectedRivalCharacterID].m_arrayName[3].FromText(m_gui_EditRival.m_arrayNWText[3].m_nwTextData.ToText());
			m_arrayCharacterParam[m_iLastSelectedRivalCharacterID].m_arrayName[4].FromText(m_gui_EditRival.m_arrayNWText[4].m_nwTextData.ToText());
			m_arrayCharacterParam[m_iLastSelectedRivalCharacterID].m_arrayName[5].FromText(m_gui_EditRival.m_arrayNWText[5].m_nwTextData.ToText());
		
			m_arrayCharacterParam[m_iLastSelectedRivalCharacterID].m_fTuning					= m_gui_EditRival.m_drawBar_Tuning.m_fPercent;
			m_arrayCharacterParam[m_iLastSelectedRivalCharacterID].m_fType_Force					= m_gui_EditRival.m_drawBar_Force.m_fPercent;

			// The rival's combined ability stays the same while the slider shares it out: control
			// gets 0.3 + 0.4p of the total and course analysis 0.3 + 0.4(1 - p), which add up to
			// 1. With a total of 1.2 and p = 0.75, control becomes 0.72 and analysis 0.48; each
			// share stays within 30–70 % of the total.
			float fAbility = m_arrayCharacterParam[m_iLastSelectedRivalCharacterID].m_fControl + m_arrayCharacterParam[m_iLastSelectedRivalCharacterID].m_fCourseAnalysis;
			m_arrayCharacterParam[m_iLastSelectedRivalCharacterID].m_fControl					= fAbility * (0.3f + 0.4f * m_gui_EditRival.m_drawBar_Ability.m_fPercent);
			m_arrayCharacterParam[m_iLastSelectedRivalCharacterID].m_fCourseAnalysis					= fAbility * (0.3f + 0.4f * (1f - m_gui_EditRival.m_drawBar_Ability.m_fPercent));

			SaveData(m_iLastSelectedRivalCharacterID);
		}
		ChangeRunMode(RunMode.Mode_Edit_Rival_SelectBlock);
		
	}
	
	/// <summary>
	/// Results 1–3 store rival slot 17, 18 or 19 in m_iLastSelectedRivalCharacterID, which the
	/// rival editor receives on creation and which ResultModeCheck_EditRival saves to; 0 returns to
	/// the edit title.
	/// </summary>
	private void ResultModeCheck_EditRival_SelectBlock()
	{
		if(!m_gui_EditRival_SelectSaveBlock.IsExit())		{return;}
		
		switch(m_gui_EditRival_SelectSaveBlock.m_iResult)
		{
		case 0:
			ChangeRunMode(RunMode.Mode_Edit_Title);
			break;
		case 1:
			m_iLastSelectedRivalCharacterID = RivalCharcterID_0;
			ChangeRunMode(RunMode.Mode_Edit_Rival);
			break;
		case 2:
			m_iLastSelectedRivalCharacterID = RivalCharcterID_1;
			ChangeRunMode(RunMode.Mode_Edit_Rival);
			break;
		case 3:
			m_iLastSelectedRivalCharacterID = RivalCharcterID_2;
			ChangeRunMode(RunMode.Mode_Edit_Rival);
			break;
		}
	}
	
	private void ResultModeCheck_PauseInRace()
	{
		// Pause state is copied every frame, before the exit check.
		m_bPauseInGame = m_gui_OptionInRace.IsPause();
		if(!m_gui_OptionInRace.IsExit())		{return;}



		CheckControlforAndroid();
		OptionSetting.WriteData();
		// 0 resumes the race. 1 leaves it: m_bInRace stops face-button polling and the camera is
		// released, but the boats stay until the training result screen closes and
		// ResultModeCheck_ResultTraning tears them down.
		switch(m_gui_OptionInRace.m_iResult)
		{
		case 0:
			m_gui_OptionInRace.m_mode=GUI_Base.Mode.Mode_Do;
			BaseControl.Pause(false);
			break;
		case 1:
			BaseControl.Pause(false);
			m_bInRace = false;
			CameraControl.g_CameraControl.m_bcTarget = null;
			ChangeRunMode(RunMode.Mode_TraningResult);
			break;
		}
	}
	
	private void ResultModeCheck_ResultTraning()
	{
		if(!m_gui_TraningResult.IsExit())		{return;}
		
		// Boat data is copied back and saved before End_Traning destroys the boats; the item
		// screen then returns to the race title, with rank -1 so no course is unlocked.
		UpdateDatafromCurrentData();
		
		End_Traning();
		
		GUIRemoveCheck();
		CheckItems(RunMode.Mode_Race_Title, -1);
	}

	private void ResultModeCheck_LeagueNewGame()
	{
		if(!m_gui_LeagueNewGame.IsExit())		{return;}
		
		// 1 continues the saved league and 2 starts a new one through Init_League; both load
		// course number stage / 4 + 1 (stage 5 loads 2) and enter Mode_Wait, which ResultModeCheck
		// does not poll. Any other result returns to the race title.
		switch(m_gui_LeagueNewGame.m_iResult)
		{
		case 1:
			GUIRemoveCheck();
			ObjectManage.g_ObjectManage.CallStage((m_raceManage.m_iCurrentLeagueStage / 4) + 1);
			m_runMode = RunMode.Mode_Wait;
			
			break;
		case 2:
			m_raceManage.Init_League();

			GUIRemoveCheck();
			ObjectManage.g_ObjectManage.CallStage((m_raceManage.m_iCurrentLeagueStage / 4) + 1);
			m_runMode = RunMode.Mode_Wait;
			
			break;
		default:
			ChangeRunMode(RunMode.Mode_Race_Title);
			break;
		}
	}

	
	private void ResultModeCheck_LeagueRaceTitle()
	{
		if(!m_gui_League_RaceTitle.IsExit()) { return;}
		
		// 0 goes back to the new-game screen, anything else to the day's race screen.
		if(m_gui_League_RaceTitle.m_iResult == 0)
		{
			ChangeRunMode(RunMode.Mode_Race_League_NewGame);
		}
		else
		{
			ChangeRunMode(RunMode.Mode_Race_League_RaceADayTitle);
		}
	}

	private int GetLargeCount(int iIndex, ref float[] arrayData)
	{
		// Counts entries strictly greater than entry iIndex; ties do not count.
		int iGetIndex = 0;

		for(int i=0;i<arrayData.Length;i++)
		{
			if(iIndex == i)
			{
				continue;
			}
			if(arrayData[iIndex] < arrayData[i])
			{
				iGetIndex++;
			}
		}
		
		return iGetIndex;
	}

	private int GetSmallCount(int iIndex, ref float[] arrayData)
	{
		// Counts entries strictly smaller than entry iIndex. RandomResultMake uses it as a 0-based
		// rank where smaller values win, so tied entries share a rank: with [100, 120, 90, 130,
		// 110], entry 1 has three smaller values and ranks 3.
		int iGetIndex = 0;
		
		for(int i=0;i<arrayData.Length;i++)
		{
			
			if(iIndex == i)
			{
				continue;
			}
			if(arrayData[iIndex] > arrayData[i])
			{
				iGetIndex++;
			}
		}
		
		return iGetIndex;
	}

	private void RandomResultMake()
	{
		// Simulates the current race of the day without driving it. For each of the five entrants
		// of the group picked by m_iCurrentRace (1 group 2, 2 group 3, else group 1), a score is
		// built from the character's three best laps on the course, each capped at 50 and weighted
		// by a random factor from 1.1 to 1.3; the user is set to 50 on all three.
		int i;
		int iTemp, iIndex;
		float[] arrayBorder = new float[5];
		for(i=0;i<arrayBorder.Length;i++)
		{
			switch(g_MasterControl.m_raceManage.m_arrayStageResult[g_MasterControl.m_raceManage.m_iCurrentLeagueStage].m_iCurrentRace)
			{
			case 1:
				iTemp = m_raceManage.m_arrayStageResult[g_MasterControl.m_raceManage.m_iCurrentLeagueStage].m_arrayGroup2[i];
				break;
			case 2:
				iTemp = m_raceManage.m_arrayStageResult[g_MasterControl.m_raceManage.m_iCurrentLeagueStage].m_arrayGroup3[i];
				break;
			default:
				iTemp = m_raceManage.m_arrayStageResult[g_MasterControl.m_raceManage.m_iCurrentLeagueStage].m_arrayGroup1[i];
				break;
			}
			float fRankData1 = 0f;
			float fRankData2 = 0f;
			float fRankData3 = 0f;
			
			iTemp = m_raceManage.m_arrayLeagueCharacterID[iTemp];
			m_arrayCharacterParam[iTemp].m_arrayStageParam[m_raceManage.m_iCurrentLeagueStage / 4].GetBestLaps_1(ref fRankData1, ref fRankData2, ref fRankData3);
			if(fRankData1 > 50f)
			{
				fRankData1 = 50f;
			}
			if(fRankData2 > 50f)
			{
				fRankData2 = 50f;
			}	
			if(fRankData3 > 50f)
			{
				fRankData3 = 50f;
			}
			if(iTemp == UserCharacterID)
			{
				fRankData1 = 50f;
				fRankData2 = 50f;
				fRankData3 = 50f;
			}
			// Laps of 40, 45 and 50 give a score between 148.5 and 175.5; lower scores rank better
			// in the loop below.
			arrayBorder[i] = fRankData1 * UnityEngine.Random.Range(1.1f, 1.3f) + fRankData2* UnityEngine.Random.Range(1.1f, 1.3f) + fRankData3* UnityEngine.Random.Range(1.1f, 1.3f);
		}
		
		for(i=0;i<arrayBorder.Length;i++)
		{
			switch(g_MasterControl.m_raceManage.m_arrayStageResult[g_MasterControl.m_raceManage.m_iCurrentLeagueStage].m_iCurrentRace)
			{
			case 1:
				iTemp = m_raceManage.m_arrayStageResult[g_MasterControl.m_raceManage.m_iCurrentLeagueStage].m_arrayGroup2[i];
				break;
			case 2:
				iTemp = m_raceManage.m_arrayStageResult[g_MasterControl.m_raceManage.m_iCurrentLeagueStage].m_arrayGroup3[i];
				break;
			default:
				iTemp = m_raceManage.m_arrayStageResult[g_MasterControl.m_raceManage.m_iCurrentLeagueStage].m_arrayGroup1[i];
				break;
			}
			iTemp = m_raceManage.m_arrayLeagueCharacterID[iTemp];
			iIndex = m_raceManage.GetIndexfromCharacterID(iTemp);
			// The stored time is score * 1.1 at display precision; points are 5 minus the rank, so
			// the lowest score earns 5 and the highest 1, with ties sharing points.
			m_raceManage.m_arrayStageResult[g_MasterControl.m_raceManage.m_iCurrentLeagueStage].SetResultPointAndTime(m_raceManage.m_iCurrentLeagueStage, iIndex, float.Parse(BaseControl.GetTimeText(arrayBorder[i] * 1.1f), System.Globalization.CultureInfo.InvariantCulture), 5 - GetSmallCount(i, ref arrayBorder));
			m_arrayCharacterParam[iTemp].SetLeagueResult_InRace(m_raceManage.m_iCurrentLeagueStage / 4, GetSmallCount(i, ref arrayBorder), 1);
		}
	}
	
	private void ResultModeCheck_LeaguStageResult()
	{
		if(!m_gui_League_StageResult.IsExit()) { return;}
		
		// NextStage returning false means the league goes on: screens are cleared and the next
		// course loads while in Mode_Wait. True leads to the league total screen.
		if(!g_MasterControl.m_raceManage.NextStage())
		{
			GUIRemoveCheck();
			m_runMode = RunMode.Mode_Wait;
			ObjectManage.g_ObjectManage.CallStage((m_raceManage.m_iCurrentLeagueStage / 4) + 1);
		}
		else
		{
			ChangeRunMode(RunMode.Mode_Race_League_ResultTotal);
		}

	}
	
	private void ResultModeCheck_LeagueRaceADayTitle()
	{
		
		if(!m_gui_League_ADayTitle.IsExit()) { return;}
		
		// 0 goes back, 2 opens tuning and 3 starts the race. 1 skips the race by simulating it
		// with RandomResultMake: after the third race of the day (index 2) it moves to the next
		// day or, on the final day, to the stage result, computing league totals first on the last
		// stage; otherwise the race index advances and the day screen reopens.
		switch(m_gui_League_ADayTitle.m_iResult)
		{
			case 0:
				ChangeRunMode(RunMode.Mode_Race_League_RaceTitle);
				break;
			case 1:
				if(g_MasterControl.m_raceManage.m_arrayStageResult[g_MasterControl.m_raceManage.m_iCurrentLeagueStage].m_iCurrentRace == 2)
				{
					Debug.Log("next stage");
					RandomResultMake();
					if(g_MasterControl.m_raceManage.IsCurrentIsFinal())
					{
						if(m_raceManage.m_iCurrentLeagueStage + 1 >= 4 * m_arrayStageName.Length)
						{
							// A simulated last race has no user rank, so -1 reaches CheckItems
							// after the newcomer screen.
							iLastUserRank = -1;
							Debug.Log("--------------------------------ChackTotal " );
							Check_ResultTotal();
							ChangeRunMode(RunMode.Mode_Race_League_StageResult);
							
							
						}
						else
						{
							Debug.Log("--------------------------------Next Stage " );
							ChangeRunMode(RunMode.Mode_Race_League_StageResult);
						}
					}
					else
					{
						Debug.Log("--------------------------------NextDay " );
						g_MasterControl.m_raceManage.NextStage();
						
						ChangeRunMode(RunMode.Mode_Race_League_RaceTitle);
					}
				}
				else
				{
					Debug.Log("next");
					RandomResultMake();
					g_MasterControl.m_raceManage.m_arrayStageResult[g_MasterControl.m_raceManage.m_iCurrentLeagueStage].m_iCurrentRace++;
					ChangeRunMode(RunMode.Mode_Race_League_RaceADayTitle);
				}
				
				break;
			case 2:
				ChangeRunMode(RunMode.Mode_Race_League_SelectTuning);
				break;
			case 3:
				ChangeRunMode(RunMode.Mode_Race_League_Race);
				CallStart_League();
				break;
		}
	}

	void CallStart_League()
	{
		// Five entrant indices into m_arrayLeagueCharacterID are filled by GetRaceMember_League
		// and passed to Start_League.
		int[] arrayTarget = new int[5];
		arrayTarget[0] = 0;
		arrayTarget[1] = 0;
		arrayTarget[2] = 0;
		arrayTarget[3] = 0;
		arrayTarget[4] = 0;
		
		m_raceManage.GetRaceMember_League(ref arrayTarget);
		
		Start_League(m_raceManage.m_iCurrentLeagueStage, ref arrayTarget);
	}
	
	private void ResultModeCheck_TuningforLeague()
	{
		// 0 goes back to the day screen; anything else starts the league race.
		if(!m_gui_Tuning_League.IsExit()) { return;}
		if(m_gui_Tuning_League.m_iResult == 0)
		{
			ChangeRunMode(RunMode.Mode_Race_League_RaceADayTitle);
		}
		else
		{
			ChangeRunMode(RunMode.Mode_Race_League_Race);
			CallStart_League();
		}
	}

	private void ResultModeCheck_LeagueRaceResult()
	{
		if(!m_gui_League_RaceResult.IsExit()) { return;}
		
		int i;
		int iUserRank = -1;
		// m_arrayRankingbyIndex lists boat slots in finishing order, so i is a 0-based rank: each
		// entrant gets 5 - i points (first 5, fifth 1) and its finish time, the rank is recorded
		// on its working data, and its league point total is refreshed. The user's rank is kept
		// for the unlock checks.
		for(i=0;i<m_gui_League_RaceResult.m_arrayRankingbyIndex.Length;i++)
		{
			m_raceManage.m_arrayStageResult[g_MasterControl.m_raceManage.m_iCurrentLeagueStage].SetResultPointAndTime(m_raceManage.m_iCurrentLeagueStage, m_raceManage.GetIndexfromCharacterID(m_arrayBoatController[m_gui_League_RaceResult.m_arrayRankingbyIndex[i]].m_iCharacterID),  m_arrayFinishTime[m_gui_League_RaceResult.m_arrayRankingbyIndex[i]], 5 - i);

			m_arrayBoatController[m_gui_League_RaceResult.m_arrayRankingbyIndex[i]].m_characterParam.SetLeagueResult_InRace(m_raceManage.m_iCurrentLeagueStage / 4, i, 1);

			if(m_arrayBoatController[m_gui_League_RaceResult.m_arrayRankingbyIndex[i]].m_iCharacterID == UserCharacterID)
			{
				iUserRank = i;
			}
			m_arrayBoatController[m_gui_League_RaceResult.m_arrayRankingbyIndex[i]].m_characterParam.SetLeauePoint(m_raceManage.GetTotalPoint(m_arrayBoatController[m_gui_League_RaceResult.m_arrayRankingbyIndex[i]].m_iCharacterID));
		}
		
		// The race index advances before the boats' data is copied back and the race is torn down.
		m_raceManage.m_arrayStageResult[g_MasterControl.m_raceManage.m_iCurrentLeagueStage].m_iCurrentRace++;
		UpdateDatafromCurrentData();
		
		End_Traning();
		
		// Fewer than three races done: item screen, then the next race of the same day. Otherwise
		// the final day goes straight to the stage result, with league totals computed when this
		// was the last stage, and any other day moves to the next one through the item screen.
		if(g_MasterControl.m_raceManage.m_arrayStageResult[g_MasterControl.m_raceManage.m_iCurrentLeagueStage].m_iCurrentRace < 3)
		{
			GUIRemoveCheck();
			CheckItems(RunMode.Mode_Race_League_RaceADayTitle, iUserRank);
		}
		else
		{
			if(m_raceManage.IsCurrentIsFinal())
			{
				if(m_raceManage.m_iCurrentLeagueStage + 1 >= 4 * m_arrayStageName.Length)
				{
					iLastUserRank = iUserRank;
					Check_ResultTotal();
					ChangeRunMode(RunMode.Mode_Race_League_StageResult);
					
				}
				else
				{
					ChangeRunMode(RunMode.Mode_Race_League_StageResult);
					
				}
			}
			else
			{
			g_MasterControl.m_raceManage.NextStage();
			GUIRemoveCheck();
			CheckItems(RunMode.Mode_Race_League_RaceTitle, iUserRank);
			}
		}
	}

	void MakeNewCommer()
	{
		// Clears screens and enters Mode_NewComer directly; the screen gets the two drop-out slots
		// and the newcomer slots 15 and 16.
		GUIRemoveCheck();
		m_runMode = RunMode.Mode_NewComer;
		
		
		m_raceManage.m_bFinishRace = true;
		
		m_gui_NewCommer = ObjectManage.g_ObjectManage.CreateGUI_NewComer();
		m_gui_NewCommer.SetDorpAndNewComer(m_iDropOut1, m_iDropOut2, NextCharacterID_1, NextCharacterID_2);
	}

	private void ResultModeCheck_NewComer()
	{
		if(!m_gui_NewCommer.IsExit())		{return;}

		// copy prev data
		m_arrayCharacterParam[m_iDropOut1].CopyData(ref m_arrayCharacterParam[NextCharacterID_1]);
		// CopyData is called on each drop-out slot with a waiting newcomer slot as argument; slots
		// 15 and 16 are then regenerated by MakeSingleCharacter for the face IDs SelectNewComer
		// picks.
		m_arrayCharacterParam[m_iDropOut2].CopyData(ref m_arrayCharacterParam[NextCharacterID_2]);
		int[] arrayNewComer = new int[2];
		arrayNewComer[0] = 0;
		arrayNewComer[1] = 0;
		// make new data
		m_characterManage.SelectNewComer(ref arrayNewComer);

		MakeSingleCharacter(NextCharacterID_1, arrayNewComer[0]);
		MakeSingleCharacter(NextCharacterID_2, arrayNewComer[1]);

		
		
		GUIRemoveCheck();
		// The item screen then returns to the league new-game screen with the user's last race
		// rank.
		CheckItems(RunMode.Mode_Race_League_NewGame, iLastUserRank);
	}


	
	void Check_ResultTotal()
	{
		// Ranks every league character by total points, highest first, with shared places for
		// ties: totals 30, 30 and 25 give places 1, 1 and 3. Each character's points and place are
		// written to its roster entry.
		int i	;
		
		System.Collections.ArrayList arrayParamSort = new System.Collections.ArrayList();
		float fCurrentPoint = 0f;
		int iPlace = 1;
		int[] arrayResult = new int[m_raceManage.m_arrayLeagueCharacterID.Length];
		
		for(i=0;i<m_raceManage.m_arrayLeagueCharacterID.Length;i++)
		{
			CharacterParamSmall _temp = new CharacterParamSmall();
			_temp.m_iID = m_raceManage.m_arrayLeagueCharacterID[i];
			_temp.m_fParam = m_raceManage.GetTotalPoint(m_raceManage.m_arrayLeagueCharacterID[i]);
			
			arrayParamSort.Add(_temp);
		}
		
		

		CharacterParamCompare cmp = new CharacterParamCompare();
		cmp.Desc();
		// ArrayList.Sort is not stable, so characters with equal totals may come out in either
		// order, which can decide who drops out below.
		arrayParamSort.Sort(cmp);
		
		fCurrentPoint = ((CharacterParamSmall)arrayParamSort[0]).m_fParam;
		
		for(i=0;i<arrayParamSort.Count;i++)
		{
			if(((CharacterParamSmall)arrayParamSort[i]).m_fParam < fCurrentPoint)
			{
				iPlace = i + 1;
				fCurrentPoint = ((CharacterParamSmall)arrayParamSort[i]).m_fParam;
				
				arrayResult[i] = iPlace;
			}
			else
			{
				arrayResult[i] = iPlace;
			}
			
			m_arrayCharacterParam[((CharacterParamSmall)arrayParamSort[i]).m_iID].SetPointResult((int)((CharacterParamSmall)arrayParamSort[i]).m_fParam, arrayResult[i]);
		}

		m_iDropOut1 = -1;
		m_iDropOut2 = -1;
		
		// Walks up from the bottom, skipping the user and the three rivals: the lowest remaining
		// character becomes m_iDropOut2 and the next m_iDropOut1. Index 0, the leader, is never
		// taken, and a slot stays -1 if too few characters qualify.
		for(i=arrayParamSort.Count-1;i>0;i--)
		{
			if(((CharacterParamSmall)arrayParamSort[i]).m_iID == UserCharacterID)
			{
				continue;
			}
			if(((CharacterParamSmall)arrayParamSort[i]).m_iID == RivalCharcterID_0)
			{
				continue;
			}
			if(((CharacterParamSmall)arrayParamSort[i]).m_iID == RivalCharcterID_1)
			{
				continue;
			}
			if(((CharacterParamSmall)arrayParamSort[i]).m_iID == RivalCharcterID_2)
			{
				continue;
			}

			if(m_iDropOut2 < 0)
			{
				m_iDropOut2 = ((CharacterParamSmall)arrayParamSort[i]).m_iID;
			}
			else if(m_iDropOut1 < 0)
			{
				m_iDropOut1 = ((CharacterParamSmall)arrayParamSort[i]).m_iID;
			}
			else
			{
				break;
			}
		}
		
		
		arrayParamSort.Clear();
		arrayParamSort = null;
		arrayResult = null;
	}

	private void ResultModeCheck_PauseInRace_League()
	{
		// 0 resumes; anything else quits the race: face buttons are removed and the race result
		// screen opens under a forced pause, which is lifted afterwards whatever it was before.
		if(!m_gui_OptionInRace.IsExit())		{return;}

		OptionSetting.WriteData();

		if(m_gui_OptionInRace.m_iResult == 0)
		{
			m_gui_OptionInRace.m_mode = GUI_Base.Mode.Mode_Do;
			BaseControl.Pause(false);
		}
		else
		{
			BaseControl.Pause(true);
			DestroyFaceButton();
			g_MasterControl.ChangeRunMode(MasterControl.RunMode.Mode_Race_League_RaceResult);
			BaseControl.Pause(false);
		}
	}

	private void ResultModeCheck_Helps()
	{
		// Help always returns to the title.
		if(!m_gui_Helps.IsExit())		{return;}
		ChangeRunMode(RunMode.Mode_Title);
	}
	
	void ResultModeCheck()
	{
		// Routes each frame to the handler for the current mode; modes without a case, such as
		// Mode_None and Mode_Wait, are left alone.
		switch(m_runMode)
		{
		case RunMode.Mode_Title:
			ResultModeCheck_Title();
			break;
            case RunMode.Mode_Help:
                 ResultModeCheck_Helps();
			break;
		case RunMode.Mode_Race_Title:
			ResultModeCheck_RaceTitle();
			break;
		case RunMode.Mode_Race_League_NewGame:
			ResultModeCheck_LeagueNewGame();
			break;
		case RunMode.Mode_Race_League_RaceTitle:
			ResultModeCheck_LeagueRaceTitle();
			break;
		case RunMode.Mode_Race_League_RaceADayTitle:
			ResultModeCheck_LeagueRaceADayTitle();
			break;
		case RunMode.Mode_Race_League_RaceResult:
			ResultModeCheck_LeagueRaceResult();
			break;
		case RunMode.Mode_Race_League_StageResult:
			ResultModeCheck_LeaguStageResult();
			break;
		case RunMode.Mode_Race_League_SelectTuning:
			ResultModeCheck_TuningforLeague();
			break;
		case RunMode.Mode_Race_League_Race:
		case RunMode.Mode_Race_League_LeagueResult:
			ResultModeCheck_PauseInRace_League();
			break;
		case RunMode.Mode_Race_League_ResultTotal:
			ResultModeCheck_LeagueResult_Total();
			break;
		
		case RunMode.Mode_Race_Single_SelectMember:
			ResultModeCheck_SelectMember();
			break;
		case RunMode.Mode_Race_Single_SelectTuning:
		case RunMode.Mode_Race_Single_Race:
			ResultModeCheck_PauseInRace();
			break;
			
		case RunMode.Mode_TraningResult:
			ResultModeCheck_ResultTraning();
			break;
		case RunMode.Mode_Race_Tuning:
			ResultModeCheck_Tuning();
			break;
		
		case RunMode.Mode_Information_Title:
			ResultModeCheck_InformationTitle();
			break;
		case RunMode.Mode_Information_OtherGames:
		case RunMode.Mode_Information_RemoveAd:
		case RunMode.Mode_Information_Course:
			ResultModeCheck_InformationRanking();
			break;
		case RunMode.Mode_Information_Character:
			ResultModeCheck_InformationCharacter();
			break;
		case RunMode.Mode_Option:
			ResultModeCheck_Option();
			break;
			
		case RunMode.Mode_Edit_Title:
			ResultModeCheck_EditTitle();
			break;
		case RunMode.Mode_Edit_PlayerInformation:
			ResultModeCheck_EditPlayer();
			break;	
		case RunMode.Mode_Edit_Rival:
			ResultModeCheck_EditRival();
			break;
		case RunMode.Mode_Edit_Rival_SelectBlock:
			ResultModeCheck_EditRival_SelectBlock();
			break;
		case RunMode.Mode_Item:
			ResultModeCheck_Items();
			break;
		case RunMode.Mode_NewComer:
			ResultModeCheck_NewComer();
			break;
		}
	}

	
	//--------------------Item--------------------------------------
	protected ObjectManage.NewItems[] m_arrayItemGets;
	/// <summary>
	/// Pending awards used as a stack: CheckItems pushes up to three (tuning width, training area,
	/// boat) and CheckAddItems pops from the top.
	/// </summary>
	protected int m_iItemGetCount;
	public void CheckItems(RunMode nextRunMode, int iUserRank)
	{
		// The mode to resume is stored first, and the item screen is created even when nothing
		// ends up awarded.
		m_runModeBack = nextRunMode;
		if(m_gui_GetNewItem != null)
		{
			m_gui_GetNewItem.DestroyIt();
			m_gui_GetNewItem = null;
		}
		m_gui_GetNewItem = ObjectManage.g_ObjectManage.CreateGUI_GetItem();
		m_runMode = RunMode.Mode_Item;
		
		
		m_arrayItemGets = new ObjectManage.NewItems[MainCharacterID_End];
		m_iItemGetCount = 0;

		// Tuning width level = user level / 5, capped at 4: level 12 gives 2. An item is queued
		// only when the level changes and only for values 1–4; index 0 is the first free slot
		// because the count was just reset.
		if(m_arrayCharacterParam[0].m_iLevel / 5 > m_raceManage.m_iAdvanceTuningLevel)
		{
			int iTargetValue = m_raceManage.m_iAdvanceTuningLevel;

			m_raceManage.m_iAdvanceTuningLevel = m_arrayCharacterParam[0].m_iLevel / 5;
			if(m_raceManage.m_iAdvanceTuningLevel > 4)
			{
				m_raceManage.m_iAdvanceTuningLevel = 4;
			}

			if(iTargetValue != m_raceManage.m_iAdvanceTuningLevel)
			{
				switch(m_raceManage.m_iAdvanceTuningLevel)
				{
				case 1:
					m_arrayItemGets[0] = ObjectManage.NewItems.item_TuningWidth1;
					m_iItemGetCount++;
					break;
				case 2:
					m_arrayItemGets[0] = ObjectManage.NewItems.item_TuningWidth2;
					m_iItemGetCount++;
					break;
				case 3:
					m_arrayItemGets[0] = ObjectManage.NewItems.item_TuningWidth3;
					m_iItemGetCount++;
					break;
				case 4:
					m_arrayItemGets[0] = ObjectManage.NewItems.item_TuningWidth4;
					m_iItemGetCount++;
					break;
				}
			}
		}
		
		int iTargetStage;
		
		// Winning a league race (rank 0) unlocks training on the next course, stage / 4 + 1, if
		// that index is below 4 and still locked; a win on course 3 unlocks nothing.
		if(iUserRank == 0 && m_raceMode == RaceMode.Mode_League)
		{
			iTargetStage = m_raceManage.m_iCurrentLeagueStage / 4;
			
			iTargetStage++;
			if(iTargetStage < 4 && m_raceManage.m_iEnableTraningStage[iTargetStage] == 0)
			{
				switch(iTargetStage)
				{
				case 1:
					m_arrayItemGets[m_iItemGetCount] = ObjectManage.NewItems.item_traningArea2;
					m_iItemGetCount++;
					break;
				case 2:
					m_arrayItemGets[m_iItemGetCount] = ObjectManage.NewItems.item_traningArea3;
					m_iItemGetCount++;
					break;
				case 3:
					m_arrayItemGets[m_iItemGetCount] = ObjectManage.NewItems.item_traningArea4;
					m_iItemGetCount++;
					break;
				}
				m_raceManage.m_iEnableTraningStage[iTargetStage] = 1;
			}
		}


		int iEnableBoatCount = m_raceManage.GetEnableBoatCount();
		
		int iTargetBoat = 0;
		
		// Boat unlocks follow the user's league point total: 60 with fewer than two boats, 160
		// with fewer than three, 260 with fewer than four, 360 with fewer than five. Branches are
		// tried in order and the first match asks RaceManage for a new boat type: 170 points with
		// two boats fails the first test and passes the second. A type of 0 awards nothing.
		if(m_arrayCharacterParam[0].m_iLeague_PointTotal >= 60 && iEnableBoatCount < 2)
		{
			iTargetBoat = m_raceManage.GetNewBoatType();
		}
		else if(m_arrayCharacterParam[0].m_iLeague_PointTotal >= 160 && iEnableBoatCount < 3)
		{
			iTargetBoat = m_raceManage.GetNewBoatType();
		}
		else if(m_arrayCharacterParam[0].m_iLeague_PointTotal >= 260 && iEnableBoatCount < 4)
		{
			iTargetBoat = m_raceManage.GetNewBoatType();
		}
		else if(m_arrayCharacterParam[0].m_iLeague_PointTotal >= 360 && iEnableBoatCount < 5)
		{
			iTargetBoat = m_raceManage.GetNewBoatType();
		}
		
		
		
		switch(iTargetBoat)
		{
		case 0:
			break;
		case 1:
			m_arrayItemGets[m_iItemGetCount] = ObjectManage.NewItems.item_Boat1;
			m_iItemGetCount++;
			m_raceManage.m_iEnableBoat[1] = 1;
			break;
		case 2:
			m_arrayItemGets[m_iItemGetCount] = ObjectManage.NewItems.item_Boat2;
			m_iItemGetCount++;
			m_raceManage.m_iEnableBoat[2] = 1;
			break;
		case 3:
			m_arrayItemGets[m_iItemGetCount] = ObjectManage.NewItems.item_Boat3;
			m_iItemGetCount++;
			m_raceManage.m_iEnableBoat[3] = 1;
			break;
		case 4:
			m_arrayItemGets[m_iItemGetCount] = ObjectManage.NewItems.item_Boat4;
			m_iItemGetCount++;
			m_raceManage.m_iEnableBoat[4] = 1;
			break;
		}
		
		
		
		// Nothing queued: every roster entry, the race manager and the index file are saved, then
		// the stored mode resumes at once.
		if(!CheckAddItems())
		{
			if(m_runMode != RunMode.Mode_Race_League_NewGame)
			{
				for(int i = 0; i < m_arrayCharacterParam.Length;i++)
				{
					SaveData(i);
				}
				m_raceManage.WriteData();
				WriteCharacterInfo();
			}
			ChangeRunMode(m_runModeBack);
		}
		
		
	}
	
	private bool CheckAddItems()
	{
		// Pops the most recently queued award onto the item screen, so awards show in reverse
		// order: boat, then training area, then tuning width.
		if(m_iItemGetCount > 0)
		{
			m_iItemGetCount--;
			m_gui_GetNewItem.m_attachItem = m_arrayItemGets[m_iItemGetCount];


			Debug.Log("Item " + m_iItemGetCount.ToString() + ">>" + m_arrayItemGets[m_iItemGetCount].ToString());
			return true;
		}
		return false;
		
	}

	
	
	public void ResultModeCheck_Items()
	{
		// When the last award's screen closes, everything is saved as in CheckItems and the stored
		// mode resumes; otherwise the screen is rebuilt for the next award.
		if(!m_gui_GetNewItem.IsExit())
		{
			return;
		}
		if(m_iItemGetCount == 0)
		{
			if(m_runMode != RunMode.Mode_Race_League_NewGame)
			{
				for(int i = 0; i < m_arrayCharacterParam.Length;i++)
				{
					SaveData(i);
				}
				m_raceManage.WriteData();
				WriteCharacterInfo();
			}
			ChangeRunMode(m_runModeBack);
		}
		else
		{			
			if(m_gui_GetNewItem != null)
			{
				m_gui_GetNewItem.DestroyIt();
				m_gui_GetNewItem = null;
			}
			m_gui_GetNewItem = ObjectManage.g_ObjectManage.CreateGUI_GetItem();
			
			
			
			CheckAddItems();
		}
	}

	public void AllSoundOn()
	{
		// Every slot must hold a boat.
		for(int i=0;i<m_arrayBoatController.Length;i++)
		{
			m_arrayBoatController[i].SoundOn();
		}
	}

	public void PreStartRace()
	{
		// Binds the camera to the followed boat, then animates it towards a point 800 above the
		// middle of the checkpoint three PrevIndex steps before checkpoint 0.
		if(m_iCameraAttachTarget < 0)
		{
			return;
		}
		CameraControl.g_CameraControl.m_bcTarget = m_arrayBoatController[m_iCameraAttachTarget];
		
		GuidArrow.g_guidArrow.ResetGoalEffect();
		
		int iIndex = 0;
		iIndex = m_checkPointManage.PrevIndex(iIndex);
		iIndex = m_checkPointManage.PrevIndex(iIndex);
		iIndex = m_checkPointManage.PrevIndex(iIndex);
		
		CameraControl.g_CameraControl.SetAnimation(10f, BaseControl.GetAddVector3(m_checkPointManage.m_arrayChekPoint[iIndex].GetPointDataPosition(0.5f), 0f, 800f, 0f));
        // Runs again here because the boats now exist, so IsRaceInPlayer can find the user's boat.
        CheckControlforAndroid();
	}
	
	public void StartRace()
	{
		// Enables the HUDs, releases all five boats and resets the clock so lap times count from
		// this call.
		if(m_iCameraAttachTarget == -1)
		{
			return;
		}

		m_arrayHUDData[0].Enable(true);
		m_arrayHUDData[1].Enable(true);
		m_arrayHUDData[2].Enable(true);
		m_arrayHUDData[3].Enable(true);
		
		m_arrayBoatController[0].UnlockFreeze();
		m_arrayBoatController[1].UnlockFreeze();
		m_arrayBoatController[2].UnlockFreeze();
		m_arrayBoatController[3].UnlockFreeze();
		m_arrayBoatController[4].UnlockFreeze();
		
		RaceTimeReset();
	}
	

	void OnGUI()
	{
	}


	void Update()
	{

		// The clock runs every frame, also outside races; PassCheckPoint and ShowLapTime read it.
		m_fCounterTimer+= Time.deltaTime;
		if(m_bInRace)
		{
			
			CheckFaceButtonState();
		
		}
		// Screen results are checked every frame, after the face buttons.
		ResultModeCheck();
	}
	
}
