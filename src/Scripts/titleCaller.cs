/*
 * Plays a timed stage-title animation and then moves on to the race title. Awake records the front
 * texture's original inset and stretches the background over the screen size. Starting from Start,
 * Update advances a timer and uses the fraction timer / limit to drive three curves: the front
 * height and the two colour blends. When the limit is reached, it switches the run mode and
 * destroys itself.
 */
using UnityEngine;

//<summary>
//ステージ説明
//</summary>
public class titleCaller : DestroyerIt 
{
	//部品
	public GUITexture	m_guiTexture_Back;
	public AnimationCurve m_curveAnimationFront_Height;	//アニメーションカーブ
	public AnimationCurve m_curveAnimationFront_Color;	//アニメーションカーブ
	public AnimationCurve m_curveAnimationBack_Color;	//アニメーションカーブ

	//パラメータ
	//================================ ワーク
	public float	m_fTimerLimit;	//制限時間
	protected float 	m_fTimer;		//計測用時間
	public Color	m_colorFront_Max;
	public Color	m_colorFront_Low;
	public Color	m_colorBack_Max;
	public Color	m_colorBack_Low;

	//======================================= 自前変数
	protected Rect	m_rectBase;				//元のテクスチャのサイズ
	protected Rect	rectWork;				//作業用テクスチャのサイズ
	protected bool	m_bEnable = false;		//有効時

	//<summary>
	//テクスチャ差し替え
	//</summary>
	public void SetTexture( int iStage )
	{
		this.guiTexture.texture = ObjectManage.g_ObjectManage.LoadStageCaller( iStage );
	}

	//<summary>
	//Awake
	//</summary>
	void Awake()
	{
		//======================================= 自前変数

		m_bEnable = false;

		m_rectBase = this.guiTexture.pixelInset;
		// The rectangle is centred on the origin at the screen size, so an 800×600 screen gives
		// (−400, −300, 800, 600).
		rectWork.Set( Screen.width * -0.5f, Screen.height * -0.5f, Screen.width, Screen.height );	//高さと、幅を画面と同じにする
		m_guiTexture_Back.pixelInset = rectWork;
		
	}

	//<summary>
	//Start
	//</summary>
	void Start()
	{
		m_bEnable = true;
	}

	//<summary>
	//デストラクタ
	//</summary>
	public override void DestroyIt()
	{
		// m_bEnable is cleared first so that Update does nothing in the frames before the deferred
		// destroy, and the run-mode change fires only once.
		m_bEnable = false;

		//背景テクスチャを削除
		ReleaseGUITexture( m_guiTexture_Back );

		//親クラスのデストラクタ
		base.DestroyIt();
	}

	//<summary>
	//Update
	//</summary>
	void Update()
	{
		if( !m_bEnable ) return;	//有効時以外にはApdateは動作しない

		//時間監視
		m_fTimer += Time.deltaTime;

		//タイマーがリミットを超えていないか？
		if( m_fTimerLimit > m_fTimer )
		{
			//リミット以内

			//高さを作る
			rectWork = m_rectBase;
			// A limit of zero or less never reaches this branch, so there is no division by zero;
			// a curve value of 0.5 halves the original height.
			rectWork.height = m_rectBase.height * m_curveAnimationFront_Height.Evaluate( (m_fTimer / m_fTimerLimit) );
			this.guiTexture.pixelInset = rectWork;

			//カラー
			float fColar = m_curveAnimationBack_Color.Evaluate( (m_fTimer / m_fTimerLimit) );
			// A linear blend: curve value 1 gives the Max colour, 0 gives Low, and 0.25 gives 25%
			// Max plus 75% Low.
			m_guiTexture_Back.color = m_colorBack_Max * fColar + m_colorBack_Low * ( 1.0f - fColar );
			fColar = m_curveAnimationFront_Color.Evaluate( (m_fTimer / m_fTimerLimit) );
			this.guiTexture.color = m_colorFront_Max * fColar + m_colorFront_Low * ( 1.0f - fColar );
		}
		else
		{
				//リミットを過ぎた場合
				//リミットを過ぎたので次のシーンに移る
				MasterControl.g_MasterControl.ChangeRunMode( MasterControl.RunMode.Mode_Race_League_RaceTitle );

				//部品を削除
				DestroyIt();

		}
	}
}
