/*
 * Runs the league title screen. It tints one map image per stage name, fills paired label and
 * value texts for the current map, day, points and rankings, and lets two buttons switch the racer
 * list in m_totalLineRacers between total and per-stage views. DoAwake turns the text rectangles
 * into screen sizes and DoStart calls Show(false) on the list. FinishOpenEffect shows the list,
 * builds every text and sets the buttons. After that, DoGUI re-tints the maps on each GUI pass
 * and, when the other mode's button is clicked, flips m_bCurrentModeTotal and refreshes the list
 * through Update_DisplayData.
 */
using UnityEngine;

public class GUI_LeagueTitle : GUI_Base {
	//----------------------------------------------------------------------------
	//	ÉãÅ[Év
	//----------------------------------------------------------------------------
	private const int MapStart			= 1;
	/// <summary>
	/// Label slots 0 to 5 of m_arrayNwText are the map name, day, point, ranking, total point and
	/// total ranking.
	/// </summary>
	private const int View_MapName		= 0;
	private const int View_Day			= 1;
	private const int View_Point		= 2;
	private const int View_Ranking		= 3;
	private const int View_TotalPoint	= 4;
	private const int View_TotalRanking	= 5;

	/// <summary>
	/// Value slots 6 to 10 follow, and a value slot minus 5 gives its label, so View_Day_Data 6
	/// pairs with View_Day 1; the map name has no value slot.
	/// </summary>
	private const int View_Day_Data			= 6;
	private const int View_Point_Data		= 7;
	private const int View_Ranking_Data		= 8;
	private const int View_TotalPoint_Data	= 9;
	private const int View_TotalRanking_Data= 10;

	/// <summary>
	/// Slots in m_arrayControl for the total and stage buttons.
	/// </summary>
	private const int Button_Total		= 3;
	private const int Button_Stage		= 2;

	//==============================================================================
	//	ÉpÉuÉäÉbÉNïœêîêÈåæ.
	//==============================================================================
	//----------------------------------------------------------------------------
	//	äeå¿ÇÃêFÅB
	//----------------------------------------------------------------------------
	public Color		m_colorMapCurrent;
	/// <summary>
	/// Tint for every map image except the current one, which gets m_colorMapCurrent.
	/// </summary>
	public Color		m_colorMapOther;

	//----------------------------------------------------------------------------
	//	ÉeÉLÉXÉgÇÃî‰är.
	//----------------------------------------------------------------------------
	public NWText[]		m_arrayNwText;				//	îzóÒ.
	/// <summary>
	/// Layout for the label slots 0 to 5; each value slot reuses the rectangle and both colors of
	/// its label.
	/// </summary>
	public Rect[]		m_arrayText_Rect;			//	ãÈå`.(îzíuç¿ïWÅAãÈå`ÉTÉCÉY)
	/// <summary>
	/// Type passed to SetText for label slots only; value slots always use type 2.
	/// </summary>
	public int[]		m_arrayText_Type;			//	éÌóﬁ.
	public Color[]		m_arrayText_ColorF;			//	ï∂éöêFÅB
	public Color[]		m_arrayText_ColorB;			//	îwåiêFÅB

	public totalLineRacers	m_totalLineRacers;		//	ï\é¶èàóùÅB

	/// <summary>
	/// True while the list shows totals and false while it shows the current stage; DoAwake starts
	/// it true and only DoGUI's button handling changes it.
	/// </summary>
	public bool			m_bCurrentModeTotal;		//	ÉgÅ[É^ÉãÅ{É{É^Éì.

	//==============================================================================
	//	ä÷êîíËã`.
	//==============================================================================
	//----------------------------------------------------------------------------
	//	äJén.
	//----------------------------------------------------------------------------
	public override void DoAwake()
	{
		// Each rectangle is converted in place, so this must run only once per instance or the
		// values would be converted a second time.
		for(int ii = 0; ii < m_arrayText_Rect.Length;ii ++)
		{
			//----------------------------------------------------------------------------
			//	ÉXÉNÉäÅ[Éìç¿ïWÇ…ïœä∑.
			//----------------------------------------------------------------------------
			m_arrayText_Rect[ii]		= BaseControl.ScreenSize(m_arrayText_Rect[ii]);
		}
		m_bCurrentModeTotal				= true;
	}

	//----------------------------------------------------------------------------
	//	èâä˙âª.
	//----------------------------------------------------------------------------
	public override void DoStart()
	{
		//----------------------------------------------------------------------------
		//	îÒï\é¶.
		//----------------------------------------------------------------------------
		m_totalLineRacers.Show(false);
 	}

	//----------------------------------------------------------------------------
	//	ÉÅÉCÉìÅAÇ¬Ç‹ÇËÉAÉvÉäèàóù.
	//----------------------------------------------------------------------------
	public override void DoGUI()
	{
		//----------------------------------------------------------------------------
		//	èÖù •\é¶ÅB
		//----------------------------------------------------------------------------
		for(int ii = 0;ii < MasterControl.g_MasterControl.m_arrayStageName.Length;ii ++)
		{
			// League stages come in groups of four per map: stage 6 gives 6 / 4 = 1, so map image
			// MapStart + 1 gets the current color.
			if(MasterControl.g_MasterControl.m_raceManage.m_iCurrentLeagueStage / 4 == ii){
				// Assigns only when the color differs, so passes after the first change nothing
				// until the current stage moves to another map.
				if(m_arrayGUITexture[MapStart + ii].color != m_colorMapCurrent){
					m_arrayGUITexture[MapStart + ii].color	= m_colorMapCurrent;
				}
			}
			else{
				if(m_arrayGUITexture[MapStart + ii].color != m_colorMapOther){
					m_arrayGUITexture[MapStart + ii].color	= m_colorMapOther;
				}
			}
		}

		//----------------------------------------------------------------------------
		//	É{É^ÉìêßåÉ.
		//----------------------------------------------------------------------------
		if(m_bCurrentModeTotal){
			// In total mode a stage click switches modes: the second SetState argument is true
			// only for the new mode's button, the flag is cleared so the click acts once, and the
			// list is rebuilt.
			if(m_arrayControl[Button_Stage].m_bClick){
				m_arrayControl[Button_Total].SetState(false,false);
				m_arrayControl[Button_Stage].SetState(false,true);
				m_arrayControl[Button_Stage].m_bClick	= false;
				m_bCurrentModeTotal						= false;
				Update_DisplayData();
			}
			else if(m_arrayControl[Button_Total].m_bClick){
				// Clicking the button of the mode already shown only re-asserts both button states
				// and clears the flag; the list is not rebuilt.
				m_arrayControl[Button_Total].SetState(false,true);
				m_arrayControl[Button_Stage].SetState(false,false);
				m_arrayControl[Button_Total].m_bClick	= false;
			}
		}
		else{
			// Mirror of the branch above: a total click returns to total mode and rebuilds the
			// list.
			if(m_arrayControl[Button_Total].m_bClick){
				m_arrayControl[Button_Total].SetState(false,true);
				m_arrayControl[Button_Stage].SetState(false,false);
				m_arrayControl[Button_Total].m_bClick	= false;
				m_bCurrentModeTotal						= true;
				Update_DisplayData();
			}
			else if(m_arrayControl[Button_Stage].m_bClick){
				m_arrayControl[Button_Total].SetState(false,false);
				m_arrayControl[Button_Stage].SetState(false,true);
				m_arrayControl[Button_Stage].m_bClick	= false;
			}
		}
		return;
	}

	//----------------------------------------------------------------------------
	//	ÉtÉHÅ[ÉJÉXëŒè€âÊñ ÇÃèÓïÒçXêVÅB
	//----------------------------------------------------------------------------
	void Update_DisplayData()
	{
		m_totalLineRacers.CheckList(m_bCurrentModeTotal);
		m_totalLineRacers.UpdateView(m_totalLineRacers.m_iDispLine_Head);
	}

	//----------------------------------------------------------------------------
	//	âΩÇ©ã@î\Ç≥ÇπÇΩÇ¢ÇÊÅ[Ç»Ç≈àÍìäÇ∑ÇÈéÞÇÕÇ±Ç±Ç≈Ç‚Ç¡ÇƒÇÒ.
	//----------------------------------------------------------------------------
	public override void FinishOpenEffect()
	{
		//----------------------------------------------------------------------------
		//	ï\é¶ON.
		//----------------------------------------------------------------------------
		m_totalLineRacers.Show(true);
		m_totalLineRacers.UpdateView(0);
		for(int ii = 0;ii < MasterControl.g_MasterControl.m_arrayStageName.Length;ii ++)
		{
			if(MasterControl.g_MasterControl.m_raceManage.m_iCurrentLeagueStage / 4 == ii){
				m_arrayGUITexture[MapStart + ii].color	= m_colorMapCurrent;
			}
			else{
				m_arrayGUITexture[MapStart + ii].color	= m_colorMapOther;
			}
		}
		//----------------------------------------------------------------------------
		//	ÉeÉLÉXÉgÇÃìoò^.
		//----------------------------------------------------------------------------
		NWTextData dataTextWork	= new NWTextData();
		// Registers every text with empty content first; the actual strings are written further
		// down.
		for(int ii = 0;ii < m_arrayNwText.Length;ii ++)
		{
			int		index	= ii;
			int		iType;
			float	fAdjustY= 0;
			// Value slots take their label's layout and colors: slot 8 becomes index 3,
			// View_Ranking, and is given type 2.
			if(View_Day_Data <= ii){
				index	-= 5;
				iType	=  2;
				fAdjustY	= -(m_arrayText_Rect[index].height * 0.125f);
			}
			else{
				iType	= m_arrayText_Type[ii];
			}
			dataTextWork.SetText(string.Empty
									, iType
									, 0.0f
									, m_arrayText_Rect[index].width
									, m_arrayText_Rect[index].height
									, 0
									, 0
									, m_arrayText_Rect[index].width * 0.4f);
			dataTextWork.m_colorF							= m_arrayText_ColorF[index];
			dataTextWork.m_colorB							= m_arrayText_ColorB[index];
			m_arrayNwText[ii].SetData(ref dataTextWork);
			// The offsets are reset from the rectangle on every run, which the += shifts below
			// rely on so they do not pile up.
			m_arrayNwText[ii].m_fCurrentOffsetX				= m_arrayText_Rect[index].x;
			m_arrayNwText[ii].m_fCurrentOffsetY				= m_arrayText_Rect[index].y;
			m_arrayNwText[ii].Enable();
		}
		//----------------------------------------------------------------------------
		//	ÉeÉLÉXÉgÇÃê›íË.
		//----------------------------------------------------------------------------
			
		//----------------------------------------------------------------------------
		//	0=åªç›ÇÃíhê®ñº.
		//----------------------------------------------------------------------------
		m_arrayNwText[View_MapName].m_nwTextData.m_strText			= MasterControl.g_MasterControl.m_arrayStageName[MasterControl.g_MasterControl.m_raceManage.m_iCurrentLeagueStage / 4];
		//----------------------------------------------------------------------------
		//	1=åªç›ÇÃìÔêî.
		//----------------------------------------------------------------------------
		m_arrayNwText[View_Day].m_nwTextData.m_strText				= "  Day ";
		// Puts the day value after its label: "  Day " has 6 characters, so with label width 20
		// the value moves right by 20 * 0.4 * 6 = 48.
		m_arrayNwText[View_Day_Data].m_fCurrentOffsetX				+= (m_arrayText_Rect[View_Day].width * 0.4f) * m_arrayNwText[View_Day].m_nwTextData.m_strText.Length;
		// On the last day the value reads Final; otherwise it is the day within the map, stage % 4
		// + 1, so stage 6 shows 3.
		if(MasterControl.g_MasterControl.m_raceManage.IsLastDay()){
			m_arrayNwText[View_Day_Data].m_nwTextData.m_strText	= "Final";
		}
		else{
			m_arrayNwText[View_Day_Data].m_nwTextData.m_strText	= ((MasterControl.g_MasterControl.m_raceManage.m_iCurrentLeagueStage % 4) + 1) + "";
		}
		//----------------------------------------------------------------------------
		//	2=åªç›ÇÃìníBí∑ÇÃÉ|ÉCÉìÉg.
		//----------------------------------------------------------------------------
		int		iIndex							= MasterControl.g_MasterControl.m_raceManage.GetIndexfromCharacterID(MasterControl.UserCharacterID);
		// The point and ranking calls below take iIndex, the user's position from
		// GetIndexfromCharacterID, while GetTotalPoint takes the character ID itself.
		m_arrayNwText[View_Point].m_nwTextData.m_strText			= "Point";
		// The shift for stage fields is width * 0.3 * 10 + 10; with width 20 that is 70.
		m_arrayNwText[View_Point_Data].m_fCurrentOffsetX			+= (m_arrayText_Rect[View_Point].width * 0.3f) * 10 + 10;
		// Points cover the current map only, from its first stage (stage / 4 * 4) to the current
		// stage, so stage 6 covers stages 4 to 6.
		m_arrayNwText[View_Point_Data].m_nwTextData.m_strText		= MasterControl.g_MasterControl.m_raceManage.GetTotalPointByIndex_Period(	iIndex
																										, MasterControl.g_MasterControl.m_raceManage.m_iCurrentLeagueStage / 4 * 4
																										, MasterControl.g_MasterControl.m_raceManage.m_iCurrentLeagueStage).ToString();
		m_arrayNwText[View_Ranking].m_nwTextData.m_strText			= "Ranking";
		m_arrayNwText[View_Ranking_Data].m_fCurrentOffsetX			+= (m_arrayText_Rect[View_Ranking].width * 0.3f) * 10 + 10;
		m_arrayNwText[View_Ranking_Data].m_nwTextData.m_strText		= MasterControl.g_MasterControl.m_raceManage.GetTotalRankingByIndex(	iIndex
																										, MasterControl.g_MasterControl.m_raceManage.m_iCurrentLeagueStage / 4 * 4
																										, MasterControl.g_MasterControl.m_raceManage.m_iCurrentLeagueStage).ToString();
		//----------------------------------------------------------------------------
		//	4=ç°Ç‹Ç≈ÇñægÇÃìníBí∑ÇÃÉ|ÉCÉìÉg.
		//----------------------------------------------------------------------------
		m_arrayNwText[View_TotalPoint].m_nwTextData.m_strText		= "Total Point";
		// Total fields use 17 in place of 10, so with width 20 the value moves 112.
		m_arrayNwText[View_TotalPoint_Data].m_fCurrentOffsetX		+= (m_arrayText_Rect[View_TotalPoint].width * 0.3f) * 17 + 10;
		m_arrayNwText[View_TotalPoint_Data].m_nwTextData.m_strText	= MasterControl.g_MasterControl.m_raceManage.GetTotalPoint(MasterControl.UserCharacterID).ToString();
		//----------------------------------------------------------------------------
		//	5=ç°Ç‹Ç≈ÇÃìníBí∑ÇÃÉ|ÉCÉìÉg.
		//----------------------------------------------------------------------------
		m_arrayNwText[View_TotalRanking].m_nwTextData.m_strText		= "Total Ranking ";
		m_arrayNwText[View_TotalRanking_Data].m_fCurrentOffsetX		+= (m_arrayText_Rect[View_TotalRanking].width * 0.3f) * 17 + 10;
		// Total ranking spans every stage from 0 to the current one.
		m_arrayNwText[View_TotalRanking_Data].m_nwTextData.m_strText= MasterControl.g_MasterControl.m_raceManage.GetTotalRankingByIndex(iIndex, 0, MasterControl.g_MasterControl.m_raceManage.m_iCurrentLeagueStage).ToString();

		//----------------------------------------------------------------------------
		//	Å{É{É^Éìêßå».
		//----------------------------------------------------------------------------
		m_arrayControl[Button_Total].SetState(false,true);
		// Button states always open as total mode, then the list is built for whatever mode
		// m_bCurrentModeTotal holds.
		m_arrayControl[Button_Stage].SetState(false,false);
		Update_DisplayData();
	}
}
