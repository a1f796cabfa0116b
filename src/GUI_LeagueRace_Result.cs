/*
 * League race results: every frame until exit, it reads the finish rank of each of five boats from
 * MasterControl, inverts the ranks into display order, and fills each result row with its header,
 * name, face and finish time. DoAwake sizes the ranking and time arrays to five.
 */
using UnityEngine;

/// <summary>
/// リーグのレース結果
/// </summary>
public class GUI_LeagueRace_Result : GUI_Base
{
	public totalLineData[]	m_arrayLineData;
	
	/// <summary>
	/// m_arrayRankingbyRank[i] is boat i's rank, counted from 1. m_arrayRankingbyIndex[r] is the
	/// boat shown in row r.
	/// </summary>
	public int[] m_arrayRankingbyRank = null;
	public int[] m_arrayRankingbyIndex = null;
	
	/// <summary>
	/// Indexed by boat, it holds the finish time parsed back from its formatted text, so it matches
	/// the rounding that is displayed.
	/// </summary>
	public float[] m_arrayTime = null;
	
	public string[] m_arrayHeader = null;
	
	public override void DoAwake ()
	{
		m_arrayRankingbyRank = new int[5];
		m_arrayRankingbyIndex = new int[5];
		m_arrayTime = new float[5];
	}
	
	/// <summary>
	/// Maps a display row to its boat, then to that boat's character ID.
	/// </summary>
	public int GetCharacterIDfromShowIndex(int iIndex)
	{
		return MasterControl.g_MasterControl.m_arrayBoatController[m_arrayRankingbyIndex[iIndex]].m_iCharacterID;
	}

	
	
	public override void DestroyIt ()
	{
		for (int i = 0; i < m_arrayLineData.Length; i++)
		{
			m_arrayLineData[i].DestroyIt();
			m_arrayLineData[i] = null;
		}
		
		m_arrayRankingbyRank = null;
		m_arrayRankingbyIndex = null;
		
		for (int i = 0; i < m_arrayHeader.Length; i++)
		{
			m_arrayHeader[i] = null;
		}
		m_arrayHeader = null;
		
		base.DestroyIt();
	}
	
	public override void DoStart ()
	{
	
	}
	
	/// <summary>
	/// Face offset of 32 units, scaled by the screen width ratio.
	/// </summary>
	public override void FinishOpenEffect ()
	{
		for (int i = 0; i < m_arrayLineData.Length; i++)
		{
			m_arrayLineData[i].m_fFaceOffsetX = 32.0f * BaseControl.ScreenSizeRate_W();
		}
	}
	
	/// <summary>
	/// Skips rows whose boat index is negative or whose boat controller is null. A negative finish
	/// time shows "---".
	/// </summary>
	void SetRankData()
	{
		string strTime = string.Empty;
		
		for (int i = 0; i < m_arrayRankingbyIndex.Length; i ++)
		{
			if (m_arrayRankingbyIndex[i] < 0)
			{
				continue;
			}
			
			if (MasterControl.g_MasterControl.m_arrayBoatController[m_arrayRankingbyIndex[i]] == null)
			{
				continue;	
			}
			
			int iCharacterID = MasterControl.g_MasterControl.m_arrayBoatController[m_arrayRankingbyIndex[i]].m_iCharacterID;
			
			if (MasterControl.g_MasterControl.m_arrayFinishTime[m_arrayRankingbyIndex[i]] >= 0)
			{
				strTime = BaseControl.GetTimeText(MasterControl.g_MasterControl.m_arrayFinishTime[m_arrayRankingbyIndex[i]])+"s";
				// InvariantCulture keeps the decimal point parse independent of the device locale.
				m_arrayTime[m_arrayRankingbyIndex[i]] = float.Parse(BaseControl.GetTimeText(MasterControl.g_MasterControl.m_arrayFinishTime[m_arrayRankingbyIndex[i]]), System.Globalization.CultureInfo.InvariantCulture);
			}
			else
			{
				strTime = "---";
			}
				
			m_arrayLineData[i].SetData(m_arrayHeader[i], ref MasterControl.g_MasterControl.m_arrayCharacterParam[iCharacterID].m_arrayName, MasterControl.g_MasterControl.m_arrayCharacterParam[iCharacterID].m_iFaceTextureID, strTime);
		}
	}
	
	//順位を確定
	void CheckRank()
	{
		//ゴールで分類
		m_arrayRankingbyRank[0] = MasterControl.g_MasterControl.GetFinishRank(0);
		// Each rank must be between 1 and 5 or the inversion indexes out of range. For example,
		// ranks {2,1,3,5,4} give the row order {1,0,2,4,3}.
		m_arrayRankingbyRank[1] = MasterControl.g_MasterControl.GetFinishRank(1);
		m_arrayRankingbyRank[2] = MasterControl.g_MasterControl.GetFinishRank(2);
		m_arrayRankingbyRank[3] = MasterControl.g_MasterControl.GetFinishRank(3);
		m_arrayRankingbyRank[4] = MasterControl.g_MasterControl.GetFinishRank(4);

		for (int i = 0; i < m_arrayRankingbyRank.Length; i++)
		{
			//rank順に
			m_arrayRankingbyIndex[m_arrayRankingbyRank[i]-1] = i;
		}
		
		SetRankData();
	}
	
	/// <summary>
	/// The ranking is recomputed and redrawn every frame until the screen starts exiting.
	/// </summary>
	public override void DoGUI ()
	{
		if (m_mode != Mode.Mode_Exit)
		{
			CheckRank();
		}
	}
}
