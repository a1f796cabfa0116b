/*
 * Shows the result screen for the current league stage: the stage's map image and name, the user's
 * points over that stage's four races, and its three best laps with racer names and times.
 * FinishOpenEffect builds all of it. DoGUI also calls it once if it has not run by the time 1.5
 * seconds of GUI updates have passed. Both paths set fTimer to 10, which stops DoGUI from calling
 * it again.
 */
using UnityEngine;

public class GUI_LeagueStage_Result : GUI_Base
{
	private const int MapStart = 1;

	private const int View_MapName = 0;

	private const int View_Point = 1;

	private const int View_Point_Data = 2;

	private const int View_BestLap = 3;

	private const int View_BestLap_Data1 = 4;

	private const int View_BestLap_Data2 = 5;

	private const int View_BestLap_Data3 = 6;

	/// <summary>
	/// Indexed by the View_ constants 0–6. Each entry is set up from the rect, type and colours at
	/// the same index.
	/// </summary>
	public NWText[] m_arrayNwText;

	/// <summary>
	/// Three name plates, one for each best-lap rank 0–2, each with six text parts.
	/// </summary>
	public NWTextName[] m_arrayNwName;

	public Rect[] m_arrayText_Rect;

	public int[] m_arrayText_Type;

	public Color[] m_arrayText_ColorF;

	public Color[] m_arrayText_ColorB;

	public totalLineRacers_StageResult m_totalLineRacers;

	/// <summary>
	/// Counts time spent in DoGUI. It is set to 10 once the screen has been built, which disables
	/// the fallback.
	/// </summary>
	private float fTimer;

	private bool bOpen;

	public override void DoAwake()
	{
		bOpen = false;
	}

	public override void DoStart()
	{
		m_totalLineRacers.Show(bShow: false);
		for (int i = 0; i < m_arrayText_Rect.Length; i++)
		{
			// Scaling in place means FinishOpenEffect positions everything from screen-scaled
			// rects.
			ref Rect rect = ref m_arrayText_Rect[i];
			rect = BaseControl.ScreenSize(m_arrayText_Rect[i]);
		}
	}

	public override void DoGUI()
	{
		fTimer += Time.deltaTime;
		// The upper bound of 6 means the fallback fires only inside this time window.
		if (fTimer < 6f && fTimer > 1.5f)
		{
			fTimer = 10f;
			Debug.Log("Extend Open");
			FinishOpenEffect();
		}
	}

	public override void FinishOpenEffect()
	{
		// Setting the timer first stops a later DoGUI call from building the screen a second time.
		fTimer = 10f;
		m_totalLineRacers.Show(bShow: true);
		m_totalLineRacers.UpdateView(0);
		// Dividing the race index by 4 gives the stage; race 9 selects stage 2's map texture.
		m_arrayGUITexture[MapStart].texture = MasterControl.g_MasterControl.m_arrayStageTexture[MasterControl.g_MasterControl.m_raceManage.m_iCurrentLeagueStage / 4];
		NWTextData textData = new NWTextData();
		for (int i = 0; i < m_arrayNwText.Length; i++)
		{
			textData.SetText(string.Empty, m_arrayText_Type[i], 0f, m_arrayText_Rect[i].width, m_arrayText_Rect[i].height, 0f, 0f, m_arrayText_Rect[i].width * 0.4f);
			textData.m_colorF = m_arrayText_ColorF[i];
			textData.m_colorB = m_arrayText_ColorB[i];
			m_arrayNwText[i].SetData(ref textData);
			m_arrayNwText[i].m_fCurrentOffsetX = m_arrayText_Rect[i].x;
			m_arrayNwText[i].m_fCurrentOffsetY = m_arrayText_Rect[i].y;
			m_arrayNwText[i].Enable();
			// All three name plates are reassigned on every pass, so they end up with the settings
			// of the last text index.
			m_arrayNwName[0].m_arrayNWText[0].SetData(ref textData);
			m_arrayNwName[0].m_arrayNWText[1].SetData(ref textData);
			m_arrayNwName[0].m_arrayNWText[2].SetData(ref textData);
			m_arrayNwName[0].m_arrayNWText[3].SetData(ref textData);
			m_arrayNwName[0].m_arrayNWText[4].SetData(ref textData);
			m_arrayNwName[0].m_arrayNWText[5].SetData(ref textData);
			m_arrayNwName[1].m_arrayNWText[0].SetData(ref textData);
			m_arrayNwName[1].m_arrayNWText[1].SetData(ref textData);
			m_arrayNwName[1].m_arrayNWText[2].SetData(ref textData);
			m_arrayNwName[1].m_arrayNWText[3].SetData(ref textData);
			m_arrayNwName[1].m_arrayNWText[4].SetData(ref textData);
			m_arrayNwName[1].m_arrayNWText[5].SetData(ref textData);
			m_arrayNwName[2].m_arrayNWText[0].SetData(ref textData);
			m_arrayNwName[2].m_arrayNWText[1].SetData(ref textData);
			m_arrayNwName[2].m_arrayNWText[2].SetData(ref textData);
			m_arrayNwName[2].m_arrayNWText[3].SetData(ref textData);
			m_arrayNwName[2].m_arrayNWText[4].SetData(ref textData);
			m_arrayNwName[2].m_arrayNWText[5].SetData(ref textData);
		}
		// Name plates sit at the best-lap rects' original positions. The X shift added below
		// applies only to the time texts.
		m_arrayNwName[0].SetRealOffsetXY(m_arrayText_Rect[View_BestLap_Data1].x, m_arrayText_Rect[View_BestLap_Data1].y);
		m_arrayNwName[1].SetRealOffsetXY(m_arrayText_Rect[View_BestLap_Data2].x, m_arrayText_Rect[View_BestLap_Data2].y);
		m_arrayNwName[2].SetRealOffsetXY(m_arrayText_Rect[View_BestLap_Data3].x, m_arrayText_Rect[View_BestLap_Data3].y);
		m_arrayNwText[View_MapName].m_nwTextData.m_strText = MasterControl.g_MasterControl.m_arrayStageName[MasterControl.g_MasterControl.m_raceManage.m_iCurrentLeagueStage / 4];
		// Rounds the current race down to its stage's first race; race 9 gives 8, so the points
		// cover races 8 to 11.
		int stageStart = MasterControl.g_MasterControl.m_raceManage.m_iCurrentLeagueStage / 4 * 4;
		int stageEnd = stageStart + 3;
		m_arrayNwText[View_Point].m_nwTextData.m_strText = "Point";
		// Moves the value right by three label widths plus 10, measured from the "Point" label's
		// width.
		m_arrayNwText[View_Point_Data].m_fCurrentOffsetX += m_arrayText_Rect[View_Point].width * 0.3f * 10f + 10f;
		// The user's character ID is turned into a racer index, and points are summed only over
		// this stage's races.
		m_arrayNwText[View_Point_Data].m_nwTextData.m_strText = MasterControl.g_MasterControl.m_raceManage.GetTotalPointByIndex_Period(MasterControl.g_MasterControl.m_raceManage.GetIndexfromCharacterID(MasterControl.UserCharacterID), stageStart, stageEnd).ToString();
		int[] bestIndices = new int[3];
		float[] bestTimes = new float[3];
		int bestStart = MasterControl.g_MasterControl.m_raceManage.m_iCurrentLeagueStage / 4 * 4;
		// Fills bestIndices with racer slots and bestTimes with times for ranks 0–2 over the same
		// four races.
		MasterControl.g_MasterControl.m_raceManage.GetBestLap_Period(bestStart, bestStart + 3, ref bestIndices, ref bestTimes);
		m_arrayNwText[View_BestLap].m_nwTextData.m_strText = "Best Laps";
		// Every time text moves right by the same amount, based on the "Best Laps" label's width.
		m_arrayNwText[View_BestLap_Data1].m_fCurrentOffsetX += m_arrayText_Rect[View_BestLap].width * 0.3f * 10f + 10f;
		// A time counts only if it is between 0.5 and 900; otherwise the name shows "-" and the
		// time shows "---".
		if (!(bestTimes[0] < 0.5f) && !(bestTimes[0] > 900f))
		{
			// The racer slot maps through m_arrayLeagueCharacterID to a character, whose name
			// parts fill the plate.
			m_arrayNwName[0].SetDataArray(ref MasterControl.g_MasterControl.m_arrayCharacterParam[MasterControl.g_MasterControl.m_raceManage.m_arrayLeagueCharacterID[bestIndices[0]]].m_arrayName);
			m_arrayNwText[View_BestLap_Data1].m_nwTextData.m_strText = BaseControl.GetTimeText(bestTimes[0]) + "s";
		}
		else
		{
			m_arrayNwName[0].m_arrayNWText[0].m_nwTextData.m_strText = "-";
			m_arrayNwName[0].m_arrayNWText[1].m_nwTextData.m_strText = "-";
			m_arrayNwName[0].m_arrayNWText[2].m_nwTextData.m_strText = "-";
			m_arrayNwName[0].m_arrayNWText[3].m_nwTextData.m_strText = "-";
			m_arrayNwName[0].m_arrayNWText[4].m_nwTextData.m_strText = "-";
			m_arrayNwName[0].m_arrayNWText[5].m_nwTextData.m_strText = "-";
			m_arrayNwText[View_BestLap_Data1].m_nwTextData.m_strText = "---";
		}
		m_arrayNwText[View_BestLap_Data2].m_fCurrentOffsetX += m_arrayText_Rect[View_BestLap].width * 0.3f * 10f + 10f;
		if (!(bestTimes[1] < 0.5f) && !(bestTimes[1] > 900f))
		{
			m_arrayNwName[1].SetDataArray(ref MasterControl.g_MasterControl.m_arrayCharacterParam[MasterControl.g_MasterControl.m_raceManage.m_arrayLeagueCharacterID[bestIndices[1]]].m_arrayName);
			m_arrayNwText[View_BestLap_Data2].m_nwTextData.m_strText = BaseControl.GetTimeText(bestTimes[1]) + "s";
		}
		else
		{
			m_arrayNwName[1].m_arrayNWText[0].m_nwTextData.m_strText = "-";
			m_arrayNwName[1].m_arrayNWText[1].m_nwTextData.m_strText = "-";
			m_arrayNwName[1].m_arrayNWText[2].m_nwTextData.m_strText = "-";
			m_arrayNwName[1].m_arrayNWText[3].m_nwTextData.m_strText = "-";
			m_arrayNwName[1].m_arrayNWText[4].m_nwTextData.m_strText = "-";
			m_arrayNwName[1].m_arrayNWText[5].m_nwTextData.m_strText = "-";
			m_arrayNwText[View_BestLap_Data2].m_nwTextData.m_strText = "---";
		}
		m_arrayNwText[View_BestLap_Data3].m_fCurrentOffsetX += m_arrayText_Rect[View_BestLap].width * 0.3f * 10f + 10f;
		if (!(bestTimes[2] < 0.5f) && !(bestTimes[2] > 900f))
		{
			m_arrayNwName[2].SetDataArray(ref MasterControl.g_MasterControl.m_arrayCharacterParam[MasterControl.g_MasterControl.m_raceManage.m_arrayLeagueCharacterID[bestIndices[2]]].m_arrayName);
			m_arrayNwText[View_BestLap_Data3].m_nwTextData.m_strText = BaseControl.GetTimeText(bestTimes[2]) + "s";
		}
		else
		{
			m_arrayNwName[2].m_arrayNWText[0].m_nwTextData.m_strText = "-";
			m_arrayNwName[2].m_arrayNWText[1].m_nwTextData.m_strText = "-";
			m_arrayNwName[2].m_arrayNWText[2].m_nwTextData.m_strText = "-";
			m_arrayNwName[2].m_arrayNWText[3].m_nwTextData.m_strText = "-";
			m_arrayNwName[2].m_arrayNWText[4].m_nwTextData.m_strText = "-";
			m_arrayNwName[2].m_arrayNWText[5].m_nwTextData.m_strText = "-";
			m_arrayNwText[View_BestLap_Data3].m_nwTextData.m_strText = "---";
		}
		// Colours are backed up only after the name text has been filled in, just before the
		// plates are shown.
		m_arrayNwName[0].BackUpColor();
		m_arrayNwName[1].BackUpColor();
		m_arrayNwName[2].BackUpColor();
		m_arrayNwName[0].Show(true);
		m_arrayNwName[1].Show(true);
		m_arrayNwName[2].Show(true);
	}
}
