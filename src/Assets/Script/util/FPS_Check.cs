/*
 * Measures the frame rate once a second, shows it in a GUIText, and keeps an eight-sample history.
 * The history adjusts a quality factor, m_fNowTuning, kept between m_fLowLimit and 1. Awake sets
 * the static instance and picks the lower limit, far-clip distances and terrain pixel error from
 * the screen height. Each measurement goes to PushFps, which averages the history and calls
 * CheckTuning; every second measurement also calls CheckCamera. CheckSplash scales boat splash
 * settings by the tuning factor when called, and when m_bLockAble is on, Update can freeze the
 * game for up to 0.1 s in a busy wait.
 */
using UnityEngine;


public class FPS_Check : MonoBehaviour
{
	public GUIText m_txtTarget;

	public static FPS_Check g_fpsCheck = null;

	protected float m_fTimer = 0;
	protected float m_fCounter = 0;

	protected float[] m_arrayLastFps;
	protected float m_fLastFpsAve = 0;
	protected float m_fLowestRate = 0;
	protected int m_iLastFpsIndex = 0;
	protected int m_iCounterforCameraTuning = 0;
	public float m_fNowTuning = 1f;

	protected float m_fLasttime = 0;

	public bool m_bLockAble = false;

	public float m_fLowLimit = 0.10f;
	public float m_fDistance_Near = 1200f;
	public float m_fDistance_Add = 1200f;
	public float m_fPixError = 30f;

    public float fLastLockTime = 0f;
	

    private int iLockFrameCount = 0;
	
	void Awake()
	{
		g_fpsCheck = this;

		// The history starts filled with 25 fps so early averages are not pulled toward zero; at
		// 25 the rate is 0.875, so tuning begins drifting down.
		m_arrayLastFps = new float[8];
		m_iLastFpsIndex = 0;
		m_iCounterforCameraTuning = 0;
		for( int i = 0; i < m_arrayLastFps.Length; i++ ) {
			m_arrayLastFps[i] = 25f;
		}

		m_bLockAble = false;

		m_fNowTuning = 1f;
		
		m_fLasttime = Time.realtimeSinceStartup;

		if( Screen.height < 700f ) {
			m_fLowLimit = 0.10f;
			m_fDistance_Near = 1300f;
			m_fDistance_Add = 1300f;
			m_fPixError = 54f;
		} else
		if( Screen.height < 800f ) {
			m_fLowLimit = 0.13f;
			m_fDistance_Near = 1550f;
			m_fDistance_Add = 1700f;
			m_fPixError = 48f;
		} else {
			m_fLowLimit = 0.17f;
			m_fDistance_Near = 1650f;
			m_fDistance_Add = 1800f;
			m_fPixError = 44f;
		}
	}

	void Start()
	{

		m_fTimer   = 0.0f;
		m_fCounter = 0.0f;

		m_txtTarget.font.material.color = new Color( 0, 0, 0, 1 );
	}

	public float GetRate()
	{
        // Weights the average at 60% and the lowest sample at 40%, scaled so about 28.6 fps gives
        // 1; e.g. average 30 and lowest 25 give 0.63 + 0.35 = 0.98.
        return m_fLastFpsAve * 0.035f * 0.6f  + m_fLowestRate * 0.035f * 0.4f;
	}

	public bool IsSmall()
	{
		if( Screen.height < 700 ) {
			return true;
		}

		return false;
	}
	
	private void PushFps( float fFps )
	{
		m_arrayLastFps[m_iLastFpsIndex] = fFps;

		m_iLastFpsIndex++;
		if( m_iLastFpsIndex >= m_arrayLastFps.Length ) {
			m_iLastFpsIndex = 0;
		}
		float fTotal = 0;
		float fLow = 99.9f;
		for( int i = 0; i < m_arrayLastFps.Length; i++ ) {
			fTotal += m_arrayLastFps[i];
			if( fLow > m_arrayLastFps[i] ) {
				fLow = m_arrayLastFps[i];
			}
		}

		m_fLastFpsAve = fTotal / m_arrayLastFps.Length;
        m_fLowestRate = fLow;

		CheckTuning();
	}

	public void CheckTuning()
	{
        // Moves tuning by 5% of the rate's distance from 1 per measurement, e.g. rate 0.8 lowers
        // it by 0.01, then clamps it to the range from m_fLowLimit to 1.
        m_fNowTuning += ((GetRate() + 0.0f) - 1f) * 0.05f;		
		if( m_fNowTuning > 1f ) {
			m_fNowTuning = 1f;
		}
		if( m_fNowTuning < m_fLowLimit ) {
			m_fNowTuning = m_fLowLimit;
		}
	
	}

	public void CheckSplash()
	{
		// At full tuning every factor is 1; at tuning 0, size and growth fall to 0.8 and emission
		// to 0.5, e.g. tuning 0.5 makes side emission 28 * 0.75 = 21.
		float fRate1 = 0.8f + 0.2f * m_fNowTuning;
		float fRate2 = 0.8f + 0.2f * m_fNowTuning;
		float fRate3 = 0.5f + 0.5f * m_fNowTuning;

		BoatInformation.g_boatInformation.m_fBackCenterSplash_SizeBase      = 12f * fRate1;
		BoatInformation.g_boatInformation.m_fBackCenterSplash_GrowBase      = 8f * fRate2;

		BoatInformation.g_boatInformation.m_fBackCenterSplash_EmitionBase   = 11f * fRate3;
		BoatInformation.g_boatInformation.m_fSideSplash_EmitionBase         = 28f * fRate3;
		BoatInformation.g_boatInformation.m_fMotorSplash_EmitionBase        = 18f * fRate3;

		BoatInformation.g_boatInformation.m_fSideMotorSplash_EmitionBase    = 7f * fRate3;
	}

	public void CheckCamera()
	{
		// E.g. on a screen under 700 pixels tall, 1300 + 1300 * 0.11 = 1443; during the camera's
		// opening phase, 3000 is used instead.
		float fDistance = m_fDistance_Near + m_fDistance_Add * 0.11f; 

		if( CameraControl.g_CameraControl.IsOpening() ) {
			fDistance = 3000f;
		}
		
		if( CameraControl.g_CameraControl.m_cameraObject.farClipPlane != fDistance ) {
			CameraControl.g_CameraControl.m_cameraObject.farClipPlane = fDistance;
		}
	
		if( MasterControl.g_MasterControl.m_checkPointManage.m_terrain.heightmapPixelError != m_fPixError ) {
			MasterControl.g_MasterControl.m_checkPointManage.m_terrain.heightmapPixelError = m_fPixError;
		}
	}

	public void LockAble( bool bLock )
	{
		m_bLockAble = bLock;
	}
	
	public void LockTime( float fLockTime )
	{
		// Saves the pause state, pauses, spins the main thread until fLockTime seconds of real
		// time pass, then restores the saved state, so an already paused game stays paused.
		bool bLastPause = BaseControl.bPause;
		
		BaseControl.Pause( true );
		
		float fTime = Time.realtimeSinceStartup;
		
		do{}while(fLockTime > Time.realtimeSinceStartup - fTime );
		
		BaseControl.Pause( bLastPause );
	}
	
	void Update()
	{
		if( m_bLockAble ) {
			// Only a gap of more than 0.1 s of real time since the previous Update triggers a
			// lock; the lock length equals deltaTime capped at 0.1 s.
			if( Time.realtimeSinceStartup - m_fLasttime > 0.1f ) {
				float fLockTime = ( Time.deltaTime / 0.1f ) * 0.1f;
				if( fLockTime >= 0.1f ) {
					fLockTime = 0.1f;
				}
				
				LockTime( fLockTime );


                fLastLockTime = fLockTime;
                
                iLockFrameCount++;

			}
            else
            {
                fLastLockTime = 0f;
            }
            
		} else {

            fLastLockTime = 0f;

		}
		
		// Taken after any lock, so the lock's own duration does not count toward the next frame's
		// gap.
		m_fLasttime = Time.realtimeSinceStartup;

		m_fTimer   += Time.deltaTime;
		m_fCounter += 1;

		if( m_fTimer > 1.0f ) {

			float fFps = m_fCounter / m_fTimer;
			
			// Builds one decimal place by truncation: 27.46 gives 27 and 274 - 270 = 4, shown as
			// "27.4Fps" followed by the last lock time.
			int iBeforePoint = (int)(fFps);
			int iAfterPoint = (int)(fFps*10f);
			
			iAfterPoint -= (iBeforePoint * 10);

			
			m_txtTarget.text = iBeforePoint.ToString()+"."+ iAfterPoint.ToString()+"Fps"+fLastLockTime;
			m_fTimer   = 0.0f;
			m_fCounter = 0.0f;
			
			PushFps( fFps );

			m_iCounterforCameraTuning++;
			// Camera and terrain settings are rechecked on every second measurement, roughly every
			// two seconds.
			if(m_iCounterforCameraTuning >= 2) {
				CheckCamera();
				m_iCounterforCameraTuning = 0;
			}
		}
	}
}
