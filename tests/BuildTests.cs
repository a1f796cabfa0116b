/*
 * Checks three rules of the game's code directly, without the menus. A character record written
 * under a key reads back into a fresh record with its name, colours, face, tuning and stage
 * experience. The league stores a float time in hundredths. The turn-angle helper's sign agrees
 * with its rotation, so turning toward a target on the left reaches it. Each test starts from
 * Game.Start, so it works on its own empty save folder.
 */
using UnityEngine;
using Xunit;

//the rules the build's missing classes carry, through the game's own code
public class BuildTests
{
	[Fact]
	public void CharacterRecordReadsBackWhatItWrote()
	{
		Game.Start();
		CharacterParam written = MasterControl.g_MasterControl.m_arrayCharacterParam[1];
		written.SetNameText("Ab3dE9");
		written.m_arrayName[2].m_colorF = new Color(1f, 0f, 0.5f, 1f);
		written.m_colorUpper = new Color(0.25f, 0.5f, 0.75f, 1f);
		written.m_fTuning = 0.375f;
		written.WriteData("RoundTrip");

		CharacterParam read = new CharacterParam();
		read.InitData(0);
		read.ReadData("RoundTrip");
		string strName = "";
		for (int i = 0; i < 6; i++)
		{
			strName += read.m_arrayName[i].m_strText;
			Assert.Equal(written.m_arrayName[i].m_fWdth, read.m_arrayName[i].m_fWdth);
		}
		Assert.Equal("Ab3dE9", strName);
		// The precision arguments let the colour channels come back rounded to two and one decimal
		// places instead of bit-exact.
		Assert.Equal(1f, read.m_arrayName[2].m_colorF.r, 2);
		Assert.Equal(0.5f, read.m_arrayName[2].m_colorF.b, 1);
		Assert.Equal(written.m_colorUpper, read.m_colorUpper);
		Assert.Equal(written.m_iFaceTextureID, read.m_iFaceTextureID);
		Assert.Equal(0.375f, read.m_fTuning);
		Assert.Equal(written.m_arrayStageParam[2].m_iExp, read.m_arrayStageParam[2].m_iExp);
	}

	[Fact]
	public void TimeTextParsesAsTheLeagueStoresIt()
	{
		LeagueStageResult result = new LeagueStageResult();
		result.Init_League(15);
		result.SetResultPointAndTime(0, 3, 83.476f, 5);
		// 83.476 s times 100 is 8347.6, and the stored 8348 shows the value is rounded to the
		// nearest hundredth, not cut off.
		Assert.Equal(8348, result.m_arrayResultTime[3]);
	}

	[Fact]
	public void TargetOnTheLeftTurnsLeft()
	{
		Vector3 vecForward = new Vector3(0f, 0f, 1f);
		Vector3 vecLeft = new Vector3(-1f, 0f, 1f);
		//the AI turns left (-1) when GetDiffAngle is positive; Roate_AxisY by that angle looks at the target
		float fDiff = BaseControl.GetDiffAngle(vecForward, vecLeft);
		Assert.True(fDiff > 0f);
		Vector3 vecTurned = BaseControl.Roate_AxisY(fDiff, vecForward);
		Assert.True(Vector3.Distance(vecTurned.normalized, vecLeft.normalized) < 0.001f);
	}
}
