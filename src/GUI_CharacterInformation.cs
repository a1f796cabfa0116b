/*
 * Shows one character's status screen (name, boat model, face, stat bars, league results and
 * per-stage records), lets the user step through characters and stages, recolor a character, and
 * rename it. DoAwake creates the text data and hides everything, DoStart lays out and hides the
 * labels, and FinishOpenEffect reveals them and loads character 0. DoGUI runs every frame and
 * either polls the screen buttons (Normal mode) or the rename widget (InputText mode).
 * SetCharacterID refills every widget from MasterControl's character table, then SetStageInfo and
 * AltControl. m_iNowSelectIndex and m_iNowSelectStage are the shared selection state that all
 * these methods read.
 */
using UnityEngine;

/// <summary>
/// キャラクターステータス表示
/// </summary>
public class GUI_CharacterInformation : GUI_Base
{
	//同じ順で初期化しておく
	const int Button_Back = 0;
	/// <summary>
	/// Indices into m_arrayControl, the button array inherited from GUI_Base.
	/// </summary>
	const int Button_Prev = 1;
	const int Button_Next = 2;
	const int Button_NextStage = 3;
	const int Button_Color = 4;
	const int Button_Input = 5;
	
	/// <summary>
	/// Indices into the inherited m_arrayGUITexture. ModeChange dims and restores entries 0 to 17
	/// by literal numbers, so adding a texture here means extending those lists too.
	/// </summary>
	const int GUITexture_Face = 1;
	const int GUITexture_Stage = 2;
	const int GUITexture_Toro1 = 3;
	const int GUITexture_Toro2 = 4;
	const int GUITexture_Toro3 = 5;
	const int GUITexture_Toro4 = 6;
	const int GUITexture_TuningLevel = 7;
	/// <summary>
	/// Boat_1..Boat_5 and Stage_1..Stage_5 must stay consecutive, because ShowItems addresses them
	/// as Boat_1+i and Stage_1+i for i from 0 to 4.
	/// </summary>
	const int GUITexture_Boat_1 = 8;
	const int GUITexture_Boat_2 = 9;
	const int GUITexture_Boat_3 = 10;
	const int GUITexture_Boat_4 = 11;
	const int GUITexture_Boat_5 = 12;
	const int GUITexture_Stage_1 = 13;
	const int GUITexture_Stage_2 = 14;
	const int GUITexture_Stage_3 = 15;
	const int GUITexture_Stage_4 = 16;
	const int GUITexture_Stage_5 = 17;
	
	/// <summary>
	/// Indices into m_arrayNwText and into every parallel m_arrayNwText_* array.
	/// </summary>
	const int Label_Level = 0;
	const int Label_Level_Data = 1;
	const int Label_TotalExp = 2;
	const int Label_TotalExp_Data = 3;
	const int Label_Force = 4;
	const int Label_Tuning = 5;
	const int Label_Control = 6;
	const int Label_Course = 7;
	const int Label_CorseRecord = 8;
	const int Label_CourseName = 9;
	const int Label_CourseExp = 10;
	const int Label_CourseExpData = 11;
	const int Label_Winrate = 12;
	const int Label_WinrateData = 13;
	const int Label_BestLap3 = 14;
	const int Label_BestLap3_1 = 15;
	const int Label_BestLap3_2 = 16;
	const int Label_BestLap3_3 = 17;
	const int Label_BestLap1 = 18;
	const int Label_BestLap1_1 = 19;
	const int Label_BestLap1_2 = 20;
	const int Label_BestLap1_3 = 21;
	/// <summary>
	/// LeagueResult_45 shows rankings 4 and 5 added together rather than each on its own.
	/// </summary>
	const int Label_LeagueResult_1 = 22;
	const int Label_LeagueResult_2 = 23;
	const int Label_LeagueResult_3 = 24;
	const int Label_LeagueResult_45 = 25;
	const int Label_UserData1 = 26;
	const int Label_UserData1_Data = 27;
	const int Label_UserData2 = 28;
	const int Label_UserData2_Data = 29;
	
	public NWTextName	m_nwTextName = null;
	/// <summary>
	/// Index into MasterControl's m_arrayCharacterParam for the character currently shown.
	/// </summary>
	public int	m_iNowSelectIndex = 0;
	/// <summary>
	/// Index into the stage name and stage texture arrays and into each character's
	/// m_arrayStageParam. DoNextStage wraps it back to 0.
	/// </summary>
	public int m_iNowSelectStage = 0;
	public DispModels	m_modelDisp = null;
	public DrawBar	m_barForce = null;
	public DrawBar	m_barTuning = null;
	public DrawBar	m_barControl = null;
	public DrawBar	m_barCourse = null;
	/// <summary>
	/// The m_arrayNwText_* arrays are parallel to m_arrayNwText. Init_Labels reads each at index i,
	/// so each must be at least as long as m_arrayNwText.
	/// </summary>
	public NWText[]	m_arrayNwText = null;
	public string[] m_arrayNwText_Text = null;
	public int[] m_arrayNwText_Type = null;
	public float[] m_arrayNwText_Width = null;
	public float[] m_arrayNwText_Height = null;
	public float[] m_arrayNwText_Offset = null;
	public float[] m_arrayNwText_Rotate = null;
	public Color[] m_arrayNwText_ColorF = null;
	public Color[] m_arrayNwText_ColorB = null;

	/// <summary>
	/// Tints used to dim or restore item textures in ShowItems and ModeChange.
	/// </summary>
	public Color m_colorItemsDisable;
	public Color m_colorItemsEnable;
	/// <summary>
	/// Set only while in InputText mode. It is created in ModeChange and destroyed when returning
	/// to Normal mode.
	/// </summary>
	public InputAlphaNum m_inputAlphanum = null;
	
	/// <summary>
	/// Selects whether CheckButtons polls the screen buttons or the rename widget.
	/// </summary>
	public InnerMode m_innerMode;
	
	float fTimer;
	
	/// <summary>
	/// Destroys the owned helpers, then clears the text arrays, and calls base.DestroyIt last. The
	/// loops dereference m_arrayNwText and m_arrayNwText_Text, so both arrays must still be set
	/// when this runs.
	/// </summary>
	public override void DestroyIt ()
	{
		if (m_nwTextName != null)
		{
			m_nwTextName.DestroyIt();
		}
		m_nwTextName = null;
		
		if (m_modelDisp != null)
		{
			m_modelDisp.DestroyIt();
		}
		m_modelDisp = null;
		
		if (m_barForce != null)
		{
			m_barForce.DestroyIt();
		}
		
		if (m_barTuning != null)
		{
			m_barTuning.DestroyIt();
		}
		
		if (m_barControl != null)
		{
			m_barControl.DestroyIt();
		}
		
		if (m_barCourse != null)
		{
			m_barCourse.DestroyIt();
		}

		
		for (int i = 0; i < m_arrayNwText.Length; i++)
		{
			m_arrayNwText[i].DestroyIt();
			m_arrayNwText[i] = null;
		}
		m_arrayNwText = null;
		for (int i = 0; i < m_arrayNwText_Text.Length; i++)
		{
			m_arrayNwText_Text[i] = null;
		}
		m_arrayNwText_Text = null;
		m_arrayNwText_Type = null;
		m_arrayNwText_Width = null;
		m_arrayNwText_Height = null;
		m_arrayNwText_Offset = null;
		m_arrayNwText_Rotate = null;
		m_arrayNwText_ColorF = null;
		m_arrayNwText_ColorB = null;
		
		base.DestroyIt();
	}

	
	/// <summary>
	/// With false, only the tints change: the tuning icon and all ten boat and stage icons get the
	/// disabled color. With true, the tuning icon's texture is reloaded for the race manager's
	/// advance tuning level, and each boat and stage icon is tinted by its unlock flag. For
	/// example, m_iEnableBoat[2] != 0 enables Boat_3 (texture 10).
	/// </summary>
	void ShowItems(bool bShow)
	{
		if (!bShow)
		{
			m_arrayGUITexture[GUITexture_TuningLevel].color = m_colorItemsDisable;
			m_arrayGUITexture[GUITexture_Boat_1].color = m_colorItemsDisable;
			m_arrayGUITexture[GUITexture_Boat_2].color = m_colorItemsDisable;
			m_arrayGUITexture[GUITexture_Boat_3].color = m_colorItemsDisable;
			m_arrayGUITexture[GUITexture_Boat_4].color = m_colorItemsDisable;
			m_arrayGUITexture[GUITexture_Boat_5].color = m_colorItemsDisable;
			m_arrayGUITexture[GUITexture_Stage_1].color = m_colorItemsDisable;
			m_arrayGUITexture[GUITexture_Stage_2].color = m_colorItemsDisable;
			m_arrayGUITexture[GUITexture_Stage_3].color = m_colorItemsDisable;
			m_arrayGUITexture[GUITexture_Stage_4].color = m_colorItemsDisable;
			m_arrayGUITexture[GUITexture_Stage_5].color = m_colorItemsDisable;
		}
		else
		{
			m_arrayGUITexture[GUITexture_TuningLevel].texture = ObjectManage.g_ObjectManage.LoadInformationItemTuning(MasterControl.g_MasterControl.m_raceManage.m_iAdvanceTuningLevel);
			m_arrayGUITexture[GUITexture_TuningLevel].color = m_colorItemsEnable;
			for (int i = 0; i < 5; i++)
			{
				if (MasterControl.g_MasterControl.m_raceManage.m_iEnableBoat[i] != 0)
				{
					m_arrayGUITexture[GUITexture_Boat_1+i].color = m_colorItemsEnable;
				}
				else
				{
					m_arrayGUITexture[GUITexture_Boat_1+i].color = m_colorItemsDisable;
				}
				
				if (MasterControl.g_MasterControl.m_raceManage.m_iEnableTraningStage[i] != 0)
				{
					m_arrayGUITexture[GUITexture_Stage_1+i].color = m_colorItemsEnable;
				}
				else
				{
					m_arrayGUITexture[GUITexture_Stage_1+i].color = m_colorItemsDisable;
				}
			}
		}
	}
	
	/// <summary>
	/// Note the argument order: NWTextData.SetText takes rotate before width and height. The
	/// offsets convert the object's world position to screen coordinates, and Y is flipped with
	/// Screen.height minus the value.
	/// </summary>
	void SetText(ref NWText target, string strData, int iType, float fWidth, float fHeight, float fRotate, float fOffset, Color colF, Color colB)
	{
		target.m_nwTextData.SetText(strData, iType, fRotate, fWidth, fHeight, 0.0f, 0.0f, fOffset);
		target.m_nwTextData.SetColor_F(colF.r, colF.g, colF.b, colF.a);
		target.m_nwTextData.SetColor_B(colB.r, colB.g, colB.b, colB.a);
		target.m_fCurrentOffsetX = BaseControl.ScreenX(target.gameObject.transform.position.x);
		target.m_fCurrentOffsetY = Screen.height - BaseControl.ScreenY(target.gameObject.transform.position.y);
	}
	
	/// <summary>
	/// Must run before SetText or any m_strText access, since those dereference m_nwTextData.
	/// DoAwake calls it ahead of DoStart's Init_Labels.
	/// </summary>
	void CreateText()
	{
		for (int i = 0; i < m_arrayNwText.Length; i++)
		{
			m_arrayNwText[i].m_nwTextData = new NWTextData();
		}		
	}

	void ShowText(int iIndex, bool bShow)
	{
		m_arrayNwText[iIndex].m_bEnable = bShow;
	}	
	
	/// <summary>
	/// Toggles every label. AltControl can then re-hide specific labels, so the order of these
	/// calls matters.
	/// </summary>
	void ShowAllText(bool bShow)
	{
		for (int i = 0; i < m_arrayNwText.Length; i++)
		{
			m_arrayNwText[i].m_bEnable = bShow;
		}
	}
	
	/// <summary>
	/// Width, height and offset are all scaled by the width ratio ScreenSizeRate_W, the height
	/// included. Rotation is passed unscaled.
	/// </summary>
	void Init_Labels()
	{
		//NWText
		for (int i = 0; i < m_arrayNwText.Length; i++)
		{
			SetText(	ref m_arrayNwText[i],
							m_arrayNwText_Text[i],
							m_arrayNwText_Type[i],
							m_arrayNwText_Width[i] * BaseControl.ScreenSizeRate_W(),
							m_arrayNwText_Height[i] * BaseControl.ScreenSizeRate_W(),
							m_arrayNwText_Rotate[i], 
							m_arrayNwText_Offset[i] * BaseControl.ScreenSizeRate_W(),
							m_arrayNwText_ColorF[i],
							m_arrayNwText_ColorB[i]
						 );
		}
	}
	
	/// <summary>
	/// Recomputes each label's screen offset with the same world-to-screen and Y-flip rule as
	/// SetText.
	/// </summary>
	void UpdatePosition()
	{
		for (int i = 0; i < m_arrayNwText.Length; i++)
		{
			m_arrayNwText[i].m_fCurrentOffsetX = BaseControl.ScreenX(m_arrayNwText[i].gameObject.transform.position.x);
			m_arrayNwText[i].m_fCurrentOffsetY = Screen.height - BaseControl.ScreenY(m_arrayNwText[i].gameObject.transform.position.y);
		}		
	}

	/// <summary>
	/// Rebuilds the whole screen for iSelectID without checking its range or face ID. DoNext and
	/// DoPrev do those skips before calling it.
	/// </summary>
	public void SetCharacterID(int iSelectID)
	{
		//名前
		m_iNowSelectIndex = iSelectID;
		m_nwTextName.SetDataArray(ref MasterControl.g_MasterControl.m_arrayCharacterParam[m_iNowSelectIndex].m_arrayName);
		m_nwTextName.DoLeft();
		//キャラ
		m_modelDisp.m_iBoatType = -1;
		// Texture slot 0 and color slots 0 and 1 (upper and lower) are applied to the model built
		// by CreateModel, so they come after it.
		m_modelDisp.CreateModel(MasterControl.g_MasterControl.m_arrayCharacterParam[m_iNowSelectIndex].m_iBoatType);
		m_modelDisp.m_modelControl.SetTexture(0, MasterControl.g_MasterControl.m_arrayCharacterParam[m_iNowSelectIndex].m_iTextureID);
		m_modelDisp.m_modelControl.SetColor(0, MasterControl.g_MasterControl.m_arrayCharacterParam[m_iNowSelectIndex].m_colorUpper);
		m_modelDisp.m_modelControl.SetColor(1, MasterControl.g_MasterControl.m_arrayCharacterParam[m_iNowSelectIndex].m_colorLower);
		//顔
		m_arrayGUITexture[GUITexture_Face].texture = ObjectManage.g_ObjectManage.LoadFace(MasterControl.g_MasterControl.m_arrayCharacterParam[m_iNowSelectIndex].m_iFaceTextureID);
		//他
		m_barForce.m_fPercent = MasterControl.g_MasterControl.m_arrayCharacterParam[m_iNowSelectIndex].m_fType_Force;
		// Each bar takes its fill value straight from the character's stat field.
		m_barTuning.m_fPercent = MasterControl.g_MasterControl.m_arrayCharacterParam[m_iNowSelectIndex].m_fTuning;
		m_barControl.m_fPercent = MasterControl.g_MasterControl.m_arrayCharacterParam[m_iNowSelectIndex].m_fControl;
		m_barCourse.m_fPercent = MasterControl.g_MasterControl.m_arrayCharacterParam[m_iNowSelectIndex].m_fCourseAnalysis;
		
		//ステータス
		//うでまえ
		m_arrayNwText[Label_Level_Data].m_nwTextData.m_strText = MasterControl.g_MasterControl.m_arrayCharacterParam[m_iNowSelectIndex].m_iLevel.ToString();
		//こうけんちたかだか
		m_arrayNwText[Label_TotalExp_Data].m_nwTextData.m_strText = MasterControl.g_MasterControl.m_arrayCharacterParam[m_iNowSelectIndex].GetTotalExp().ToString();
		//リーグ結果１
		m_arrayNwText[Label_LeagueResult_1].m_nwTextData.m_strText = MasterControl.g_MasterControl.m_arrayCharacterParam[m_iNowSelectIndex].m_iLeagueRanking_1.ToString();
		m_arrayNwText[Label_LeagueResult_2].m_nwTextData.m_strText = MasterControl.g_MasterControl.m_arrayCharacterParam[m_iNowSelectIndex].m_iLeagueRanking_2.ToString();
		m_arrayNwText[Label_LeagueResult_3].m_nwTextData.m_strText = MasterControl.g_MasterControl.m_arrayCharacterParam[m_iNowSelectIndex].m_iLeagueRanking_3.ToString();
		// For example, ranking_4 = 2 and ranking_5 = 1 display as "3".
		m_arrayNwText[Label_LeagueResult_45].m_nwTextData.m_strText = (MasterControl.g_MasterControl.m_arrayCharacterParam[m_iNowSelectIndex].m_iLeagueRanking_4+MasterControl.g_MasterControl.m_arrayCharacterParam[m_iNowSelectIndex].m_iLeagueRanking_5).ToString();
		
		// AltControl runs last because it overrides the label, bar and item visibility set
		// earlier, for example by FinishOpenEffect.
		SetStageInfo();
		
		AltControl();
	}
	
	/// <summary>
	/// The user character (UserCharacterID) has its stat labels, bars and rename button hidden and
	/// its unlocked items shown. Every other character shows stats and the rename button, with
	/// items dimmed. The UserData labels are hidden in both branches.
	/// </summary>
	void AltControl()
	{
		if (m_iNowSelectIndex == MasterControl.UserCharacterID)
		{
			//プレイヤー専用
			m_arrayNwText[Label_UserData1].m_bEnable = false;
			m_arrayNwText[Label_UserData1_Data].m_bEnable = false;
			m_arrayNwText[Label_UserData2].m_bEnable = false;
			m_arrayNwText[Label_UserData2_Data].m_bEnable = false;
			
			m_arrayNwText[Label_Force].m_bEnable = false;
			m_arrayNwText[Label_Tuning].m_bEnable = false;
			m_arrayNwText[Label_Control].m_bEnable = false;
			m_arrayNwText[Label_Course].m_bEnable = false;
			m_barForce.Show(false);
			m_barTuning.Show(false);
			m_barControl.Show(false);
			m_barCourse.Show(false);
			
			m_arrayControl[Button_Input].Show(false);
			
			ShowItems(true);
		}
		else
		{
			m_arrayNwText[Label_UserData1].m_bEnable = false;
			m_arrayNwText[Label_UserData1_Data].m_bEnable = false;
			m_arrayNwText[Label_UserData2].m_bEnable = false;
			m_arrayNwText[Label_UserData2_Data].m_bEnable = false;
			
			m_arrayNwText[Label_Force].m_bEnable = true;
			m_arrayNwText[Label_Tuning].m_bEnable = true;
			m_arrayNwText[Label_Control].m_bEnable = true;
			m_arrayNwText[Label_Course].m_bEnable = true;
			m_barForce.Show(true);
			m_barTuning.Show(true);
			m_barControl.Show(true);
			m_barCourse.Show(true);
			
			m_arrayControl[Button_Input].Show(true);
			
			ShowItems(false);	
		}
	}
	
	/// <summary>
	/// Uses both m_iNowSelectIndex and m_iNowSelectStage, so it is rerun when either one changes.
	/// </summary>
	public void SetStageInfo()
	{
		//コース画像
		m_arrayGUITexture[GUITexture_Stage].texture = MasterControl.g_MasterControl.m_arrayStageTexture[m_iNowSelectStage];
		//コース名
		m_arrayNwText[Label_CourseName].m_nwTextData.m_strText = MasterControl.g_MasterControl.m_arrayStageName[m_iNowSelectStage];
		//コースベストタイム
		float fLap1 = 0.0f;
		float fLap2 = 0.0f;
		float fLap3 = 0.0f;
		// GetBestLaps_1 fills the three single-lap times by ref. m_arrayBestLap3 is read directly
		// and needs at least three entries.
		MasterControl.g_MasterControl.m_arrayCharacterParam[m_iNowSelectIndex].m_arrayStageParam[m_iNowSelectStage].GetBestLaps_1(ref fLap1, ref fLap2, ref fLap3);
		//周回１
		m_arrayNwText[Label_BestLap1_1].m_nwTextData.m_strText = GetTimeString(fLap1)+"s";
		//周回２
		m_arrayNwText[Label_BestLap1_2].m_nwTextData.m_strText = GetTimeString(fLap2)+"s";
		//周回３
		m_arrayNwText[Label_BestLap1_3].m_nwTextData.m_strText = GetTimeString(fLap3)+"s";
		
		m_arrayNwText[Label_BestLap3_1].m_nwTextData.m_strText = GetTimeString(MasterControl.g_MasterControl.m_arrayCharacterParam[m_iNowSelectIndex].m_arrayStageParam[m_iNowSelectStage].m_arrayBestLap3[0])+"s";
		m_arrayNwText[Label_BestLap3_2].m_nwTextData.m_strText = GetTimeString(MasterControl.g_MasterControl.m_arrayCharacterParam[m_iNowSelectIndex].m_arrayStageParam[m_iNowSelectStage].m_arrayBestLap3[1])+"s";
		m_arrayNwText[Label_BestLap3_3].m_nwTextData.m_strText = GetTimeString(MasterControl.g_MasterControl.m_arrayCharacterParam[m_iNowSelectIndex].m_arrayStageParam[m_iNowSelectStage].m_arrayBestLap3[2])+"s";
		//コース獲得経験地
		m_arrayNwText[Label_CourseExpData].m_nwTextData.m_strText = MasterControl.g_MasterControl.m_arrayCharacterParam[m_iNowSelectIndex].m_arrayStageParam[m_iNowSelectStage].m_iExp.ToString();
		//勝率
		int iLaps = MasterControl.g_MasterControl.m_arrayCharacterParam[m_iNowSelectIndex].m_arrayStageParam[m_iNowSelectStage].m_iLaps;
		int iWin = MasterControl.g_MasterControl.m_arrayCharacterParam[m_iNowSelectIndex].m_arrayStageParam[m_iNowSelectStage].m_iWin;
		// Stays 0 when m_iLaps is 0, which avoids dividing by zero. For example, 3 wins out of 12
		// gives 25, shown through the same time formatter followed by "% (3/12)".
		float fWinRate = 0.0f;
		if (iLaps != 0)
		{
			fWinRate = (((float)iWin)/((float)iLaps))*100.0f;
		}
		m_arrayNwText[Label_WinrateData].m_nwTextData.m_strText = GetTimeString(fWinRate)+"% ("+iWin.ToString()+"/"+iLaps.ToString()+")";  
	}
	/// <summary>
	/// Every time on this screen, and the win rate too, is formatted by BaseControl.GetTimeText.
	/// </summary>
	string GetTimeString(float fTargetTime)
	{
		return BaseControl.GetTimeText(fTargetTime);
	}
	
	/// <summary>
	/// Advances and wraps to 0 at CharacterCount. NextCharacterID_1 and NextCharacterID_2 are
	/// jumped over to RivalCharcterID_0. A character whose face texture ID is negative is skipped
	/// by recursing, and the recursion repeats until a non-negative face ID is reached.
	/// </summary>
	public void DoNext()
	{
		m_iNowSelectIndex ++;
		if (m_iNowSelectIndex >= MasterControl.CharacterCount)
		{
			m_iNowSelectIndex = 0;
		}
		if ((m_iNowSelectIndex == MasterControl.NextCharacterID_1) || (m_iNowSelectIndex == MasterControl.NextCharacterID_2))
		{
			m_iNowSelectIndex = MasterControl.RivalCharcterID_0;	
		}
			
		if (MasterControl.g_MasterControl.m_arrayCharacterParam[m_iNowSelectIndex].m_iFaceTextureID < 0)
		{
			DoNext();
		}
		else
		{
			SetCharacterID(m_iNowSelectIndex);	
		}
	}
	
	/// <summary>
	/// Mirror of DoNext: going below 0 wraps to RivalCharcterID_2, and landing on either
	/// NextCharacterID jumps to MainCharacterID_End. Negative face IDs are skipped by recursion.
	/// </summary>
	public void DoPrev()
	{
		m_iNowSelectIndex --;
		if (m_iNowSelectIndex < 0)
		{
			m_iNowSelectIndex = MasterControl.RivalCharcterID_2;
		}
		if ((m_iNowSelectIndex == MasterControl.NextCharacterID_1) || (m_iNowSelectIndex == MasterControl.NextCharacterID_2))
		{
			m_iNowSelectIndex = MasterControl.MainCharacterID_End;	
		}
		
		if (MasterControl.g_MasterControl.m_arrayCharacterParam[m_iNowSelectIndex].m_iFaceTextureID < 0)
		{
			DoPrev();
		}
		else
		{
			SetCharacterID(m_iNowSelectIndex);	
		}
	}
	
	/// <summary>
	/// Wraps at the number of stage names and refreshes only the stage panel, not the character.
	/// </summary>
	public void DoNextStage()
	{
		m_iNowSelectStage ++;
		if (m_iNowSelectStage >= MasterControl.g_MasterControl.m_arrayStageName.Length)
		{
			m_iNowSelectStage = 0;
		}
		
		SetStageInfo();
	}
	
	/// <summary>
	/// CreateText comes first so later text access has data. The name, bars and items stay hidden
	/// until the opening effect finishes.
	/// </summary>
	public override void DoAwake ()
	{
		CreateText();
		
		m_iNowSelectIndex = 0;
		
		//最初は出さない
		m_nwTextName.Show(false);
		m_barForce.Show(false);
		m_barTuning.Show(false);
		m_barControl.Show(false);
		m_barCourse.Show(false);
		ShowItems(false);
		
		m_innerMode = InnerMode.Mode_Normal;
	}
	

	/// <summary>
	/// Lays the labels out at the current screen size but keeps them hidden until FinishOpenEffect.
	/// </summary>
	public override void DoStart()
	{
		Init_Labels();
		ShowAllText(false);
		m_nwTextName.InitData();
	}
	
	/// <summary>
	/// Loads index 0 directly, without DoNext's skip checks. Its AltControl call may hide the bars
	/// that were just shown.
	/// </summary>
	public override void FinishOpenEffect()
	{
		//文字
		m_nwTextName.Show(true);
		ShowAllText(true);
		
		//その他データ
		m_barForce.Show(true);
		m_barTuning.Show(true);
		m_barControl.Show(true);
		m_barCourse.Show(true);
		
		SetCharacterID(0);	
	}


	
	/// <summary>
	/// In Normal mode each button is tested on its own, so several clicks in one frame all take
	/// effect in this order.
	/// </summary>
	void CheckButtons()
	{
		if (m_innerMode == InnerMode.Mode_Normal)
		{
			if (m_arrayControl[Button_Prev].IsClick())
			{
				DoPrev();
			}
			
			if (m_arrayControl[Button_Next].IsClick())
			{
				DoNext();
			}
			
			if (m_arrayControl[Button_NextStage].IsClick())
			{
				DoNextStage();
			}
			
			if (m_arrayControl[Button_Color].IsClick())
			{
				// The character's face texture ID is passed as the first argument to SetColor and
				// SetCharacterTexture. The screen is then refreshed and the selected character
				// saved.
				int iCharacterIndex = MasterControl.g_MasterControl.m_arrayCharacterParam[m_iNowSelectIndex].m_iFaceTextureID;
				MasterControl.g_MasterControl.m_characterManage.SetColor(iCharacterIndex, m_iNowSelectIndex);
				MasterControl.g_MasterControl.m_characterManage.SetCharacterTexture(iCharacterIndex, m_iNowSelectIndex);
				SetCharacterID(m_iNowSelectIndex);
			
				MasterControl.g_MasterControl.SaveData(m_iNowSelectIndex);
			}
			
			if (m_arrayControl[Button_Input].IsClick())
			{
				ModeChange(InnerMode.Mode_InputText);
			}
		}
		else
		{
			CheckInputButton();	
		}
	}
	
	/// <summary>
	/// Entering InputText hides the model, bars, labels and buttons, spawns the rename widget at
	/// the origin, copies the character's six name entries into it, and dims textures 0 to 17.
	/// Returning to Normal reverses this, saves the character, reapplies AltControl, resets the
	/// rename button state and refreshes the screen.
	/// </summary>
	void ModeChange(InnerMode innerMode)
	{
		if (innerMode == InnerMode.Mode_InputText)
		{
			m_modelDisp.m_modelControl.Show(false);
			m_barForce.Show(false);
			m_barTuning.Show(false);
			m_barControl.Show(false);
			m_barCourse.Show(false);

			for (int i = 0; i < m_arrayNwText.Length; i++)
			{
				m_arrayNwText[i].Disable();
			}
			
			for (int i = 0; i < m_arrayControl.Length; i++)
			{
				m_arrayControl[i].Show(false);
			}
			
			GameObject goInputText = ObjectManage.g_ObjectManage.CreateInputText(Vector3.zero);
			m_inputAlphanum = goInputText.GetComponent<InputAlphaNum>();
			m_inputAlphanum.m_arrayTextData[0].Copy(ref MasterControl.g_MasterControl.m_arrayCharacterParam[m_iNowSelectIndex].m_arrayName[0]);
			m_inputAlphanum.m_arrayTextData[1].Copy(ref MasterControl.g_MasterControl.m_arrayCharacterParam[m_iNowSelectIndex].m_arrayName[1]);
			m_inputAlphanum.m_arrayTextData[2].Copy(ref MasterControl.g_MasterControl.m_arrayCharacterParam[m_iNowSelectIndex].m_arrayName[2]);
			m_inputAlphanum.m_arrayTextData[3].Copy(ref MasterControl.g_MasterControl.m_arrayCharacterParam[m_iNowSelectIndex].m_arrayName[3]);
			m_inputAlphanum.m_arrayTextData[4].Copy(ref MasterControl.g_MasterControl.m_arrayCharacterParam[m_iNowSelectIndex].m_arrayName[4]);
			m_inputAlphanum.m_arrayTextData[5].Copy(ref MasterControl.g_MasterControl.m_arrayCharacterParam[m_iNowSelectIndex].m_arrayName[5]);
			
			m_arrayGUITexture[0].color = m_colorItemsDisable;
			m_arrayGUITexture[1].color = m_colorItemsDisable;
			m_arrayGUITexture[2].color = m_colorItemsDisable;
			m_arrayGUITexture[3].color = m_colorItemsDisable;
			m_arrayGUITexture[4].color = m_colorItemsDisable;
			m_arrayGUITexture[5].color = m_colorItemsDisable;
			m_arrayGUITexture[6].color = m_colorItemsDisable;
			m_arrayGUITexture[7].color = m_colorItemsDisable;
			m_arrayGUITexture[8].color = m_colorItemsDisable;
			m_arrayGUITexture[9].color = m_colorItemsDisable;
			m_arrayGUITexture[10].color = m_colorItemsDisable;
			m_arrayGUITexture[11].color = m_colorItemsDisable;
			m_arrayGUITexture[12].color = m_colorItemsDisable;
			m_arrayGUITexture[13].color = m_colorItemsDisable;
			m_arrayGUITexture[14].color = m_colorItemsDisable;
			m_arrayGUITexture[15].color = m_colorItemsDisable;
			m_arrayGUITexture[16].color = m_colorItemsDisable;
			m_arrayGUITexture[17].color = m_colorItemsDisable;
		
			
			
			m_innerMode = innerMode;
		}
		else
		{
			// Destroyed and cleared so that CheckInputButton only runs while a widget exists.
			if (m_inputAlphanum != null)
			{
				m_inputAlphanum.DestroyIt();	
				m_inputAlphanum = null;
			}
			
			m_modelDisp.m_modelControl.Show(true);
			m_barForce.Show(true);
			m_barTuning.Show(true);
			m_barControl.Show(true);
			m_barCourse.Show(true);
			
			for (int i = 0; i < m_arrayNwText.Length; i++)
			{
				m_arrayNwText[i].Enable();
			}
			
			for (int i = 0; i < m_arrayControl.Length; i++)
			{
				m_arrayControl[i].Show(true);
			}
			
			m_arrayGUITexture[0].color = m_colorItemsEnable;
			m_arrayGUITexture[1].color = m_colorItemsEnable;
			m_arrayGUITexture[2].color = m_colorItemsEnable;
			m_arrayGUITexture[3].color = m_colorItemsEnable;
			m_arrayGUITexture[4].color = m_colorItemsEnable;
			m_arrayGUITexture[5].color = m_colorItemsEnable;
			m_arrayGUITexture[6].color = m_colorItemsEnable;
			m_arrayGUITexture[7].color = m_colorItemsEnable;
			m_arrayGUITexture[8].color = m_colorItemsEnable;
			m_arrayGUITexture[9].color = m_colorItemsEnable;
			m_arrayGUITexture[10].color = m_colorItemsEnable;
			m_arrayGUITexture[11].color = m_colorItemsEnable;
			m_arrayGUITexture[12].color = m_colorItemsEnable;
			m_arrayGUITexture[13].color = m_colorItemsEnable;
			m_arrayGUITexture[14].color = m_colorItemsEnable;
			m_arrayGUITexture[15].color = m_colorItemsEnable;
			m_arrayGUITexture[16].color = m_colorItemsEnable;
			m_arrayGUITexture[17].color = m_colorItemsEnable;
			
			// Runs on every return to Normal mode, so a cancelled rename also saves.
			MasterControl.g_MasterControl.SaveData(m_iNowSelectIndex);
			
			AltControl();
			
			m_innerMode = innerMode;
			m_arrayControl[Button_Input].SetState(false, false);
			
			SetCharacterID(m_iNowSelectIndex);
		}
	}
	
	/// <summary>
	/// OK copies the six edited name entries back into the character before leaving. Cancel leaves
	/// without copying. Both return right away, so only one of them acts per frame.
	/// </summary>
	void CheckInputButton()
	{
		if (m_inputAlphanum.m_OK.IsClick())
		{
			MasterControl.g_MasterControl.m_arrayCharacterParam[m_iNowSelectIndex].m_arrayName[0].Copy(ref m_inputAlphanum.m_arrayTextData[0]);
			MasterControl.g_MasterControl.m_arrayCharacterParam[m_iNowSelectIndex].m_arrayName[1].Copy(ref m_inputAlphanum.m_arrayTextData[1]);
			MasterControl.g_MasterControl.m_arrayCharacterParam[m_iNowSelectIndex].m_arrayName[2].Copy(ref m_inputAlphanum.m_arrayTextData[2]);
			MasterControl.g_MasterControl.m_arrayCharacterParam[m_iNowSelectIndex].m_arrayName[3].Copy(ref m_inputAlphanum.m_arrayTextData[3]);
			MasterControl.g_MasterControl.m_arrayCharacterParam[m_iNowSelectIndex].m_arrayName[4].Copy(ref m_inputAlphanum.m_arrayTextData[4]);
			MasterControl.g_MasterControl.m_arrayCharacterParam[m_iNowSelectIndex].m_arrayName[5].Copy(ref m_inputAlphanum.m_arrayTextData[5]);
			
			ModeChange(InnerMode.Mode_Normal);
			return;
		}
		
		if (m_inputAlphanum.m_Cancel.IsClick())
		{
			ModeChange(InnerMode.Mode_Normal);
			return;
		}
	}
	
	
	/// <summary>
	/// Runs every frame and routes input according to m_innerMode.
	/// </summary>
	public override void DoGUI ()
	{
		CheckButtons();
	}
}
