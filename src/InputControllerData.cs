/*
 * Turns player input into BoatController commands each frame. UpdateObject calls DoControl, which
 * sends nothing unless m_bController is set and a boat is assigned, then takes the Android or PC
 * path by m_bAndroid. On Android, steering comes from device tilt or the left and right on-screen
 * buttons, chosen by OptionSetting.g_Control, while throttle and boost come from the height of the
 * accelerator control's pixelInset. On PC, axes and named buttons drive turn, weight position,
 * throttle and boost, and the accelerator control is animated to match.
 */
using UnityEngine;

public class InputControllerData : DestroyerIt
{
	public enum InputMode
	{
		Normal_Pad,
		TiltControl,
	}
	
	public bool				m_bAndroid;
	public bool				m_bController;
	public InputMode		m_inputMode;
	
	public BoatController	m_boatController;

	public UIControl		m_ucLeft;
	public UIControl		m_ucRight;
	public UIControl		m_ucAccel;
	
	public float			m_fWeight_X;
	public float			m_fWeight_Y;
	public float			m_fThrottle_X;
	public float			m_fThrottle_Y;
	
	protected float			m_fCenter_Weight_X;
	protected float			m_fCenter_Weight_Y;
	protected float			m_fCenter_Throttle_X;
	protected float			m_fCenter_Throttle_Y;
	
	protected float			m_fParam_W;
	protected float			m_fParam_H;

	public float fTempX; public float fTempY;
	
	protected float				m_fTiltBase_X;
	protected float				m_fTiltBase_Y;
	protected float				m_fTiltBase_Z;
	
	protected Color				m_color_On;
	protected Color				m_color_Off;
	
	protected float				m_fDeadTime_Menu;
	protected float				m_fDeadTime_Formation;
	
	protected Rect				m_rectWork;
	
	public static InputControllerData g_InputControl;

	// Use this for initialization
	void Awake()
	{
		// Raw acceleration, not rotated to screen orientation, so tilt readings stay in device
		// axes.
		Input.compensateSensors = false;
		
		m_fParam_W = Screen.width;
		m_fParam_H = Screen.height;
		
		m_fCenter_Weight_X = 0.0f; m_fCenter_Weight_Y = 0.0f;
		
		m_fCenter_Throttle_X = 0.0f; m_fCenter_Throttle_Y = 0.0f;

		// Tilt baseline; Start calls ResetPosition, which overwrites all three with the current
		// reading.
		m_fTiltBase_X = -0.65f;
		m_fTiltBase_Y = Input.acceleration.y;
		m_fTiltBase_Z = Input.acceleration.z;

		m_rectWork = new Rect();

		g_InputControl = this;
		
		// Shares the platform flag with BaseControl.
		BaseControl.IsAndroid = m_bAndroid;
	}
	
	public void ResetTiltPosition()
	{
		m_fTiltBase_X = Input.acceleration.x;
		m_fTiltBase_Y = Input.acceleration.y;
		m_fTiltBase_Z = Input.acceleration.z;
	}
	
	public void ShowControl( bool bShow )
	{
		m_ucLeft.Show( bShow );
		m_ucRight.Show( bShow );
		m_ucAccel.Show( bShow );
	}
	
	void Start()
	{
		m_inputMode = InputMode.TiltControl;
		
		ResetPosition();
	}
	
	public void ResetPosition()
	{
		m_fTiltBase_X = Input.acceleration.x;
		m_fTiltBase_Y = Input.acceleration.y;
		m_fTiltBase_Z = Input.acceleration.z;
	}

	public override void UpdateObject()
	{
		DoControl();
	}
	
	public void DoControl_Tilt_Androidl_Turn()
	{		
		// Steering from forward and back tilt, weighted by |z| between 0.3 and 1.0: y -0.2 with z
		// 0.5 gives 0.13.
		fTempY = -Input.acceleration.y * ( 0.3f + ( ( Mathf.Abs( Input.acceleration.z ) / 1.0f ) * 0.7f ) );
		
		fTempX = ( Input.acceleration.x - m_fTiltBase_X ) * -2.5f;
				
		if( fTempX > 1.0f ) fTempX = 1.0f;
		if( fTempX < -1.0f ) fTempX = -1.0f;
		
		if( fTempY > 1.0f ) fTempY = 1.0f;
		if( fTempY < -1.0f ) fTempY = -1.0f;
		
		// Dead zone of 0.075, otherwise a gain of 6 and another clamp: 0.13 becomes 0.78, 0.2
		// becomes 1.
		if( Mathf.Abs( fTempY ) < 0.075f ) fTempY = 0.0f;
		else 
		{
			fTempY *= 6.0f;
			if( fTempY > 1.0f ) fTempY = 1.0f;
			if( fTempY < -1.0f ) fTempY = -1.0f;
		}
		
		
		if( fTempX < 0.0f )
		{
			if( fTempX > -0.035f ) fTempX = 0.0f;
			else fTempX *= 7.0f;
			
			if( fTempX < -1.0f ) fTempX = -1.1f;
		}
		else
		{
			if( fTempX < 0.035f ) fTempX = 0.0f;
			else fTempX *= 7.0f;
			
			if( fTempX > 1.0f ) fTempX = 1.1f;
		}
		
		m_boatController.Control_Turn( fTempY );
	}
	
	public void DoControl_Android()
	{
		fTempX = 0.0f; fTempY = 0.0f;
		
		// Option 0 selects tilt steering; any other value uses the buttons, which cancel out when
		// both are held.
		if( OptionSetting.g_Control == 0 )
		{
			DoControl_Tilt_Androidl_Turn();
		}
		else
		{
			if( true == m_ucLeft.IsPress() )
			{
				fTempX -= 1.0f;
			}
			
			if( true == m_ucRight.IsPress() )
			{
				fTempX += 1.0f;
			}	
			
			m_boatController.Control_Turn( fTempX );
		}
		
		fTempX = 0.0f; fTempY = 0.0f;
		
		// Rest height of the accelerator: 40 scaled by BaseControl.ScreenSizeRate_W.
		float				fDefaultY = 40.0f * BaseControl.ScreenSizeRate_W();
		
		// Released: snap the control back to rest and cut throttle and boost.
		if( false == m_ucAccel.IsPress() )
		{
			fTempY = 0.0f;
			m_rectWork = m_ucAccel.GetPixelInset();
			
			m_rectWork.y = fDefaultY;
			
			m_ucAccel.guiTexture.pixelInset = m_rectWork;
			
			m_boatController.Control_Throttle( 0.0f );
			m_boatController.Control_Boost( 0.0f );
		}
		else
		{
			m_rectWork = m_ucAccel.GetPixelInset();
			// Pressed: offset from rest in units of the rest height, with boost above 1. Rest 40
			// and height 60 give 0.5.
			fTempY = m_rectWork.y - fDefaultY;
			
			fTempY /= fDefaultY;
			
			fTempX = 0.0f;
			if( fTempY > 1.0f )
			{
				fTempX = 1.0f;
			}
						
			// Throttle map: -0.25 to 0.06 is a dead zone, below -0.75 is -1, -0.75 to -0.25 gives
			// -0.875 to -0.625, 0.06 to 0.5 gives 0.53 to 0.75, above 0.5 is 1; 0.5 gives 0.75.
			if( fTempY < 0.06f && fTempY > -0.25f ) fTempY = 0.0f;
			else if( fTempY < -0.75f ) fTempY = -1.0f;
			else if( fTempY < 0.0f ) 
			{
				fTempY = -0.5f + ( fTempY * 0.5f );
			}
			else if( fTempY > 0.5f ) fTempY = 1.0f;
			else 
			{
				fTempY = 0.5f + ( fTempY * 0.5f );
			}
			
			m_boatController.Control_Throttle( fTempY );			
			m_boatController.Control_Boost( fTempX );
		}
	}
	
	public void DoControl_PC()
	{
		fTempX = 0.0f; fTempY = 0.0f;
		
		// Steering from the Horizontal axis, passed through LimitCheck_1to1.
		fTempX = Input.GetAxis( "Horizontal" );
		fTempY = Input.GetAxis( "Vertical" );
			
		BaseControl.LimitCheck_1to1( ref fTempX );
		BaseControl.LimitCheck_1to1( ref fTempY );
		
		m_boatController.Control_Turn( fTempX );
				
		if( fTempX < 0.0f )
		{
			if( m_ucLeft != null )
			{
				m_ucLeft.guiTexture.texture = m_ucLeft.m_texPress;
			}
		}
		else if( fTempX > 0.0f )
		{
			if( m_ucRight != null )
			{
				m_ucRight.guiTexture.texture = m_ucRight.m_texPress;
			}
		}

		fTempX = 0.0f; fTempY = 0.0f;
		
		// Weight position: W_U wins over W_D and W_L over W_R; up gives y -1, down gives +1.
		if( Input.GetButton( "W_U" ) )
		{
			fTempY = -1.0f;
		}
		else if( Input.GetButton( "W_D" ) )
		{
			fTempY = 1.0f;
		}
		
		if( Input.GetButton( "W_L" ) )
		{
			fTempX = -1.0f;
		}
		else if( Input.GetButton( "W_R" ) )
		{
			fTempX = 1.0f;
		}

		m_boatController.Control_WeightPosition( fTempX, fTempY );
		
		fTempX = 0.0f; fTempY = 0.0f;

		// Later checks override earlier ones, so with several held T_0 (-0.4) beats T_1 (0.2),
		// which beats T_2 (0.5), which beats T_3 (1).
		if( Input.GetButton( "T_3" ) )
		{
			fTempY = 1.0f;
		}
		
		if( Input.GetButton( "T_2" ) )
		{
			fTempY = 0.5f;
		}
		
		if( Input.GetButton( "T_1" ) )
		{
			fTempY = 0.2f;
		}
		
		if( Input.GetButton( "T_0" ) )
		{
			fTempY = -0.4f;
		}
		
		m_boatController.Control_Throttle( fTempY );
		
		float			fBoost = fTempY;
		float			fBurst = 0.0f;
		
		// Booster forces full throttle and boost whatever the T buttons say.
		if( Input.GetButton( "Booster" ) )
		{
			m_boatController.Control_Throttle( 1.0f );
			m_boatController.Control_Boost( 1.0f );
			
			fBoost = 1.0f;
			fBurst = 1.0f;
		}
		else
		{
			m_boatController.Control_Boost( 0.0f );
		}
		
		float				_Temp_DefaultY = 40.0f * BaseControl.ScreenSizeRate_W();
		Rect				_rectTemp = new Rect();
		_rectTemp = m_ucAccel.guiTexture.pixelInset;
		
		
		// Moves the accelerator's height halfway to a target each frame: rest×(1+0.5×fBoost)
		// forward, rest×(-fBoost) reverse, rest×2.1 with Booster. Rest 40 with T_2 targets 50, so
		// 40 moves to 45; zero throttle snaps to rest and sets the off state.
		if( fBurst < 0.8f )
		{
			if( fBoost > 0.0f )
			{	
				_rectTemp.y = _Temp_DefaultY + ( _Temp_DefaultY * fBoost * 0.5f );
				_rectTemp.y = ( _rectTemp.y + m_ucAccel.guiTexture.pixelInset.y ) * 0.5f;
				m_ucAccel.guiTexture.pixelInset = _rectTemp;
				
				m_ucAccel.SetState( true, true );
			}
			else if( fBoost < 0.0f )
			{
				_rectTemp.y = -_Temp_DefaultY * fBoost;
				_rectTemp.y = ( _rectTemp.y + m_ucAccel.guiTexture.pixelInset.y ) * 0.5f;
				m_ucAccel.guiTexture.pixelInset = _rectTemp;
				
				m_ucAccel.SetState( true, true );
			}
			else
			{
				_rectTemp.y = _Temp_DefaultY;
				m_ucAccel.guiTexture.pixelInset = _rectTemp;
				
				m_ucAccel.SetState( false, false );
			}
		}
		else
		{
			_rectTemp.y = _Temp_DefaultY + ( _Temp_DefaultY * 1.1f );
			_rectTemp.y = ( _rectTemp.y + m_ucAccel.guiTexture.pixelInset.y ) * 0.5f;
			m_ucAccel.guiTexture.pixelInset = _rectTemp;
			
			m_ucAccel.SetState( true, true );
		}
	}

	private void DoControl()
	{		
		// With the controller disabled or no boat, no commands are sent this frame.
		if( false == m_bController )
		{
			return;
		}
		
		if( null == m_boatController )
		{
			return;
		}
		
		if( m_bAndroid )
		{
			DoControl_Android();
		}
		else
		{
			DoControl_PC();			
		}
	}
}
