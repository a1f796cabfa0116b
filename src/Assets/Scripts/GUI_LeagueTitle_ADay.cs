/*
 * Shows the title card for one day of a league stage: the stage map animation, the stage name, the
 * day label, and the list of racers in the current race's group, each with a user, rival or other
 * marker. DoStart scales the inspector text rectangles to the screen once. FinishOpenEffect then
 * creates the map animation and calls Update_DispData, which fills the racer rows and button
 * states before laying out the text. The current league stage index drives everything: divided by
 * 4 it picks the stage, and modulo 4 it picks the day. Of the buttons, only Next is polled, and a
 * click ends the screen with Button_Next as the exit code.
 */
using UnityEngine;

public class GUI_LeagueTitle_ADay : GUI_Base
{

	//**************************
	//	[ ボタンID ]
	//**************************
	private const int		Button_Back				= 0;
	/// <summary>
	/// Button IDs index m_arrayControl from GUI_Base. Play and Watch are only enabled or disabled
	/// by SetRacerData; no click on them is read here.
	/// </summary>
	private const int		Button_Next				= 1;
	private const int		Button_Play				= 2;
	private const int		Button_Watch			= 3;

	/// <summary>
	/// View IDs index m_arrayNwText. Entries 0 to 5 are labels with their own rect, type and
	/// colours. Entries 6 to 10 are data texts that borrow the rect and colours of the label five
	/// slots below, so View_Day_Data (6) uses rect 1, which is View_Day's. View_MapName has no data
	/// partner.
	/// </summary>
	private const int		View_MapName			= 0;
	private const int		View_Day				= 1;
	private const int		View_Point				= 2;
	private const int		View_Ranking			= 3;
	private const int		View_TotalPoint			= 4;
	private const int		View_TotalRanking		= 5;
	private const int		View_Day_Data			= 6;
	private const int		View_Point_Data			= 7;
	private const int		View_Ranking_Data		= 8;
	private const int		View_TotalPoint_Data	= 9;
	private const int		View_TotalRanking_Data	= 10;

	//**************************
	//	[ データ定義 ]
	//**************************
	public totalLineData[]			m_arrayTotalLineData;
	/// <summary>
	/// Created only in FinishOpenEffect, so it is null before then; that is why DestroyIt checks
	/// it.
	/// </summary>
	public AnimatedGUITexture		m_guiTextureMap;
	public NWText[]					m_arrayNwText;
	/// <summary>
	/// One rect per label (indices 0 to 5), which the data texts reuse. DoStart overwrites each
	/// rect with its screen-scaled value, and UpateTextData reads the scaled values.
	/// </summary>
	public Rect[]					m_arrayText_Rect;
	public int[]					m_arrayText_Type;
	public Color[]					m_arrayText_ColorF;
	public Color[]					m_arrayText_ColorB;

	/// <summary>
	/// One marker per racer row, parallel to m_arrayTotalLineData. m_arrayTypeTexture holds the
	/// marker images: slot 0 for the user, 1 for rivals, 2 for everyone else.
	/// </summary>
	public AnimatedGUITexture[]		m_arrayTypeAnimationTexture;
	public Texture[]				m_arrayTypeTexture;

	//**************************
	//	[ 開始 ]
	//**************************
	public override void DoAwake ( ) {	
	}
	
	//**************************
	//	[ 終了 ]
	//**************************
	public override void DestroyIt ( ) {
		int	_iLoopCount;

		// Each line entry must be non-null here; its own DestroyIt runs before the reference is
		// dropped.
		for ( _iLoopCount=0; _iLoopCount<m_arrayTotalLineData.Length; _iLoopCount++ ) {
			m_arrayTotalLineData[_iLoopCount].DestroyIt ( );
			m_arrayTotalLineData[_iLoopCount] = null;
		}
		m_arrayTotalLineData = null;
		
		// The map exists only if FinishOpenEffect has run, so it is checked before being
		// destroyed.
		if ( m_guiTextureMap != null ) {
			m_guiTextureMap.DestroyIt ( );
		}
		m_guiTextureMap = null;
		
		for ( _iLoopCount=0; _iLoopCount<m_arrayNwText.Length; _iLoopCount++ ) {
			m_arrayNwText[_iLoopCount].DestroyIt ( );
			m_arrayNwText[_iLoopCount] = null;
		}
		m_arrayNwText = null;

		for ( _iLoopCount=0; _iLoopCount<m_arrayTypeAnimationTexture.Length; _iLoopCount++ ) {
			m_arrayTypeAnimationTexture[_iLoopCount].DestroyIt ( );
			m_arrayTypeAnimationTexture[_iLoopCount] = null;
		}
		m_arrayTypeAnimationTexture = null;
		
		// These are plain Texture references, so they are only cleared and not passed through
		// DestroyIt.
		for ( _iLoopCount=0; _iLoopCount<m_arrayTypeTexture.Length; _iLoopCount++ ) {
			m_arrayTypeTexture[_iLoopCount] = null;
		}
		m_arrayTypeTexture = null;
		
		m_arrayText_Rect = null;
		m_arrayText_Type = null;
		m_arrayText_ColorF = null;
		m_arrayText_ColorB = null;
			
		// The base teardown runs last, after this class's own members are released.
		base.DestroyIt ( );
	}

	//**************************
	//	[ 開始 ]
	//**************************
	public override void DoStart ( ) {
		// Scaling is done in place, so each call would multiply the stored rects again; it must
		// run once, before any text layout.
		for ( int _iLoopCount=0; _iLoopCount<m_arrayText_Rect.Length; _iLoopCount++ ) {
			m_arrayText_Rect[_iLoopCount] = BaseControl.ScreenSize ( m_arrayText_Rect[_iLoopCount] );
		}
	}

	//**************************
	//	[ 実施時間処理 ]
	//**************************
	public override void DoGUI ( ) {
		// Next is the only button handled per frame; its ID doubles as the exit code handed to
		// SetExit.
		if ( m_arrayControl[Button_Next].IsClick ( ) == true ) {
			SetExit ( Button_Next );
		}
	}

	//**************************
	//	[ 開始 ]
	//**************************
	public override void FinishOpenEffect ( ) {
		// Stage index divided by 4 selects the map, so league stage 6 shows map 1. The inset is
		// scaled to the screen and then shrunk to 85%.
		m_guiTextureMap = ObjectManage.g_ObjectManage.CreateStageAnimation ( MasterControl.g_MasterControl.m_raceManage.m_iCurrentLeagueStage/4 , new Vector3 ( 0.05f , 0.4f , 0.1f ) );
		m_guiTextureMap.guiTexture.pixelInset = BaseControl.GetMulRect ( BaseControl.ScreenSize ( m_guiTextureMap.guiTexture.pixelInset ) , 0.85f );
		m_guiTextureMap.SetAnimationCount ( -1 , 0 , 0 );
		
		Update_DispData ( );
	}

	//**************************
	//	[ AIデータの更新 ]
	//**************************
	public void Update_DispData ( ) {
		// Rows and buttons are filled first, then text. The two steps write to different fields,
		// so neither depends on the other's result.
		SetRacerData ( );
		
		UpateTextData ( );
	}
	
	//**************************
	//	[ テキストデータの更新 ]
	//**************************
	private void UpateTextData ( ) {
		int	_iLoopCount;
		NWTextData				_nwTextData;
		
		_nwTextData = new NWTextData();
		// One NWTextData instance is reused for every entry, and every field the entry needs is
		// set again on each pass.
		for ( _iLoopCount=0; _iLoopCount<m_arrayNwText.Length; _iLoopCount++ ) {
			int		_iOffset;
			int		_iTextType;
			float	_fOffsetAdd;

			_iOffset = _iLoopCount;

			// Data entries use the label rect five slots lower, so entry 8 (View_Ranking_Data)
			// uses rect 3. Day data gets type 3 and all other data type 2. Each is raised by an
			// eighth of the rect height, so a 40-pixel rect moves the text up 5 pixels.
			if ( View_Day_Data <= _iLoopCount ) {
				_iOffset -= 5;

				if ( _iLoopCount == View_Day_Data ) {
					_iTextType = 3;
				}else {
					_iTextType = 2;
				}

				_fOffsetAdd = -1.0f * ( m_arrayText_Rect[_iOffset].height * 0.125f );
			}else {
				// Labels take their type from the inspector array and sit exactly at their rect's
				// x and y.
				_iTextType = m_arrayText_Type[_iLoopCount];
				_fOffsetAdd = 0.0f;
			}

			// Every entry starts with an empty string; the map name and day strings are filled in
			// after the loop. Position offsets are passed as 0 because position is set on the
			// NWText right after. The last value, 0.4 of the width, is the same factor used below
			// to measure the day label.
			_nwTextData.SetText ( string.Empty														//  文字列
								, _iTextType
								, 0 
								, m_arrayText_Rect[_iOffset].width																//  文字 一文字の高さ
								, m_arrayText_Rect[_iOffset].height                                                              //  文字 一文字の幅
								, 0
								, 0
								, m_arrayText_Rect[_iOffset].width*0.4f     													//  文字 一行の最大高さ (変更)
							);

			_nwTextData.m_colorF = m_arrayText_ColorF[_iOffset];
			_nwTextData.m_colorB = m_arrayText_ColorB[_iOffset];
			
			m_arrayNwText[_iLoopCount].SetData ( ref _nwTextData );
			m_arrayNwText[_iLoopCount].m_fCurrentOffsetX = m_arrayText_Rect[_iOffset].x;
			m_arrayNwText[_iLoopCount].m_fCurrentOffsetY = m_arrayText_Rect[_iOffset].y + _fOffsetAdd;
			m_arrayNwText[_iLoopCount].Enable ( );
		}
		
		// Same divide by 4 as the map, so the stage name always matches the map shown.
		m_arrayNwText[View_MapName].m_nwTextData.m_strText 	= MasterControl.g_MasterControl.m_arrayStageName[MasterControl.g_MasterControl.m_raceManage.m_iCurrentLeagueStage/4];

		// The fourth day of each stage (stage modulo 4 equal to 3) reads "Final " with no number.
		// Other days read "Day " followed by modulo 4 plus 1, so stage 5 shows "Day 2". Either way
		// the number is pushed right by label length × 0.4 × label width: "Day " is 4 characters,
		// so with a 20-pixel width it moves 32 pixels, and "Final " moves 48. The += adds to the x
		// just reset in the loop, so repeated calls don't drift.
		if ( MasterControl.g_MasterControl.m_raceManage.m_iCurrentLeagueStage%4 == 3 && MasterControl.g_MasterControl.m_raceManage.m_iCurrentLeagueStage != 0 ) {
			m_arrayNwText[View_Day].m_nwTextData.m_strText		= "Final ";
			
			m_arrayNwText[View_Day_Data].m_fCurrentOffsetX		+= m_arrayText_Rect[View_Day].width * 0.4f * m_arrayNwText[View_Day].m_nwTextData.m_strText.Length;
		}else {
			m_arrayNwText[View_Day].m_nwTextData.m_strText		= "Day ";
			
			m_arrayNwText[View_Day_Data].m_fCurrentOffsetX		+= m_arrayText_Rect[View_Day].width * 0.4f * m_arrayNwText[View_Day].m_nwTextData.m_strText.Length;
			m_arrayNwText[View_Day_Data].m_nwTextData.m_strText	= (MasterControl.g_MasterControl.m_raceManage.m_iCurrentLeagueStage%4 + 1).ToString ( );
		}
	}

	//**************************
	//	[ レーサーデータの設定 ]
	//**************************
	private void SetRacerData ( ) {
		bool	_bPlayerOn = false;
		int		_iLoopCount;
		int		_iLeagueIndex;
		int		_iCharacterID;
		string	_strData;
		
		// Current race 0, 1 and 2 pick group 1, 2 and 3 of the current stage's result. Any other
		// value updates no rows, and the buttons then take the "user not in group" state. The
		// three cases differ only in the group array, so a change to one belongs in all three.
		switch ( MasterControl.g_MasterControl.m_raceManage.m_arrayStageResult[MasterControl.g_MasterControl.m_raceManage.m_iCurrentLeagueStage].m_iCurrentRace ) {
		case 0:
			// Rows are filled in group order, and row i shows position i plus 1.
			// m_arrayTotalLineData and m_arrayTypeAnimationTexture need at least as many entries
			// as the group.
			for ( _iLoopCount=0; _iLoopCount<MasterControl.g_MasterControl.m_raceManage.m_arrayStageResult[MasterControl.g_MasterControl.m_raceManage.m_iCurrentLeagueStage].m_arrayGroup1.Length; _iLoopCount++ ) {
				_iLeagueIndex	= MasterControl.g_MasterControl.m_raceManage.m_arrayStageResult[MasterControl.g_MasterControl.m_raceManage.m_iCurrentLeagueStage].m_arrayGroup1[_iLoopCount];
				// The group holds league indices; m_arrayLeagueCharacterID maps each one to the
				// character ID that indexes m_arrayCharacterParam.
				_iCharacterID		= MasterControl.g_MasterControl.m_raceManage.m_arrayLeagueCharacterID[_iLeagueIndex];

				// On a stage's first day (stage modulo 4 equal to 0) the row reads "0[-]".
				// Otherwise it reads points then rank in brackets, so 12 points in 3rd place gives
				// "12[3]".
				if ( MasterControl.g_MasterControl.m_raceManage.m_iCurrentLeagueStage%4+1 == 1 ) {
					_strData		= "0[-]";
				}else {
					_strData		= MasterControl.g_MasterControl.m_raceManage.GetCurrentPeriodPointByCharacterID ( _iCharacterID ) + "[" + MasterControl.g_MasterControl.m_raceManage.GetCurrentPeriodRankByCharacterID ( _iCharacterID ) + "]";
				}
				
				m_arrayTotalLineData[_iLoopCount].SetData ( ( _iLoopCount + 1 ).ToString ( ) 
															, ref MasterControl.g_MasterControl.m_arrayCharacterParam[_iCharacterID].m_arrayName
															, MasterControl.g_MasterControl.m_arrayCharacterParam[_iCharacterID].m_iFaceTextureID
															, _strData );
				
				// The user's row gets marker 0, with -1 as the third animation argument. Any of
				// the three rival IDs gets marker 1, all others marker 2, both with 0. Finding the
				// user sets _bPlayerOn for the button states below.
				if ( _iCharacterID == MasterControl.UserCharacterID ) {
					m_arrayTypeAnimationTexture[_iLoopCount].guiTexture.texture = m_arrayTypeTexture[0];
					m_arrayTypeAnimationTexture[_iLoopCount].SetAnimationCount ( 0 , 0 , -1 );
					
					_bPlayerOn = true;
				}else if ( _iCharacterID == MasterControl.RivalCharcterID_0  || _iCharacterID == MasterControl.RivalCharcterID_1  || _iCharacterID == MasterControl.RivalCharcterID_2 ) {
					m_arrayTypeAnimationTexture[_iLoopCount].guiTexture.texture = m_arrayTypeTexture[1];
					m_arrayTypeAnimationTexture[_iLoopCount].SetAnimationCount ( 0 , 0 , 0 );
				}else {
					m_arrayTypeAnimationTexture[_iLoopCount].guiTexture.texture = m_arrayTypeTexture[2];
					m_arrayTypeAnimationTexture[_iLoopCount].SetAnimationCount ( 0 , 0 , 0 );
				}
			}
			break;
		case 1:
			// Same as case 0, reading group 2.
			for ( _iLoopCount=0; _iLoopCount<MasterControl.g_MasterControl.m_raceManage.m_arrayStageResult[MasterControl.g_MasterControl.m_raceManage.m_iCurrentLeagueStage].m_arrayGroup2.Length; _iLoopCount++ ) {
				_iLeagueIndex	= MasterControl.g_MasterControl.m_raceManage.m_arrayStageResult[MasterControl.g_MasterControl.m_raceManage.m_iCurrentLeagueStage].m_arrayGroup2[_iLoopCount];
				_iCharacterID		= MasterControl.g_MasterControl.m_raceManage.m_arrayLeagueCharacterID[_iLeagueIndex];

				if ( MasterControl.g_MasterControl.m_raceManage.m_iCurrentLeagueStage%4+1 == 1 ) {
					_strData		= "0[-]";
				}else {
					_strData		= MasterControl.g_MasterControl.m_raceManage.GetCurrentPeriodPointByCharacterID ( _iCharacterID ) + "[" + MasterControl.g_MasterControl.m_raceManage.GetCurrentPeriodRankByCharacterID ( _iCharacterID ) + "]";
				}
				
				m_arrayTotalLineData[_iLoopCount].SetData ( ( _iLoopCount + 1 ).ToString ( ) 
															, ref MasterControl.g_MasterControl.m_arrayCharacterParam[_iCharacterID].m_arrayName
															, MasterControl.g_MasterControl.m_arrayCharacterParam[_iCharacterID].m_iFaceTextureID
															, _strData );
				
				if ( _iCharacterID == MasterControl.UserCharacterID ) {
					m_arrayTypeAnimationTexture[_iLoopCount].guiTexture.texture = m_arrayTypeTexture[0];
					m_arrayTypeAnimationTexture[_iLoopCount].SetAnimationCount ( 0 , 0 , -1 );
					
					_bPlayerOn = true;
				}else if ( _iCharacterID == MasterControl.RivalCharcterID_0  || _iCharacterID == MasterControl.RivalCharcterID_1  || _iCharacterID == MasterControl.RivalCharcterID_2 ) {
					m_arrayTypeAnimationTexture[_iLoopCount].guiTexture.texture = m_arrayTypeTexture[1];
					m_arrayTypeAnimationTexture[_iLoopCount].SetAnimationCount ( 0 , 0 , 0 );
				}else {
					m_arrayTypeAnimationTexture[_iLoopCount].guiTexture.texture = m_arrayTypeTexture[2];
					m_arrayTypeAnimationTexture[_iLoopCount].SetAnimationCount ( 0 , 0 , 0 );
				}
			}
			break;
		case 2:
			// Same as case 0, reading group 3.
			for ( _iLoopCount=0; _iLoopCount<MasterControl.g_MasterControl.m_raceManage.m_arrayStageResult[MasterControl.g_MasterControl.m_raceManage.m_iCurrentLeagueStage].m_arrayGroup3.Length; _iLoopCount++ ) {
				_iLeagueIndex	= MasterControl.g_MasterControl.m_raceManage.m_arrayStageResult[MasterControl.g_MasterControl.m_raceManage.m_iCurrentLeagueStage].m_arrayGroup3[_iLoopCount];
				_iCharacterID		= MasterControl.g_MasterControl.m_raceManage.m_arrayLeagueCharacterID[_iLeagueIndex];

				if ( MasterControl.g_MasterControl.m_raceManage.m_iCurrentLeagueStage%4+1 == 1 ) {
					_strData		= "0[-]";
				}else {
					_strData		= MasterControl.g_MasterControl.m_raceManage.GetCurrentPeriodPointByCharacterID ( _iCharacterID ) + "[" + MasterControl.g_MasterControl.m_raceManage.GetCurrentPeriodRankByCharacterID ( _iCharacterID ) + "]";
				}
				
				m_arrayTotalLineData[_iLoopCount].SetData ( ( _iLoopCount + 1 ).ToString ( ) 
															, ref MasterControl.g_MasterControl.m_arrayCharacterParam[_iCharacterID].m_arrayName
															, MasterControl.g_MasterControl.m_arrayCharacterParam[_iCharacterID].m_iFaceTextureID
															, _strData );
				
				if ( _iCharacterID == MasterControl.UserCharacterID ) {
					m_arrayTypeAnimationTexture[_iLoopCount].guiTexture.texture = m_arrayTypeTexture[0];
					m_arrayTypeAnimationTexture[_iLoopCount].SetAnimationCount ( 0 , 0 , -1 );
					
					_bPlayerOn = true;
				}else if ( _iCharacterID == MasterControl.RivalCharcterID_0  || _iCharacterID == MasterControl.RivalCharcterID_1  || _iCharacterID == MasterControl.RivalCharcterID_2 ) {
					m_arrayTypeAnimationTexture[_iLoopCount].guiTexture.texture = m_arrayTypeTexture[1];
					m_arrayTypeAnimationTexture[_iLoopCount].SetAnimationCount ( 0 , 0 , 0 );
				}else {
					m_arrayTypeAnimationTexture[_iLoopCount].guiTexture.texture = m_arrayTypeTexture[2];
					m_arrayTypeAnimationTexture[_iLoopCount].SetAnimationCount ( 0 , 0 , 0 );
				}
			}
			break;
		}

		// Next is enabled in both branches. When the user races in this group, Play is offered and
		// Watch is not; otherwise Watch is offered and Play is not.
		if ( _bPlayerOn == true ) {
			m_arrayControl[Button_Play].Enable ( true );
			m_arrayControl[Button_Next].Enable ( true );
			m_arrayControl[Button_Watch].Enable ( false );
		}else {
			m_arrayControl[Button_Play].Enable ( false );
			m_arrayControl[Button_Next].Enable ( true );
			m_arrayControl[Button_Watch].Enable ( true );
		}
    }
}
