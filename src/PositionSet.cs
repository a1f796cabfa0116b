/*
 * Shows the race rank of the boat the camera follows by picking a texture from m_arrayPosition.
 * Every 0.1 s, Update finds that boat's rank, and the texture is swapped only when the rank
 * changes.
 */
using UnityEngine;

public class PositionSet : DestroyerIt
{
	public Texture[]	m_arrayPosition;
	public int			m_iTargetBoatID;
	
	protected float[]	m_arrayPositionPoint;
	protected int		m_iLastIndex;
	protected float		m_fTimer;

	void Awake()
	{
		// Holds one score per boat controller slot, so at most six boats fit.
		m_arrayPositionPoint= new float[6];
		m_iLastIndex		= 0;
	}

	void Start()
	{
		Rect rectTemp;
		rectTemp					= new Rect();
		rectTemp					= guiTexture.pixelInset;
		rectTemp.width				*= BaseControl.ScreenSizeRate_W();
		// Both sides use the width rate, which keeps the texture's aspect ratio.
		rectTemp.height				*= BaseControl.ScreenSizeRate_W();
		guiTexture.pixelInset		= rectTemp;
	}

	int FindPosition()
	{
		int i;
		int iCheckPoint;
		for(i=0;i<MasterControl.g_MasterControl.m_arrayBoatController.Length;i++)
		{
			if(MasterControl.g_MasterControl.m_arrayBoatController[i]==null)
			{
				m_arrayPositionPoint[i]=0.0f;
				continue;
			}
			iCheckPoint	= MasterControl.g_MasterControl.m_arrayLastCheckPoint[i];
			// The score is lap*100 + checkpoint + (10000 - distance to the next checkpoint)*1e-6.
			// For lap 2, checkpoint 5 and 300 units left, that gives 205.0097.
			m_arrayPositionPoint[i]	= MasterControl.g_MasterControl.m_arrayLastLap[i] * 100 + iCheckPoint;
			MasterControl.g_MasterControl.m_checkPointManage.NextIndex(ref iCheckPoint);
			m_arrayPositionPoint[i]	+= (10000.0f - MasterControl.g_MasterControl.m_checkPointManage.GetDistance(iCheckPoint, MasterControl.g_MasterControl.m_arrayBoatController[i].m_currentBody.transform.position)) * 0.000001f;
		}

		int iPosition		=0;		
		for(i=0;i<MasterControl.g_MasterControl.m_arrayBoatController.Length;i++)
		{
			if(i==m_iTargetBoatID)	continue;
			// Only strictly higher scores count, so the leader gets rank 0 and tied boats share a
			// rank.
			if(m_arrayPositionPoint[i] > m_arrayPositionPoint[m_iTargetBoatID])
			{
				iPosition++;
			}
		}
		return iPosition;
	}

	void Update()
	{
		m_fTimer		+= Time.deltaTime;
		if(m_fTimer		<0.1f)	return;
		// Subtracting 0.1 keeps the leftover time.
		m_fTimer		-= 0.1f;
		if(MasterControl.g_MasterControl.IsShowRacerPanels()==false || CameraControl.g_CameraControl.m_bcTarget==null)
		{
			// With the panels hidden or no camera target, the texture is cleared, so the next
			// visible tick always assigns one.
			if(guiTexture.texture!=null)	guiTexture.texture	= null;
			return;	
		}
		m_iTargetBoatID			= CameraControl.g_CameraControl.m_bcTarget.m_iBoatID;
		int iPosition	= FindPosition();
		if(m_iLastIndex!=iPosition || guiTexture.texture==null)
		{
			guiTexture.texture	= m_arrayPosition[iPosition];
		}
		m_iLastIndex	= iPosition;
	}
}
