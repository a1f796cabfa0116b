/*
 * Shows best-time rankings for one course at a time: the top five single-lap and three-lap times
 * across all characters. Each row is a DispRank holding a face texture, rank text, time text and a
 * name. DoAwake scales the layout numbers to the screen. DoStart ranks the current course, builds
 * the course-name text and hides every row. FinishOpenEffect lays out the rows, resets to course
 * 0, ranks it and shows everything. After that, each Next click advances to the following course,
 * wrapping to the first, and ranks again. CheckRapTime owns the ranking arrays and rebuilds them
 * on each call.
 */
using UnityEngine;

//*****************************************
//	[ 出走メンバーの情報 ]
//*****************************************
public class DispRank : DestroyerIt
{
	/// <summary>
	/// Rank and time texts get their layout from GUI_RankingInformation.InitControl; only their
	/// strings change afterwards through SetRank and SetTime.
	/// </summary>
	public NWText		m_nwRank;
	public NWText		m_nwTime;
	public NWTextName	m_nwName;
	/// <summary>
	/// The face rect before scaling. SetFace always scales from this rect and never from the
	/// current inset, so repeated calls don't compound.
	/// </summary>
	public Rect			m_rectBase;
	
	private void Awake ( ) {
		// A base with zero width or height is treated as unset, and the texture's current inset is
		// captured in its place.
		if ( m_rectBase.width == 0.0f || m_rectBase.height == 0.0f ) {
			m_rectBase = guiTexture.pixelInset;
		}	    
	}	
	
	//****************************
	//	[ 実施始め ]
	//****************************
	private void Start ( ) {
		m_nwName.InitData ( );
	}
	
	//******************************
	//  [ 顔を設定設定 ]
	//******************************
	public void SetFace ( int iFaceID , float fSize ) {
		Rect _rect;
		
		// Negative face IDs fall back to face 0.
		if ( iFaceID < 0 ) {
			iFaceID = 0;
		}
		
		guiTexture.texture = ObjectManage.g_ObjectManage.LoadFace ( iFaceID );
		// Position and size are scaled alike, so a base of (10, 20, 64, 64) at size 1.5 becomes
		// (15, 30, 96, 96).
		_rect = new Rect ( m_rectBase.x*fSize , m_rectBase.y*fSize , m_rectBase.width*fSize , m_rectBase.height*fSize );
		guiTexture.pixelInset = _rect;
	}
	
	//******************************
	//  [ 表示設定 ]
	//******************************
 	public void Show ( bool bShow ) {
		if ( bShow == true ) {
			m_nwRank.Enable ( );
			m_nwTime.Enable ( );
			
			for ( int _iLoopCount=0; _iLoopCount<m_nwName.m_arrayNWText.Length; _iLoopCount++ ) {
				m_nwName.m_arrayNWText[_iLoopCount].Enable ( );
			}
			// A shown row tints the face half grey at half alpha. A hidden row keeps its texture
			// but sets alpha to 0.
			guiTexture.color = new Color ( 0.5f , 0.5f , 0.5f , 0.5f );
		}else {
			m_nwRank.Disable ( );
			m_nwTime.Disable ( );
			
			for ( int _iLoopCount=0; _iLoopCount<m_nwName.m_arrayNWText.Length; _iLoopCount++ ) {
				m_nwName.m_arrayNWText[_iLoopCount].Disable ( );
			}
			guiTexture.color = new Color ( 0.0f , 0.0f , 0.0f , 0.0f );
		}
	}
	
	// ****************************
	//    [ 名前設定 ]
	// ****************************
	public void SetName ( ref NWTextData[] arrayName ) {
		// Name segment i goes into name slot i. The Y offset is screen height minus (inset y + 16
		// scaled by the width rate + the object's screen Y), flipping the vertical axis. It is the
		// same value on every pass.
		for ( int _iLoopCount=0; _iLoopCount<arrayName.Length; _iLoopCount++ ) {
			m_nwName.SetData ( _iLoopCount , ref arrayName[_iLoopCount] );
			m_nwName.SetRealOffsetY ( BaseControl.ScreenHeight - ( guiTexture.pixelInset.y + 16.0f * BaseControl.ScreenSizeRate_W() + BaseControl.ScreenY ( gameObject.transform.position.y ) ) );
		}
	}
	
	//******************************
	//    [ TIME情報格納 ]
	//******************************
	public void SetTime ( string strData ) {
		// Only the string changes; colours and layout stay as InitControl set them.
		m_nwTime.m_nwTextData.m_strText = strData;
	}
	
	//******************************
	//    [ RANK情報格納 ]
	//******************************
	public void SetRank ( string strData ) {
		m_nwRank.m_nwTextData.m_strText = strData;
	}	
}

public class GUI_RankingInformation : GUI_Base
{
	/// <summary>
	/// Only Next is read, in CheckNextButton.
	/// </summary>
	private const int		Button_Back				= 0;
	private const int		Button_Next				= 1;
	
	/// <summary>
	/// Index into m_arrayGUITexture of the texture that shows the selected course's picture.
	/// </summary>
	private const int		CourseGraphic			= 1;
	
	// *****************************	初期化データ
	public DispRank[]		m_arrayDispRank_Lap1;
	/// <summary>
	/// Lap1 rows show single-lap best times and Lap3 rows three-lap best times; CheckRapTime fills
	/// both. The World arrays are only shown, hidden and destroyed in this class.
	/// </summary>
	public DispRank[]		m_arrayDispRank_Lap3;
	
	public DispRank[]		m_arrayDispRank_World_Lap1;
	public DispRank[]		m_arrayDispRank_World_Lap3;
	
	public NWText			m_nwTextCourseName;
	
	/// <summary>
	/// Name size per row index, applied to the Lap1 and Lap3 row at that index.
	/// </summary>
	public float[]			m_arrayNamaSize;
	
	/// <summary>
	/// The rank and time layout arrays run parallel, one entry per row index. DoAwake scales the
	/// position, size and offset arrays in place.
	/// </summary>
	public Color[]			m_arrayTextColorF_Rank;
	public Color[]			m_arrayTextColorB_Rank;
	public float[]			m_arrayText_X_Rank;
	public float[]			m_arrayText_Y_Rank;
	public float[]			m_arrayText_Width_Rank;
	public float[]			m_arrayText_Height_Rank;
	public float[]			m_arrayText_Offset_Rank;
	public string[]			m_arrayText_Text_Rank;
	
	public Color[]			m_arrayTextColorF_Time;
	public Color[]			m_arrayTextColorB_Time;
	public float[]			m_arrayText_X_Time;
	public float[]			m_arrayText_Y_Time;
	public float[]			m_arrayText_Width_Time;
	public float[]			m_arrayText_Height_Time;
	public float[]			m_arrayText_Offset_Time;
	public string[]			m_arrayText_Text_Time;
	
	// ***************************** 制御データ
	public float[]			m_arrayLapTime3_Time;
	/// <summary>
	/// Ranking results ordered from fastest time. Each ID array pairs with its time array and holds
	/// a character index, or -1 where no time has filled the slot.
	/// </summary>
	public int[]			m_arrayLapTime3_CharacterID;
	public float[]			m_arrayLapTime1_Time;
	public int[]			m_arrayLapTime1_CharacterID;
	
	/// <summary>
	/// Indexes the stage name and texture arrays and each character's m_arrayStageParam.
	/// </summary>
	public int				m_iNowSelectCourse;

	// ***************************** 初期化

	// *************************************************
	// 
	// 情報の初期化    
	//
	// *************************************************
	public override void DoAwake ( ) {
		int	_iLoopCount;
		
		// The loop bound comes from m_arrayText_X_Rank, so the other nine arrays must be at least
		// as long. The multiply is in place, so x 100 at a rate of 1.5 becomes 150, and a second
		// call would make it 225.
		for ( _iLoopCount=0; _iLoopCount<m_arrayText_X_Rank.Length; _iLoopCount++ ) {
			m_arrayText_X_Rank[_iLoopCount]			*= BaseControl.ScreenSizeRate_W();
			m_arrayText_Y_Rank[_iLoopCount]			*= BaseControl.ScreenSizeRate_W();
			m_arrayText_Width_Rank[_iLoopCount]		*= BaseControl.ScreenSizeRate_W();
			m_arrayText_Height_Rank[_iLoopCount]	*= BaseControl.ScreenSizeRate_W();
			m_arrayText_Offset_Rank[_iLoopCount]	*= BaseControl.ScreenSizeRate_W();
			
			m_arrayText_X_Time[_iLoopCount]			*= BaseControl.ScreenSizeRate_W();
			m_arrayText_Y_Time[_iLoopCount]			*= BaseControl.ScreenSizeRate_W();
			m_arrayText_Width_Time[_iLoopCount]		*= BaseControl.ScreenSizeRate_W();
			m_arrayText_Height_Time[_iLoopCount]	*= BaseControl.ScreenSizeRate_W();
			m_arrayText_Offset_Time[_iLoopCount]	*= BaseControl.ScreenSizeRate_W();
		}
	}

	// *************************************************
	// 
	// 情報の破棄    
	//
	// *************************************************
	public override void DestroyIt ( )
	{
		int	_iLoopCount;
	    // Each entry is null-checked before its DestroyIt, but the arrays themselves must exist.
	    for ( _iLoopCount=0; _iLoopCount<m_arrayDispRank_Lap1.Length; _iLoopCount++ ) {
	    	if ( m_arrayDispRank_Lap1[_iLoopCount] != null ) {
		    	m_arrayDispRank_Lap1[_iLoopCount].DestroyIt ( );
		    }
		    m_arrayDispRank_Lap1[_iLoopCount] = null;
	    }
	    m_arrayDispRank_Lap1 = null;
	    
	    for ( _iLoopCount=0; _iLoopCount<m_arrayDispRank_Lap3.Length; _iLoopCount++ ) {
	    	if ( m_arrayDispRank_Lap3[_iLoopCount] != null ) {
		    	m_arrayDispRank_Lap3[_iLoopCount].DestroyIt ( );
	    	}
		    m_arrayDispRank_Lap3[_iLoopCount] = null;
	    }
	    m_arrayDispRank_Lap3 = null;
	    
	    for ( _iLoopCount=0; _iLoopCount<m_arrayDispRank_World_Lap1.Length; _iLoopCount++ ) {
	    	if ( m_arrayDispRank_World_Lap1[_iLoopCount] != null ) {
			    m_arrayDispRank_World_Lap1[_iLoopCount].DestroyIt ( );
		    }
	    	m_arrayDispRank_World_Lap1[_iLoopCount] = null;
	    }
	    m_arrayDispRank_World_Lap1 = null;
	    
	    for ( _iLoopCount=0; _iLoopCount<m_arrayDispRank_World_Lap3.Length; _iLoopCount++ ) {
	    	if ( m_arrayDispRank_World_Lap3[_iLoopCount] != null ) {
			    m_arrayDispRank_World_Lap3[_iLoopCount].DestroyIt ( );
		    }
	    	m_arrayDispRank_World_Lap3[_iLoopCount] = null;
	    }
	    m_arrayDispRank_World_Lap3 = null;
	    
	    // The course name text is destroyed without a null check.
	    m_nwTextCourseName.DestroyIt ( );
	    m_nwTextCourseName = null;

	    m_arrayNamaSize		= null;

		m_arrayTextColorF_Rank		= null;
		m_arrayTextColorB_Rank		= null;
		m_arrayText_X_Rank			= null;
		m_arrayText_Y_Rank			= null;
		m_arrayText_Width_Rank		= null;
		m_arrayText_Height_Rank		= null;
		m_arrayText_Offset_Rank		= null;
		m_arrayText_Text_Rank		= null;
		
		m_arrayTextColorF_Time		= null;
		m_arrayTextColorB_Time		= null;
		m_arrayText_X_Time			= null;
		m_arrayText_Y_Time			= null;
		m_arrayText_Width_Time		= null;
		m_arrayText_Height_Time		= null;
		m_arrayText_Offset_Time		= null;
		m_arrayText_Text_Time		= null;

		m_arrayLapTime3_Time		= null;
		m_arrayLapTime3_CharacterID	= null;
		m_arrayLapTime1_Time		= null;
		m_arrayLapTime1_CharacterID	= null;
		
		// The base teardown runs last.
		base.DestroyIt ( );
	}
	
	// *************************************************
	// 
	// ラップタイムのチェック    
	//
	// *************************************************
	private void CheckRapTime ( int iCount ) {
		int		_iLoopCount;
		int		_iLoopCount2;
		int		_iLoopCount3;
		int		_iLoopCount4;
		float	_fTempTime;
		
		// アレイ作成
		m_arrayLapTime3_Time		= new float[iCount];
		m_arrayLapTime3_CharacterID	= new int[iCount];
		m_arrayLapTime1_Time		= new float[iCount];
		m_arrayLapTime1_CharacterID	= new int[iCount];
		
		// アレイ初期化
		for ( _iLoopCount=0; _iLoopCount<iCount; _iLoopCount++ ) {
			// 9999.9 marks an empty slot: any smaller time displaces it, and a time of 9999.9 or
			// more never enters.
			m_arrayLapTime3_Time[_iLoopCount]		= 9999.9f;
			m_arrayLapTime3_CharacterID[_iLoopCount]	= -1;
			
			m_arrayLapTime1_Time[_iLoopCount]		= 9999.9f;
			m_arrayLapTime1_CharacterID[_iLoopCount]	= -1;
		}

		// ソート開始
		for ( _iLoopCount=0; _iLoopCount<MasterControl.g_MasterControl.m_arrayCharacterParam.Length; _iLoopCount++ ) {
			// 3周
			for ( _iLoopCount2=0; _iLoopCount2<MasterControl.g_MasterControl.m_arrayCharacterParam[_iLoopCount].m_arrayStageParam[m_iNowSelectCourse].m_arrayBestLap3.Length; _iLoopCount2++ ) {
				_fTempTime = MasterControl.g_MasterControl.m_arrayCharacterParam[_iLoopCount].m_arrayStageParam[m_iNowSelectCourse].m_arrayBestLap3[_iLoopCount2];
				// Characters NextCharacterID_1 and NextCharacterID_2 get 50 seconds added before
				// ranking. The adjusted value is what gets stored and shown.
				if ( _iLoopCount == MasterControl.NextCharacterID_1 || _iLoopCount == MasterControl.NextCharacterID_2 ) {
					_fTempTime += 50.0f;
				}

				for ( _iLoopCount3=0; _iLoopCount3<iCount; _iLoopCount3++ ) {
					// The time goes into the first slot holding a strictly greater time. Later
					// entries shift down one and the last drops off, so [30, 40, 9999.9] with 35
					// becomes [30, 35, 40]. Equal times land after existing ones, so earlier
					// characters keep ties.
					if ( m_arrayLapTime3_Time[_iLoopCount3] > _fTempTime ) {
						// 一つずつずらす
						for( _iLoopCount4 = iCount - 1 ; _iLoopCount4 > _iLoopCount3 ;  _iLoopCount4-- ){
							m_arrayLapTime3_Time[_iLoopCount4]			= m_arrayLapTime3_Time[_iLoopCount4-1];
							m_arrayLapTime3_CharacterID[_iLoopCount4]	= m_arrayLapTime3_CharacterID[_iLoopCount4-1];
						}
						
						m_arrayLapTime3_Time[_iLoopCount3]			= _fTempTime;
						m_arrayLapTime3_CharacterID[_iLoopCount3]	= _iLoopCount;
						break;
					}
				}
			}
			
			// 一周
			for ( _iLoopCount2=0; _iLoopCount2<MasterControl.g_MasterControl.m_arrayCharacterParam[_iLoopCount].m_arrayStageParam[m_iNowSelectCourse].m_arrayNonCrashBestTime.Length; _iLoopCount2++ ) {
				_fTempTime = MasterControl.g_MasterControl.m_arrayCharacterParam[_iLoopCount].m_arrayStageParam[m_iNowSelectCourse].m_arrayNonCrashBestTime[_iLoopCount2];
				if ( _iLoopCount == MasterControl.NextCharacterID_1 || _iLoopCount == MasterControl.NextCharacterID_2 ) {
					_fTempTime += 50.0f;
				}

				for ( _iLoopCount3=0; _iLoopCount3<iCount; _iLoopCount3++ ) {
					if ( m_arrayLapTime1_Time[_iLoopCount3] > _fTempTime ) {
						// 一つずつずらす
						for( _iLoopCount4 = iCount - 1 ; _iLoopCount4 > _iLoopCount3 ;  _iLoopCount4-- ){
							m_arrayLapTime1_Time[_iLoopCount4]			= m_arrayLapTime1_Time[_iLoopCount4-1];
							m_arrayLapTime1_CharacterID[_iLoopCount4]	= m_arrayLapTime1_CharacterID[_iLoopCount4-1];
						}
						
						m_arrayLapTime1_Time[_iLoopCount3]			= _fTempTime;
						m_arrayLapTime1_CharacterID[_iLoopCount3]	= _iLoopCount;
						break;
					}
				}
			}
		}
		
		// 設定
		for ( _iLoopCount=0; _iLoopCount<iCount; _iLoopCount++ ) {
			m_arrayDispRank_Lap1[_iLoopCount].SetFace ( MasterControl.g_MasterControl.m_arrayCharacterParam[m_arrayLapTime1_CharacterID[_iLoopCount]].m_iFaceTextureID , BaseControl.ScreenSizeRate_W() );
			m_arrayDispRank_Lap1[_iLoopCount].SetTime ( BaseControl.GetTimeText ( m_arrayLapTime1_Time[_iLoopCount] ) + "s" );
			m_arrayDispRank_Lap1[_iLoopCount].SetName ( ref MasterControl.g_MasterControl.m_arrayCharacterParam[m_arrayLapTime1_CharacterID[_iLoopCount]].m_arrayName );

			m_arrayDispRank_Lap3[_iLoopCount].SetFace ( MasterControl.g_MasterControl.m_arrayCharacterParam[m_arrayLapTime3_CharacterID[_iLoopCount]].m_iFaceTextureID , BaseControl.ScreenSizeRate_W() );
			m_arrayDispRank_Lap3[_iLoopCount].SetTime ( BaseControl.GetTimeText ( m_arrayLapTime3_Time[_iLoopCount] ) + "s" );
			m_arrayDispRank_Lap3[_iLoopCount].SetName ( ref MasterControl.g_MasterControl.m_arrayCharacterParam[m_arrayLapTime3_CharacterID[_iLoopCount]].m_arrayName );
		}
	}

	// ****************************************
	// 
	// 開始処理
	//
	// ****************************************
	public override void FinishOpenEffect ( ) {
		// Layout runs before ranking so that the rows' text objects are set up before SetTime and
		// SetName write into them.
		InitControl ( );
	    
	    // The screen always opens on course 0, whatever DoStart ranked.
	    m_iNowSelectCourse = 0;
		CheckRapTime ( 5 );
		
		m_arrayGUITexture[CourseGraphic].texture	= MasterControl.g_MasterControl.m_arrayStageTexture[m_iNowSelectCourse];
	    m_nwTextCourseName.m_nwTextData.m_strText	= MasterControl.g_MasterControl.m_arrayStageName[m_iNowSelectCourse];
	    // The course name is placed from its own transform; subtracting from Screen.height flips
	    // the vertical axis.
	    m_nwTextCourseName.m_fCurrentOffsetX		= BaseControl.ScreenX ( m_nwTextCourseName.gameObject.transform.position.x );
	    m_nwTextCourseName.m_fCurrentOffsetY		= Screen.height - BaseControl.ScreenY ( m_nwTextCourseName.gameObject.transform.position.y );
		ShowControls ( true );
	}

	// ****************************************
	// 
	// 開始処理
	//
	// ****************************************
	public override void DoStart ( )
	{
		// Ranks whatever course m_iNowSelectCourse holds at this point. It then builds the
		// course-name text and hides everything until FinishOpenEffect shows it.
		int	_iCheckCount = 5;
		NWTextData				_nwTextData;
		
		CheckRapTime ( _iCheckCount );
	    
	    _nwTextData = new NWTextData();
	    // These character sizes are fixed numbers, not multiplied by ScreenSizeRate_W as the row
	    // texts are.
	    _nwTextData.SetText ( MasterControl.g_MasterControl.m_arrayStageName[m_iNowSelectCourse]	// 文字列
														, 3
														, 0 
														, 32																//  文字 一文字の高さ
														, 48																//  文字 一文字の幅
														, 0
														, 0
														, 12																//  文字 一行の最大高さ
													);
	                                                    
	    m_nwTextCourseName.SetData ( ref _nwTextData );
	    m_nwTextCourseName.m_nwTextData.SetColor_F ( 1.0f , 1.0f , 1.0f , 1.0f );
	    m_nwTextCourseName.m_nwTextData.SetColor_B ( 0.0f , 0.0f , 0.0f , 1.0f );

		ShowControls ( false );
	}
	
	// ****************************************
	// 
	// 出走AI フレームの表示/非表示
	//
	// ****************************************
	public void ShowControls ( bool bShow ) {
		// All four row groups follow bShow. The course name uses its m_bEnable flag rather than
		// Enable or Disable.
		int	_iLoopCount;
		
		// 1周目
		for ( _iLoopCount=0; _iLoopCount<m_arrayDispRank_Lap1.Length; _iLoopCount++ ) {
			m_arrayDispRank_Lap1[_iLoopCount].Show ( bShow );
		}
	    
	    // 3周目
		for ( _iLoopCount=0; _iLoopCount<m_arrayDispRank_Lap3.Length; _iLoopCount++ ) {
			m_arrayDispRank_Lap3[_iLoopCount].Show ( bShow );
		}

	    for ( _iLoopCount=0; _iLoopCount<m_arrayDispRank_World_Lap1.Length; _iLoopCount++ ) {
	    	m_arrayDispRank_World_Lap1[_iLoopCount].Show ( bShow );
	    }
	    
	    // ワールドレコード
		for ( _iLoopCount=0; _iLoopCount<m_arrayDispRank_World_Lap3.Length; _iLoopCount++ ) {
			m_arrayDispRank_World_Lap3[_iLoopCount].Show ( bShow );
		}
		
		// コース名表示
	    m_nwTextCourseName.m_bEnable = bShow;
	}
	
	/// <summary>
	/// Builds one rank layout and one time layout per row index and applies them to both the Lap1
	/// and the Lap3 row at that index, so the two columns match. The loop runs over Lap1, so Lap3
	/// and every layout array need at least as many entries.
	/// </summary>
	private void InitControl ( ) {
		int	_iLoopCount;

		NWTextData	_nwTextDataRank;
		NWTextData	_nwTextDataTime;
		
		_nwTextDataRank = new NWTextData();
		_nwTextDataTime = new NWTextData();

		for ( _iLoopCount=0; _iLoopCount<m_arrayDispRank_Lap1.Length; _iLoopCount++ ) {
			_nwTextDataRank.SetText ( m_arrayText_Text_Rank[_iLoopCount]	// 文字列
											, 3
											, 3
											, m_arrayText_Width_Rank[_iLoopCount]							//  文字 一文字の高さ
											, m_arrayText_Height_Rank[_iLoopCount]							//  文字 一文字の幅
											, m_arrayText_X_Rank[_iLoopCount]
											, m_arrayText_Y_Rank[_iLoopCount]	
											, m_arrayText_Offset_Rank[_iLoopCount]							//  文字 一行の最大高さ
										);
			_nwTextDataRank.m_colorF = m_arrayTextColorF_Rank[_iLoopCount];
			_nwTextDataRank.m_colorB = m_arrayTextColorB_Rank[_iLoopCount];
			
			// The initial time string comes from m_arrayText_Text_Time and is replaced by SetTime
			// whenever CheckRapTime runs.
			_nwTextDataTime.SetText ( m_arrayText_Text_Time[_iLoopCount]	// 文字列
											, 3
											, 0 
											, m_arrayText_Width_Time[_iLoopCount]							//  文字 一文字の高さ
											, m_arrayText_Height_Time[_iLoopCount]							//  文字 一文字の幅
											, m_arrayText_X_Time[_iLoopCount]
											, m_arrayText_Y_Time[_iLoopCount]	
											, m_arrayText_Offset_Time[_iLoopCount]							//  文字 一行の最大高さ
										);
			_nwTextDataTime.m_colorF = m_arrayTextColorF_Time[_iLoopCount];
			_nwTextDataTime.m_colorB = m_arrayTextColorB_Time[_iLoopCount];
			
			m_arrayDispRank_Lap1[_iLoopCount].m_nwRank.SetData ( ref _nwTextDataRank );
			m_arrayDispRank_Lap3[_iLoopCount].m_nwRank.SetData ( ref _nwTextDataRank );
			
			m_arrayDispRank_Lap1[_iLoopCount].m_nwTime.SetData ( ref _nwTextDataTime );
			m_arrayDispRank_Lap3[_iLoopCount].m_nwTime.SetData ( ref _nwTextDataTime );
			
			// Offsets are taken from each text object's position after its data is set.
			m_arrayDispRank_Lap1[_iLoopCount].m_nwRank.CurrentOffsetFromPosition ( );
			m_arrayDispRank_Lap3[_iLoopCount].m_nwRank.CurrentOffsetFromPosition ( );
			m_arrayDispRank_Lap1[_iLoopCount].m_nwTime.CurrentOffsetFromPosition ( );
			m_arrayDispRank_Lap3[_iLoopCount].m_nwTime.CurrentOffsetFromPosition ( );
			
			// The name sits right of the face at the row's screen X + inset x + 1.5 inset widths.
			// A row at x 100 with inset x -32 and width 64 gives 164. Vertically it uses the
			// flipped row Y plus inset y minus half the inset height.
			m_arrayDispRank_Lap1[_iLoopCount].m_nwName.SetRealOffsetXY ( 
				BaseControl.ScreenX ( m_arrayDispRank_Lap1[_iLoopCount].transform.position.x ) + m_arrayDispRank_Lap1[_iLoopCount].guiTexture.pixelInset.width*1.5f + m_arrayDispRank_Lap1[_iLoopCount].guiTexture.pixelInset.x
				, Screen.height - BaseControl.ScreenY ( m_arrayDispRank_Lap1[_iLoopCount].transform.position.y ) + m_arrayDispRank_Lap1[_iLoopCount].guiTexture.pixelInset.y - m_arrayDispRank_Lap1[_iLoopCount].guiTexture.pixelInset.height*0.5f );
			
			m_arrayDispRank_Lap3[_iLoopCount].m_nwName.SetRealOffsetXY ( 
				BaseControl.ScreenX ( m_arrayDispRank_Lap3[_iLoopCount].transform.position.x ) + m_arrayDispRank_Lap3[_iLoopCount].guiTexture.pixelInset.width*1.5f + m_arrayDispRank_Lap3[_iLoopCount].guiTexture.pixelInset.x
				, Screen.height - BaseControl.ScreenY ( m_arrayDispRank_Lap3[_iLoopCount].transform.position.y ) + m_arrayDispRank_Lap3[_iLoopCount].guiTexture.pixelInset.y - m_arrayDispRank_Lap3[_iLoopCount].guiTexture.pixelInset.height*0.5f );

			// Name size is set per row, after positioning.
			m_arrayDispRank_Lap1[_iLoopCount].m_nwName.SetSize ( m_arrayNamaSize[_iLoopCount] );
			m_arrayDispRank_Lap3[_iLoopCount].m_nwName.SetSize ( m_arrayNamaSize[_iLoopCount] );
		}	
	}
	
	private void CheckNextButton ( ) {
		if ( m_arrayControl[Button_Next].IsClick ( ) == true ) {
			// The course wraps at the stage name count, so with 4 stages course 3 goes to 0.
			// m_arrayStageTexture must be at least as long as m_arrayStageName. The ranking,
			// picture and name update, while the name keeps its position.
			m_iNowSelectCourse++;
			if ( m_iNowSelectCourse >= MasterControl.g_MasterControl.m_arrayStageName.Length ) {
				m_iNowSelectCourse = 0;
			}
			
			CheckRapTime ( 5 );
			
			m_arrayGUITexture[CourseGraphic].texture	= MasterControl.g_MasterControl.m_arrayStageTexture[m_iNowSelectCourse];
	    	m_nwTextCourseName.m_nwTextData.m_strText	= MasterControl.g_MasterControl.m_arrayStageName[m_iNowSelectCourse];
		}
	}
	
	// ****************************************
	// 
	// 実行
	//
	// ****************************************
	public override void DoGUI ( )
	{
		// ボタンの実行
		CheckNextButton ( );
	}
}
