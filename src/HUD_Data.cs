/*
 * Shows a marker for another boat over the camera view. The marker has a circle scaled by camera
 * distance, the racer's face, the name, a text line with league position and distance from the
 * viewer's boat, and a connecting bar. SetData binds the target and viewer boat indices and needs
 * Awake to have captured the default insets first. Each Update follows the HUD option through
 * Enable and, while enabled, calls VisibleCheck. VisibleCheck projects the target, decides
 * visibility and sizes the circle, then picks one of four Draw_ methods by screen region; these
 * place the face and text and hand edge coordinates to SetBar.
 */
using UnityEngine;

/// <summary>
/// 他のボートの情報をHUD表示するクラス
/// </summary>
public class HUD_Data : DestroyerIt
{
	public NWTextName m_nwTextName;//名前
	public NWText m_txtData;		// フォーマットテキスト
	public GUITexture m_guiFace;	// 顔
	public GUITexture m_HUD_Center;	// HUD用のサフ
	public GUITexture m_HUD_Bar;	// HUD用のゲージ
	public Texture[] m_textureBar;	// HUD用のゲージのテクスチャ

	public int		m_iTarget;		// 追跡先
	public int		m_iThis;		// 自分
	public bool m_bEnable;			// 有効判定
	public bool m_bVisible;			// 表示判定
	public float m_fBaseSize;		// デフォルトサイズ
	public float m_fTimer;			// 角度をさだめる時間

	public float m_fTextSize;		// テキストの大きさ
	public float m_fFaceSize;		// 顔の大きさ
	public float m_fNameOffset_X;	// 名前のオフセットX
	public float m_fNameOffset_Y;	// 名前のオフセットY
	public float m_fDataOffset_X;	// データ表記のオフセットX
	public float m_fDataOffset_Y;	// データ表記のオフセットY
	
	/// <summary>
	/// Distance from the camera to the target, used only to scale the marker.
	/// </summary>
	protected float	m_fDistance;		// 人の距離
	/// <summary>
	/// Distance from the viewer's boat to the target, shown in the data text.
	/// </summary>
	protected float	m_fDispDistance;	// 表示用の距離

	protected Rect m_baseRect_Center;//デフォルトのサイズ
	protected Rect m_baseRect_Face;	// デフォルトのサイズ
	protected Rect m_baseRect_Bar;	// デフォルトのサイズ
	/// <summary>
	/// m_rectA holds the scaled, centred circle inset and m_rectB the face inset. The
	/// Left_/Right_/Top_/Bottom_ helpers read them, so they are meaningful only after VisibleCheck
	/// sets m_rectA and a Draw_ method sets m_rectB.
	/// </summary>
	protected Rect m_rectA;			// 作業用
	protected Rect m_rectB;			// 作業用
	protected Rect m_rectC;			// 作業用

	protected Vector3 m_vecWork;	// 作業用
	protected Color m_colorEnable;	// 有効
	protected Color m_colorDisable;	// 無効
	

	/// <summary>
	/// 自分自身を破壊する
	/// </summary>
	public override void DestroyIt()
	{
		m_nwTextName.DestroyIt();
		m_txtData.DestroyIt();

		ReleaseGUITexture(m_guiFace);
		m_guiFace = null;

		ReleaseGUITexture(m_HUD_Center);
		m_HUD_Center = null;

		ReleaseGUITexture(m_HUD_Bar);
		m_HUD_Bar = null;

		m_textureBar = null;

		base.DestroyIt();
	}

	/// <summary>
	/// 起動時処理
	/// </summary>
	void Awake()
	{
		// Captures this object's own inset before any scaling, so later resizing always starts
		// from the authored size.
		m_baseRect_Center = guiTexture.pixelInset;
		m_baseRect_Face = BaseControl.GetMulRect(m_guiFace.pixelInset, m_fFaceSize);
		m_baseRect_Bar = m_HUD_Bar.pixelInset;

		m_colorEnable = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		m_colorDisable = new Color(0.0f, 0.0f, 0.0f, 0.0f);

		// All four offsets are scaled by the width rate here; SetData later overwrites the two
		// name offsets.
		m_fNameOffset_X *= BaseControl.ScreenSizeRate_W();
		m_fNameOffset_Y *= BaseControl.ScreenSizeRate_W();
		m_fDataOffset_X *= BaseControl.ScreenSizeRate_W();
		m_fDataOffset_Y *= BaseControl.ScreenSizeRate_W();
	}

	/// <summary>
	/// データをセットする
	/// </summary>
	public void SetData(int iTarget, int iThis)
	{
		m_iTarget = iTarget;
		m_iThis = iThis;

		// Needs MasterControl's boat array to hold an entry at iTarget; the name comes from that
		// boat's character parameters.
		m_nwTextName.SetDataArray(ref MasterControl.g_MasterControl.m_arrayBoatController[m_iTarget].m_characterParam.m_arrayName);
		m_nwTextName.InitData();

		// Runs one visibility pass at once, so position and colours are set before the first
		// Update.
		VisibleCheck();

		// テキスト部
		NWTextData data = new NWTextData();
		data.SetText("aa",
					3,
					0.0f,				//FloatWidth
					22,					//FontSizeX
					32,					//FontSizeY
					0.0f,				//OutLineOffsetX
					0.0f,				//OutLineOffsetY
					10);				//GapSize
		data.SetColor_B(0.4f, 0.4f, 0.4f, 0.6f);
		data.SetColor_F(1.0f, 1.0f, 1.0f, 0.9f);

		m_txtData.SetData(ref data);

		m_nwTextName.SetSize(m_fTextSize);
		m_txtData.SetSize(m_fTextSize);

		// 顔
		m_guiFace.pixelInset = BaseControl.GetMulRect(m_baseRect_Face, m_fFaceSize);
		m_guiFace.texture = ObjectManage.g_ObjectManage.LoadFace(MasterControl.g_MasterControl.m_arrayBoatController[m_iTarget].m_characterParam.m_iFaceTextureID);

		// オフセットの設定
		m_fNameOffset_X = m_nwTextName.GetNameOffsetX() * m_fTextSize * BaseControl.ScreenSizeRate_W();
		m_fNameOffset_Y = m_nwTextName.GetNameOffsetY() * m_fTextSize * BaseControl.ScreenSizeRate_W();

		// テキストをロック
		m_nwTextName.LockTextData();
	}

	/// <summary>
	/// Circle edges are measured relative to the anchor. 0.7071 is 1/√2, the 45-degree diagonal of
	/// the circle.
	/// </summary>
	private float Left_Circle(){return -m_rectA.width * 0.5f;}
	private float Right_Circle(){return m_rectA.width * 0.5f;}
	private float Top_Circle(){return -m_rectA.height * 1.5f * 0.7071f;}
	private float Bottom_Circle(){return -m_rectA.height * 0.5f * 0.7071f;}

	/// <summary>
	/// Face edges come from m_rectB, with the top taken as y minus height.
	/// </summary>
	private float Left_Face(){return m_rectB.x;}
	private float Right_Face(){return m_rectB.x + m_rectB.width;}
	private float Top_Face(){return m_rectB.y - m_rectB.height;}
	private float Bottom_Face(){return m_rectB.y;}

	/// <summary>
	/// 右上に表示
	/// </summary>
	private void Draw_RU()
	{
		// Starts with the face centred on the anchor. It is moved 1.78 face widths right and 1.5
		// heights up, then out along the circle's diagonal by 0.7071 of the circle size.
		m_rectB = m_baseRect_Face;
		m_rectB.x = -m_rectB.width * 0.5f;
		m_rectB.y = -m_rectB.height * 0.5f;
		
		m_rectB.x += m_rectB.width * 1.78f;
		m_rectB.y += m_rectB.height * 1.5f;

		m_rectB.x += m_rectA.width * 0.7071f;
		m_rectB.y += m_rectA.height * 0.7071f - m_rectB.width;

		m_guiFace.guiTexture.pixelInset = m_rectB;

		m_nwTextName.Show(m_bVisible);
		m_nwTextName.SetRealOffsetXY(BaseControl.ScreenX(m_vecWork.x) + m_rectB.x + m_rectB.width,
									Screen.height - BaseControl.ScreenY(m_vecWork.y) - m_rectB.y + 16.0f * BaseControl.ScreenSizeRate_W() - m_rectB.height);

		m_txtData.m_bEnable = m_bVisible;
		m_txtData.m_fCurrentOffsetX = BaseControl.ScreenX(m_vecWork.x) + m_rectB.x + m_rectB.width;
		m_txtData.m_fCurrentOffsetY = Screen.height - BaseControl.ScreenY(m_vecWork.y) - m_rectB.y - m_rectB.height;

		// The position comes from the target's league ranking. The distance is divided by 14,
		// formatted by GetTimeText and followed by "m".
		m_txtData.m_nwTextData.m_strText = "Position " + MasterControl.g_MasterControl.FindPosition_League(m_iTarget).ToString() + "   " + BaseControl.GetTimeText(m_fDispDistance / 14.0f) + "m";

		// The bar spans from the face's near edge to the circle's far edge; index 0 picks the
		// first bar texture.
		SetBar(Left_Face(), Right_Circle(), Bottom_Face(), Top_Circle(), 0);
	}

	/// <summary>
	/// 左上に表示
	/// </summary>
	private void Draw_LU()
	{
		// Mirrors Draw_RU: the face moves left instead of right, and the bar uses texture 1.
		m_rectB = m_baseRect_Face;
		m_rectB.x = -m_rectB.width * 0.5f;
		m_rectB.y = -m_rectB.height * 0.5f;
		
		m_rectB.x -= m_rectB.width * 1.78f;
		m_rectB.y += m_rectB.height * 1.5f;

		m_rectB.x += -m_rectA.width * 0.7071f;
		m_rectB.y += m_rectA.height * 0.7071f - m_rectB.width;

		m_guiFace.guiTexture.pixelInset = m_rectB;

		m_nwTextName.Show(m_bVisible);
		m_nwTextName.SetRealOffsetXY(BaseControl.ScreenX(m_vecWork.x) + m_rectB.x + m_rectB.width,
									Screen.height - BaseControl.ScreenY(m_vecWork.y) - m_rectB.y + 16.0f * BaseControl.ScreenSizeRate_W() - m_rectB.height);

		m_txtData.m_bEnable = m_bVisible;
		m_txtData.m_fCurrentOffsetX = BaseControl.ScreenX(m_vecWork.x) + m_rectB.x + m_rectB.width;
		m_txtData.m_fCurrentOffsetY = Screen.height - BaseControl.ScreenY(m_vecWork.y) - m_rectB.y - m_rectB.height;
		m_txtData.m_nwTextData.m_strText = "Position " + MasterControl.g_MasterControl.FindPosition_League(m_iTarget).ToString() + "   " + BaseControl.GetTimeText(m_fDispDistance / 14.0f) + "m";

		SetBar(Right_Face(), Left_Circle(), Bottom_Face(), Top_Circle(), 1);
	}

	/// <summary>
	/// 右下に表示
	/// </summary>
	private void Draw_RD()
	{
		// In this lower variant the face drops half a height, then goes below the circle by half
		// plus 0.7071 of the circle height. The bar runs from the face top to the circle bottom.
		m_rectB = m_baseRect_Face;
		m_rectB.x = -m_rectB.width * 0.5f;
		m_rectB.y = -m_rectB.height * 0.5f;
		
		m_rectB.x += m_rectB.width * 1.78f;
		m_rectB.y -= m_rectB.height * 0.5f;

		m_rectB.x += m_rectA.width * 0.7071f;
		m_rectB.y += -m_rectA.height * 0.5f - m_rectA.height * 0.7071f;

		m_guiFace.guiTexture.pixelInset = m_rectB;

		m_nwTextName.Show(m_bVisible);
		m_nwTextName.SetRealOffsetXY(BaseControl.ScreenX(m_vecWork.x) + m_rectB.x + m_rectB.width,
									Screen.height - BaseControl.ScreenY(m_vecWork.y) - m_rectB.y + 16.0f * BaseControl.ScreenSizeRate_W() - m_rectB.height);

		m_txtData.m_bEnable = m_bVisible;
		m_txtData.m_fCurrentOffsetX = BaseControl.ScreenX(m_vecWork.x) + m_rectB.x + m_rectB.width;
		m_txtData.m_fCurrentOffsetY = Screen.height - BaseControl.ScreenY(m_vecWork.y) - m_rectB.y - m_rectB.height;
		m_txtData.m_nwTextData.m_strText = "Position " + MasterControl.g_MasterControl.FindPosition_League(m_iTarget).ToString() + "   " + BaseControl.GetTimeText(m_fDispDistance / 14.0f) + "m";

		SetBar(Left_Face(), Right_Circle(), Top_Face(), Bottom_Circle(), 1);
	}

	/// <summary>
	/// 左下に表示
	/// </summary>
	private void Draw_LD()
	{
		// Mirrors Draw_RD on the left side, with bar texture 0.
		m_rectB = m_baseRect_Face;
		m_rectB.x = -m_rectB.width * 0.5f;
		m_rectB.y = -m_rectB.height * 0.5f;
		
		m_rectB.x -= m_rectB.width * 1.78f;
		m_rectB.y -= m_rectB.height * 0.5f;

		m_rectB.x += -m_rectA.width * 0.7071f;
		m_rectB.y += -m_rectA.height * 0.5f - m_rectA.height * 0.7071f;

		m_guiFace.guiTexture.pixelInset = m_rectB;

		m_nwTextName.Show(m_bVisible);
		m_nwTextName.SetRealOffsetXY(BaseControl.ScreenX(m_vecWork.x) + m_rectB.x + m_rectB.width,
									Screen.height - BaseControl.ScreenY(m_vecWork.y) - m_rectB.y + 16.0f * BaseControl.ScreenSizeRate_W() - m_rectB.height);

		m_txtData.m_bEnable = m_bVisible;
		m_txtData.m_fCurrentOffsetX = BaseControl.ScreenX(m_vecWork.x) + m_rectB.x + m_rectB.width;
		m_txtData.m_fCurrentOffsetY = Screen.height - BaseControl.ScreenY(m_vecWork.y) - m_rectB.y - m_rectB.height;
		m_txtData.m_nwTextData.m_strText = "Position " + MasterControl.g_MasterControl.FindPosition_League(m_iTarget).ToString() + "   " + BaseControl.GetTimeText(m_fDispDistance / 14.0f) + "m";

		SetBar(Right_Face(), Left_Circle(), Top_Face(), Bottom_Circle(), 0);
	}

	/// <summary>
	/// ゲージの位置と向きの設定
	/// </summary>
	private void SetBar(float fX1, float fX2, float fY1, float fY2, int iType)
	{
		float fX;
		float fY;
		float fWidth;
		float fHeight;

		// Orders the two x values, so the width is never negative whichever side the face is on.
		if(fX1 < fX2)
		{
			fX = fX1;
			fWidth = fX2 - fX1;
		}
		else
		{
			fX = fX2;
			fWidth = fX1 - fX2;
		}
		
		// The height is half the vertical span, and y starts at the span's midpoint before the
		// quarter-circle nudge. With fY1 10 and fY2 30, y becomes 20 minus a quarter of the circle
		// height and the height is 10.
		if(fY1 < fY2)
		{
			fY = fY1;
			fHeight = fY2 - fY1;
			fHeight *= 0.5f;

			fY += fHeight;
			fY -= m_rectA.height * 0.25f;
		}
		else
		{
			fY = fY2;
			fHeight = fY1 - fY2;
			fHeight *= 0.5f;
			fY += fHeight;
			
			fY += m_rectA.height * 0.25f;
		}

		m_rectC.Set(fX, fY, fWidth, fHeight);

		// m_textureBar needs at least two entries, because the Draw_ methods pass 0 or 1.
		m_HUD_Bar.texture = m_textureBar[iType];
		m_HUD_Bar.pixelInset = m_rectC;
	}

	/// <summary>
	/// 有効エネーブル
	/// </summary>
	public void Enable(bool bEnable)
	{
		// Colours are written only when they differ from the target colour. The enabled colour is
		// half grey at half alpha; the disabled one is fully transparent.
		if(bEnable == true)
		{
			if(m_guiFace.color != m_colorEnable)
			{
				m_guiFace.color = m_colorEnable;
			}
			if(m_HUD_Bar.color != m_colorEnable)
			{
				m_HUD_Bar.color = m_colorEnable;
			}
			if(guiTexture.color != m_colorEnable)
			{
				guiTexture.color = m_colorEnable;
			}
		}
		else
		{
			if(guiTexture.color != m_colorDisable)
			{
				m_guiFace.color = m_colorDisable;
			}
			if(m_HUD_Bar.color != m_colorDisable)
			{
				m_HUD_Bar.color = m_colorDisable;
			}
			if(guiTexture.color != m_colorDisable)
			{
				guiTexture.color = m_colorDisable;
			}
		}

		// Name and data text follow the flag directly, independent of the colour checks above.
		m_nwTextName.Show(bEnable);
		m_txtData.m_bEnable = bEnable;

		m_bEnable = bEnable;
	}

	/// <summary>
	/// 判定処理
	/// </summary>
	private void VisibleCheck()
	{
		// 自分と相手の距離
		m_fDispDistance = Vector3.Distance
					(MasterControl.g_MasterControl.m_arrayBoatController[m_iThis].gameObject.transform.position,
					MasterControl.g_MasterControl.m_arrayBoatController[m_iTarget].gameObject.transform.position);

		// カメラと相手の距離
		m_fDistance = Vector3.Distance
					(CameraControl.g_CameraControl.gameObject.transform.position,
					MasterControl.g_MasterControl.m_arrayBoatController[m_iTarget].gameObject.transform.position);
		
		m_vecWork = BaseControl.ScreenToInPoint(CameraControl.g_CameraControl.m_cameraObject.WorldToScreenPoint(BaseControl.GetMulVector3(MasterControl.g_MasterControl.m_arrayBoatController[m_iTarget].m_currentBody.gameObject.transform.position, 1.0f, 0.0f, 1.0f)));

		// The projected point is treated as normalised: x or y outside 0..1, or z below 0, marks
		// the target as not visible.
		if(m_vecWork.x < 0.0f || m_vecWork.x > 1.0f || m_vecWork.y < 0.0f || m_vecWork.y > 1.0f || m_vecWork.z < 0.0f)
		{
			m_bVisible = false;
		}
		else
		{
			// Only an on-screen target moves this object and sets m_bEnable; an off-screen one
			// leaves the previous position in place.
			this.gameObject.transform.position = m_vecWork;
			m_bEnable = true;

			// A false result from CastRayforIsVisible is what marks the target as visible.
			if(BaseControl.CastRayforIsVisible(MasterControl.g_MasterControl.m_arrayBoatController[m_iTarget].m_currentBody.gameObject.transform.position, CameraControl.g_CameraControl.m_cameraObject.gameObject.transform.position) == false)
			{
				m_bVisible = true;
			}
			else
			{
				m_bVisible = false;
			}
		}

		// The scale is 75 divided by the camera distance, capped at 1. At 150 units it is 0.5; at
		// 75 units or closer it stays 1.
		m_fBaseSize = 75.0f / m_fDistance;
		if(m_fBaseSize > 1.0f)
		{
			m_fBaseSize = 1.0f;
		}

		if(m_bVisible == true)
		{
			m_guiFace.color = m_colorEnable;
			m_HUD_Bar.color = m_colorEnable;
			guiTexture.color = m_colorEnable;
		}
		else
		{
			m_guiFace.color = m_colorDisable;
			m_HUD_Bar.color = m_colorDisable;
			guiTexture.color = m_colorDisable;
		}

		m_rectA = BaseControl.GetMulRect(m_baseRect_Center, m_fBaseSize);
		// Centres the circle on the anchor by moving its corner back by half its size.
		m_rectA.x = -(m_rectA.width * 0.5f);
		m_rectA.y = -(m_rectA.height * 0.5f);

		guiTexture.pixelInset = m_rectA;

		// A target in the left half of the screen gets its panel to the right of the marker, and
		// one in the right half gets it to the left. A y below 0.7 selects the upper variants.
		if(m_vecWork.x < 0.5f)
		{
			if(m_vecWork.y < 0.7)
			{
				Draw_RU();
			}
			else
			{
				Draw_RD();
			}
		}
		else
		{
			if(m_vecWork.y < 0.7)
			{
				Draw_LU();
			}
			else
			{
				Draw_LD();
			}
		}

	}

	/// <summary>
	/// メイン処理
	/// </summary>
	void Update()
	{
		// While the HUD option equals 1 the marker is enabled, otherwise disabled. Enable runs
		// only when the state actually changes.
		if(OptionSetting.g_HUD == 1)
		{
			if(m_bEnable == false)
			{
				Enable(true);
			}
		}
		else
		{
			if(m_bEnable == true)
			{
				Enable(false);
			}
		}

		if(m_bEnable == false)
		{
			return;
		}

		m_fTimer += Time.deltaTime;
		// Wraps the timer back into the 0..1 second range.
		if(m_fTimer > 1.0f)
		{
			m_fTimer -= 1.0f;
		}

		// Skips the visibility pass while the first boat slot is empty.
		if(MasterControl.g_MasterControl.m_arrayBoatController[0] == null)
		{
			return;
		}

		VisibleCheck();
	}
}
