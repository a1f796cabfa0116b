/*
 * Drives one boat's water spray, which comes in four particle groups: the center wake, the motor,
 * the motor sides and the left/right hull spray. Each group is tuned every frame from the boat
 * controller's throttle, boost, speed and turning. Every 0.25 s, UpdateObject uses the camera
 * distance and an on-screen test to set an emission multiplier or an all-off flag. Each frame,
 * SplashMove either shuts the spray off or runs the motor, side and center controllers in that
 * order. Start blends the animator color gradients with the checkpoint light, and SetTintColor
 * blends the renderer tints and caches one tint that the side controller reuses. DestroyIt
 * releases every part and unregisters from the destroyer.
 */
using UnityEngine;

// ボートのスプラッシュを制御するクラス
public  class  Splash_LR : DestroyerIt
{
	/// <summary>
	/// Its forward vector gives the heading passed to BackHolizon and aims the side spray emitters
	/// in Do_SplashControl_LR.
	/// </summary>
	public Rigidbody		m_rgBase;				// 根っこ制御
	/// <summary>
	/// Supplies throttle, boost, safe speed, boat ID, local vector, water boundary and body
	/// transform. Every controller reads it without a null check, so it must be assigned before the
	/// first UpdateObject.
	/// </summary>
	public BoatController	m_boatController;		// ボート制御
	
	/// <summary>
	/// Needs at least two entries: GetPosition reads [0] and [1], and GetFrontCenter reads [0] of
	/// both arrays.
	/// </summary>
	public GameObject[]		m_arrayUpperPoint_L;	// 左水面のボート制御
	public GameObject[]		m_arrayUpperPoint_R;	// 右水面のボート制御
	public float			m_fOffsetY;				// Yのオフセット

	// 中央のシープラッシュ
	public GameObject		m_goCenter;				// 中央のベース
	/// <summary>
	/// The center emitter is switched on by Do_SplashControl_C and stopped by SplashMove through
	/// emit, not through its renderer.
	/// </summary>
	public ParticleEmitter	m_particleEmitter_C;	// 中央のパーティクル
	public ParticleAnimator	m_particleAnimator_C;	// 中央のパーティクル
	public ParticleRenderer	m_particleRender_C;		// 中央のパーティクル
	/// <summary>
	/// For the CE group, only the renderer is toggled in SplashMove; its size and emission are set
	/// in Do_SplashControl_C.
	/// </summary>
	public GameObject		m_goCenter_E;			// 中央のベース
	public ParticleEmitter	m_particleEmitter_CE;	// 中央のパーティクル
	public ParticleAnimator	m_particleAnimator_CE;	// 中央のパーティクル
	public ParticleRenderer	m_particleRender_CE;	// 中央のパーティクル
	
	// モーターのシープラッシュ
	public ParticleEmitter	m_particleEmitter_MC;	// モーター中央のパーティクル
	/// <summary>
	/// MC and MCE are gated together by throttle and the speed rate in Do_SplashControl_Motor.
	/// </summary>
	public ParticleAnimator	m_particleAnimator_MC;	// モーター中央のパーティクル
	public ParticleRenderer	m_particleRender_MC;	// モーター中央のパーティクル
	public ParticleEmitter	m_particleEmitter_MCE;	// モーター中央のパーティクル
	public ParticleAnimator	m_particleAnimator_MCE;	// モーター中央のパーティクル
	public ParticleRenderer	m_particleRender_MCE;	// モーター中央のパーティクル

	/// <summary>
	/// Each Do_SplashControl_LR call moves this object onto m_goLeft_M's position.
	/// </summary>
	public GameObject		m_goLeft_Ex;			// 左脇エクステンション
	/// <summary>
	/// MSL and MSR are gated by boost, and MSR copies every value computed for MSL.
	/// </summary>
	public ParticleEmitter	m_particleEmitter_MSL;	// モーターサイドのパーティクル
	public ParticleAnimator	m_particleAnimator_MSL;	// モーターサイドのパーティクル
	public ParticleRenderer	m_particleRender_MSL;	// モーターサイドのパーティクル
	/// <summary>
	/// MSLE and MSRE swap roles according to the sign of the local x vector in Do_SplashControl_LR.
	/// </summary>
	public ParticleEmitter	m_particleEmitter_MSLE;	// モーターサイドのパーティクル
	public ParticleAnimator	m_particleAnimator_MSLE;// モーターサイドのパーティクル
	public ParticleRenderer	m_particleRender_MSLE;	// モーターサイドのパーティクル
	public GameObject		m_goRight_Ex;			// 右脇エクステンション
	public ParticleEmitter	m_particleEmitter_MSR;	// モーターサイドのパーティクル
	public ParticleAnimator	m_particleAnimator_MSR;	// モーターサイドのパーティクル
	public ParticleRenderer	m_particleRender_MSR;	// モーターサイドのパーティクル
	public ParticleEmitter	m_particleEmitter_MSRE;	// モーターサイドのパーティクル
	public ParticleAnimator	m_particleAnimator_MSRE;// モーターサイドのパーティクル
	public ParticleRenderer	m_particleRender_MSRE;	// モーターサイドのパーティクル

	// 左右のシープラッシュ
	public GameObject		m_goLeft_M;				// 左のベース
	/// <summary>
	/// The M and S objects on each side are repositioned every frame from the upper points and the
	/// turn amount.
	/// </summary>
	public ParticleEmitter	m_particleEmitter_ML;	// 左のパーティクル
	public ParticleAnimator	m_particleAnimator_ML;	// 左のパーティクル
	public ParticleRenderer	m_particleRender_ML;	// 左のパーティクル
	public GameObject		m_goLeft_S;				// 左のベース
	public ParticleEmitter	m_particleEmitter_SL;	// 左のパーティクル
	public ParticleAnimator	m_particleAnimator_SL;	// 左のパーティクル
	public ParticleRenderer	m_particleRender_SL;	// 左のパーティクル
	public GameObject		m_goRight_M;			// 右のベース
	public ParticleEmitter	m_particleEmitter_MR;	// 右のパーティクル
	public ParticleAnimator	m_particleAnimator_MR;	// 右のパーティクル
	public ParticleRenderer	m_particleRender_MR;	// 右のパーティクル
	public GameObject		m_goRight_S;			// 右のベース
	public ParticleEmitter	m_particleEmitter_SR;	// 右のパーティクル
	public ParticleAnimator	m_particleAnimator_SR;	// 右のパーティクル
	public ParticleRenderer	m_particleRender_SR;	// 右のパーティクル
	
	/// <summary>
	/// Filled by m_boatController.GetWaterBoundary through ref at the start of every SplashMove,
	/// then handed to GetPosition.
	/// </summary>
	protected Vector3		vecBoundaryWater;									// 水面の座標
	/// <summary>
	/// A shared scratch vector that Do_SplashControl_LR and Do_SplashControl_C overwrite several
	/// times, so its value only holds between adjacent steps.
	/// </summary>
	protected Vector3		vecWork;											// 作業用

	/// <summary>
	/// The visibility check runs at this interval, not every frame, while its result is applied
	/// every frame.
	/// </summary>
	protected float			m_fVisibleStateUpdateTime;							// 可視／不可視の更新速度
	protected float			m_fVisibleStateTimer;								// 可視／不可視の更新タイマー
	/// <summary>
	/// When true, SplashMove disables the side renderers and stops all emitters. It is set when the
	/// boat is off screen or too far away.
	/// </summary>
	protected bool			m_bAllwaysOff;										// 常時オフ
	/// <summary>
	/// Multiplies almost every emission rate: 1 up close, and 0.12 + threshold / distance in the
	/// middle distance band.
	/// </summary>
	protected float			m_fMulEmitCount;									// カメラ距離によるエミットカウント乗算値
	/// <summary>
	/// Added to the minimum emission to form the maximum emission for several emitters.
	/// </summary>
	protected float			m_fAddEmitCount;									// カメラ距離によるエミットカウント加算値
	/// <summary>
	/// Refreshed from GetSafeSpeed before the three controllers run, and read by all three.
	/// </summary>
	protected float			m_fSaftySpeed;										// 安全な速度
	/// <summary>
	/// Written only by SetTintColor. Do_SplashControl_LR reuses it with a new alpha as the tint of
	/// both MSLE and MSRE.
	/// </summary>
	protected Color			m_colorSideMSXE;									// 色

	// 初期化
	void Awake()
	{
		// 基本初期化
		vecBoundaryWater			=	new Vector3();
		vecWork						=	new Vector3();
		m_fVisibleStateUpdateTime	=	0.25f;
		// The timer starts equal to the interval, so the very first UpdateObject performs a
		// visibility check at once.
		m_fVisibleStateTimer		=	0.25f;
		m_bAllwaysOff				=	false;
		m_fMulEmitCount				=	1.00f;
		m_fAddEmitCount				=	2.00f;
	}
	
	
	// ティントカラーのセット
	public void SetTintColor( Color col )
	{
		// The same blend weight is passed to MargeColor for every renderer.
		float	fRatio		=	0.2f;
		
		// シープラッシュ
		m_particleRender_C.materials[0].SetColor( "_TintColor", BaseControl.MargeColor( m_particleRender_C.materials[0].GetColor( "_TintColor" ), col, fRatio ) );
		// Each renderer's first material tint is read, blended with col and written back, so
		// repeated calls build on earlier blends rather than on the original tint.
		m_particleRender_CE.materials[0].SetColor( "_TintColor", BaseControl.MargeColor( m_particleRender_CE.materials[0].GetColor( "_TintColor" ), col, fRatio ) );
		m_particleRender_MC.materials[0].SetColor( "_TintColor", BaseControl.MargeColor( m_particleRender_MC.materials[0].GetColor( "_TintColor" ), col, fRatio ) );
		m_particleRender_MCE.materials[0].SetColor( "_TintColor", BaseControl.MargeColor( m_particleRender_MCE.materials[0].GetColor( "_TintColor" ), col, fRatio ) );
		m_particleRender_MSL.materials[0].SetColor( "_TintColor", BaseControl.MargeColor( m_particleRender_MSL.materials[0].GetColor( "_TintColor" ), col, fRatio ) );
		m_particleRender_MSLE.materials[0].SetColor( "_TintColor", BaseControl.MargeColor( m_particleRender_MSLE.materials[0].GetColor( "_TintColor" ), col, fRatio ) );
		m_particleRender_MSR.materials[0].SetColor( "_TintColor", BaseControl.MargeColor( m_particleRender_MSR.materials[0].GetColor( "_TintColor" ), col, fRatio ) );
		// The MSRE result is cached before it is written, because the side controller later
		// derives MSLE and MSRE tints from it. This replaces the MSLE tint blended just above.
		m_colorSideMSXE				=	BaseControl.MargeColor( m_particleRender_MSRE.materials[0].GetColor( "_TintColor" ), col, fRatio );
		m_particleRender_MSRE.materials[0].SetColor( "_TintColor", m_colorSideMSXE );
		m_particleRender_ML.materials[0].SetColor( "_TintColor", BaseControl.MargeColor( m_particleRender_ML.materials[0].GetColor( "_TintColor" ), col, fRatio ) );
		m_particleRender_SL.materials[0].SetColor( "_TintColor", BaseControl.MargeColor( m_particleRender_SL.materials[0].GetColor( "_TintColor" ), col, fRatio ) );
		m_particleRender_MR.materials[0].SetColor( "_TintColor", BaseControl.MargeColor( m_particleRender_MR.materials[0].GetColor( "_TintColor" ), col, fRatio ) );
		m_particleRender_SR.materials[0].SetColor( "_TintColor", BaseControl.MargeColor( m_particleRender_SR.materials[0].GetColor( "_TintColor" ), col, fRatio ) );
	}


	// 色の合成
	void ColorMarge( ref ParticleAnimator animator )
	{
		// Gradient keys are edited in a local array, and only the reassignment at the end applies
		// them.
		Color[]	arrayColor	=	animator.colorAnimation;		// 取得はコピー
		for( int i = 0; i < arrayColor.Length; i ++ )
		{
			// Averages each key, alpha included, with the current checkpoint light. For example,
			// key (1,1,1,1) with light (0.5,0.5,0.5,1) gives (0.75,0.75,0.75,1).
			arrayColor[i]	=	( arrayColor[i] + MasterControl.g_MasterControl.m_checkPointManage.m_currentLight.color ) /2f;
		}
		animator.colorAnimation	=	arrayColor;
	}

	
	// 開始
	void Start()
	{
		// Runs once after Awake for all twelve animators, and needs MasterControl's checkpoint
		// light to exist at that point.
		ColorMarge( ref m_particleAnimator_C );
		ColorMarge( ref m_particleAnimator_CE );
		
		ColorMarge( ref m_particleAnimator_MC );
		ColorMarge( ref m_particleAnimator_MCE );
		ColorMarge( ref m_particleAnimator_MSL );
		ColorMarge( ref m_particleAnimator_MSLE );
		ColorMarge( ref m_particleAnimator_MSR );
		ColorMarge( ref m_particleAnimator_MSRE );
		
		ColorMarge( ref m_particleAnimator_ML );
		ColorMarge( ref m_particleAnimator_SL );
		ColorMarge( ref m_particleAnimator_MR );
		ColorMarge( ref m_particleAnimator_SR );
	} 
	
	
	// 解放する
	public override void DestroyIt()
	{
		// 変数を解放する
		m_rgBase		=	null;
		m_boatController=	null;
		// Destroys each upper-point object and clears its slot, then drops the array itself.
		for( int i = 0; i < m_arrayUpperPoint_L.Length; i ++ )
		{
			Destroy( m_arrayUpperPoint_L[ i ] );
			m_arrayUpperPoint_L[ i ]	=	null;
		}
		m_arrayUpperPoint_L	=	null;
		for( int i = 0; i < m_arrayUpperPoint_R.Length; i ++ )
		{
			Destroy( m_arrayUpperPoint_R[ i ] );
			m_arrayUpperPoint_R[ i ]	=	null;
		}
		m_arrayUpperPoint_R	=	null;

		// センター
		Destroy( m_goCenter );
		ReleaseParticleEmmitor( m_particleEmitter_C );
		ReleaseParticleAnimator( m_particleAnimator_C );
		ReleaseParticleRenderer( m_particleRender_C );
		Destroy( m_goCenter_E );
		ReleaseParticleEmmitor( m_particleEmitter_CE );
		ReleaseParticleAnimator( m_particleAnimator_CE );
		ReleaseParticleRenderer( m_particleRender_CE );
		ReleaseParticleEmmitor( m_particleEmitter_MC );
		ReleaseParticleAnimator( m_particleAnimator_MC );
		ReleaseParticleRenderer( m_particleRender_MC );
		ReleaseParticleEmmitor( m_particleEmitter_MCE );
		ReleaseParticleAnimator( m_particleAnimator_MCE );
		ReleaseParticleRenderer( m_particleRender_MCE );

		// モータースプラッシュ
		ReleaseParticleEmmitor( m_particleEmitter_MSL );
		ReleaseParticleAnimator( m_particleAnimator_MSL );
		ReleaseParticleRenderer( m_particleRender_MSL );
		ReleaseParticleEmmitor( m_particleEmitter_MSLE );
		ReleaseParticleAnimator( m_particleAnimator_MSLE );
		ReleaseParticleRenderer( m_particleRender_MSLE );
		// The extension objects go through RemoveChild rather than Destroy, after their particle
		// components are released.
		RemoveChild( m_goLeft_Ex );
		ReleaseParticleEmmitor( m_particleEmitter_MSR );
		ReleaseParticleAnimator( m_particleAnimator_MSR );
		ReleaseParticleRenderer( m_particleRender_MSR );
		ReleaseParticleEmmitor( m_particleEmitter_MSRE );
		ReleaseParticleAnimator( m_particleAnimator_MSRE );
		ReleaseParticleRenderer( m_particleRender_MSRE );
		RemoveChild( m_goRight_Ex );

		// L&Rスプラッシュ
		Destroy( m_goLeft_M );
		ReleaseParticleEmmitor( m_particleEmitter_ML );
		ReleaseParticleAnimator( m_particleAnimator_ML );
		ReleaseParticleRenderer( m_particleRender_ML );
		Destroy( m_goLeft_S );
		ReleaseParticleEmmitor( m_particleEmitter_SL );
		ReleaseParticleAnimator( m_particleAnimator_SL );
		ReleaseParticleRenderer( m_particleRender_SL );
		Destroy( m_goRight_M );
		ReleaseParticleEmmitor( m_particleEmitter_MR );
		ReleaseParticleAnimator( m_particleAnimator_MR );
		ReleaseParticleRenderer( m_particleRender_MR );
		Destroy( m_goRight_S );
		ReleaseParticleEmmitor( m_particleEmitter_SR );
		ReleaseParticleAnimator( m_particleAnimator_SR );
		ReleaseParticleRenderer( m_particleRender_SR );

		// デストロイヤーに登録削除
		RemoveIt();
	} 


	// 更新
	public override void UpdateObject()
	{
		// 表示時間カウント
		m_fVisibleStateTimer	+=	Time.deltaTime;
		
		// 表示非表示の更新
		if( m_fVisibleStateTimer >= m_fVisibleStateUpdateTime )
		{
			// Subtracting the interval instead of zeroing the timer keeps the checks on a 0.25 s
			// cadence despite uneven frame times.
			m_fVisibleStateTimer	-=	m_fVisibleStateUpdateTime;
			
			// 画面内か
			if( CameraControl.g_CameraControl != null )
			{
				// カメラからの距離
				float	fDistance	=	Vector3.Distance( m_boatController.m_currentBody.transform.position, CameraControl.g_CameraControl.m_cameraObject.transform.position );

				// カメラ内かどうか
				Vector3	vecWork		=	CameraControl.g_CameraControl.m_cameraObject.WorldToScreenPoint( m_boatController.m_currentBody.transform.position );
				// Allows a 64-pixel margin around the screen and a depth just behind the camera (z
				// > -16). Anything outside that is forced off.
				if( vecWork.x > -64 &&
					vecWork.x < Screen.width + 64 &&
					vecWork.y > -64 &&
					vecWork.y < Screen.height + 64 &&
					vecWork.z > -16 )
				{
					// Both thresholds move with m_fNowTuning. With tuning 0, spray is off beyond
					// 550 and reduced beyond 150, so at distance 300 the multiplier is 0.12 +
					// 150/300 = 0.62. The reduced band leaves m_fAddEmitCount unchanged.
					if( fDistance > 550f + 250f * FPS_Check.g_fpsCheck.m_fNowTuning )										// パフォーマンス低いので消す
					{
						m_bAllwaysOff	=	true;
					}
					else if( fDistance > 150f - 20f * FPS_Check.g_fpsCheck.m_fNowTuning )								// パフォーマンス低いので最小消費
					{
						// 距離に応じて倍率を求める
						m_fMulEmitCount		=	0.12f + ( 150f - 20f * FPS_Check.g_fpsCheck.m_fNowTuning ) / fDistance;
						
						// 表示中
						m_bAllwaysOff	=	false;
					}
					else
					{
						// ノーマルカウント
						m_fMulEmitCount	=	1.00f;
						// Close range restores full emission.
						m_fAddEmitCount	=	2.00f;

						// 表示中
						m_bAllwaysOff	=	false;
					}
				}
				else
				{
					// 消しとく
					m_bAllwaysOff			=	true;
				}
			}
		}

		// スプラッシュ制御
		if( m_particleRender_ML != null )
		{
			// Runs every frame with the last computed flag, but only while the ML renderer
			// reference is non-null.
			SplashMove( m_bAllwaysOff );
		}
	}
	// スプラッシュの座標を割り出し
	public Vector3 GetPosition( Vector3 vecTarget, ref GameObject[] refTarget )
	{
		float		fLen2;			// 計算用
		float		fLen1;			// 計算用
		
		// Interpolates between the two points, weighting each by the other's absolute height, so
		// the result lies at y = 0 when the points straddle the water. For example, y = -1 and y =
		// 3 give weights 3 and 1, and the result's y is (-3 + 3) / 4 = 0. If both points sit at y
		// = 0, the expression is 0/0.
		fLen2	=	Mathf.Abs( refTarget[ 1 ].transform.position.y );
		fLen1	=	Mathf.Abs( refTarget[ 0 ].transform.position.y );
		return	( refTarget[ 0 ].transform.position * fLen2 + refTarget[ 1 ].transform.position * fLen1 ) / ( fLen2 + fLen1 );

	}
	
	
	// センターを後ろに倒す
	public void BackHolizon( float fAngle )
	{
		// Repositions m_goCenter through the BaseControl helpers, resets its rotation and then
		// yaws it. The result therefore depends only on fAngle and does not accumulate from frame
		// to frame.
		m_goCenter.transform.position	=	BaseControl.GetAddVector3( BaseControl.GetMulVector3( m_goCenter.transform.position, 1f, 0f, 1f ), 0f, 0.30f, 0f );
		m_goCenter.transform.rotation	=	Quaternion.identity;
		m_goCenter.transform.Rotate( BaseControl.Axis_Y, fAngle );
	}
		
		
	// モータースプラッシュ位置の制御
	void	Do_SplashControl_Motor()
	{
		// 基準となる速度倍率をセットする
		float	fSpeedRate	=	m_fMulEmitCount * ( 1.00f + BoatInformation.g_boatInformation.m_fSideMotorSplash_EmitionBase * 0.75f + 2.00f * m_boatController.m_fSaftyBoostPower );
		
		// オフチェック
		if( m_boatController.m_fThrottle == 0.00f ||
			fSpeedRate < 2.5f )
		{
			// emit is written only when it changes, and the same pattern is used throughout.
			if( m_particleEmitter_MC.emit ){	m_particleEmitter_MC.emit	=	false;	}
			if( m_particleEmitter_MCE.emit ){	m_particleEmitter_MCE.emit	=	false;	}
		}
		else
		{
			if( !m_particleEmitter_MC.emit ){	m_particleEmitter_MC.emit	=	true;	}
			if( !m_particleEmitter_MCE.emit ){	m_particleEmitter_MCE.emit	=	true;	}
			
			// 拡張側
			m_particleEmitter_MCE.minEmission	=	m_fMulEmitCount * ( BoatInformation.g_boatInformation.m_fSideMotorSplash_EmitionBase * 0.3f + m_boatController.m_fThrottle * 2.00f );
			// The MCE emission band is min to min + m_fAddEmitCount, and its growth scales
			// linearly with throttle.
			m_particleEmitter_MCE.maxEmission	=	m_particleEmitter_MCE.minEmission + m_fAddEmitCount;
			m_particleAnimator_MCE.sizeGrow		=	12.00f * m_boatController.m_fThrottle;
			
			
			// 通常側
			float	fEnergyMin	=	0.80f;
			float	fEnergyMax	=	0.90f;
			float	fSizeMul	=	0.70f;
			// The boat the camera follows uses fSizeMul 0.9 instead of 0.7, which scales MC
			// emission.
			if( CameraControl.g_CameraControl.m_bcTarget != null &&
				m_boatController.m_iBoatID == CameraControl.g_CameraControl.m_bcTarget.m_iBoatID )
			{
				fEnergyMin	=	0.8f;
				fEnergyMax	=	0.9f;
				fSizeMul	=	0.90f;
			}
			m_particleEmitter_MC.minEnergy	=	fEnergyMin;
			m_particleEmitter_MC.maxEnergy	=	fEnergyMax;
			// With a base of 1, full throttle, a multiplier of 1 and fSizeMul 0.7, this gives 2.2
			// × 2 × 0.7 = 3.08.
			m_particleEmitter_MC.minEmission	=	m_fMulEmitCount * ( BoatInformation.g_boatInformation.m_fSideMotorSplash_EmitionBase * 2.2f ) * m_boatController.m_fThrottle * 2.00f * fSizeMul;
			m_particleEmitter_MC.maxEmission	=	m_particleEmitter_MC.minEmission + m_fAddEmitCount;
			m_particleEmitter_MC.minSize		=	3.00f + m_boatController.m_fSaftyMotorPower;
			m_particleEmitter_MC.maxSize		=	m_particleEmitter_MC.minSize + 1.00f + m_boatController.m_fSaftyMotorPower;
			m_particleAnimator_MC.sizeGrow		=	3.50f * m_boatController.m_fThrottle * m_boatController.m_fSaftyMotorPower;
		}
		
		
		// モーターサイド
		if( m_boatController.m_fBoost == 0.00f )
		{
			// The motor side spray depends only on whether boost is non-zero, not on the
			// speed-rate gate above.
			if( m_particleEmitter_MSL.emit ){	m_particleEmitter_MSL.emit	=	false;	}
			if( m_particleEmitter_MSR.emit ){	m_particleEmitter_MSR.emit	=	false;	}
		}
		else
		{
			if( !m_particleEmitter_MSL.emit ){	m_particleEmitter_MSL.emit	=	true;	}
			if( !m_particleEmitter_MSR.emit ){	m_particleEmitter_MSR.emit	=	true;	}

			// 移動側
			m_particleEmitter_MSL.minEmission	=	m_fMulEmitCount * ( 1.00f + BoatInformation.g_boatInformation.m_fSideMotorSplash_EmitionBase * 1.35f + 2.00f * m_boatController.m_fSaftyBoostPower );
			m_particleEmitter_MSL.maxEmission	=	m_particleEmitter_MSL.minEmission + m_fAddEmitCount;
			m_particleEmitter_MSL.minSize		=	3.00f + ( 3.00f * m_boatController.m_fSaftyBoostPower );
			m_particleEmitter_MSL.maxSize		=	m_particleEmitter_MSL.minSize + 1.00f + m_boatController.m_fSaftyBoostPower;
			// Reads m_fSaftySpeed, which SplashMove sets before calling this method.
			m_particleAnimator_MSL.sizeGrow		=	3.50f * ( 0.5f * m_fSaftySpeed + m_boatController.m_fSaftyBoostPower * 0.75f );
			
			// 拡張側
			m_particleEmitter_MSR.minEmission	=	m_particleEmitter_MSL.minEmission;
			// MSR mirrors MSL, so it must be assigned after MSL's values are computed.
			m_particleEmitter_MSR.maxEmission	=	m_particleEmitter_MSL.maxEmission;
			m_particleEmitter_MSR.minSize		=	m_particleEmitter_MSL.minSize;
			m_particleEmitter_MSR.maxSize		=	m_particleEmitter_MSL.maxSize;
			m_particleAnimator_MSR.sizeGrow		=	m_particleAnimator_MSL.sizeGrow;
		}
	}

	
	// センター位置の制御
	void	Do_SplashControl_C()
	{
		// 基準となる速度セット
		float	fBaseSpeed		=	m_boatController.GetSafeSpeed();
		
		// おんチェック
		if( !m_particleEmitter_C.emit ){	m_particleEmitter_C.emit	=	true;	}
		
		
		// Only the absolute x of this vector is used below, to widen and enlarge the center spray
		// when the boat turns.
		vecWork	=	m_boatController.GetLocalVector( 0.01f, 0.05f, -0.03f );
		// The turn factor is (2.5 + 0.75|x|) × 0.25. That is 0.625 when going straight and 1.0
		// when |x| = 2.
		m_particleEmitter_C.minSize		=	BoatInformation.g_boatInformation.GetSplashSize_BackCenter( fBaseSpeed * 1.05f ) * ( ( 2.50f + Mathf.Abs( vecWork.x ) * 0.75f ) * 0.25f );
		m_particleEmitter_C.maxSize		=	m_particleEmitter_C.minSize * 1.15f;
		m_particleEmitter_C.minEmission	=	m_fMulEmitCount * BoatInformation.g_boatInformation.GetSplashEmition_BackCenter( fBaseSpeed ) * 2.35f;
		m_particleEmitter_C.maxEmission	=	m_particleEmitter_C.minEmission * 1.2f;
		m_particleAnimator_C.sizeGrow	=	BoatInformation.g_boatInformation.GetSplashGrow_BackCenter( fBaseSpeed * 0.35f ) * ( ( 1.50f + Mathf.Abs( vecWork.x ) * 0.85f ) * 0.25f ) * 0.8f;
		// Keeps the animator's existing x and y force and pushes along z in proportion to speed.
		m_particleAnimator_C.force		=	new Vector3( m_particleAnimator_C.force.x, m_particleAnimator_C.force.y, fBaseSpeed * 15.00f );
		
		// パーティクルの放出速度
		m_particleEmitter_C.localVelocity	=	BaseControl.GetVector3( 0, 0, -20.00f * fBaseSpeed );

		// CE size grows with turning times speed, and with no turn its minimum size stays at 0.5.
		m_particleAnimator_CE.sizeGrow	=	6.5f + Mathf.Abs( vecWork.x ) * 1.5f * fBaseSpeed;
		m_particleEmitter_CE.minSize	=	0.5f + fBaseSpeed * 8.0f * ( Mathf.Abs( vecWork.x ) * 1.5f );
		m_particleEmitter_CE.maxSize	=	m_particleEmitter_CE.minSize * 1.5f;
		// CE emission is set only while a camera target exists. The followed boat gets 0.5 and 0.6
		// of the normal counts, and with no target the previous values stay.
		if( CameraControl.g_CameraControl.m_bcTarget != null )
		{
			if( m_boatController.m_iBoatID == CameraControl.g_CameraControl.m_bcTarget.m_iBoatID )
			{
				m_particleEmitter_CE.minEmission	=	m_fMulEmitCount * ( ( fBaseSpeed * ( BoatInformation.g_boatInformation.m_fBackCenterSplash_EmitionBase * 0.6f ) + Mathf.Abs( vecWork.x ) * 0.75f ) ) * 0.5f;
				m_particleEmitter_CE.maxEmission	=	m_fMulEmitCount * ( ( fBaseSpeed * ( BoatInformation.g_boatInformation.m_fBackCenterSplash_EmitionBase * 0.9f ) + Mathf.Abs( vecWork.x ) * 1.20f ) ) * 0.6f;
			}
			else
			{
				m_particleEmitter_CE.minEmission	=	m_fMulEmitCount * ( ( fBaseSpeed * ( BoatInformation.g_boatInformation.m_fBackCenterSplash_EmitionBase * 0.6f ) + Mathf.Abs( vecWork.x ) * 0.75f ) );
				m_particleEmitter_CE.maxEmission	=	m_fMulEmitCount * ( ( fBaseSpeed * ( BoatInformation.g_boatInformation.m_fBackCenterSplash_EmitionBase * 0.9f ) + Mathf.Abs( vecWork.x ) * 1.20f ) );
			}
		}

		// 表示まわりのセットに傾ける
		BackHolizon( BaseControl.GetAngle( m_rgBase.transform.forward ) );
	}
	
	
	// サイドスプラッシュ位置の制御
	void	Do_SplashControl_LR()
	{
		// サイズと放出
		float	fSize1		=	1.00f;
		float	fSize2		=	1.00f;
		float	fBuoy		=	1.00f;

		float	fSwingSize	=	0f;
		
		// 遠心力によるスプラッシュ変動幅を計算
		vecWork	=	m_boatController.GetLocalVector( 0.01f, 0.05f, -0.03f );
		// The sign of the turn chooses which side gets the 3× factor: positive x enlarges the
		// right side (fSize2), negative x the left (fSize1). fBuoy is 0.7|x| either way.
		if( vecWork.x > 0f )
		{
			fSize1		=	1.00f;
			fSize2		=	3.00f;
			fBuoy		=	Mathf.Abs( vecWork.x ) * 0.7f;
		}
		else
		{
			fSize1		=	3.00f;
			fSize2		=	1.00f;
			fBuoy		=	Mathf.Abs( vecWork.x ) * 0.7f;
		}
		fSwingSize		=	Mathf.Abs( vecWork.x );



		// Inside the ±0.1 dead zone, MSLE and MSRE keep their last settings and are not switched
		// off here. Only SplashMove stops them.
		if( vecWork.x > 0.1f )
		{
			// On a positive turn, MSRE gets full emission and larger sizes, and MSLE gets 45%.
			// With a base of 10 and a multiplier of 1, MSRE emits 6–8 and MSLE 2.7–3.6. The
			// negative branch swaps the roles.
			if( !m_particleEmitter_MSLE.emit )	{	m_particleEmitter_MSLE.emit	=	true;	}
			if( !m_particleEmitter_MSRE.emit )	{	m_particleEmitter_MSRE.emit	=	true;	}

			// 放出設定
			m_particleEmitter_MSRE.minEmission	=	m_fMulEmitCount * BoatInformation.g_boatInformation.m_fBackCenterSplash_EmitionBase * 0.6f;
			m_particleEmitter_MSRE.maxEmission	=	m_fMulEmitCount * BoatInformation.g_boatInformation.m_fBackCenterSplash_EmitionBase * 0.8f;

			// 右
			m_particleEmitter_MSLE.minEmission		=	m_particleEmitter_MSRE.minEmission * 0.45f;
			m_particleEmitter_MSLE.maxEmission		=	m_particleEmitter_MSRE.maxEmission * 0.45f;
			m_particleEmitter_MSLE.minSize			=	4f * m_fSaftySpeed * fBuoy * m_boatController.GetNowFrontRegistAve();
			m_particleEmitter_MSLE.maxSize			=	m_particleEmitter_MSLE.minSize * 1.50f;
			m_particleEmitter_MSLE.localVelocity	=	BaseControl.GetVector3( m_particleEmitter_MSLE.localVelocity.x, 1.5f * m_fSaftySpeed * fBuoy, -10f * m_fSaftySpeed * fBuoy );
			// Alpha replaces the cached tint's alpha and rises with speed and turn, so the spray
			// fades to invisible at zero speed.
			m_particleRender_MSLE.materials[0].SetColor( "_TintColor", BaseControl.ChangeAlpha( m_colorSideMSXE, 0.12f * m_fSaftySpeed * fBuoy ) );

			// 左
			m_particleEmitter_MSRE.minSize			=	8f * m_fSaftySpeed * fBuoy * m_boatController.GetNowFrontRegistAve();
			m_particleEmitter_MSRE.maxSize			=	10f * m_fSaftySpeed * fBuoy * m_boatController.GetNowFrontRegistAve();
			m_particleEmitter_MSRE.localVelocity	=	BaseControl.GetVector3( m_particleEmitter_MSRE.localVelocity.x, 2.5f * m_fSaftySpeed * fBuoy, -25f * m_fSaftySpeed * fBuoy );
			m_particleRender_MSRE.materials[0].SetColor( "_TintColor", BaseControl.ChangeAlpha( m_colorSideMSXE, 0.15f * m_fSaftySpeed * fBuoy ) );
		}
		else if( vecWork.x < -0.1f )
		{
			if( !m_particleEmitter_MSLE.emit )	{	m_particleEmitter_MSLE.emit	=	true;	}
			if( !m_particleEmitter_MSRE.emit )	{	m_particleEmitter_MSRE.emit	=	true;	}

			// 放出設定
			m_particleEmitter_MSLE.minEmission	=	m_fMulEmitCount * BoatInformation.g_boatInformation.m_fBackCenterSplash_EmitionBase * 0.6f;
			m_particleEmitter_MSLE.maxEmission	=	m_fMulEmitCount * BoatInformation.g_boatInformation.m_fBackCenterSplash_EmitionBase * 0.8f;

			// 左
			m_particleEmitter_MSRE.minEmission		=	m_particleEmitter_MSLE.minEmission * 0.45f;
			m_particleEmitter_MSRE.maxEmission		=	m_particleEmitter_MSLE.maxEmission * 0.45f;
			m_particleEmitter_MSRE.minSize			=	4f * m_fSaftySpeed * fBuoy * m_boatController.GetNowFrontRegistAve();
			m_particleEmitter_MSRE.maxSize			=	m_particleEmitter_MSRE.minSize * 1.50f;
			m_particleEmitter_MSRE.localVelocity	=	BaseControl.GetVector3( m_particleEmitter_MSRE.localVelocity.x, 1.5f * m_fSaftySpeed * fBuoy, -10f * m_fSaftySpeed * fBuoy );
			// This mirrors the positive-turn branch with MSLE and MSRE exchanged.
			m_particleRender_MSRE.materials[0].SetColor( "_TintColor", BaseControl.ChangeAlpha( m_colorSideMSXE, 0.12f * m_fSaftySpeed * fBuoy ) );

			// 右
			m_particleEmitter_MSLE.minSize			=	8f * m_fSaftySpeed * fBuoy * m_boatController.GetNowFrontRegistAve();
			m_particleEmitter_MSLE.maxSize			=	10f * m_fSaftySpeed * fBuoy * m_boatController.GetNowFrontRegistAve();
			m_particleEmitter_MSLE.localVelocity	=	BaseControl.GetVector3( m_particleEmitter_MSLE.localVelocity.x, 2.5f * m_fSaftySpeed * fBuoy, -25f * m_fSaftySpeed * fBuoy );
			m_particleRender_MSLE.materials[0].SetColor( "_TintColor", BaseControl.ChangeAlpha( m_colorSideMSXE, 0.15f * m_fSaftySpeed * fBuoy ) );
		}
		
		
		// 放出速度
		m_particleEmitter_SL.localVelocity	=	BaseControl.GetAddVector3( vecWork, m_fSaftySpeed * -20f, 5f + fSwingSize * 0.5f * ( fSize1 * 3.5f ), -m_fSaftySpeed * 45f );
		// The S emitters start from the turn vector, push sideways by ±20 × speed and back by 45 ×
		// speed, and rise more on the enlarged side.
		m_particleEmitter_SR.localVelocity	=	BaseControl.GetAddVector3( vecWork, m_fSaftySpeed *  20f, 5f + fSwingSize * 0.5f * ( fSize2 * 3.5f ), -m_fSaftySpeed * 45f );

		// パーティクルサイズ
		m_particleEmitter_SL.minSize		=	2f + fSwingSize * fSize1 * ( 0.55f + m_fSaftySpeed );
		// With |x| = 1, a speed of 0.5 and a positive turn, SL min is 2 + 1 × 1 × 1.05 = 3.05 and
		// SR min is 2 + 1 × 3 × 1.05 = 5.15. Each max is min + 3.
		m_particleEmitter_SR.minSize		=	2f + fSwingSize * fSize2 * ( 0.55f + m_fSaftySpeed );
		m_particleEmitter_SL.maxSize		=	3f + m_particleEmitter_SL.minSize;
		m_particleEmitter_SR.maxSize		=	3f + m_particleEmitter_SR.minSize;

		// パーティクル量
		m_particleEmitter_SL.minEmission	=	m_fMulEmitCount * ( BoatInformation.g_boatInformation.m_fSideSplash_EmitionBase + fSwingSize * 0.3f * ( 1.0f + fSize1 * 0.75f ) * 0.5f );
		// Even with no turn, S emission never drops below the multiplied side base.
		m_particleEmitter_SL.maxEmission	=	m_particleEmitter_SL.minEmission + m_fAddEmitCount;
		m_particleEmitter_SR.minEmission	=	m_fMulEmitCount * ( BoatInformation.g_boatInformation.m_fSideSplash_EmitionBase + fSwingSize * 0.3f * ( 1.0f + fSize2 * 0.75f ) * 0.5f );
		m_particleEmitter_SR.maxEmission	=	m_particleEmitter_SR.minEmission + m_fAddEmitCount;

		// サイズの動き
		m_particleAnimator_SL.sizeGrow		=	4f + fSwingSize + 2f * fSize1;
		// Growth is 4 + |x| + 2 × fSize, which gives 6 + |x| on the small side and 10 + |x| on the
		// enlarged side.
		m_particleAnimator_SR.sizeGrow		=	4f + fSwingSize + 2f * fSize2;
		
		// Mパーティクルサイズ
		m_particleEmitter_ML.minSize		=	( 1.5f + fSwingSize * ( 0.50f + fSize1 * 0.85f ) * 0.5f * m_boatController.GetNowFrontRegistAve() ) * m_fSaftySpeed;
		// ML/MR sizes scale with the front resistance average and the whole expression scales with
		// safe speed, so both reach 0 when the boat stops.
		m_particleEmitter_MR.minSize		=	( 1.5f + fSwingSize * ( 0.50f + fSize2 * 0.85f ) * 0.5f * m_boatController.GetNowFrontRegistAve() ) * m_fSaftySpeed;
		m_particleEmitter_ML.maxSize		=	m_particleEmitter_ML.minSize + ( 1f + fSize1 ) * 0.5f;
		m_particleEmitter_MR.maxSize		=	m_particleEmitter_MR.minSize + ( 1f + fSize2 ) * 0.5f;

		// 放出速度
		m_particleEmitter_ML.localVelocity	=	BaseControl.GetVector3( -3.0f + m_fSaftySpeed * -4.0f * ( 1f + fSize1 * 0.95f ), 1.0f + 				 ( 0.5f + fSwingSize ) * 			  ( 0.25f 							 + m_fSaftySpeed )  * ( fSize1 * 1.55f ), -2.5f - 4.5f * ( m_fSaftySpeed * ( 0.55f * ( 1.75f + fSize1 ) ) ) );
		// The x velocity is mirrored (negative on the left, positive on the right) so each side
		// sprays outward.
		m_particleEmitter_MR.localVelocity	=	BaseControl.GetVector3(  3.0f + m_fSaftySpeed *  4.0f * ( 1f + fSize2 * 0.95f ), 1.0f + ( 0.5f + fSwingSize ) * 			  ( 0.25f 							 + m_fSaftySpeed )  * ( fSize2 * 1.55f ), -2.5f - 4.5f * ( m_fSaftySpeed * ( 0.55f * ( 1.75f + fSize2 ) ) ) );

		// パーティクル量
		m_particleEmitter_ML.minEmission	=	m_fMulEmitCount * ( BoatInformation.g_boatInformation.m_fSideSplash_EmitionBase * ( fSwingSize * 0.3f * ( 0.5f + fSize1 * 0.75f ) * 0.5f ) );
		m_particleEmitter_ML.maxEmission	=	m_particleEmitter_ML.minEmission + m_fAddEmitCount;
		// Unlike the S emitters, ML/MR minimum emission is a pure product with |x|, so going
		// straight yields only m_fAddEmitCount as the upper bound.
		m_particleEmitter_MR.minEmission	=	m_fMulEmitCount * ( BoatInformation.g_boatInformation.m_fSideSplash_EmitionBase * ( fSwingSize * 0.3f * ( 0.5f + fSize2 * 0.75f ) * 0.5f ) );
		m_particleEmitter_MR.maxEmission	=	m_particleEmitter_MR.minEmission + m_fAddEmitCount;
		
		// サイズの動き
		m_particleAnimator_ML.sizeGrow		=	1.5f + ( 0.5f + fSize1 * 0.70f * 0.5f );
		// Growth depends only on fSize: 1.5 + 0.5 + 0.35 × fSize, which is 2.35 or 3.05.
		m_particleAnimator_MR.sizeGrow		=	1.5f + ( 0.5f + fSize2 * 0.70f * 0.5f );
			

		// 発生位置の調整
		vecWork		=	GetPosition( vecBoundaryWater, ref m_arrayUpperPoint_L );
		// Pushes the water-line point sideways, perpendicular to the heading, by fBuoy × (fSize -
		// 0.5). That is 2.5 × fBuoy on the enlarged side and 0.5 × fBuoy on the other.
		vecWork		+=	BaseControl.Roate_AxisY( 90f, m_boatController.m_currentBody.transform.forward ) * fBuoy * ( fSize1 - 1.0f + 0.5f );
		// M sits fSize × 0.5 behind the point. S trails by speed × 3.25, so it drifts further back
		// as the boat speeds up.
		m_goLeft_M.transform.position	=	vecWork - m_boatController.m_currentBody.transform.forward * ( fSize1 * 0.5f );
		m_goLeft_S.transform.position	=	vecWork - m_boatController.m_currentBody.transform.forward * m_fSaftySpeed * 3.25f;

		// 発生位置の調整
		vecWork		=	GetPosition( vecBoundaryWater, ref m_arrayUpperPoint_R );
		// The right side mirrors the left, using a -90° rotation and fSize2.
		vecWork		+=	BaseControl.Roate_AxisY( -90f, m_boatController.m_currentBody.transform.forward ) * fBuoy * ( fSize2 - 1.0f + 0.5f );
		m_goRight_M.transform.position	=	vecWork - m_boatController.m_currentBody.transform.forward * ( fSize2 * 0.5f );
		m_goRight_S.transform.position	=	vecWork - m_boatController.m_currentBody.transform.forward * m_fSaftySpeed * 3.25f;


		// 放出角度の調整
		vecWork	=	GetFrontCenter();
		vecWork	+=	m_rgBase.transform.forward * 2;
		m_goLeft_S.transform.LookAt( vecWork );
		m_goRight_S.transform.LookAt( vecWork );
		
		// Mは微調整
		vecWork	+=	m_rgBase.transform.forward * 3;
		// The extension objects follow the M positions, so this must run after those positions are
		// set.
		m_goLeft_Ex.transform.position	=	m_goLeft_M.transform.position;
		m_goRight_Ex.transform.position	=	m_goRight_M.transform.position;
	}

	// 基準となる座標を割りだす
	public Vector3 GetFrontCenter()
	{
		// The midpoint of the first upper point on each side. Both arrays must be non-empty.
		return	( m_arrayUpperPoint_L[0].transform.position + m_arrayUpperPoint_R[0].transform.position ) / 2f;
	}
	// 右を出す
	public Vector3 GetFrontRight( float fWidth )
	{
		// fWidth 0 returns the center and 1 returns the right point. Values above 1 extend past
		// it.
		return GetFrontCenter() + (  m_arrayUpperPoint_R[0].transform.position - GetFrontCenter() ) * fWidth;
	}
	// 左を出す
	public Vector3 GetFrontLeft( float fWidth )
	{
		// This mirrors GetFrontRight using the left array.
		return GetFrontCenter() + (  m_arrayUpperPoint_L[0].transform.position - GetFrontCenter() ) * fWidth;
	}
	
	// スプラッシュ制御
	void SplashMove( bool bAlltimeOff )
	{
		// 水中ならスプラッシュだして
		if( !m_boatController.GetWaterBoundary( ref vecBoundaryWater ) ||
			bAlltimeOff )	
		{
			// 水面外ならオフにする //////////
			if( m_particleRender_ML.enabled )		{	m_particleRender_ML.enabled	=	false;	}
			// GetWaterBoundary is evaluated first on every call, so vecBoundaryWater is refreshed
			// even when the off flag is set. On shutdown, the side and CE renderers are hidden,
			// while the other groups only stop emitting, so their live particles finish.
			if( m_particleRender_MR.enabled )		{	m_particleRender_MR.enabled	=	false;	}
			if( m_particleRender_SL.enabled )		{	m_particleRender_SL.enabled	=	false;	}
			if( m_particleRender_SR.enabled )		{	m_particleRender_SR.enabled	=	false;	}
			if( m_particleRender_CE.enabled )		{	m_particleRender_CE.enabled	=	false;	}
			if( m_particleEmitter_C.emit )			{	m_particleEmitter_C.emit	=	false;	}
			if( m_particleEmitter_MC.emit )			{	m_particleEmitter_MC.emit	=	false;	}
			if( m_particleEmitter_MCE.emit )			{	m_particleEmitter_MCE.emit	=	false;	}
			if( m_particleEmitter_MSL.emit )		{	m_particleEmitter_MSL.emit	=	false;	}
			if( m_particleEmitter_MSLE.emit )		{	m_particleEmitter_MSLE.emit	=	false;	}
			if( m_particleEmitter_MSR.emit )		{	m_particleEmitter_MSR.emit	=	false;	}
			if( m_particleEmitter_MSRE.emit )		{	m_particleEmitter_MSRE.emit	=	false;	}
		}
		else
		{
			// はいってればスプラッシュだしていいよ //////////
			if( !m_particleRender_ML.enabled )		{	m_particleRender_ML.enabled	=	true;	}
			// Renderers are re-enabled here, but each emitter is switched back on by its own
			// controller below.
			if( !m_particleRender_MR.enabled )		{	m_particleRender_MR.enabled	=	true;	}
			if( !m_particleRender_SL.enabled )		{	m_particleRender_SL.enabled	=	true;	}
			if( !m_particleRender_SR.enabled )		{	m_particleRender_SR.enabled	=	true;	}
			if( !m_particleRender_CE.enabled )		{	m_particleRender_CE.enabled	=	true;	}
			// m_fSaftySpeed must be set before the controllers run in the order motor, left/right,
			// center. Do_SplashControl_C ends by tilting the center object.
			if( !m_particleRender_C.enabled  )		{	m_particleRender_C.enabled	=	true;	}
			
			// セフティチェック
			m_fSaftySpeed		=	m_boatController.GetSafeSpeed();
			
			// モータースプラッシュ
			Do_SplashControl_Motor();

			// 位置制御 Left and Right
			Do_SplashControl_LR();

			// 位置制御　Center
			Do_SplashControl_C();
		}
	}
}
