/*
 * Shows a training result panel for the five boats of a race. On start it fills one
 * TraningDataResultGroup per boat with the character's face and the experience and level
 * differences between the boat's copy of the character and the master character record. While the
 * panel is drawn it keeps all five boats frozen.
 */
using UnityEngine;

public class GUI_TraningResult : GUI_Base
{
	public TraningDataResultGroup[] m_arrayTraningData;

	public GUI_TraningResult()
	{
	}
	
	/// <summary>
	/// Destroys and clears each result group before the base teardown; m_arrayTraningData must be
	/// non-null.
	/// </summary>
	public override void DestroyIt()
	{
		int i = 0;
		while (i < this.m_arrayTraningData.Length)
		{
			this.m_arrayTraningData[i].DestroyIt();
			this.m_arrayTraningData[i] = null;
			i += 1;
		}
		this.m_arrayTraningData = null;
		base.DestroyIt();
		return;
	}

	public override void DoAwake()
	{
		
		return;
	}

	/// <summary>
	/// Fills the groups for boats 0 to 4, so at least five boats and five groups must exist.
	/// </summary>
	public override void DoStart()
	{
		this.SetData(0);
		this.SetData(1);
		this.SetData(2);
		this.SetData(3);
		this.SetData(4);
		return;
	}

	/// <summary>
	/// Locks each of the first five boats every frame, skipping null slots; a non-null boat array
	/// must hold at least five entries.
	/// </summary>
	public override void DoGUI()
	{
		if (MasterControl.g_MasterControl.m_arrayBoatController != null)
		{
			if (MasterControl.g_MasterControl.m_arrayBoatController[0] != null)
			{
				MasterControl.g_MasterControl.m_arrayBoatController[0].LockFreeze();
			}
			if (MasterControl.g_MasterControl.m_arrayBoatController[1] != null)
			{
				MasterControl.g_MasterControl.m_arrayBoatController[1].LockFreeze();
			}
			if (MasterControl.g_MasterControl.m_arrayBoatController[2] != null)
			{
				MasterControl.g_MasterControl.m_arrayBoatController[2].LockFreeze();
			}
			if (MasterControl.g_MasterControl.m_arrayBoatController[3] != null)
			{
				MasterControl.g_MasterControl.m_arrayBoatController[3].LockFreeze();
			}
			if (MasterControl.g_MasterControl.m_arrayBoatController[4] != null)
			{
				MasterControl.g_MasterControl.m_arrayBoatController[4].LockFreeze();
			}
		}
		return;
	}

	public override void FinishOpenEffect()
	{
		return;
	}

	/// <summary>
	/// Differences are the boat's character data minus the master record: total exp of 1500 against
	/// 1200 gives 300. The master level is passed separately.
	/// </summary>
	private void SetData(int iBoatID)
	{
		int iCharacterID;
		int iExpDist;
		int iLevelDist;
		iCharacterID = MasterControl.g_MasterControl.m_arrayBoatController[iBoatID].m_iCharacterID;
		iExpDist = MasterControl.g_MasterControl.m_arrayBoatController[iBoatID].m_characterParam.GetTotalExp() - MasterControl.g_MasterControl.m_arrayCharacterParam[iCharacterID].GetTotalExp();
		iLevelDist = MasterControl.g_MasterControl.m_arrayBoatController[iBoatID].m_characterParam.m_iLevel - MasterControl.g_MasterControl.m_arrayCharacterParam[iCharacterID].m_iLevel;
		this.m_arrayTraningData[iBoatID].SetData(iCharacterID, MasterControl.g_MasterControl.m_arrayBoatController[iBoatID].m_characterParam.m_iFaceTextureID, iExpDist, iLevelDist, MasterControl.g_MasterControl.m_arrayCharacterParam[iCharacterID].m_iLevel);
		return;
	}
}
