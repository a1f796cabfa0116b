/*
 * League start menu: when the opening effect finishes, the Continue button is hidden if the race
 * manager reports the race as finished. The other hooks do nothing.
 */
using UnityEngine;

/// <summary>
/// リーグ用
/// </summary>
public class GUI_LeagueNewGame : GUI_Base
{	
	const int ButtonContinue = 1;
	const int ButtonNewGame = 2;
  
	public override void DoAwake ()
	{
		
	}
	public override void DoStart()
	{
	}
	
	public override void DoGUI ()
	{
	}

	public override void FinishOpenEffect ()
	{
		Debug.Log("Finish "+MasterControl.g_MasterControl.m_raceManage.m_bFinishRace);
		if (MasterControl.g_MasterControl.m_raceManage.m_bFinishRace)
		{
			m_arrayControl[ButtonContinue].Show(false);
		}
	}
}
