/*
 * Keeps one stage's race statistics and six driving parameters, each stored as a base value plus a
 * per-race trial delta that the getters add together. StartNewRace rescales the deltas at random
 * and seeds m_lastCheckPointData with the combined values. During the race, SetLastCheckPointData,
 * Crash and SetDistance fill the checkpoint and course tables. At the finish, EvaluateLaps ranks
 * the time into a ten-slot best-time table, copies the race snapshot into the checkpoint table for
 * a clean run, and rebuilds the base values from the stored snapshots. It then calls StartNewRace
 * again. ToText/FromText and ToFile/FromFile write and read the same line layout, so the field
 * order in all four must stay in step.
 */
using UnityEngine;
using System.Globalization;

public class StageParam
{
	//	統計結果
	public	int		m_iWin;									///< 1位獲得数
	public	int		m_iLaps;								///< 平均周回数（二位以下）的合計（これをゲーム回数で割ると平均周回する）

	/// <summary>
	/// Experience total; EvaluateLaps adds the truncated per-race experience to it, and the text
	/// and file formats save it.
	/// </summary>
	public	int		m_iExp;

	//	過去のBestTimeに至るまでのパラメータ記録
	public	float[]	m_arrayNonCrashBestTime;			///< クラッシュ無しベストタイム
	public	float[]	m_arrayCrashedBestTime;				///< クラッシュ有りベストタイム
	public	float[]	m_arrayBestLap3;					///< デバッグ表示用ラップ３

	/// <summary>
	/// Ten race snapshots kept in the same rank order as m_arrayNonCrashBestTime: when a clean time
	/// lands at rank r, the snapshot of that race is inserted at slot r.
	/// </summary>
	public	CheckPointToTarget[]	m_arrayCheckPointData;

	/// <summary>
	/// Crash count of the most recently evaluated race; Init_BaseParam starts it at 2.
	/// </summary>
	public	int						m_iLastCrashCount;
	/// <summary>
	/// Forty per-checkpoint entries indexed by checkpoint number; they accumulate distances
	/// travelled and crash counts per course.
	/// </summary>
	public	StageCourseData[]		m_arrayStageCourseData;

	/// <summary>
	/// Snapshot of the race in progress; StartNewRace resets it, and UpdateCheckPointData copies it
	/// into the ranked table.
	/// </summary>
	public	CheckPointToTarget		m_lastCheckPointData;
	public	float	m_fMargedParam;						///<	計算前提パラメータ
	/// <summary>
	/// Each _Add field is the trial delta for the current race; UpdateParams folds it into the base
	/// only when the race's clean time made the table.
	/// </summary>
	protected	float	m_fMargedParam_Add;					///< 計算上昇値
				
	public	float	m_fSaftyBoostRange;					///<	安全範囲での最大倍率
	protected	float	m_fSaftyBoostRange_Add;				///< 計算上昇値
			
	public	float	m_fSaftyControl;					///<	安全エリアでのコントロール強さ
	protected	float	m_fSaftyControl_Add;				///< 計算上昇値
				
	public	float	m_fSaftyWidth;						///<	安全範囲の強さ
	protected	float	m_fSaftyWidth_Add;					///< 計算上昇値
				
	public	float	m_fBoostTurnAngle;					///<	ブースト調整開始角度
	protected	float	m_fBoostTurnAngle_Add;				///< 計算上昇値
				
	public	float	m_fControlAngle;					///<	コントロール調整開始角度
	protected	float	m_fControlAngle_Add;				///< 計算上昇値

	/// <summary>
	/// Checkpoint of the last recorded crash; StartNewRace sets it to -1 so the first crash of a
	/// race is always recorded.
	/// </summary>
	protected	int		m_iLastCrashCheckPoint;

	protected	int		m_iBoatType;

	public		int		m_iFailCount_Best;		///< 速度最速失敗回数
	public		int		m_iFailCount_Crash;		///<	クラッシュ失敗回数

	public StageParam()
	{
	}

	/// <summary>
	/// iRank is zero-based, so only rank 0 (first place) counts as a win; laps are summed for every
	/// call whatever the rank.
	/// </summary>
	public void SetLeagueResult_InRace(int iRank ,int iLaps)
	{
		m_iLaps += iLaps;

		if( iRank == 0)
		{
			m_iWin ++;
		}
	}

	/// <summary>
	/// Makes a deep copy: arrays are reallocated and copied element by element, so the two
	/// instances share no arrays. Requires every array and m_lastCheckPointData in the source to be
	/// non-null.
	/// </summary>
	public void Copydata( ref StageParam stageParam )
	{
		this.m_iWin			= stageParam.m_iWin			;	
		this.m_iLaps		= stageParam.m_iLaps		;	
		this.m_iExp			= stageParam.m_iExp			;	
		// Copies of the tables take the source lengths, not the fixed sizes that Init_BaseParam
		// uses.
		m_arrayNonCrashBestTime	= new float[stageParam.m_arrayNonCrashBestTime.Length];
		for( int iparam1=0;iparam1<m_arrayNonCrashBestTime.Length;iparam1++)
		{
			m_arrayNonCrashBestTime[iparam1] = stageParam.m_arrayNonCrashBestTime[iparam1];
		}
		m_arrayCrashedBestTime	= new float[stageParam.m_arrayCrashedBestTime.Length];
		for( int iparam1=0;iparam1<m_arrayCrashedBestTime.Length;iparam1++)
		{
			m_arrayCrashedBestTime[iparam1] = stageParam.m_arrayCrashedBestTime[iparam1];
		}
		m_arrayBestLap3	= new float[stageParam.m_arrayBestLap3.Length];
		for( int iparam1=0;iparam1<m_arrayBestLap3.Length;iparam1++)
		{
			m_arrayBestLap3[iparam1] = stageParam.m_arrayBestLap3[iparam1];
		}
		m_arrayCheckPointData	= new CheckPointToTarget[stageParam.m_arrayCheckPointData.Length];
		for( int iparam1=0;iparam1<m_arrayCheckPointData.Length;iparam1++)
		{
			m_arrayCheckPointData[iparam1] = new CheckPointToTarget();
			// Nested objects are duplicated by a round trip through their own text form, so the
			// copy relies on ToText and FromText matching for those types.
			m_arrayCheckPointData[iparam1].FromText( stageParam.m_arrayCheckPointData[iparam1].ToText() );
		}
		m_iLastCrashCount	= stageParam.m_iLastCrashCount	;	
		m_arrayStageCourseData = new StageCourseData[stageParam.m_arrayStageCourseData.Length];
		for( int iparam1=0;iparam1<m_arrayStageCourseData.Length;iparam1++)
		{
			m_arrayStageCourseData[iparam1] = new StageCourseData();
			m_arrayStageCourseData[iparam1].FromText( stageParam.m_arrayStageCourseData[iparam1].ToText() );
		}
		// The in-progress snapshot is copied too, so a copy taken mid-race keeps its pending
		// checkpoint data.
		m_lastCheckPointData = new CheckPointToTarget();
		m_lastCheckPointData.FromText( stageParam.m_lastCheckPointData.ToText() );
		m_fMargedParam			= stageParam.m_fMargedParam			;	
		m_fMargedParam_Add		= stageParam.m_fMargedParam_Add		;	
		m_fSaftyBoostRange		= stageParam.m_fSaftyBoostRange		;	
		m_fSaftyBoostRange_Add	= stageParam.m_fSaftyBoostRange_Add	;	
		m_fSaftyControl			= stageParam.m_fSaftyControl		;	
		m_fSaftyControl_Add 	= stageParam.m_fSaftyControl_Add 	;	
		m_fSaftyWidth			= stageParam.m_fSaftyWidth			;	
		m_fSaftyWidth_Add		= stageParam.m_fSaftyWidth_Add		;	
		m_fBoostTurnAngle		= stageParam.m_fBoostTurnAngle		;	
		m_fBoostTurnAngle_Add	= stageParam.m_fBoostTurnAngle_Add	;	
		m_fControlAngle			= stageParam.m_fControlAngle		;	
		m_fControlAngle_Add		= stageParam.m_fControlAngle_Add	;	
		m_iLastCrashCheckPoint	= stageParam.m_iLastCrashCheckPoint	;	
		m_iBoatType				= stageParam.m_iBoatType			;	
		m_iFailCount_Best		= stageParam.m_iFailCount_Best		;	
		m_iFailCount_Crash		= stageParam.m_iFailCount_Crash		;	
	}

	//	テキストから変数を復元する
	public void FromText( string strText )
	{
		int iNow = 0;

		// Reallocates every table at its fixed size before parsing, so the text must supply at
		// least ten times per line, ten checkpoint lines and forty course lines. This call also
		// runs StartNewRace, which draws random numbers.
		Init_BaseParam( 0,0 );
		// Line layout: 0 is clean times, 1 is crashed times, 2 is the comma-separated parameters,
		// 3 to 12 are checkpoint snapshots, and 13 to 52 are course data. The trailing comma on
		// each line gives an extra empty field that is never read.
		string [] arraytext = strText.Split( new char[] { '\n' } );
		int iParamIndex = 0;
		Debug.Log( arraytext.Length.ToString() );
		//	デバッグ用
		string[]	arrayNonCrash = arraytext[0].Split( new char[] { ',' } );
		for( int a=0;a<m_arrayNonCrashBestTime.Length;a++ )
			m_arrayNonCrashBestTime[a] = float.Parse( arrayNonCrash[a], CultureInfo.InvariantCulture );
		string[]	arrayCrash = arraytext[1].Split( new char[] { ',' } );
		for( int a=0;a<m_arrayCrashedBestTime.Length;a++ )
			m_arrayCrashedBestTime[a] = float.Parse( arrayCrash[a], CultureInfo.InvariantCulture );
		// Parameter order must match ToText exactly: six base/delta pairs, last crash checkpoint,
		// boat type, two fail counters, wins, laps, experience, last crash count, then the three
		// best laps.
		string[]	paramArray = arraytext[2].Split( new char[] { ',' } );
		m_fMargedParam			= float.Parse( paramArray[iParamIndex], CultureInfo.InvariantCulture );
		iParamIndex++;
		m_fMargedParam_Add		= float.Parse( paramArray[iParamIndex], CultureInfo.InvariantCulture );
		iParamIndex++;
		m_fSaftyBoostRange		= float.Parse( paramArray[iParamIndex], CultureInfo.InvariantCulture );
		iParamIndex++;
		m_fSaftyBoostRange_Add	= float.Parse( paramArray[iParamIndex], CultureInfo.InvariantCulture );
		iParamIndex++;
		m_fSaftyControl			= float.Parse( paramArray[iParamIndex], CultureInfo.InvariantCulture );
		iParamIndex++;
		m_fSaftyControl_Add		= float.Parse( paramArray[iParamIndex], CultureInfo.InvariantCulture );
		iParamIndex++;
		m_fSaftyWidth			= float.Parse( paramArray[iParamIndex], CultureInfo.InvariantCulture );
		iParamIndex++;
		m_fSaftyWidth_Add		= float.Parse( paramArray[iParamIndex], CultureInfo.InvariantCulture );
		iParamIndex++;
		m_fBoostTurnAngle		= float.Parse( paramArray[iParamIndex], CultureInfo.InvariantCulture );
		iParamIndex++;
		m_fBoostTurnAngle_Add	= float.Parse( paramArray[iParamIndex], CultureInfo.InvariantCulture );
		iParamIndex++;
		m_fControlAngle			= float.Parse( paramArray[iParamIndex], CultureInfo.InvariantCulture );
		iParamIndex++;
		m_fControlAngle_Add		= float.Parse( paramArray[iParamIndex], CultureInfo.InvariantCulture );
		iParamIndex++;
		// Integers are parsed without an explicit culture, unlike the floats, which use the
		// invariant culture.
		m_iLastCrashCheckPoint	= int.Parse( paramArray[iParamIndex] );
		iParamIndex++;
		m_iBoatType				= int.Parse( paramArray[iParamIndex] );
		
		//	戦績統計
		iParamIndex++;
		m_iFailCount_Best		= int.Parse( paramArray[iParamIndex] );
		iParamIndex++;
		m_iFailCount_Crash		= int.Parse( paramArray[iParamIndex] );

		iParamIndex++;
		m_iWin	= int.Parse( paramArray[iParamIndex] );
		iParamIndex++;
		m_iLaps	= int.Parse( paramArray[iParamIndex] );
		iParamIndex++;
		m_iExp	= int.Parse( paramArray[iParamIndex] );
		iParamIndex++;
		m_iLastCrashCount	= int.Parse( paramArray[iParamIndex] );

		iParamIndex++;
		m_arrayBestLap3[0] = float.Parse( paramArray[iParamIndex], CultureInfo.InvariantCulture );
		iParamIndex++;
		m_arrayBestLap3[1] = float.Parse( paramArray[iParamIndex], CultureInfo.InvariantCulture );
		iParamIndex++;
		m_arrayBestLap3[2] = float.Parse( paramArray[iParamIndex], CultureInfo.InvariantCulture );

		// Table lines start after the three fixed lines; iNow walks through the checkpoint lines
		// and then continues into the course lines.
		iNow = 3;
		for( int iparam1=0;iparam1<m_arrayCheckPointData.Length;iparam1++)
		{
			m_arrayCheckPointData[iparam1].FromText( arraytext[ iNow ] );
			iNow ++;
		}
		for( int iparam1=0;iparam1<m_arrayStageCourseData.Length;iparam1++)
		{
			m_arrayStageCourseData[iparam1].FromText( arraytext[ iNow ] );
			iNow ++;
		}
	}

	//	ファイルからロードする
	public void FromFile( ref FileIO fileIO )
	{
		// Same layout as FromText, but consumes one ReadLine per record from fileIO, so the reader
		// must be positioned at the first time line.
		Init_BaseParam( 0,0 );
		string[]	arrayNonCrash = fileIO.ReadLine().Split( new char[] { ',' } );
		for( int a=0;a<m_arrayNonCrashBestTime.Length;a++ )
			m_arrayNonCrashBestTime[a] = float.Parse( arrayNonCrash[a], CultureInfo.InvariantCulture );
		string[]	arrayCrash = fileIO.ReadLine().Split( new char[] { ',' } );
		for( int a=0;a<m_arrayCrashedBestTime.Length;a++ )
			m_arrayCrashedBestTime[a] = float.Parse( arrayCrash[a], CultureInfo.InvariantCulture );
		// The parameter line holds 23 comma-terminated values in the order that ToFile writes
		// them.
		string[]	paramArray = fileIO.ReadLine().Split( new char[] { ',' } );
		int		iParamIndex = 0;
		m_fMargedParam			= float.Parse( paramArray[iParamIndex], CultureInfo.InvariantCulture );
		iParamIndex++;
		m_fMargedParam_Add		= float.Parse( paramArray[iParamIndex], CultureInfo.InvariantCulture );
		iParamIndex++;
		m_fSaftyBoostRange		= float.Parse( paramArray[iParamIndex], CultureInfo.InvariantCulture );
		iParamIndex++;
		m_fSaftyBoostRange_Add	= float.Parse( paramArray[iParamIndex], CultureInfo.InvariantCulture );
		iParamIndex++;
		m_fSaftyControl			= float.Parse( paramArray[iParamIndex], CultureInfo.InvariantCulture );
		iParamIndex++;
		m_fSaftyControl_Add		= float.Parse( paramArray[iParamIndex], CultureInfo.InvariantCulture );
		iParamIndex++;
		m_fSaftyWidth			= float.Parse( paramArray[iParamIndex], CultureInfo.InvariantCulture );
		iParamIndex++;
		m_fSaftyWidth_Add		= float.Parse( paramArray[iParamIndex], CultureInfo.InvariantCulture );
		iParamIndex++;
		m_fBoostTurnAngle		= float.Parse( paramArray[iParamIndex], CultureInfo.InvariantCulture );
		iParamIndex++;
		m_fBoostTurnAngle_Add	= float.Parse( paramArray[iParamIndex], CultureInfo.InvariantCulture );
		iParamIndex++;
		m_fControlAngle			= float.Parse( paramArray[iParamIndex], CultureInfo.InvariantCulture );
		iParamIndex++;
		m_fControlAngle_Add		= float.Parse( paramArray[iParamIndex], CultureInfo.InvariantCulture );
		iParamIndex++;
		m_iLastCrashCheckPoint	= int.Parse( paramArray[iParamIndex] );
		iParamIndex++;
		m_iBoatType				= int.Parse( paramArray[iParamIndex] );
		
		//	戦績統計
		iParamIndex++;
		m_iFailCount_Best		= int.Parse( paramArray[iParamIndex] );
		iParamIndex++;
		m_iFailCount_Crash		= int.Parse( paramArray[iParamIndex] );

		iParamIndex++;
		m_iWin	= int.Parse( paramArray[iParamIndex] );
		iParamIndex++;
		m_iLaps	= int.Parse( paramArray[iParamIndex] );
		iParamIndex++;
		m_iExp	= int.Parse( paramArray[iParamIndex] );
		iParamIndex++;
		m_iLastCrashCount	= int.Parse( paramArray[iParamIndex] );

		iParamIndex++;
		m_arrayBestLap3[0] = float.Parse( paramArray[iParamIndex], CultureInfo.InvariantCulture );
		iParamIndex++;
		m_arrayBestLap3[1] = float.Parse( paramArray[iParamIndex], CultureInfo.InvariantCulture );
		iParamIndex++;
		m_arrayBestLap3[2] = float.Parse( paramArray[iParamIndex], CultureInfo.InvariantCulture );

		// Ten checkpoint lines and then forty course lines follow; reading fewer than that leaves
		// fileIO out of step for the next reader.
		for( int iparam1=0;iparam1<m_arrayCheckPointData.Length;iparam1++)
			m_arrayCheckPointData[iparam1].FromText( fileIO.ReadLine() );
		for( int iparam1=0;iparam1<m_arrayStageCourseData.Length;iparam1++)
			m_arrayStageCourseData[iparam1].FromText( fileIO.ReadLine() );

	}
	//	ファイルにセーブする
	public void ToFile( ref FileIO fileIO )
	{
		// Builds each line by string concatenation, ending every value with a comma; FromFile
		// indexes fields by position and ignores the final empty field.
		string strText = string.Empty;
		for( int a=0;a<m_arrayNonCrashBestTime.Length;a++ )	//	デバッグ用
		{
			strText += m_arrayNonCrashBestTime[a].ToString( CultureInfo.InvariantCulture )+",";
		}
		// The number of lines and their order must match FromFile, which reads them back in the
		// same sequence.
		fileIO.WriteLine( strText );
		strText = string.Empty;
		for( int a=0;a<m_arrayCrashedBestTime.Length;a++ )	
		{
			strText += m_arrayCrashedBestTime[a].ToString( CultureInfo.InvariantCulture )+",";
		}
		fileIO.WriteLine( strText );
		strText = string.Empty;
		strText += m_fMargedParam.ToString( CultureInfo.InvariantCulture )+",";
		strText += m_fMargedParam_Add.ToString( CultureInfo.InvariantCulture )+",";
		strText += m_fSaftyBoostRange.ToString( CultureInfo.InvariantCulture )+",";
		strText += m_fSaftyBoostRange_Add.ToString( CultureInfo.InvariantCulture )+",";
		strText += m_fSaftyControl.ToString( CultureInfo.InvariantCulture )+",";
		strText += m_fSaftyControl_Add.ToString( CultureInfo.InvariantCulture )+",";
		strText += m_fSaftyWidth.ToString( CultureInfo.InvariantCulture )+",";
		strText += m_fSaftyWidth_Add.ToString( CultureInfo.InvariantCulture )+",";
		strText += m_fBoostTurnAngle.ToString( CultureInfo.InvariantCulture )+",";
		strText += m_fBoostTurnAngle_Add.ToString( CultureInfo.InvariantCulture )+",";
		strText += m_fControlAngle.ToString( CultureInfo.InvariantCulture )+",";
		strText += m_fControlAngle_Add.ToString( CultureInfo.InvariantCulture )+",";
		strText += m_iLastCrashCheckPoint.ToString()+",";
		strText += m_iBoatType.ToString()+",";
		strText += m_iFailCount_Best.ToString()+",";
		strText += m_iFailCount_Crash.ToString()+",";
		strText += m_iWin.ToString()+",";
		strText += m_iLaps.ToString()+",";
		strText += m_iExp.ToString()+",";
		strText += m_iLastCrashCount.ToString()+",";
		// The three best laps close the parameter line, matching the last three indices that
		// FromFile reads.
		strText += m_arrayBestLap3[0].ToString( CultureInfo.InvariantCulture )+",";
		strText += m_arrayBestLap3[1].ToString( CultureInfo.InvariantCulture )+",";
		strText += m_arrayBestLap3[2].ToString( CultureInfo.InvariantCulture )+",";
		fileIO.WriteLine( strText );

		//	テーブル書き出し
		for( int iparam1=0;iparam1<m_arrayCheckPointData.Length;iparam1++)
			fileIO.WriteLine( m_arrayCheckPointData[iparam1].ToText() );
		// Course data is written after all checkpoint snapshots, forty lines when the table comes
		// from Init_BaseParam.
		for( int iparam1=0;iparam1<m_arrayStageCourseData.Length;iparam1++)
			fileIO.WriteLine( m_arrayStageCourseData[iparam1].ToText() );

	}

	//	変数をテキスト状に変換する
	public string ToText()
	{
		// Produces the same content as ToFile, with lines joined by "\n", so FromText can split it
		// and Copydata can use it for nested copies.
		string strText = string.Empty;
		for( int a=0;a<m_arrayNonCrashBestTime.Length;a++ )	//	デバッグ用
		{
			strText += m_arrayNonCrashBestTime[a].ToString( CultureInfo.InvariantCulture )+",";
		}
		// The newline separates the records; FromText relies on it to find each line by index.
		strText += "\n";
		for( int a=0;a<m_arrayCrashedBestTime.Length;a++ )	
		{
			strText += m_arrayCrashedBestTime[a].ToString( CultureInfo.InvariantCulture )+",";
		}
		strText += "\n";
		strText += m_fMargedParam.ToString( CultureInfo.InvariantCulture )+",";
		strText += m_fMargedParam_Add.ToString( CultureInfo.InvariantCulture )+",";
		strText += m_fSaftyBoostRange.ToString( CultureInfo.InvariantCulture )+",";
		strText += m_fSaftyBoostRange_Add.ToString( CultureInfo.InvariantCulture )+",";
		strText += m_fSaftyControl.ToString( CultureInfo.InvariantCulture )+",";
		strText += m_fSaftyControl_Add.ToString( CultureInfo.InvariantCulture )+",";
		strText += m_fSaftyWidth.ToString( CultureInfo.InvariantCulture )+",";
		strText += m_fSaftyWidth_Add.ToString( CultureInfo.InvariantCulture )+",";
		strText += m_fBoostTurnAngle.ToString( CultureInfo.InvariantCulture )+",";
		strText += m_fBoostTurnAngle_Add.ToString( CultureInfo.InvariantCulture )+",";
		strText += m_fControlAngle.ToString( CultureInfo.InvariantCulture )+",";
		strText += m_fControlAngle_Add.ToString( CultureInfo.InvariantCulture )+",";
		strText += m_iLastCrashCheckPoint.ToString()+",";
		strText += m_iBoatType.ToString()+",";
		strText += m_iFailCount_Best.ToString()+",";
		strText += m_iFailCount_Crash.ToString()+",";
		strText += m_iWin.ToString()+",";
		strText += m_iLaps.ToString()+",";
		strText += m_iExp.ToString()+",";
		strText += m_iLastCrashCount.ToString()+",";
		strText += m_arrayBestLap3[0].ToString( CultureInfo.InvariantCulture )+",";
		strText += m_arrayBestLap3[1].ToString( CultureInfo.InvariantCulture )+",";
		strText += m_arrayBestLap3[2].ToString( CultureInfo.InvariantCulture )+",";
		// Ends the parameter line; a checkpoint line at index 3 follows.
		strText += "\n";

		//	テーブル書き出し
		for( int iparam1=0;iparam1<m_arrayCheckPointData.Length;iparam1++)
			strText += m_arrayCheckPointData[iparam1].ToText()+"\n";
		for( int iparam1=0;iparam1<m_arrayStageCourseData.Length;iparam1++)
			strText += m_arrayStageCourseData[iparam1].ToText()+"\n";

		// The result ends with a newline, so splitting it yields one extra empty element after the
		// last course line.
		return strText;

	}



	//	基本パラメータを初期化する
	public void Init_BaseParam( int iStage ,int iBoatType )
	{
		// Wins and the deltas are not cleared here; a fresh object has zero deltas by default.
		m_iLaps = 0;
		m_iExp	= 0;

		// Ten is the size of both best-time tables and of the checkpoint snapshot table, which
		// UpdateCheckPointData keeps index-aligned.
		int iTargetCount = 10;
		m_iBoatType			= iBoatType;
		m_arrayNonCrashBestTime = new float[ iTargetCount];
		m_arrayCrashedBestTime = new float[ iTargetCount];
		m_arrayCheckPointData = new CheckPointToTarget[ iTargetCount];

		for( int iparam1=0;iparam1<m_arrayCheckPointData.Length;iparam1++)
		{
			m_arrayCheckPointData[iparam1] = new CheckPointToTarget();
			// Each snapshot is prepared with 40 entries, the same count as m_arrayStageCourseData.
			m_arrayCheckPointData[iparam1].Init_Data( 40 );
		}
		m_lastCheckPointData = new CheckPointToTarget();
		m_lastCheckPointData.Init_Data( 40 );

		for( int iparam1=0;iparam1<m_arrayCrashedBestTime.Length;iparam1++)
		{
			// 999.99 marks an empty slot: it is larger than any real time, so the first real time
			// always ranks 0, and the averages skip it because it exceeds 200.
			m_arrayNonCrashBestTime[iparam1] = 999.99f;
			m_arrayCrashedBestTime[iparam1] = 999.99f;
		}
		m_arrayBestLap3 = new float[3];
		m_arrayBestLap3[0] = 999.99f;
		m_arrayBestLap3[1] = 999.99f;
		m_arrayBestLap3[2] = 999.99f;

		// Order matters: m_iBoatType must be set before ResetBaseParam chooses the defaults, and
		// m_lastCheckPointData must exist before StartNewRace uses it.
		InitDistanceCheck();
		ResetBaseParam();
		
		// Starting crash count before any race has been evaluated.
		m_iLastCrashCount = 2;

		m_iFailCount_Best		= 0;		///< 速度最速失敗回数
		m_iFailCount_Crash		= 0;		///<	クラッシュ失敗回数

		// Draws the first race's deltas and seeds the snapshot with the combined parameters.
		StartNewRace();
	}
	//	距離格納クラスの初期化
	void InitDistanceCheck()
	{
		// Forty course entries, matching the Init_Data(40) size of each checkpoint snapshot.
		int iMax = 40;
		m_arrayStageCourseData = new StageCourseData[ iMax ];
		for( int iparam1=0;iparam1<m_arrayStageCourseData.Length;iparam1++)
		{
			m_arrayStageCourseData[iparam1] = new StageCourseData();
			m_arrayStageCourseData[iparam1].InitData();
		}
	}
	//	クラッシュ時の処理
	public void Crash( int iCheckPoint ,int iCoruse )
	{
		// A crash is counted only when it happens at a checkpoint other than the last recorded
		// one; repeated crashes at the same checkpoint add nothing until a different checkpoint
		// crashes.
		if( m_iLastCrashCheckPoint != iCheckPoint )
		{
			m_arrayStageCourseData[iCheckPoint].Crash( iCoruse );
			m_iLastCrashCheckPoint = iCheckPoint;
		}
	}
	void ResetBaseParam()
	{
		// Sets only the six base values; the deltas are left unchanged. Unknown boat types fall
		// back to the type 0 values.
		switch( m_iBoatType )
		{
		case 0:
		default:
			m_fMargedParam = 321.8f;
			m_fSaftyBoostRange = 1.95f;
			m_fSaftyControl = 1.06f;
			m_fSaftyWidth = 16.2f;
			m_fBoostTurnAngle = 29.0f;
			m_fControlAngle = 2.6f;
			break;
		case 1:		//	メリーソー
			m_fMargedParam = 325.7f;
			m_fSaftyBoostRange = 2.00f;
			m_fSaftyControl = 1.0551f;
			m_fSaftyWidth = 17.5f;
			m_fBoostTurnAngle = 26.53f;
			m_fControlAngle = 3.274f;
			break;
		case 2:		//	モヒスネイビー
			m_fMargedParam = 310;
			m_fSaftyBoostRange = 2.02f;
			m_fSaftyControl = 0.881f;
			m_fSaftyWidth = 19;
			m_fBoostTurnAngle = 28.5f;
			m_fControlAngle = 2.95f;
			break;
		case 3:
			m_fMargedParam = 380;
			m_fSaftyBoostRange = 1.85f;
			m_fSaftyControl = 0.85f;
			m_fSaftyWidth = 21.0f;
			m_fBoostTurnAngle = 24.5f;
			m_fControlAngle = 3.1f;
			break;
		case 4:
			m_fMargedParam = 320f;
			m_fSaftyBoostRange = 2.05f;
			m_fSaftyControl = 1.15f;
			m_fSaftyWidth = 16.0f;
			m_fBoostTurnAngle = 25.05f;
			m_fControlAngle = 3.4f;
			break;
		}
	}

	//	ラップタイムの登録
	public void SetFinishTime( float fTime )
	{
		// Inserts fTime into the three-slot ascending lap list. Example: [50, 60, 999.99] with 55
		// gives [50, 55, 60]. A time equal to an entry goes after it, and a time not faster than
		// any entry is dropped.
		for( int a=0;a<m_arrayBestLap3.Length;a++ )
		{
			if( m_arrayBestLap3[a] > fTime )
			{
				// Shifts the slower entries down one place from the bottom up, so the last entry
				// falls off and nothing is overwritten before it has been moved.
				for( int c=m_arrayBestLap3.Length-1;c>a;c-- )
				{
					m_arrayBestLap3[c] = m_arrayBestLap3[c-1];
				}
				m_arrayBestLap3[a] = fTime;
				break;
			}
		}
	}
	//	走行距離の登録
	void SetDistance( int iCheckPoint ,int iCourse, float fCheckDistance )
	{
		// Adds a driven distance for that checkpoint and course to the course table.
		m_arrayStageCourseData[iCheckPoint].AddCourseDistance( iCourse , fCheckDistance );
	}

	//	指定したチェックポイントへの距離と、そのチェックポイントの走破距離を利用して、速度係数を吐き出す
	public float GetDistancePoint( float fForce, float fTargetDistance , int iNowCheckPoint ,int iNowCourse , int iNextCheckPoint ,int iNextCheckPointCourse , int iNextNextChecktpoint ,int iNextNextCheckPointCourse )
	{
		// When the current checkpoint and course have never been passed, the method returns half
		// of fForce. Otherwise it returns a speed factor of at least 0.1.
		float	fResult;

		//	まずはコース走破距離がない状態では、置き直す
		if( m_arrayStageCourseData[iNowCheckPoint].m_CoursePassCount[iNowCourse] == 0 )
		{
			return 0.5f*fForce;
		}

		// Averages for the two checkpoints ahead on their chosen courses; with the target distance
		// they form three samples.
		float fCheckpointNextDistance = m_arrayStageCourseData[iNextCheckPoint].GetDistanceAverage( iNextCheckPointCourse );
		float fCheckpointNextNextDistance = m_arrayStageCourseData[iNextNextChecktpoint].GetDistanceAverage( iNextNextCheckPointCourse );

		int a;
		float fAverageCheckPointDistance = 0.0f;
		// Overall average of all forty entries, used to normalise the three samples; a result of 1
		// means average length.
		for( a=0;a<m_arrayStageCourseData.Length;a++ )
		{
			fAverageCheckPointDistance += m_arrayStageCourseData[a].GetDistanceAverage();		//	平均をもとめる
		}
		fAverageCheckPointDistance /= m_arrayStageCourseData.Length;

		// Mean ratio minus one: 0 when all three equal the overall average, positive on longer
		// stretches.
		fResult = ((fTargetDistance/fAverageCheckPointDistance) + (fCheckpointNextDistance/fAverageCheckPointDistance) + (fCheckpointNextNextDistance/fAverageCheckPointDistance))/3.0f -1.0f;

		//	コーナーの距離によって補正をかける
		float	fCrashAdd = 0.0f;
		// Crash averages weighted 0.3, 0.45 and 0.25, which sum to 1.0, so the next checkpoint
		// counts most.
		fCrashAdd = (m_arrayStageCourseData[iNowCheckPoint].GetCrashAverage(iNowCourse)*0.3f) + (m_arrayStageCourseData[iNextCheckPoint].GetCrashAverage(iNextCheckPointCourse)*0.45f) + (m_arrayStageCourseData[iNextNextChecktpoint].GetCrashAverage(iNextNextCheckPointCourse)*0.25f);
		fResult += fForce*0.15f;

		// The crash penalty grows as fForce falls. Example: ratios at average, crash 0, fForce 1
		// gives 0 + 0.15 + 0.95 = 1.10. With crash average 1 it gives 1.10 - 0.3 = 0.80.
		fResult -= fCrashAdd*(0.3f+((1.0f-fForce)*0.15f));
		fResult += 0.95f;
		// Clamps to a 0.1 floor.
		if( fResult < 0.1f )	fResult = 0.1f;

		return fResult;
	}

	//	指定したチェックポイントとコースのパラメータを確定する
	public void SetLastCheckPointData( int iCheckPoint ,int iCourse , int iTargetCheckPoint ,float fTargetPoint ,float fCheckPointDistance )
	{
		// Records the distance on the course table and also in the race's pending snapshot.
		SetDistance( iCheckPoint ,iCourse , fCheckPointDistance );
		m_lastCheckPointData.SetCheckPointData( iCheckPoint, iCourse, iTargetCheckPoint, fTargetPoint );
	}
	//	チェックポイントのデータを一つずらす
	void UpdateCheckPointData( int iNumber )
	{
		// Push_BestTime returns 1000 for a time that made no slot, so no snapshot is stored then.
		if( iNumber >= m_arrayCheckPointData.Length )	return;	//	過去ベストタイムより遅い場合は格納しない
		// Shifts snapshots down from the second-to-last slot to iNumber; the slowest snapshot is
		// overwritten and dropped. The loop bound comes from the crash table's length, which is
		// also ten.
		for( int a=m_arrayCrashedBestTime.Length-2;a>=iNumber;a-- )
		{
			m_arrayCheckPointData[a+1].Copy( ref m_arrayCheckPointData[a] );
		}
		// FixParam is applied to the pending snapshot before it is copied into the vacated slot.
		m_lastCheckPointData.FixParam();
		m_arrayCheckPointData[ iNumber ].Copy( ref m_lastCheckPointData );
	}
	public bool IsCheckPointData( int iIndex ,int iLastCheckPoint ,int iCourse )
	{
		if( iIndex >= m_arrayCheckPointData.Length )	return false;	//	過去ベストタイムより遅い場合にアクセスしてしまった場合は格納しない
		// True only when the snapshot holds a target (value 0 or more) for that checkpoint and it
		// was recorded on the same course.
		if( m_arrayCheckPointData[iIndex].m_arrayTargetCheckPoint[iLastCheckPoint] >= 0 && m_arrayCheckPointData[iIndex].m_arrayCheckPointCourse[iLastCheckPoint] ==iCourse )
		{
			return true;
		}
		return false;
	}
	public void GetCheckPointData( int iIndex ,int iLastCheckPoint , ref int iTargetCheckPoint ,ref float fTargetCheckPointposition )
	{
		// Reads the stored target checkpoint and its position; the caller should confirm with
		// IsCheckPointData first, because this method has no bounds check on iIndex.
		iTargetCheckPoint = m_arrayCheckPointData[iIndex].m_arrayTargetCheckPoint[iLastCheckPoint];
		fTargetCheckPointposition = m_arrayCheckPointData[iIndex].GetCheckPointPosition( iLastCheckPoint );
	}

	public float GetMaregedParam()
	{
		// Each getter returns base plus delta, the value being tried in the current race.
		return( m_fMargedParam+m_fMargedParam_Add );
	}
	public float GetSaftyBoostRange()
	{
		return( m_fSaftyBoostRange+m_fSaftyBoostRange_Add );
	}
	public float GetSaftyControl()
	{
		return( m_fSaftyControl+m_fSaftyControl_Add );
	}
	public float GetSaftyWidth()
	{
		return( m_fSaftyWidth+m_fSaftyWidth_Add );
	}
	public float GetBoostTurnAngle()
	{
		return( m_fBoostTurnAngle+ m_fBoostTurnAngle_Add );
	}
	public float GetControlAngle()
	{
		return( m_fControlAngle +m_fControlAngle_Add );
	}
	public float GetBestTime()
	{
		// Returns the faster of the two table heads; on a tie, it returns the crashed time.
		if( m_arrayNonCrashBestTime[0] < m_arrayCrashedBestTime[0] )
			return m_arrayNonCrashBestTime[0];

		return m_arrayCrashedBestTime[0];
	}
	public void GetBestLaps_1( ref float fTime1 , ref float fTime2 , ref float fTime3 )
	{
		// Collects the three fastest times across both tables; unused slots stay 999.99.
		fTime1 = 999.99f;
		fTime2 = 999.99f;
		fTime3 = 999.99f;

		// Single-pass top-three insertion. Example: times 60, 50, 55 leave fTime1=50, fTime2=55,
		// fTime3=60.
		for( int a=0;a<m_arrayNonCrashBestTime.Length;a++ )
		{
			if( m_arrayNonCrashBestTime[a] < fTime1 )
			{
				fTime3 = fTime2;					//	ランキング３位タイムをずらす
				fTime2 = fTime1;					//	ランキング２位タイムをずらす
				fTime1 = m_arrayNonCrashBestTime[a];
			}
			else if( m_arrayNonCrashBestTime[a] < fTime2 )
			{
				fTime3 = fTime2;					//	ランキング３位タイムをずらす
				fTime2 = m_arrayNonCrashBestTime[a];
			}
			else if( m_arrayNonCrashBestTime[a] < fTime3 )
			{
				fTime3 = m_arrayNonCrashBestTime[a];
			}
		}
		// Continues the same ranking over the crashed table, so the result merges both tables.
		for( int a=0;a<m_arrayCrashedBestTime.Length;a++ )
		{
			if( m_arrayCrashedBestTime[a] < fTime1 )
			{
				fTime3 = fTime2;					//	ランキング３位タイムをずらす
				fTime2 = fTime1;					//	ランキング２位タイムをずらす
				fTime1 = m_arrayCrashedBestTime[a];
			}
			else if( m_arrayCrashedBestTime[a] < fTime2 )
			{
				fTime3 = fTime2;					//	ランキング３位タイムをずらす
				fTime2 = m_arrayCrashedBestTime[a];
			}
			else if( m_arrayCrashedBestTime[a] < fTime3 )
			{
				fTime3 = m_arrayCrashedBestTime[a];
			}
		}
	}

	//	次回周回用の特殊値計算
	void CalucNextAddParam( ref float fTarget ,ref float fTargetAdd , float fRate )
	{
		// The delta is multiplied in place by a random factor and by fRate; Unity's float
		// Random.Range includes both ends, 1 and 100, and the offset subtracted from the draw is
		// 50, 20 or 80 depending on the delta's sign.
		if( fTargetAdd == 0.0f )
		{
			fTargetAdd = fTargetAdd* ((Random.Range( 1.0f ,100.0f )-50.0f)* fRate );
		}
		else if( fTargetAdd > 0.0f )
		{
			fTargetAdd = fTargetAdd* ((Random.Range( 1.0f ,100.0f )-20.0f)* fRate );
		}
		else
		{
			fTargetAdd = fTargetAdd* ((Random.Range( 1.0f ,100.0f )-80.0f)* fRate );
		}
	}

	//	次のレース開始時にパラメータを作り直す
	public void StartNewRace()
	{
		// The rate shrinks as laps accumulate. Examples: laps 0 gives fb=1 and rate 0.995; laps
		// 250 gives fb=0.5 and rate 0.5; from 495 laps on, fb is clamped to 0.01 and the rate is
		// about 0.0149.
		float	fa = m_iLaps;
		float	fb = 1.0f - (fa/500);
		if( fb < 0.01f )	fb = 0.01f;
		fa = 0.005f + (0.99f*fb);
		if( fa < 0.01f )	fa = 0.01f;

		// All six deltas are rescaled with the same rate.
		CalucNextAddParam( ref m_fMargedParam , ref m_fMargedParam_Add ,fa ); 
		CalucNextAddParam( ref m_fSaftyBoostRange , ref m_fSaftyBoostRange_Add ,fa ); 
		CalucNextAddParam( ref m_fSaftyControl , ref m_fSaftyControl_Add,fa  ); 
		CalucNextAddParam( ref m_fSaftyWidth , ref m_fSaftyWidth_Add ,fa ); 
		CalucNextAddParam( ref m_fBoostTurnAngle , ref m_fBoostTurnAngle_Add ,fa ); 
		CalucNextAddParam( ref m_fControlAngle , ref m_fControlAngle_Add ,fa ); 

		// Clears the pending snapshot and stamps it with the combined values used this race; the
		// order matters because the deltas must already be drawn.
		m_lastCheckPointData.Reset();
		m_lastCheckPointData.SetBaseParam( GetMaregedParam() , GetSaftyBoostRange()  , GetSaftyControl(), GetSaftyWidth() , GetBoostTurnAngle() , GetControlAngle() );
		
		// Allows the first crash at any checkpoint in the new race to be recorded.
		m_iLastCrashCheckPoint	= -1;
	}

	//	過去のレースから次回ベストタイムパラメータを作る
	void UpdateParams( int iTimeRank  )
	{
		// Push_BestTime returns 0 to 9 for a placed time and 1000 otherwise, so only a placed time
		// folds the deltas into the bases.
		if( iTimeRank > 9 )	return;
		m_fMargedParam += m_fMargedParam_Add;
		m_fSaftyBoostRange += m_fSaftyBoostRange_Add;
		m_fSaftyControl += m_fSaftyControl_Add;
		m_fSaftyWidth += m_fSaftyWidth_Add;
		m_fBoostTurnAngle += m_fBoostTurnAngle_Add;
		m_fControlAngle += m_fControlAngle_Add;
	}
	//	ベストタイム反転パラメータを作る
	void ReverseParam( int iCrash )
	{
		// Int Random.Range excludes the maximum, giving 0 to 4, so each delta flips sign with
		// probability iCrash/5. From 5 upward, every delta flips.
		if( Random.Range( 0 ,5 ) < iCrash )	m_fMargedParam_Add *= -1.0f;
		if( Random.Range( 0 ,5 ) < iCrash )	m_fSaftyBoostRange_Add *= -1.0f;
		if( Random.Range( 0 ,5 ) < iCrash )	m_fSaftyControl_Add *= -1.0f;
		if( Random.Range( 0 ,5 ) < iCrash )	m_fSaftyWidth_Add *= -1.0f;
		if( Random.Range( 0 ,5 ) < iCrash )	m_fBoostTurnAngle_Add *= -1.0f;
		if( Random.Range( 0 ,5 ) < iCrash )	m_fControlAngle_Add *= -1.0f;
	}
	//	同ステージの平均をもとにパラメータを算出する
	void CalucFromBase_Ave()
	{
		// Saves the current bases so they can be blended with the table average after
		// CalucFromBase overwrites them.
		float	fLastMargedParam			= m_fMargedParam;
		float	fLastSaftyBoostRange		= m_fSaftyBoostRange;
		float	fLastSaftyControl			= m_fSaftyControl;
		float	fLastSaftyWidth				= m_fSaftyWidth;
		float	fLastBoostTurnAngle			= m_fBoostTurnAngle;
		float	fLastControlAngle			= m_fControlAngle;

		// Searches the whole snapshot table.
		CalucFromBase( m_arrayCheckPointData.Length );

		m_fMargedParam		+= fLastMargedParam;	
		m_fSaftyBoostRange	+= fLastSaftyBoostRange;	
		m_fSaftyControl		+= fLastSaftyControl;
		m_fSaftyWidth		+= fLastSaftyWidth;
		m_fBoostTurnAngle	+= fLastBoostTurnAngle;
		m_fControlAngle		+= fLastControlAngle;

		// Halving gives a 50/50 blend. Example: base 320 and table average 330 give 325.
		m_fMargedParam *= 0.5f;
		m_fSaftyBoostRange *= 0.5f;
		m_fSaftyControl	*= 0.5f;
		m_fSaftyWidth *= 0.5f;
		m_fBoostTurnAngle *= 0.5f;
		m_fControlAngle	*= 0.5f;
	}
	//	チェックポイントデータの次のインデックスを返す
	int NextIdnex_CheckPointData( int iIndex )
	{
		// Advances with wraparound: for the ten-slot table, 9 becomes 0.
		iIndex ++;
		if( iIndex >= m_arrayCheckPointData.Length )		iIndex = 0;
		return iIndex;
	}
	//	過去ベストタイムから次のベストタイムパラメータを作る
	void CalucFromBase( int iSearchLimit )
	{
		float f = 0.0f;
		m_fMargedParam = 0;
		m_fSaftyBoostRange = 0;
		m_fSaftyControl = 0;
		m_fSaftyWidth = 0;
		m_fBoostTurnAngle = 0;
		m_fControlAngle = 0;

		string	strTypeText = string.Empty;
		// Counts snapshots that report data; the search then assumes these are the first
		// iActiveMax slots.
		int		iActiveMax = 0;
		for( int a=0;a<m_arrayCheckPointData.Length;a++ )
		{
			if( m_arrayCheckPointData[a].IsData() )
			{
				iActiveMax ++;
			}
		}
		// With no stored snapshots, the boat-type defaults are restored instead.
		if( iActiveMax == 0 )
		{
			ResetBaseParam();
			return;
		}
		// A smaller iSearchLimit restricts both the random pick and the averaging to the fastest
		// slots.
		if( iActiveMax > iSearchLimit )	iActiveMax = iSearchLimit;

		// Picks a random reference slot from 0 to iActiveMax-1; its type text decides which
		// snapshots are averaged.
		int iSearchFirstIndex = Random.Range( 0 , iActiveMax );

		strTypeText = m_arrayCheckPointData[iSearchFirstIndex].m_strTypeText;
		// A reference with empty type text gives no filter, so the boat defaults are used.
		if( strTypeText == string.Empty )
		{
			ResetBaseParam();
			return;
		}
		// Sums only the snapshots whose type text matches the reference, then divides by their
		// count.
		for( int a=0;a<iActiveMax;a++ )
		{
			if( m_arrayCheckPointData[a].m_strTypeText != strTypeText )	continue;
			{
				m_fMargedParam += m_arrayCheckPointData[a].GetMargedParam();
				m_fSaftyBoostRange += m_arrayCheckPointData[a].GetSaftyBoostRange();
				m_fSaftyControl += m_arrayCheckPointData[a].GetSaftyControl();
				m_fSaftyWidth += m_arrayCheckPointData[a].GetSaftyWidth();
				m_fBoostTurnAngle += m_arrayCheckPointData[a].GetBoostTurnAngle();
				m_fControlAngle += m_arrayCheckPointData[a].GetControlAngle();
				f ++;
			}
		}

		// If nothing matched, the method falls back to the defaults; otherwise it stores the mean
		// of the matching snapshots as the new bases, and the deltas are left as they are.
		if( f< 1.0f )	ResetBaseParam();
		else
		{
			m_fMargedParam /= f;
			m_fSaftyBoostRange /= f;
			m_fSaftyControl /= f;
			m_fSaftyWidth /= f;
			m_fBoostTurnAngle /= f;
			m_fControlAngle /= f;
		}
	}

	//	ベストタイム保存
	int Push_BestTime( float fTime , ref float[] arrayTarget )
	{
		// Inserts fTime into the ascending table and returns its rank. Example: [50, 60, 999.99,
		// ...] with 55 returns 1 and shifts 60 down. A time not faster than any entry returns
		// 1000.
		for( int a=0;a<arrayTarget.Length;a++ )
		{
			if( arrayTarget[a] > fTime )
			{
				for( int c=arrayTarget.Length-1;c>a;c-- )
				{
					arrayTarget[c] = arrayTarget[c-1];
				}
				arrayTarget[a] = fTime;
				return a;
			}
		}
		// 1000 is the marker for "not ranked"; callers compare it against 9, 10 and 5.
		return 1000;
	}
	public float GetExpExtendfromAverageTime( float fTime )
	{
		float	fAveParam;
		float	fAveParam_Division;

		int a;
		// The current time is counted once, together with every stored time of 200 or less from
		// both tables.
		fAveParam = fTime;
		fAveParam_Division = 1;
		for( a=0;a<m_arrayNonCrashBestTime.Length;a++ )
		{
			// Skips empty 999.99 slots and any time above 200.
			if( m_arrayNonCrashBestTime[a] > 200 )															continue;
			fAveParam += m_arrayNonCrashBestTime[a];
			fAveParam_Division += 1.0f;
		}
		for( a=0;a<m_arrayCrashedBestTime.Length;a++ )
		{
			if( m_arrayCrashedBestTime[a] > 200 )															continue;
			fAveParam += m_arrayCrashedBestTime[a];
			fAveParam_Division += 1.0f;
		}
		// The ratio is above 1 when fTime beats the average. Example: stored 50 and 60 with fTime
		// 45 gives (45+110)/3 = 51.67, and 51.67/45 ≈ 1.148.
		fAveParam /= fAveParam_Division;
		return fAveParam/fTime;
	}

	///<	リザルト評価・パラメータ作り直し
	public bool EvaluateLaps( float fTime, int iCrash )
	{
		bool 	bResult = false;

		int		iRank;
		float	fExp = 10.0f;		///< 経験値

		float	fAveragedExp;
		// Clean run: ranks the time, stores the snapshot, and commits the deltas. A crashed run
		// uses only the crash table.
		if( iCrash == 0 )
		{
			// The snapshot insert must use this same rank to keep the snapshot table aligned with
			// the clean times.
			iRank = Push_BestTime( fTime, ref m_arrayNonCrashBestTime );
			UpdateCheckPointData( iRank );
			fExp += 2.0f;
			//	経験値を平均タイムから抽出する
			fAveragedExp = GetExpExtendfromAverageTime(fTime);
			fExp += 10.0f*fAveragedExp;

			UpdateParams( iRank );

			// Only an unplaced time (1000) raises the counter; any placed time clears it.
			if( iRank > 10 )
				m_iFailCount_Best ++;
			else
				m_iFailCount_Best = 0;
			m_iFailCount_Crash = 0;

			// A fast run with no current failure streak blends the bases with the whole table.
			// Otherwise, league mode averages over a random limit of 2 to 4 slots, and other modes
			// average over all ten.
			if( MasterControl.g_MasterControl.m_raceMode == MasterControl.RaceMode.Mode_League )
			{
				if( fAveragedExp >= 1.2f && m_iFailCount_Best == 0 )	CalucFromBase_Ave();
				else					CalucFromBase( 1+ Random.Range(1 ,4 ) );
			}
			else
			{
				if( fAveragedExp >= 1.0f && m_iFailCount_Best == 0 )	CalucFromBase_Ave();
				else					CalucFromBase( m_arrayCheckPointData.Length );
			}

		}
		else
		{
			// Crashed times go only into their own table; no checkpoint snapshot is stored and the
			// deltas are not committed.
			iRank = Push_BestTime( fTime, ref m_arrayCrashedBestTime );

			//	経験値を平均タイムから抽出する
			fAveragedExp = GetExpExtendfromAverageTime(fTime);
			// Crash runs earn a smaller multiplier. Example: iCrash 3 gives 5 × the average ratio.
			// A negative rate is replaced by 1.
			float fExpRate = 8.0f - iCrash;
			if( fExpRate < 0.0f ) fExpRate = 1.0f;
			fExp += fExpRate*fAveragedExp;

			// Any rank above 5 counts toward the failure streak, including the unranked value
			// 1000.
			if( iRank > 5 )
				m_iFailCount_Best ++;

			m_iFailCount_Crash ++;
			if( MasterControl.g_MasterControl.m_raceMode == MasterControl.RaceMode.Mode_League )
			{
				// League mode averages over a random limit of 2 to 8 slots; int Random.Range
				// excludes the upper bound of 8.
				CalucFromBase( 1+ Random.Range(1 ,m_arrayCheckPointData.Length-2 ) );
			}
			else
			{
				CalucFromBase( m_arrayCheckPointData.Length );
			}
			// More crashes and a longer crash streak make sign flips of the deltas more likely.
			ReverseParam( m_iFailCount_Crash+iCrash );

		}

		// Experience is truncated toward zero before being added.
		m_iExp += (int)fExp;					///< 経験値の蓄積

		// Records this race's crash count, including zero for a clean run.
		m_iLastCrashCount	= iCrash;			//	クラッシュ回数
		
		// Draws fresh deltas from the updated bases for the next race.
		StartNewRace();

		return bResult;
	}

}
