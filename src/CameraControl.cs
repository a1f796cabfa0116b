/*
 * Drives the chase camera that follows the boat in m_bcTarget. UpdateObject runs each frame: while
 * m_fAnimationTime is below m_fAnimationTimeLimit it plays an opening fly-in from the point given
 * to SetAnimation, and after that it uses a trailing view. The trailing view keeps the boat's
 * recent forward vectors in a 20-slot ring buffer and turns an offset to the heading through
 * BaseControl.Roate_AxisY. It also raycasts back to the boat and lowers the camera when the view
 * is blocked. Start must run first, since it allocates the buffers both modes write into.
 */
using UnityEngine;

public class CameraControl : DestroyerIt
{
	public Skybox			m_skyBox;
	public GameObject 			m_goCamera;
	public AudioSource 			m_audioSource;
	public BoatController 		m_bcTarget;
	public Camera 				m_cameraObject;
	public Vector3				m_vecPositionOffset;
	/// <summary>
	/// Scratch vector: camera minus boat position, then minus the wanted offset, leaving the step
	/// still to travel.
	/// </summary>
	protected Vector3			m_vecDiff;
	/// <summary>
	/// Height correction from the occlusion test; starting from 0 it moves in steps of 1 and stays
	/// between -1 and 0.
	/// </summary>
	public float				m_fDiff;

	protected Ray				m_rayData;
	protected RaycastHit		m_rayHitData;
	protected Vector3			m_vecNewPosition;
	protected Vector3			m_vecTargetPosition;
	protected Vector3			m_vecTargetDirection;
	
	public float				m_fRayRenge;
	public int					m_iAttachedCharacterID;

	public AnimationCurve		m_curvePosition;
	public AnimationCurve		m_curveTargetY;
	public AnimationCurve		m_curveViewArea;
	public float				m_fAnimationTimeLimit;
	public float				m_fAnimationTime;
	public Vector3				m_vecFirstPosition;
	
	public Vector3[]			m_arrayVecCameraOffset;

	/// <summary>
	/// Ring buffer of the boat's forward vectors, written at m_iIndex each frame and averaged by
	/// GetAverage.
	/// </summary>
	protected Vector3[]			m_arrayLastForward;
	protected int				m_iIndex;
	/// <summary>
	/// Ring buffer length, set to 20 by Start; static, so every instance shares it.
	/// </summary>
	public static int			IndexofPosition;
	
	public float				m_fViewDistance;
	
	public static CameraControl g_CameraControl;
	
	public override void DestroyIt ()
	{
		
		RemoveChild(m_goCamera);
		m_cameraObject = null;
		
		m_arrayVecCameraOffset = null;
		m_arrayLastForward = null;
		
		RemoveIt();
	}

	void Awake()
	{
		// Publishes this instance as g_CameraControl; the last one to wake replaces any earlier
		// one.
		g_CameraControl = this;
	}

	void Start()
	{
		m_vecDiff = new Vector3();
		m_rayData = new Ray( m_goCamera.transform.position, Vector3.zero );
		m_rayHitData = new RaycastHit();
		m_vecTargetPosition = new Vector3();
		m_vecTargetDirection = new Vector3();
		m_vecNewPosition = new Vector3();

		m_fDiff = 0;
		m_iAttachedCharacterID = 0;

		m_fViewDistance = 2000;
		
		m_arrayVecCameraOffset = new Vector3[ 3 ];
		// Three preset offsets behind and above the boat, each then scaled: slot 0 becomes (0,
		// 2.86, -36.4).
		m_arrayVecCameraOffset[ 0 ] = new Vector3( 0.0f, 2.2f, -28.0f );
		m_arrayVecCameraOffset[ 1 ] = new Vector3( 0.0f, 2.0f, -15.0f );
		m_arrayVecCameraOffset[ 2 ] = new Vector3( 0.0f, 2.0f, -15.0f );
		
		m_arrayVecCameraOffset[ 0 ] *= 1.3f;
		m_arrayVecCameraOffset[ 1 ] *= 1.17f;
		m_arrayVecCameraOffset[ 2 ] *= 0.8f;
		
		IndexofPosition = 20;
		
		// Seeds every slot with the boat's current forward, or Axis_Z without a boat, so the first
		// GetAverage calls read headings rather than zero vectors.
		m_arrayLastForward = new Vector3[ IndexofPosition ];
		for( int i=0; i<IndexofPosition; ++i )
		{
			m_arrayLastForward[ i ] = new Vector3();
			if( m_bcTarget != null ) m_arrayLastForward[ i ] = m_bcTarget.m_currentBody.transform.forward;
			else m_arrayLastForward[ i ] = BaseControl.Axis_Z;
		}
		
		m_iIndex = 0;

		// Volume is the BGM option squared, e.g. 0.5 gives 0.25.
		m_audioSource.volume = OptionSetting.g_BGM * OptionSetting.g_BGM;
	}

	/// <summary>
	/// UpdateObject overwrites m_vecPositionOffset from m_arrayVecCameraOffset[0] each frame, so
	/// values set here or in AttachPosition last only until then.
	/// </summary>
	public void SetOffset( float fX, float fY, float fZ )
	{
		m_vecPositionOffset.x = fX;
		m_vecPositionOffset.y = fY;
		m_vecPositionOffset.z = fZ;
	}
	
	public void AttachPosition()
	{		
		m_vecPositionOffset = new Vector3( 0.0f, 0.0f, 0.0f );
		
		m_vecPositionOffset = m_goCamera.transform.position;
		m_vecPositionOffset -= m_bcTarget.m_currentBody.transform.position;
	}
	
	
	/// <summary>
	/// Yaw of the boat's forward: Atan2(x, z) times -57.29578 (radians to degrees, negated), turned
	/// by 180 and passed through FormatAngle.
	/// </summary>
	float GetTargetAngle()
	{
		float fAngle;
				
		Vector3 v = m_bcTarget.m_currentBody.transform.forward;
		fAngle = Mathf.Atan2(v.x,  m_bcTarget.m_currentBody.transform.forward.z );
		
		fAngle *= -57.29578f;
		
		return BaseControl.FormatAngle( fAngle + 180.0f );
	}
	
	/// <summary>
	/// Same yaw without the 180 turn, read from ring slot iIndex; forward (1,0,0) gives -90 before
	/// FormatAngle.
	/// </summary>
	float GetTargetAngle__Back( int iIndex )
	{
		float fAngle;
		
		fAngle = Mathf.Atan2( m_arrayLastForward[ iIndex ].x, m_arrayLastForward[ iIndex ].z );
		
		fAngle *= -57.29578f;
		
		return BaseControl.FormatAngle( fAngle );
	}	

	/// <summary>
	/// Mean y of the stored forwards, made non-positive: all y of 0.2 gives -15.5.
	/// </summary>
	float GetAverage()
	{
		float fY = 0.0f;
	
		for( int i=0; i<IndexofPosition; ++i )
		{
			fY += m_arrayLastForward[ i ].y;
		}
		
		fY /= IndexofPosition;
	
		return Mathf.Abs( fY ) * -77.5f;
	}
	
	/// <summary>
	/// Slot iBackCount frames behind m_iIndex, wrapping: m_iIndex 3 and a count of 5 give 18.
	/// </summary>
	int GetBackIndex( int iBackCount )
	{
		int iIndex = m_iIndex - iBackCount;
		while( iIndex < 0 ) iIndex += IndexofPosition;
		if( iIndex >= IndexofPosition ) iIndex = 0;
		
		return iIndex;
	}
	
	/// <summary>
	/// The current slot is written before GetTargetAngle__Back reads it, so the heading used is
	/// this frame's.
	/// </summary>
	public void ViewMode_TP_Back()
	{
		m_arrayLastForward[ m_iIndex ] = m_bcTarget.m_currentBody.transform.forward;
		
		m_vecDiff = m_goCamera.transform.position;
		m_vecDiff -= m_bcTarget.m_currentBody.transform.position;
		// Pitch correction: forward.y 0.2 with a 0.2 average adds -3.1 to m_vecDiff.y, which
		// raises the wanted position by 3.1.
		m_vecDiff.y += m_bcTarget.m_currentBody.transform.forward.y * GetAverage();
		
		// Turn rate from the velocity direction, clamped to ±1 then halved to ±0.5; it swings the
		// offset by up to 22.5 degrees and enlarges its terms.
		float _fRate = m_bcTarget.GetVelocityDirection() / 180.0f;
		if( _fRate > 1.0f ) _fRate = 1.0f;
		if( _fRate < -1.0f ) _fRate = -1.0f;
		_fRate *= 0.5f;
		
		// Subtracting the Roate_AxisY result turns m_vecDiff into camera minus wanted position.
		m_vecDiff -= BaseControl.Roate_AxisY( GetTargetAngle__Back( m_iIndex ) + _fRate * 45.0f, 
												BaseControl.GetMulVector3( BaseControl.GetAddVector3( m_vecPositionOffset, 0.0f,  m_vecPositionOffset.y + Mathf.Abs( _fRate * 7.5f ), 0.0f),
													1.0f + Mathf.Abs( _fRate * 1.5f ), 1.0f + Mathf.Abs( _fRate * 0.5f ), 1.0f + Mathf.Abs( _fRate * 1.5f ) ) );
		// Wanted position: boat position plus the Roate_AxisY result, less the pitch correction.
		m_vecNewPosition = m_goCamera.transform.position - m_vecDiff;
				
		// Hidden from the corrected point: lower the correction by 1, not below -1. Visible and
		// already lowered: raise it by 1 when one step lower also sees the boat.
		if( IsShowTarget_Back( m_vecNewPosition.x,  m_vecNewPosition.y + m_fDiff, m_vecNewPosition.z ) == false )
		{
			if( m_fDiff > -1.0f )
			{
				m_fDiff -= 1;
			}
		}
		else
		{
			if( m_fDiff < 0.0f )
			{
				if( IsShowTarget_Back( m_vecNewPosition.x,  m_vecNewPosition.y + m_fDiff - 1.0f, m_vecNewPosition.z ) == true )
				{
					m_fDiff += 1;
				}
			}
		}	

		// Horizontal error is applied in full, vertical only 5% per frame, which smooths the
		// height.
		m_vecDiff.y -= m_fDiff;
		m_vecDiff.y *= 0.05f;
		
		// Translate defaults to Space.Self, so the step is taken along m_goCamera's own axes.
		m_goCamera.transform.Translate( -m_vecDiff );
				
		Vector3 v = m_bcTarget.m_currentBody.transform.position;
		Vector3 vecOffsetPosition = new Vector3( v.x, 0.0f, m_bcTarget.m_currentBody.transform.position.z );
		
		// Aims at the boat's point at height 0, then rolls by _fRate*25 degrees, at most 12.5.
		m_cameraObject.transform.LookAt( vecOffsetPosition );
		m_cameraObject.transform.Rotate( BaseControl.Axis_Z, _fRate * 25.0f );
		
		m_iIndex ++;
		if( m_iIndex >= IndexofPosition ) m_iIndex = 0;
	}
	
	/// <summary>
	/// Starts the opening, lasting fAnimationTime seconds from vecPosition; a limit of 0 or less
	/// means UpdateObject skips it.
	/// </summary>
	public void SetAnimation( float fAnimationTime, Vector3 vecPosition )
	{
		m_fAnimationTimeLimit = fAnimationTime;
		m_fAnimationTime = 0.0f;
		m_vecFirstPosition = vecPosition;
		
		Debug.Log( m_vecFirstPosition.ToString() );
	}
	
	protected void OpeningAnimation()
	{
		// Progress 0 to 1 through the opening, shaped by m_curvePosition.
		float _fRate = m_curvePosition.Evaluate( m_fAnimationTime / m_fAnimationTimeLimit );
		
		m_arrayLastForward[ m_iIndex ] = m_bcTarget.m_currentBody.transform.forward;
		
		m_vecDiff = m_goCamera.transform.position;
		m_vecDiff -= m_bcTarget.m_currentBody.transform.position;
		m_vecDiff.y += m_bcTarget.m_currentBody.transform.forward.y * GetAverage();
		
		float _fDirectionRate = m_bcTarget.GetVelocityDirection() / 180.0f;
		if( _fDirectionRate > 1.0f ) _fDirectionRate = 1.0f;
		if( _fDirectionRate < -1.0f ) _fDirectionRate = -1.0f;
		
		m_vecDiff -= BaseControl.Roate_AxisY( GetTargetAngle__Back( m_iIndex ) + _fDirectionRate * 45.0f, 
												BaseControl.GetMulVector3( BaseControl.GetAddVector3( m_vecPositionOffset, 0.0f,  m_vecPositionOffset.y + 0.0f, 0.0f),
													1.0f, 1.0f, 1.0f ) );
													
		// Curve value 1 puts the camera at m_vecFirstPosition, 0 at the boat's root; 0.25 puts it
		// a quarter of the way from the boat to the start point.
		m_goCamera.transform.position = ( m_vecFirstPosition * _fRate ) + ( ( 1.0f - _fRate ) * m_bcTarget.transform.position );
		
		// Looks at the boat body raised by the camera's height times the m_curveTargetY value.
		m_cameraObject.transform.LookAt( BaseControl.GetAddVector3( m_bcTarget.m_currentBody.transform.position, 0.0f, 
												m_goCamera.transform.position.y * m_curveTargetY.Evaluate( m_fAnimationTime / m_fAnimationTimeLimit ), 0.0f ) );
		
		// Field of view runs from 12.5 at curve value 0 to 72.5 at 1.
		m_cameraObject.fieldOfView = 12.5f + ( 60.0f * m_curveViewArea.Evaluate( m_fAnimationTime / m_fAnimationTimeLimit ) );
	}
	
	public bool IsOpening()
	{
		if( m_fAnimationTime < m_fAnimationTimeLimit ) return true;
		return false;
	}

	public override void UpdateObject ()
	{
		if( m_bcTarget == null ) return;
		
		// Far clip follows the view-range option and is written only when it changes.
		if( m_fViewDistance != OptionSetting.GetViewRange() )
		{
			m_fViewDistance = OptionSetting.GetViewRange();
			m_cameraObject.farClipPlane = m_fViewDistance;
		}

		m_vecPositionOffset = m_arrayVecCameraOffset[ 0 ];
				
		// On the frame the time reaches the limit, sound is switched on and CreateShowStart runs,
		// once per opening.
		if( m_fAnimationTime < m_fAnimationTimeLimit )
		{
			m_fAnimationTime += Time.deltaTime;
			
			OpeningAnimation();

			if( m_fAnimationTime >= m_fAnimationTimeLimit )
			{
				MasterControl.g_MasterControl.AllSoundOn();
				ObjectManage.g_ObjectManage.CreateShowStart();
			}
		}
		else
		{
			ViewMode_TP_Back();
						
			// FOV eases 5% per frame toward 35 + speed/(4.75 - 0.75*boost): speed 47.5 with no
			// boost targets 45, so 40 moves to 40.25.
			float _fTempForFOV = 35.0f + ( m_bcTarget.m_fSpeed / ( 4.75f - ( m_bcTarget.m_fBoost * 0.75f ) ) ) - m_cameraObject.fieldOfView;
			_fTempForFOV *= 0.05f;
			m_cameraObject.fieldOfView = m_cameraObject.fieldOfView + _fTempForFOV;
		}
	}
		
	/// <summary>
	/// Casts from the candidate point toward the boat body over their distance plus 100, against
	/// LayerMask_HitTarget. True only when the first collider hit is on a layer IsRayTarget accepts
	/// and carries a BoatController whose m_iBoatID equals m_iAttachedCharacterID.
	/// </summary>
	bool IsShowTarget_Back( float fX, float fY, float fZ )
	{
		m_vecTargetPosition.x = fX;
		m_vecTargetPosition.y = fY;
		m_vecTargetPosition.z = fZ;
		
		m_vecTargetDirection = m_bcTarget.m_currentBody.transform.position - m_vecTargetPosition;
		m_rayHitData.distance = 0.0f;
				
		m_vecTargetDirection.Normalize();
		
		m_rayData.origin = m_vecTargetPosition;
		m_rayData.direction = m_vecTargetDirection;
		
		m_fRayRenge = 100.0f + Vector3.Distance( m_bcTarget.m_currentBody.transform.position, m_vecTargetPosition );
		
		Physics.Raycast( m_rayData, out m_rayHitData, m_fRayRenge, Layer_Type.LayerMask_HitTarget );
		
		if( m_rayHitData.collider != null )
		{		
			if( Layer_Type.IsRayTarget( m_rayHitData.collider.gameObject.layer ) == true )
			{
				BoatController boatController = m_rayHitData.collider.gameObject.GetComponent<BoatController>();
				
				if( null != boatController )
				{
					if( boatController.m_iBoatID == m_iAttachedCharacterID )
					{
						return true;
					}
				}
			}
		}
		
		return false;
	}
}
