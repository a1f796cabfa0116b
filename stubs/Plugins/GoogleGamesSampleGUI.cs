//Stand-in for the Google Play Games sample GUI plug-in, not the plug-in:
//leaderboard scores are written to the log, nothing is sent and nobody signs in.
using UnityEngine;

public class GoogleGamesSampleGUI : MonoBehaviour
{
	public static GoogleGamesSampleGUI g_googleGamesGUI;

	public bool m_bUseGooglePluseInterface;

	void Awake()
	{
		g_googleGamesGUI = this;
	}

	//best lap of stage iStageNo
	public void SubmitScore(int iStageNo, float fTime)
	{
		Debug.Log("GoogleGames(stand-in) SubmitScore stage " + iStageNo + " time " + fTime);
	}

	//3-lap total of stage iStageNo
	public void SubmitScore_Lap3(int iStageNo, float fTime)
	{
		Debug.Log("GoogleGames(stand-in) SubmitScore_Lap3 stage " + iStageNo + " time " + fTime);
	}
}
