/*
 * Builds the league's final result screen: a total-point line for the user's character and, for
 * each of four stages, the three best laps from that stage's four races, each with the racer's
 * name and time. DoStart rescales the layout rects to the screen once. FinishOpenEffect then shows
 * the racer lines, sets up every text from those rects, fills in the points, and calls
 * SetStageData for stages 0 to 3, which moves each stage's rows beside its map image. Best-lap
 * texts and name plates share a layout of three per stage, so the texts use indices 2 to 13 and
 * the name plates use 0 to 11.
 */
using UnityEngine;

public class GUI_LeagueResultTotal : GUI_Base
{
	private const int MapStart = 1;

	private const int View_Point = 0;

	private const int View_Point_Data = 1;

	private const int View_BestLap_Data1 = 2;

	private const int View_BestLap_Data2 = 3;

	private const int View_BestLap_Data3 = 4;

	private const int Map1 = 1;

	private const int Map2 = 2;

	private const int Map3 = 3;

	private const int Map4 = 4;

	/// <summary>
	/// Index 0 is the "Total Point" label and index 1 its value; index 2 + stage*3 + rank holds the
	/// best-lap time for rank 0–2 of stage 0–3, so stage 3 rank 2 is index 13.
	/// </summary>
	public NWText[] m_arrayNwText;

	/// <summary>
	/// Name plates are indexed stage*3 + rank, one per best-lap text, and each has six text parts
	/// that are all set together.
	/// </summary>
	public NWTextName[] m_arrayNwName;

	/// <summary>
	/// Layout rects are indexed by the View_ constants and scaled in place by DoStart. Rects 2–4
	/// are the base position for the rank 0–2 rows of every stage, not just the first.
	/// </summary>
	public Rect[] m_arrayText_Rect;

	/// <summary>
	/// Only indices 0–2 of the type and colour arrays are read. The best-lap entry is shared by all
	/// twelve time texts and name plates.
	/// </summary>
	public int[] m_arrayText_Type;

	public Color[] m_arrayText_ColorF;

	public Color[] m_arrayText_ColorB;

	public totalLineRacers m_totalLineRacers;

	public override void DoAwake()
	{
	}

	public override void DoStart()
	{
		m_totalLineRacers.Show(bShow: false);
		for (int i = 0; i < m_arrayText_Rect.Length; i++)
		{
			// The element is reassigned through a ref, so FinishOpenEffect and SetStageData read
			// the screen-scaled rect rather than the authored one.
			ref Rect rect = ref m_arrayText_Rect[i];
			rect = BaseControl.ScreenSize(m_arrayText_Rect[i]);
		}
	}

	public override void DoGUI()
	{
	}

	/// <summary>
	/// Gives all twelve best-lap texts the same text settings and resets each one's offset to its
	/// rank's base rect. SetStageData adds to these offsets, so this reset has to come before it.
	/// </summary>
	private void Initialize_TextParam_Best(ref NWTextData nwTextData)
	{
		for (int i = 0; i < 4; i++)
		{
			// Stage i uses text indices 2+3i to 4+3i; for example, stage 1 uses 5, 6 and 7.
			int slot = i * 3;
			m_arrayNwText[View_BestLap_Data1 + slot].SetData(ref nwTextData);
			m_arrayNwText[View_BestLap_Data2 + slot].SetData(ref nwTextData);
			m_arrayNwText[View_BestLap_Data3 + slot].SetData(ref nwTextData);
			m_arrayNwText[View_BestLap_Data1 + slot].m_fCurrentOffsetX = m_arrayText_Rect[View_BestLap_Data1].x;
			m_arrayNwText[View_BestLap_Data1 + slot].m_fCurrentOffsetY = m_arrayText_Rect[View_BestLap_Data1].y;
			m_arrayNwText[View_BestLap_Data2 + slot].m_fCurrentOffsetX = m_arrayText_Rect[View_BestLap_Data2].x;
			m_arrayNwText[View_BestLap_Data2 + slot].m_fCurrentOffsetY = m_arrayText_Rect[View_BestLap_Data2].y;
			m_arrayNwText[View_BestLap_Data3 + slot].m_fCurrentOffsetX = m_arrayText_Rect[View_BestLap_Data3].x;
			m_arrayNwText[View_BestLap_Data3 + slot].m_fCurrentOffsetY = m_arrayText_Rect[View_BestLap_Data3].y;
		}
	}

	private void Initialize_NameParam(ref NWTextData nwTextData)
	{
		for (int i = 0; i < m_arrayNwName.Length; i++)
		{
			m_arrayNwName[i].m_arrayNWText[0].SetData(ref nwTextData);
			m_arrayNwName[i].m_arrayNWText[1].SetData(ref nwTextData);
			m_arrayNwName[i].m_arrayNWText[2].SetData(ref nwTextData);
			m_arrayNwName[i].m_arrayNWText[3].SetData(ref nwTextData);
			m_arrayNwName[i].m_arrayNWText[4].SetData(ref nwTextData);
			m_arrayNwName[i].m_arrayNWText[5].SetData(ref nwTextData);
			// i % 3 is the rank within a stage, so plate 4 (stage 1, rank 1) starts at rect 3.
			// SetStageData later overwrites only the Y.
			m_arrayNwName[i].SetRealOffsetXY(m_arrayText_Rect[View_BestLap_Data1 + i % 3].x, m_arrayText_Rect[View_BestLap_Data1 + i % 3].y);
		}
	}

	/// <summary>
	/// Fills one stage's three best-lap rows and moves them next to that stage's map image at
	/// m_arrayGUITexture[1 + iStage].
	/// </summary>
	private void SetStageData(int iStage)
	{
		int[] bestIndices = new int[3];
		float[] bestTimes = new float[3];
		// Each stage spans four races, so stage 2 covers races 8 to 11, passed as the inclusive
		// pair (8, 11) below.
		int firstRace = iStage * 4;
		// Turns the map texture's viewport Y into a screen Y with 1 - y, then subtracts the
		// inset's Y and twice its height. The result is the vertical shift shared by the stage's
		// three rows.
		float offsetY = BaseControl.ScreenY(1f - (m_arrayGUITexture[MapStart + iStage].transform.position.y)) - m_arrayGUITexture[MapStart + iStage].pixelInset.y - m_arrayGUITexture[MapStart + iStage].pixelInset.height * 2f;
		int slot = iStage * 3;
		// Fills bestIndices with racer slots and bestTimes with their lap times for ranks 0–2.
		MasterControl.g_MasterControl.m_raceManage.GetBestLap_Period(firstRace, firstRace + 3, ref bestIndices, ref bestTimes);
		Debug.Log(iStage + ">>" + offsetY);
		// Places the rank 0 row 70 pixels right of the map image's right edge. Ranks 1 and 2 copy
		// this X below.
		m_arrayNwText[View_BestLap_Data1 + slot].m_fCurrentOffsetX += 70f + m_arrayGUITexture[MapStart + iStage].pixelInset.x + m_arrayGUITexture[MapStart + iStage].pixelInset.width;
		// This is additive, so it assumes Initialize_TextParam_Best has just reset the offset.
		// Half the text height is added on top of the shared shift.
		m_arrayNwText[View_BestLap_Data1 + slot].m_fCurrentOffsetY += offsetY + m_arrayNwText[View_BestLap_Data1 + slot].m_nwTextData.GetHeight() * 0.5f;
		// A time counts only if it is between 0.5 and 900; anything outside that range shows
		// placeholders instead.
		if (!(bestTimes[0] < 0.5f) && !(bestTimes[0] > 900f))
		{
			// The racer slot maps through m_arrayLeagueCharacterID to a character, and that
			// character's name parts fill the plate.
			m_arrayNwName[slot].SetDataArray(ref MasterControl.g_MasterControl.m_arrayCharacterParam[MasterControl.g_MasterControl.m_raceManage.m_arrayLeagueCharacterID[bestIndices[0]]].m_arrayName);
			m_arrayNwText[View_BestLap_Data1 + iStage * 3].m_nwTextData.m_strText = BaseControl.GetTimeText(bestTimes[0]) + "s";
		}
		else
		{
			m_arrayNwName[slot].m_arrayNWText[0].m_nwTextData.m_strText = "-";
			m_arrayNwName[slot].m_arrayNWText[1].m_nwTextData.m_strText = "-";
			m_arrayNwName[slot].m_arrayNWText[2].m_nwTextData.m_strText = "-";
			m_arrayNwName[slot].m_arrayNWText[3].m_nwTextData.m_strText = "-";
			m_arrayNwName[slot].m_arrayNWText[4].m_nwTextData.m_strText = "-";
			m_arrayNwName[slot].m_arrayNWText[5].m_nwTextData.m_strText = "-";
			// An empty rank shows "999" as its time, while the stage screen uses "---".
			m_arrayNwText[View_BestLap_Data1 + iStage * 3].m_nwTextData.m_strText = "999";
		}
		// The name plate follows the time text's final Y, so the two stay on the same row.
		m_arrayNwName[slot].SetRealOffsetY(m_arrayNwText[View_BestLap_Data1 + iStage * 3].m_fCurrentOffsetY);
		m_arrayNwText[View_BestLap_Data2 + slot].m_fCurrentOffsetX = m_arrayNwText[View_BestLap_Data1 + slot].m_fCurrentOffsetX;
		// Each rank keeps its own base Y from rect 3 or 4, and the stage shift is added to it.
		m_arrayNwText[View_BestLap_Data2 + slot].m_fCurrentOffsetY += offsetY + m_arrayNwText[View_BestLap_Data2 + slot].m_nwTextData.GetHeight() * 0.5f;
		if (!(bestTimes[1] < 0.5f) && !(bestTimes[1] > 900f))
		{
			m_arrayNwName[slot + 1].SetDataArray(ref MasterControl.g_MasterControl.m_arrayCharacterParam[MasterControl.g_MasterControl.m_raceManage.m_arrayLeagueCharacterID[bestIndices[1]]].m_arrayName);
			m_arrayNwText[View_BestLap_Data2 + slot].m_nwTextData.m_strText = BaseControl.GetTimeText(bestTimes[1]) + "s";
		}
		else
		{
			m_arrayNwName[slot + 1].m_arrayNWText[0].m_nwTextData.m_strText = "-";
			m_arrayNwName[slot + 1].m_arrayNWText[1].m_nwTextData.m_strText = "-";
			m_arrayNwName[slot + 1].m_arrayNWText[2].m_nwTextData.m_strText = "-";
			m_arrayNwName[slot + 1].m_arrayNWText[3].m_nwTextData.m_strText = "-";
			m_arrayNwName[slot + 1].m_arrayNWText[4].m_nwTextData.m_strText = "-";
			m_arrayNwName[slot + 1].m_arrayNWText[5].m_nwTextData.m_strText = "-";
			m_arrayNwText[View_BestLap_Data2 + iStage * 3].m_nwTextData.m_strText = "999";
		}
		m_arrayNwName[slot + 1].SetRealOffsetY(m_arrayNwText[View_BestLap_Data2 + slot].m_fCurrentOffsetY);
		m_arrayNwText[View_BestLap_Data3 + slot].m_fCurrentOffsetX = m_arrayNwText[View_BestLap_Data1 + slot].m_fCurrentOffsetX;
		m_arrayNwText[View_BestLap_Data3 + slot].m_fCurrentOffsetY += offsetY + m_arrayNwText[View_BestLap_Data3 + slot].m_nwTextData.GetHeight() * 0.5f;
		if (!(bestTimes[2] < 0.5f) && !(bestTimes[2] > 900f))
		{
			m_arrayNwName[slot + 2].SetDataArray(ref MasterControl.g_MasterControl.m_arrayCharacterParam[MasterControl.g_MasterControl.m_raceManage.m_arrayLeagueCharacterID[bestIndices[2]]].m_arrayName);
			m_arrayNwText[View_BestLap_Data3 + slot].m_nwTextData.m_strText = BaseControl.GetTimeText(bestTimes[2]) + "s";
		}
		else
		{
			m_arrayNwName[slot + 2].m_arrayNWText[0].m_nwTextData.m_strText = "-";
			m_arrayNwName[slot + 2].m_arrayNWText[1].m_nwTextData.m_strText = "-";
			m_arrayNwName[slot + 2].m_arrayNWText[2].m_nwTextData.m_strText = "-";
			m_arrayNwName[slot + 2].m_arrayNWText[3].m_nwTextData.m_strText = "-";
			m_arrayNwName[slot + 2].m_arrayNWText[4].m_nwTextData.m_strText = "-";
			m_arrayNwName[slot + 2].m_arrayNWText[5].m_nwTextData.m_strText = "-";
			m_arrayNwText[View_BestLap_Data3 + iStage * 3].m_nwTextData.m_strText = "999";
		}
		m_arrayNwName[slot + 2].SetRealOffsetY(m_arrayNwText[View_BestLap_Data3 + slot].m_fCurrentOffsetY);
	}

	/// <summary>
	/// Builds the whole screen once the open effect ends. The text setup and offset resets have to
	/// come before the four SetStageData calls, which add to those offsets.
	/// </summary>
	public override void FinishOpenEffect()
	{
		m_totalLineRacers.Show(bShow: true);
		m_totalLineRacers.UpdateView(0);
		NWTextData textData = new NWTextData();
		// A single NWTextData is reused for each view; it is handed to SetData before the next
		// SetText changes it.
		textData.SetText(string.Empty, m_arrayText_Type[View_Point], 0f, m_arrayText_Rect[View_Point].width, m_arrayText_Rect[View_Point].height, 0f, 0f, m_arrayText_Rect[View_Point].width * 0.4f);
		textData.m_colorF = m_arrayText_ColorF[View_Point];
		textData.m_colorB = m_arrayText_ColorB[View_Point];
		m_arrayNwText[View_Point].SetData(ref textData);
		m_arrayNwText[View_Point].m_fCurrentOffsetX = m_arrayText_Rect[View_Point].x;
		m_arrayNwText[View_Point].m_fCurrentOffsetY = m_arrayText_Rect[View_Point].y;
		textData.SetText(string.Empty, m_arrayText_Type[View_Point_Data], 0f, m_arrayText_Rect[View_Point_Data].width, m_arrayText_Rect[View_Point_Data].height, 0f, 0f, m_arrayText_Rect[View_Point_Data].width * 0.4f);
		textData.m_colorF = m_arrayText_ColorF[View_Point_Data];
		textData.m_colorB = m_arrayText_ColorB[View_Point_Data];
		m_arrayNwText[View_Point_Data].SetData(ref textData);
		m_arrayNwText[View_Point_Data].m_fCurrentOffsetX = m_arrayText_Rect[View_Point_Data].x;
		m_arrayNwText[View_Point_Data].m_fCurrentOffsetY = m_arrayText_Rect[View_Point_Data].y;
		textData.SetText(string.Empty, m_arrayText_Type[View_BestLap_Data1], 0f, m_arrayText_Rect[View_BestLap_Data1].width, m_arrayText_Rect[View_BestLap_Data1].height, 0f, 0f, m_arrayText_Rect[View_BestLap_Data1].width * 0.4f);
		textData.m_colorF = m_arrayText_ColorF[View_BestLap_Data1];
		textData.m_colorB = m_arrayText_ColorB[View_BestLap_Data1];
		// The best-lap settings left in textData are applied to both the time texts and the name
		// plates.
		Initialize_TextParam_Best(ref textData);
		Initialize_NameParam(ref textData);
		for (int i = 0; i < m_arrayNwText.Length; i++)
		{
			m_arrayNwText[i].Enable();
		}
		m_arrayNwText[View_Point].m_nwTextData.m_strText = "Total Point";
		// Moves the value right by three label widths plus 10; a 100-pixel label puts it 310
		// pixels further right.
		m_arrayNwText[View_Point_Data].m_fCurrentOffsetX += m_arrayText_Rect[View_Point].width * 0.3f * 10f + 10f;
		// The total is looked up by the user's character ID across the whole league.
		m_arrayNwText[View_Point_Data].m_nwTextData.m_strText = MasterControl.g_MasterControl.m_raceManage.GetTotalPoint(MasterControl.UserCharacterID).ToString();
		SetStageData(0);
		SetStageData(1);
		SetStageData(2);
		SetStageData(3);
		for (int i = 0; i < m_arrayNwName.Length; i++)
		{
			// Name plates are drawn at half size. Colours are backed up only after SetStageData
			// has filled in their text.
			m_arrayNwName[i].SetSize(0.5f);
			m_arrayNwName[i].BackUpColor();
			m_arrayNwName[i].Show(true);
		}
	}
}
