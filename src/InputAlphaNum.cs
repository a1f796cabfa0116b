using UnityEngine;

#if UNITY_EDITOR
using UnityEditor;

#endif

public class InputAlphaNum : DestroyerIt
{
	#region TextData Struct

	public enum DisplayAlphaType
	{
		Alapha_L = 0,//A
		Alapha_S = 1,//a
		Number	 = 2,
	}



	#endregion

	#region Public Member Variable

	// GUI
	// 선택시 기준 값.
	public UIControl m_OK;
	public UIControl m_Cancel;
	public UIControl_Grouped[] m_nameBox;
	public UIControl[] m_SelectType;
	public bool[] m_arrayLastCurrentState_SelectType;

	public GUITexture		m_guiTextureNameBar;
	public ColorSelectControl m_color_F;
	public ColorSelectControl m_color_B;
	public GUITexture		m_guiTexture_F;
	public GUITexture		m_guiTexture_B;

	public NWTextData[] m_arrayTextData;
	public InputAlphaNum.DisplayAlphaType m_currentDisplayType;
	public int m_iCurrentType;

	public Texture m_textureSelect;
	public GUITexture		m_guiTextureSize;
	public UIControl		m_Size_W;
	public UIControl		m_Size_H;
	public UIControl_Rotate		m_Size_R;
	public GUITexture		m_centerLine;

	public int	m_iSelectIndex;
	public UIControl		m_controlClear;
	// 선택시 기준 값.

	#endregion

	#region Variable
	protected string	m_strSelect;
	protected Rect[]	m_arrayTextRect;
	protected int[] m_arrayTextClickIndex;
	protected int		m_iTextRectCount;

	protected float m_fWidth;
	protected float m_fHeight;

	protected Color m_colorBase;
	protected bool m_bPress;
	protected Rect workRect = new Rect();

	protected Vector2	m_vecClickPosition;

	protected float		m_fLastTextWidth;
	protected float		m_fLastTextHeight;
	protected float		m_fLastTextRotate;

	protected int		m_iLastSelectName;

	protected Vector2[] m_arrayLastSize_W;
	protected Vector2[] m_arrayLastSize_H;
	protected Vector2[] m_arrayLastSize_R;

	protected Color[] m_arrayLastColor_F;
	protected Color[] m_arrayLastColor_B;

	protected bool		m_bEnable;
	#endregion //Variable

	void Awake()
	{
		m_arrayLastCurrentState_SelectType = new bool[ m_SelectType.Length ];
		m_bEnable = true;

		for ( int i = 0; i < m_arrayLastCurrentState_SelectType.Length; ++i )
		{
			m_arrayLastCurrentState_SelectType[i] = false;
		}

		m_arrayLastCurrentState_SelectType[ 0 ] = true;
		m_SelectType[ 0 ].m_bCurrentState = true;

		m_arrayTextRect			= new Rect[30];
		m_arrayTextClickIndex	= new int[30];
		for (int i = 0; i < m_arrayTextRect.Length;++i)
		{
			m_arrayTextRect[i] = new Rect();
			m_arrayTextClickIndex[i] = 0;
		}
		m_iTextRectCount		= 0;
		workRect				= new Rect();



		m_arrayTextData = new NWTextData[6];
		m_arrayTextData[0] = new NWTextData();
		m_arrayTextData[1] = new NWTextData();
		m_arrayTextData[2] = new NWTextData();
		m_arrayTextData[3] = new NWTextData();
		m_arrayTextData[4]	= new NWTextData();
		m_arrayTextData[5] = new NWTextData();

		m_arrayTextData[0].m_strText = string.Empty;
		m_arrayTextData[1].m_strText = string.Empty;
		m_arrayTextData[2].m_strText = string.Empty;
		m_arrayTextData[3].m_strText = string.Empty;
		m_arrayTextData[4].m_strText = string.Empty;
		m_arrayTextData[5].m_strText = string.Empty;

		// 여기에다가 SideBar기준으로 가로,세로를 정해준다.


		float fPosX = 0.0f;
		float fPosY = 0.0f;

		m_Size_W.GetPosition(ref fPosX, ref fPosY);
		fPosX	+= 80.0f;
		fPosX = 128.0f - fPosX;

		m_fWidth = 32.0f + (fPosX / 3.0f);

		m_Size_H.GetPosition( ref fPosX, ref fPosY );
		m_fHeight = 32.0f + (fPosY / 3.0f);

		for (int i = 0; i < m_arrayTextData.Length; ++i)
		{
			m_arrayTextData[i].m_fWdth = m_fWidth;
			m_arrayTextData[i].m_fHeight = m_fHeight;
			m_arrayTextData[i].m_colorF = m_color_F.m_selectedColor;
			m_arrayTextData[i].m_colorB = m_color_B.m_selectedColor;

		}

		m_vecClickPosition = new Vector2();

		m_colorBase = new Color(1.0f, 1.0f, 1.0f, 0.5f);
		m_iSelectIndex = 0;
		m_strSelect = string.Empty;

		m_iLastSelectName = 0;

		m_arrayLastSize_W = new Vector2[m_nameBox.Length];
		m_arrayLastSize_H = new Vector2[m_nameBox.Length];
		m_arrayLastSize_R = new Vector2[m_nameBox.Length];
		m_arrayLastColor_F = new Color[m_nameBox.Length];
		m_arrayLastColor_B = new Color[m_nameBox.Length];

		
		for (int i = 0; i < m_nameBox.Length; ++i)
		{
			m_arrayLastSize_W[i] = new Vector2();
			m_arrayLastSize_H[i] = new Vector2();
			m_arrayLastSize_R[i] = new Vector2();
			m_arrayLastColor_F[i] = m_color_F.m_selectedColor;
			m_arrayLastColor_B[i] = m_color_B.m_selectedColor;

			m_Size_W.GetPosition(ref m_arrayLastSize_W[i].x, ref m_arrayLastSize_W[i].y);
			m_Size_H.GetPosition(ref m_arrayLastSize_H[i].x, ref m_arrayLastSize_H[i].y);
			m_Size_R.GetPosition(ref m_arrayLastSize_R[i].x, ref m_arrayLastSize_R[i].y);
		}

		

		m_guiTextureSize.pixelInset = BaseControl.ScreenSize(m_guiTextureSize.pixelInset);
	}

	// Use this for initialization
	void Start()
	{
		float fPosX = 0.0f;
		float fPosY = 0.0f;

		for ( int i = 0; i < m_arrayTextData.Length; ++i )
		{
			m_arrayLastColor_F[ i ] = m_arrayTextData[i].m_colorF;
			m_arrayLastColor_B[ i ] = m_arrayTextData[i].m_colorB;

			m_Size_W.GetPosition( ref fPosX, ref fPosY );
			fPosX = -((m_arrayTextData[i].m_fWdth - 32.0f) * 3.0f);
			fPosX += 32.0f;
			fPosX += 16.0f;
			m_Size_W.SetPosition(fPosX, fPosY);

			m_Size_H.GetPosition(ref fPosX, ref fPosY);
			fPosY = (m_arrayTextData[i].m_fHeight - 32.0f) * 3.0f;
			m_Size_H.SetPosition(fPosX, fPosY);

			// 각도 로테이션 X,Y값으로 변경
			m_Size_R.CalucAnglePosition(m_arrayTextData[i].m_fRotate, ref m_arrayLastSize_R[i].x, ref m_arrayLastSize_R[i].y);

			m_Size_W.GetPosition( ref m_arrayLastSize_W[ i ].x, ref m_arrayLastSize_W[ i ].y );
			m_Size_H.GetPosition( ref m_arrayLastSize_H[ i ].x, ref m_arrayLastSize_H[ i ].y );

			Rect rectPixelInset = m_nameBox[i].guiTexture.pixelInset;

			rectPixelInset.x = m_arrayTextData[i].m_fX;
			rectPixelInset.y = -m_arrayTextData[i].m_fY;
			m_nameBox[ i ].guiTexture.pixelInset = rectPixelInset;
		}

		// Externel Load는 랜덤하게 되는 경향이 있다. 그렇기 때문에 0번째를 인정하고 시작한다.
		// 0번째가 true가 아닌 경우 - false로 설정하고 시작한다.
		m_nameBox[ 0 ].SetState(false, true);
		m_color_F.SetColor(m_arrayTextData[0].m_colorF);
		m_color_B.SetColor(m_arrayTextData[0].m_colorB);

		
		m_Size_W.GetPosition(ref fPosX, ref fPosY);
		fPosX = -((m_arrayTextData[0].m_fWdth - 32.0f) * 3.0f);
		fPosX += 32.0f;
		fPosX += 16.0f;
		m_Size_W.SetPosition(fPosX, fPosY);

		m_Size_H.GetPosition(ref fPosX, ref fPosY);
		fPosY = (m_arrayTextData[0].m_fHeight - 32.0f) * 3.0f;
		m_Size_H.SetPosition(fPosX, fPosY);

		m_Size_R.SetAngle(m_arrayTextData[0].m_fRotate);
	}

	public override void DestroyIt()
	{
		m_bEnable = false;

		// GUI
		m_OK.DestroyIt();
		m_OK = null;

		m_Cancel.DestroyIt();
		m_Cancel = null;

		for (int i = 0; i < m_nameBox.Length; ++i)
		{
			m_nameBox[i].DestroyIt();
			m_nameBox[i] = null;
		}
		m_nameBox = null;


		for (int i = 0; i < m_SelectType.Length; ++i)
		{
			m_SelectType[i].DestroyIt();
			m_SelectType[i] = null;
		}
		m_SelectType = null;
		m_arrayLastCurrentState_SelectType = null;

		ReleaseGUITexture(m_guiTextureNameBar);
		m_color_F.DestroyIt();
		m_color_F = null;

		m_color_B.DestroyIt();
		m_color_B = null;

		ReleaseGUITexture(m_guiTexture_F);
		ReleaseGUITexture(m_guiTexture_B);

		for ( int i = 0; i < m_arrayTextData.Length; ++i )
		{
			m_arrayTextData[ i ] = null;
		}

		m_arrayTextData = null;
		m_textureSelect = null;

		ReleaseGUITexture(m_guiTextureSize);

		m_Size_W.DestroyIt();
		m_Size_W = null;

		m_Size_H.DestroyIt();
		m_Size_H = null;

		m_Size_R.DestroyIt();
		m_Size_R = null;

		ReleaseGUITexture(m_centerLine);
		// GUI

		m_strSelect = null;
		m_arrayTextRect = null;

		m_arrayTextClickIndex = null;
		m_arrayLastSize_W = null;
		m_arrayLastSize_H = null;
		m_arrayLastSize_R = null;
		m_arrayLastColor_F = null;
		m_arrayLastColor_B = null;


		m_controlClear.DestroyIt();

		RemoveIt();
	}

	public bool IsInRect(Vector3 vecPosition)
	{
		vecPosition.y = Screen.height - vecPosition.y;

		for ( int i = 0; i < m_iTextRectCount; ++i )
		{
			if (m_arrayTextRect[i].x <= vecPosition.x &&
				m_arrayTextRect[i].x + m_arrayTextRect[i].width >= vecPosition.x &&
				m_arrayTextRect[i].y <= vecPosition.y &&
				m_arrayTextRect[i].y + m_arrayTextRect[i].height >= vecPosition.y)
			{
				m_iSelectIndex = i;
				return true;
			}
		}

		return false;
	}

	public bool Update_Android()
	{
		bool bResult = false;
		float fGap = 100000.0f;
		float fMinGap = 100000.0f;
		
		int index = -1;

		for (int i = 0; i < Input.touchCount; ++i)
		{
			if (IsInRect(Input.GetTouch(i).position) == true)
			{
				fGap = Vector2.Distance(Input.GetTouch(i).position, m_vecClickPosition);
				if (fGap < fMinGap)
				{
					fMinGap = fGap;
					index = i;
				}

				bResult = true;
			}
		}
		if (index >= 0)
		{
			m_vecClickPosition = Input.GetTouch(index).position;
			IsInRect(m_vecClickPosition);
		}

		return bResult;
	}

	public bool Update_PC()
	{
		if(Input.GetMouseButton(0) == true)
		{
			m_vecClickPosition = Input.mousePosition;
			if(IsInRect(m_vecClickPosition) == true)
			{
				return true;
			}
		}

		return false;
	}

	// Update is called once per frame
	void Update()
	{
		m_iSelectIndex = -1;
		if(BaseControl.IsAndroid == false)
		{
			m_bPress = Update_PC();
		}
		else
		{
			m_bPress = Update_Android();
		}
	}

	public void SelectChange(int iTarget, ref UIControl[] refTarget, ref bool[] refLastState)
	{
		for ( int i = 0; i < refTarget.Length; ++i )
		{
			if (i == iTarget)
			{
				continue;
			}
			refTarget[ i ].SetState( false, false );
		}

		for ( int i = 0; i < refTarget.Length; ++i )
		{
			refLastState[ i ] = refTarget[i].m_bCurrentState;
		}
	}

	void GUI_TypeButton(Rect rectArea, float fOffset, float fHsize, string strA, Color colorF, Color colorB, int iType)
	{
		for (int i = 0; i < strA.Length; ++i)
		{
			AlphaNum.g_AlphaNum.DrawText(rectArea, 0.0f, iType, 0.0f, colorF, colorB, strA.Substring(i, 1));
			rectArea.x += fOffset;
			rectArea.height *= fHsize;
		}
	}

	void GUI_SelectTextArea(float fX, float fY, Rect rectArea )
	{
		int i, j, index;
		string strResult = string.Empty;

		switch ( m_currentDisplayType )
		{
			case DisplayAlphaType.Alapha_L:
				strResult = AlphaNum.g_AlphaNum.m_strAlpha_L;
				break;

			case DisplayAlphaType.Alapha_S:
				strResult = AlphaNum.g_AlphaNum.m_strAlpha_S;
				break;

			case DisplayAlphaType.Number:
				strResult = AlphaNum.g_AlphaNum.m_strAlpha_Number + AlphaNum.g_AlphaNum.m_strAlpha_Other;
				break;
		}

		// 5 x 7

		m_iTextRectCount = 0;

		for (j = 0; j < 5; ++j)
		{
			for (i = 0; i < 7; ++i)
			{
				rectArea.x = fX + (i * rectArea.width);
				rectArea.y = fY + (j * rectArea.height);

				index = i + (j * 7);

				if (index >= strResult.Length)
				{
					continue;
				}

				m_arrayTextRect[m_iTextRectCount] = rectArea;
				m_arrayTextClickIndex[m_iTextRectCount] = index;
				m_iTextRectCount++;

				AlphaNum.g_AlphaNum.DrawText(rectArea, rectArea.width * 0.65f, m_iCurrentType, 0.0f, m_color_F.m_selectedColor, m_color_B.m_selectedColor, strResult.Substring(index, 1));
			}
		}
	}

	void DrawText()
	{
		for ( int i = 0; i < m_arrayTextData.Length; ++i )
		{
			if ( m_arrayTextData[i].m_strText.Length > 0 )
			{
				workRect = m_nameBox[i].GetPixelInset();
				workRect.height = m_arrayTextData[ i ].m_fHeight;
				workRect.width = m_arrayTextData[ i ].m_fWdth;
				workRect.x = m_arrayTextData[ i ].m_fX;

				workRect.y = m_arrayTextData[ i ].m_fY + (Screen.height - BaseControl.ScreenY( m_nameBox[ 0 ].transform.position.y )) - m_nameBox[ 0 ].guiTexture.pixelInset.height;

				AlphaNum.g_AlphaNum.DrawText( workRect, workRect.width * 0.65f, m_arrayTextData[ i ].m_iType, m_arrayTextData[ i ].m_fRotate, m_arrayTextData[ i ].m_colorF, m_arrayTextData[ i ].m_colorB, m_arrayTextData[ i ].m_strText );
			}
		}

	}

	void CheckGroup()
	{
		int i;

		// 선택된 갯수
		int iCount = 0;
		int iIndex = 0;

		float fCheckTime = 0.0f;

		for (i = 0; i < m_nameBox.Length; ++i)
		{
			if (m_nameBox[i].m_bCurrentState == true)
			{
				iCount++;
			}
		}

		if (iCount == 1)
		{
			return;
		}


		iCount = 0;
		for (i = 0; i < m_nameBox.Length; ++i)
		{
			if (m_nameBox[i].m_bDragging == true)
			{
				if (m_nameBox[i].m_bCurrentState == true)
				{
					if (fCheckTime < m_nameBox[i].m_fDraggingTime)
					{
						iIndex = i;
						iCount++;

						fCheckTime = m_nameBox[i].m_fDraggingTime;
					}
				}
			}
		}

		if (iCount == 0)
		{
			for (i = 0; i < m_nameBox.Length; ++i)
			{
				if (m_nameBox[i].IsPress() == true)
				{
					iIndex = i;
				}
			}
		}

		for (i = 0; i < m_nameBox.Length; ++i)
		{
			if (iIndex == i)
			{
				continue;
			}

			m_nameBox[i].SetState( false, false );
		}
	}
	
	
	void OnGUI()
	{
		if(m_bEnable == false)
		{
			return;
		}
		Rect rectArea = new Rect();

		CheckGroup();

		for (int i = 0; i < m_nameBox.Length; ++i)
		{
			if (m_nameBox[i].m_bCurrentState == true)
			{
				if (i != m_iLastSelectName)
				{
					m_Size_W.SetPosition( m_arrayLastSize_W[ i ].x, m_arrayLastSize_W[ i ].y );
					m_Size_H.SetPosition( m_arrayLastSize_H[ i ].x, m_arrayLastSize_H[ i ].y );
					m_Size_R.SetPosition( m_arrayLastSize_R[ i ].x, m_arrayLastSize_R[ i ].y );

					m_color_B.SetColor( m_arrayLastColor_B[ i ] );
					m_color_F.SetColor( m_arrayLastColor_F[ i ] );

				}

				m_iLastSelectName = i;
				break;
			}
		}



		for ( int i = 0; i < m_SelectType.Length; ++i )
		{
			if ( m_SelectType[ i ].m_bCurrentState != m_arrayLastCurrentState_SelectType[ i ] )
			{
				if ( m_SelectType[ i ].m_bCurrentState == true )
				{
					SelectChange( i, ref m_SelectType, ref m_arrayLastCurrentState_SelectType );
					break;
				}
				else
				{
					m_SelectType[ i ].m_bCurrentState = true;
				}
			}
		}



		if ( m_SelectType[ 0 ].m_bCurrentState == true )
		{
			m_currentDisplayType = InputAlphaNum.DisplayAlphaType.Alapha_L;
			if ( m_iSelectIndex >= 26 )
			{
				m_iSelectIndex = 25;
			}
		}
		if ( m_SelectType[ 1 ].m_bCurrentState == true )
		{
			m_currentDisplayType = InputAlphaNum.DisplayAlphaType.Alapha_S;
			if ( m_iSelectIndex >= 26 )
			{
				m_iSelectIndex = 25;
			}
		}
		if ( m_SelectType[ 2 ].m_bCurrentState == true )
		{
			m_currentDisplayType = InputAlphaNum.DisplayAlphaType.Number;
			if ( m_iSelectIndex >= 22 )
			{
				m_iSelectIndex = 21;
			}
		}

		rectArea.width		= 46.0f * BaseControl.ScreenSizeRate_W();
		rectArea.height	= 46.0f * BaseControl.ScreenSizeRate_W();


		GUI_SelectTextArea(200.0f * BaseControl.ScreenSizeRate_W(), Screen.height - BaseControl.ScreenY(m_SelectType[0].transform.position.y + Mathf.Abs(m_SelectType[0].transform.position.y - m_SelectType[1].transform.position.y)), rectArea);

		DrawText();



		if (m_iSelectIndex >= 0)
		{
			GUI.color = m_colorBase;
			GUI.DrawTexture(m_arrayTextRect[m_iSelectIndex], m_textureSelect);
		}

		// 문자열 갱신은 Draw를 했을때만..
		string strResult;
		float fPosX;
		float fPosY;
		string strSave;


		for ( int i = 0; i < m_nameBox.Length; ++i )
		{
			if ( m_nameBox[ i ].m_bCurrentState == true )
			{

				strResult = string.Empty;
				fPosX = 0.0f;
				fPosY = 0.0f;
				
				if ( m_controlClear.IsPress() == true )
				{
					strResult = " ";
					m_iSelectIndex = -1;
					m_arrayTextData[ i ].m_strText = " ";
				}

				m_Size_W.GetPosition( ref fPosX, ref fPosY );
				fPosX += 80.0f;
				fPosX = 128.0f - fPosX;

				m_fWidth = 32.0f + (fPosX / 3.0f);

				m_Size_H.GetPosition( ref fPosX, ref fPosY );
				m_fHeight = 32.0f + (fPosY / 3.0f);


				switch ( m_currentDisplayType )
				{
					case DisplayAlphaType.Alapha_L:
						strResult = AlphaNum.g_AlphaNum.m_strAlpha_L;
						break;

					case DisplayAlphaType.Alapha_S:
						strResult = AlphaNum.g_AlphaNum.m_strAlpha_S;
						break;

					case DisplayAlphaType.Number:
						strResult = AlphaNum.g_AlphaNum.m_strAlpha_Number + AlphaNum.g_AlphaNum.m_strAlpha_Other;
						break;
				}

				if ( m_iSelectIndex >= 0 )
				{
					m_strSelect = strResult.Substring( m_arrayTextClickIndex[ m_iSelectIndex ], 1 );
				}
				else
				{
					m_strSelect = m_arrayTextData[ i ].m_strText;
				}

				

				m_arrayTextData[ i ].m_strText = m_strSelect;

				if ( m_arrayLastColor_F[ i ] != m_arrayTextData[ i ].m_colorF )
				{
					m_arrayTextData[ i ].m_colorF = m_color_F.m_selectedColor;
				}

				if ( m_arrayLastColor_B[ i ] != m_arrayTextData[ i ].m_colorB )
				{
					m_arrayTextData[ i ].m_colorB = m_color_B.m_selectedColor;
				}

				if ( m_fLastTextWidth != m_fWidth )
				{
					m_arrayTextData[ i ].m_fWdth = m_fWidth;
				}

				if ( m_fLastTextHeight != m_fHeight )
				{
					m_arrayTextData[ i ].m_fHeight = m_fHeight;
				}

				m_arrayTextData[ i ].m_iType = m_iCurrentType;

				if ( m_fLastTextRotate != m_Size_R.m_fAngle )
				{
					m_arrayTextData[ i ].m_fRotate = m_Size_R.m_fAngle;
				}

				m_arrayTextData[ i ].m_fX = m_nameBox[ i ].guiTexture.pixelInset.x;
				m_arrayTextData[ i ].m_fY = -m_nameBox[ i ].guiTexture.pixelInset.y;


				m_fLastTextWidth = m_fWidth;
				m_fLastTextHeight = m_fHeight;
				m_fLastTextRotate = m_Size_R.m_fAngle;

				m_Size_W.GetPosition( ref m_arrayLastSize_W[ i ].x, ref m_arrayLastSize_W[ i ].y );
				m_Size_H.GetPosition( ref m_arrayLastSize_H[ i ].x, ref m_arrayLastSize_H[ i ].y );
				m_Size_R.GetPosition( ref m_arrayLastSize_R[ i ].x, ref m_arrayLastSize_R[ i ].y );
				m_arrayLastColor_F[ i ] = m_color_F.m_selectedColor;
				m_arrayLastColor_B[ i ] = m_color_B.m_selectedColor;


				workRect = m_guiTextureSize.pixelInset;
				workRect.height = m_arrayTextData[ i ].m_fHeight;
				workRect.width = m_arrayTextData[ i ].m_fWdth;
				workRect.x = (m_guiTextureSize.pixelInset.width / 2.0f) - (workRect.width / 2.0f);
				workRect.y = -(workRect.height / 2.0f);

				// 현재 위치를 더해준다.
				workRect.x += BaseControl.ScreenX( m_guiTextureSize.transform.position.x );
				workRect.y += (Screen.height - BaseControl.ScreenY( m_guiTextureSize.transform.position.y )) - (m_guiTextureSize.guiTexture.pixelInset.height / 2.0f);


				strSave = m_arrayTextData[ i ].ToText();
				m_arrayTextData[ i ].FromText( strSave );

				AlphaNum.g_AlphaNum.DrawText(workRect, workRect.width * 0.65f, m_arrayTextData[ i ].m_iType, m_arrayTextData[ i ].m_fRotate, m_arrayTextData[ i ].m_colorF, m_arrayTextData[ i ].m_colorB, m_arrayTextData[ i ].m_strText);
			}
		}
	}
	
}
