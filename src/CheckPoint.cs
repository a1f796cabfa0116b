/*
 * Builds and queries the course geometry for a boat race. Each CheckPoint stores a gate line from
 * an In marker to an Out marker and, in SearchCourse, splits it into at most CheckCountLimit
 * segments, cutting around stretches where the terrain probe reports a hit. CheckPointManage finds
 * every CheckPoint on the stage, runs that search in Start once each CheckPoint's Awake has moved
 * its markers, places and aims the boats, and every 0.8 seconds spawns turn markers near the
 * camera target. CheckPointCounter decides whether a lap counts. CoursePointData parses a header
 * string into 180 direction bins.
 */
using UnityEngine;


/// <summary>
/// One gate of the course; its segment arrays are filled by SearchCourse and read by the crossing
/// and weighting queries.
/// </summary>
public class CheckPoint : DestroyerIt
{
	public enum CourseEvaluateType
	{
		Type_None = 0,
		Type_In,
		Type_Center,
		Type_Out,
	};
	public GameObject m_goCollider;
	public GameObject m_goCourse_In;
	public GameObject m_goCourse_Out;
	/// <summary>
	/// Segment start points; entries at index m_iCourseCount and above are unused zero vectors.
	/// </summary>
	public Vector3[] m_vecPositionS;
	public Vector3[] m_vecPositionE;
	/// <summary>
	/// Holds each segment's length, set in AddVectorPrimitive, not a lateral width.
	/// </summary>
	public float[] m_arrayCourseWidth;
	public float m_fInWeight;
	//作業用
	protected Vector3 m_vecWork;
	protected Vector3 vecStartEndDiff;
	public int m_iCheckPointIndex;
	public int m_iCourseCount;
	/// <summary>
	/// Straight distance from In to Out, used to normalise positions in GetPointData, GetCrossPoint
	/// and the risk value.
	/// </summary>
	public float m_fDistance;
	/// <summary>
	/// チェックポイントの分割数。
	/// </summary>
	public static int CheckCountLimit;
	public override void DestroyIt()
	{
		
		// Detaches the owned children before the base teardown runs.
		RemoveChild( m_goCollider );
		m_goCollider = null;
		m_vecPositionS = null;
		m_vecPositionE = null;


		RemoveChild( m_goCourse_In );
		RemoveChild( m_goCourse_Out );

		base.DestroyIt();
	}
	// Use this for initialization
	void Awake() 
	{
		// Assigned here, not in a static initialiser, so arrays sized from it depend on Awake
		// having run.
		CheckCountLimit = 60;
		m_iCourseCount = 0;
		m_vecWork = new Vector3();
		vecStartEndDiff = new Vector3();
		m_vecPositionS = new Vector3[ CheckCountLimit ];
		m_vecPositionE = new Vector3[ CheckCountLimit ];
		m_arrayCourseWidth = new float[ CheckCountLimit ];
		for( int i = 0 ; i < CheckCountLimit ; i++ )
		{
			m_vecPositionS[ i ] = new Vector3();
			m_vecPositionE[ i ] = new Vector3();
			m_arrayCourseWidth[ i ] = 0;
		}
		//スカシを消す処理を追加
		if( m_iCheckPointIndex != 0 )
		{
			//スカシを消す
			if( m_goCourse_In != null )
			{
				MeshRenderer meshData = m_goCourse_In.GetComponent< MeshRenderer >();
				if( meshData != null )
				{
					Destroy( meshData );
				}

			}
			if( m_goCourse_Out != null )
			{
				MeshRenderer meshData = m_goCourse_Out.GetComponent< MeshRenderer >();
				if( meshData != null )
				{
					Destroy( meshData );
				}
			}
			if( m_goCollider != null )
			{
				MeshRenderer meshData = m_goCollider.GetComponent< MeshRenderer >();
				if( meshData != null )
				{
					Destroy( meshData );
				}
			}
		}
		// Passes the factors 1, -2, 1 to BaseControl.GetMulVector3 for both markers. The
		// difference vector and distance below are taken after this, so they describe the adjusted
		// positions.
		m_goCourse_In.transform.position = BaseControl.GetMulVector3( m_goCourse_In.transform.position , 1.0f , -2.0f , 1.0f );
		m_goCourse_Out.transform.position = BaseControl.GetMulVector3( m_goCourse_Out.transform.position , 1.0f , -2.0f , 1.0f );
		// Cached once. GetPointDataPosition adds it to the live In position, so moving the markers
		// later does not update it.
		vecStartEndDiff = m_goCourse_Out.transform.position - m_goCourse_In.transform.position;
		m_fDistance = Vector3.Distance( m_goCourse_In.transform.position  , m_goCourse_Out.transform.position );
	}
	/// <summary>
	/// float型の値を文字に変換
	/// </summary>
	/// <param name="fData"></param>
	/// <param name="iLength"></param>
	/// <returns></returns>
	public string FloatToEXString( float fData , int iLength )
	{
		// Clamps to 0.999 so the scaled value stays below 100; for example 1.2 becomes 99 and
		// 0.456 becomes 45 after truncation.
		if( fData >= 1 )
		{
			fData = 0.999f;
		}
		int iIntData  = ( int )( fData * 100 );
		
		string strLength = "0000" + BaseControl.InttoEx( iIntData );
		// Left-pads with four zeros and keeps the last iLength characters. iLength must not exceed
		// the padded length, or Substring throws.
		return strLength.Substring( strLength.Length - iLength , iLength );
	}
	/// <summary>
	/// int型の値を文字に変換
	/// </summary>
	/// <param name="iData"></param>
	/// <param name="iLength"></param>
	/// <returns></returns>
	public string IntToEXString( int iData , int iLength )
	{
		// Same padding and trimming as FloatToEXString, without the clamp or scaling.
		string strLength = "0000" + BaseControl.InttoEx( iData );
		return strLength.Substring( strLength.Length - iLength , iLength );
	}
	/// <summary>
	/// デバック用
	/// 現在記憶している位置情報を直線に変換します。
	/// </summary>
	public void SetSphere()
	{
		// Walks only the filled segments, 0 to m_iCourseCount - 1.
		for( int i = 0 ; i < m_iCourseCount ; i++ )
		{
			MakeSphere( m_vecPositionS[ i ] , m_vecPositionE[ i ] );
		}
	}

	/// <summary>
	/// デバック用
	/// start地点からend地点まで直線を生成します。
	/// </summary>
	/// <param name="vecStart"></param>
	/// <param name="vecEnd"></param>
	public void MakeSphere( Vector3 vecStart , Vector3 vecEnd )
	{
		float fSize = Vector3.Distance( vecStart , vecEnd );
		//距離を取得して等割
		Vector3 vecDiff = new Vector3();
		// Step count is the length divided by 10, truncated; a 35-unit line gives 3 steps of a
		// third of the span each.
		int iRenderingInc = ( int )( fSize / 10.0f );
		vecDiff = ( vecEnd - vecStart ) / iRenderingInc;
		for( int i = 0 ; i < iRenderingInc ; i++ )
		{
			vecStart += vecDiff;
		}
	}
	/// <summary>
	/// 指定した範囲の中に地面にめり込むtかを調べる
	/// </summary>
	/// <param name="vecStart"></param>
	/// <param name="vecEnd"></param>
	/// <param name="vecCrossPoint"></param>
	/// <returns></returns>
	public bool CheckH( Vector3 vecStart , Vector3 vecEnd , ref Vector3 vecCrossPoint )
	{
		//地面に着弾したかを取得
		float fResult = BaseControl.CastRayforHitEarth_WithCrossPoint( vecStart , vecEnd , ref m_vecWork );
		//地面に着弾していれば
		vecCrossPoint = m_vecWork;
		// A negative cast result returns true. vecCrossPoint is copied from m_vecWork in both
		// cases.
		if( fResult < 0 )
		{
			return true;
		}
		return false;
	}
	/// <summary>
	/// ベクトルデータを追加。
	/// 分割していない。
	/// </summary>
	/// <param name="vecStart"></param>
	private void AddVectorPrimitive( Vector3 vecStart , Vector3 vecEnd )
	{
		// No bounds check here: m_iCourseCount must be below CheckCountLimit, because the arrays
		// have exactly that many slots.
		m_vecPositionS[ m_iCourseCount ] = vecStart;
		m_vecPositionE[ m_iCourseCount ] = vecEnd;
		m_arrayCourseWidth[ m_iCourseCount ] = Vector3.Distance( vecStart , vecEnd );
		m_iCourseCount++;
	}
	/// <summary>
	/// ベクトルデータを追加。
	/// </summary>
	/// <param name="vecStart"></param>
	public void AddVector( Vector3 vecStart , Vector3 vecEnd )
	{
		//直線距離を算出
		float fDistance = Vector3.Distance( vecStart , vecEnd );
		int iCount = 0;
		// Lines up to 300 long, and lines that divide into only one piece, are stored whole. For
		// example, 500 gives iCount 1 and one segment, while 950 gives iCount 3 and three segments
		// of about 316.7.
		if( fDistance > 300 )
		{
			//300で割って分割数を決定
			iCount = ( int )( fDistance / 300 );
			if( iCount > 1 )
			{
				Vector3 vecDistance = new Vector3();
				Vector3 vecDir = new Vector3();
				Vector3 vecResult = new Vector3();
				vecDistance = vecEnd - vecStart;
				vecDir = vecDistance / iCount;
				for( int i = 0 ; i < iCount ; i++ )
				{
					// Each piece starts where the previous one ended, so the pieces chain from
					// vecStart to vecEnd without gaps.
					vecResult = vecStart + vecDir;
					AddVectorPrimitive( vecStart , vecResult );
					vecStart = vecResult;
				}
				return;
			}
		}
		AddVectorPrimitive( vecStart , vecEnd );
	}
	/// <summary>
	/// 侵入ポイントから次のコースの侵入ポイントを検出。
	/// </summary>
	/// <param name="vecStart"></param>
	public bool FindContinuePoint( Vector3 vecStart , Vector3 vecEnd , ref Vector3 vecResult )
	{
		float fDistance = Vector3.Distance( vecStart , vecEnd );
		float fRange = 5;
		// Samples every 5 units, starting one step past vecStart. A 23-unit span gives iCount 4
		// and checks at 5, 10, 15 and 20.
		int iCount = ( int )( fDistance / fRange );
		int i;
		Vector3 vecPosition = new Vector3();
		m_vecWork = vecEnd - vecStart;
		m_vecWork /= fDistance / fRange;
		vecPosition = vecStart;
		vecPosition += m_vecWork;
		for( i = 0 ; i < iCount ; i++ )
		{
			// Returns the first sample where the manager reports terrain height below -1 as the
			// point where the next segment resumes.
			if( MasterControl.g_MasterControl.m_checkPointManage.GetTerrainHeight( vecPosition.x , vecPosition.z ) < -1 )
			{
				vecResult = vecPosition;
				return true;
			}
			vecPosition += m_vecWork;
		}
		return false;
	}
	/// <summary>
	/// m_goCourse_InとOutを使って経路を検索します。
	/// </summary>
	public void SearchCourse()
	{
		Vector3 vecStart = new Vector3();
		Vector3 vecEnd = new Vector3();
		Vector3 vecCrossPoint = new Vector3();
		vecStart = m_goCourse_In.transform.position;
		vecEnd = m_goCourse_Out.transform.position;
		//指定の範囲内に地面表現されているかを確認する。
		bool bResult = CheckH( vecStart , vecEnd , ref vecCrossPoint );
		//着弾していなければ、
		if( bResult == false )
		{
			//めり込むポイントから官僚するポイントまでのベクトルを追加
			AddVector( vecStart , vecCrossPoint );
			//再度
			if( FindContinuePoint( vecCrossPoint , vecEnd , ref vecStart ) == false )
			{
				bResult = true;
			}
		}
		else
		{
			//普通に格納
			AddVector( vecStart , vecEnd );
		}
		// Repeats the probe-and-skip cycle until a probe reaches vecEnd, no resume point is found,
		// fewer than 8 units remain, or the segment count reaches the limit.
		while( bResult == false )
		{
			//経路の切り替わりが近い場合は除外
			if( Vector3.Distance( vecStart , vecEnd ) < 8.0f )
			{
				break;
			}
			//経路の切り替え上限を越えれば除外
			if( m_iCourseCount >= CheckCountLimit )
			{
				break;
			}
			//指定の範囲内に地面表現されているかを確認する。
			bool bCheckH = CheckH( vecStart , vecEnd , ref vecCrossPoint );
			//着弾していなければ、
			if( bCheckH == false )
			{
				//めり込むポイントから官僚するポイントまでのベクトルを追加
				AddVector( vecStart , vecCrossPoint );
				//再度
				if( FindContinuePoint( vecCrossPoint , vecEnd , ref vecStart ) == false )
				{
					bResult = true;
				}
			}
			else
			{
				AddVector( vecStart , vecEnd );
				bResult = true;
			}
		}
	}
	/// <summary>
	/// 経路計算：経路のウェイトを指定して、そのコースのウェイトを表現したポイントの受け取る。
	/// 侵入ポジションか、脱出ポジションのみ考慮して、どちらの値をどれだけ使用するかを決める。
	/// </summary>
	/// <param name="iIndex"></param>
	/// <param name="fWeight_In"></param>
	/// <param name="fWeight_Out"></param>
	/// <returns></returns>
	public Vector3 GetWeightPoint( int iIndex , float fWeight_In , float fWeight_Out )
	{
		// Weighted average of the segment's ends. With S=(0,0,0), E=(10,0,0) and weights 3 and 1,
		// it gives (0·3 + 10·1)/4 = 2.5 along x. The weights must not sum to zero.
		return ( m_vecPositionS[ iIndex ] * fWeight_In + m_vecPositionE[ iIndex ] * fWeight_Out ) / ( fWeight_In + fWeight_Out );
	}
	/// <summary>
	/// 経路計算：指定したベクトルと交差しているか
	/// </summary>
	/// <param name="vecLineStart"></param>
	/// <param name="vecLineEnd"></param>
	/// <param name="vecResult"></param>
	public bool IsCrossPoint( Vector3 vecLineStart , Vector3 vecLineEnd , ref Vector3 vecResult )
	{
		// Returns on the first segment in index order that BaseControl.CrossPoint_SurfaceZX
		// reports crossing; vecResult then holds that crossing.
		for( int i = 0 ; i < m_iCourseCount ; i++ )
		{
			//ハントチェックポイントへのベクトルと交差しているかの確認
			if( BaseControl.CrossPoint_SurfaceZX( vecLineStart , vecLineEnd , m_vecPositionS[ i ] , m_vecPositionE[ i ] , ref vecResult ) )
			{
				return true;
			}
		}
		return false;
	}
	/// <summary>
	/// 経路計算：指定したベクトルと交差しているか
	/// </summary>
	/// <param name="vecLineStart"></param>
	/// <param name="vecLineEnd"></param>
	/// <param name="vecResult"></param>
	public float GetCrossPointWithInSideWeight( Vector3 vecLineStart , Vector3 vecLineEnd , float fInSideWeight , ref Vector3 vecResult , ref float fRisk )
	{
		for( int i = 0 ; i < m_iCourseCount ; i++ )
		{
			//最短ベクトルとの交差したポイントを検索
			if( BaseControl.CrossPoint_SurfaceZX( vecLineStart , vecLineEnd , m_vecPositionS[ i ] , m_vecPositionE[ i ] , ref vecResult ) )
			{
				// A segment as long as the whole gate gives risk 0, and shorter segments approach
				// 0.25.
				fRisk = ( 1 - ( m_arrayCourseWidth[ i ] / m_fDistance ) ) * 0.25f;
				// A crossing exactly at the weighted point scores 1.0, and one a full segment
				// length away scores 0.5. For example, length 100 and offset 40 give 0.5 + 0.6·0.5
				// = 0.8. The method returns 0 when nothing crosses.
				return ( 0.5f) + ( 1f - Vector3.Distance( GetWeightPoint( i , fInSideWeight , 1 ) , vecResult ) / m_arrayCourseWidth[ i ] ) * 0.5f;
			}
		}
		return 0;
	}
	/// <summary>
	/// GPS誘導計算：
	/// 最短となるベクトルを算出した結果が届く。
	/// </summary>
	/// <param name="iPoint"></param>
	/// <returns></returns>
	public Vector3 GetPointDataPosition( float fPosition )
	{
		// 0 maps to the In marker and 1 to the Out marker; 0.25 is a quarter of the way.
		return m_goCourse_In.transform.position + vecStartEndDiff * fPosition;
	}
	/// <summary>
	/// GPS誘導計算：
	/// 
	/// </summary>
	/// <param name="iPoint"></param>
	/// <returns></returns>
	public float GetPointData( Vector3 vecPosition )
	{
		// Uses straight distance from In rather than a projection onto the gate, so the result is
		// never negative and points off the line also count.
		return Vector3.Distance( m_goCourse_In.transform.position , vecPosition ) / m_fDistance;
	}
	/// <summary>
	/// GPS誘導計算：
	/// 指定地点と直結していたコースを探してコース番号を返します。
	/// </summary>
	/// <param name="vecPosition"></param>
	/// <returns></returns>
	public int SearchCourseFromPosition( Vector3 vecPosition )
	{
		int i;
		//往路、復路からの位置を演算
		float fMin = Vector3.Distance( vecPosition , m_vecPositionS[ 0 ] ) + Vector3.Distance( vecPosition , m_vecPositionE[ 0 ] );
		float fDistance;
		//当たっているポイントから検索
		int iResult = 0;
		for( i = 1 ; i < m_iCourseCount ; i++ )
		{
			fDistance = Vector3.Distance( vecPosition , m_vecPositionS[ i ] ) + Vector3.Distance( vecPosition , m_vecPositionE[ i ] );
			if( fDistance < fMin )
			{
				fMin = fDistance;
				iResult = i;
			}
		}
		return iResult;
	}
	/// <summary>
	/// 指定位置と指定位置とを結んだベクトルと当たっているコース番号を返す関数です。
	/// </summary>
	/// <param name="vecLineStart"></param>
	/// <param name="vecLineEnd"></param>
	/// <param name="iCourse"></param>
	/// <returns></returns>
	public bool GetCrossPoint( Vector3 vecLineStart , Vector3 vecLineEnd , ref int iCourse , ref float fCrossPoint )
	{
		for( int i = 0 ; i < m_iCourseCount ; i++ )
		{
			//ハントチェックポイントへのベクトルと交差しているかの確認
			if( BaseControl.CrossPoint_SurfaceZX( vecLineStart , vecLineEnd , m_vecPositionS[ i ] , m_vecPositionE[ i ] , ref m_vecWork ) )
			{
				iCourse = i;
				// The fraction is measured from the start of segment 0, not of the crossing
				// segment, and divided by the whole gate distance.
				fCrossPoint = Vector3.Distance( m_vecWork , m_vecPositionS[ 0 ] ) / m_fDistance;
				return true;
			}
		}
		return false;
	}
	/// <summary>
	/// 指定位置と指定位置とを結んだベクトルと当たっているコース番号を返す関数です。
	/// </summary>
	/// <param name="vecLineStart">指定位置1</param>
	/// <param name="vecLineEnd">指定位置2</param>
	/// <param name="iCourse">当たったコース番号</param>
	/// <param name="vecCrossPoint">当たった交点</param>
	/// <returns></returns>
	public bool GetCrossPoint( Vector3 vecLineStart , Vector3 vecLineEnd , ref int iCourse , ref Vector3 vecCrossPoint )
	{
		for( int i = 0 ; i < m_iCourseCount ; i++ )
		{
			//ハントチェックポイントへのベクトルと交差しているかの確認
			if( BaseControl.CrossPoint_SurfaceZX( vecLineStart , vecLineEnd , m_vecPositionS[ i ] , m_vecPositionE[ i ] , ref vecCrossPoint ) )
			{
				iCourse = i;
				return true;
			}
		}
		return false;
	}
}
//チェックポイント通過状況を管理するためのクラス
public class CheckPointCounter
{
	/// <summary>
	/// One flag per checkpoint: 0 means not passed and 1 means passed.
	/// </summary>
	public int[] m_arrayCheckPoint;
	//========================
	// ** public func
	//========================
	// * 初期化
	public void Init_Data( int iCheckPointCount )
	{
		// Must run before Reset, PassCheckPoint or IsRounded, because the array is null until
		// then.
		m_arrayCheckPoint = new int[ iCheckPointCount ];
		Reset();
	}
	// * リセット
	public void Reset()
	{
		for( int i = 0 ; i < m_arrayCheckPoint.Length ; i++ )
		{
			m_arrayCheckPoint[ i ] = 0;
		}
	}
	// * 通過させる
	public void PassCheckPoint( int iCheckPoint )
	{
		m_arrayCheckPoint[ iCheckPoint ] = 1;
	}
	// * 一周できたかどうか
	public bool IsRounded()
	{
		int i;
		//チェックポイントの6割を超えて通過していればOK
		int iResultToRound = m_arrayCheckPoint.Length * 6 / 10;
		int iResult = 0;
		for( i = 0 ; i < m_arrayCheckPoint.Length ; i++ )
		{
			if( m_arrayCheckPoint[ i ] > 0 )
			{
				iResult++;
			}
		}
		if( iResult > iResultToRound )
		{
			return true;
		}
		return false;
	}
}
/// <summary>
/// Owns the stage's terrain, light, checkpoints and start positions, and registers itself as
/// MasterControl's checkpoint manager.
/// </summary>
public class CheckPointManage : DestroyerIt
{
	//貯める用の情報
	public GameObject[] m_arrayRemoveTarget;
	public Terrain m_terrain;
	public Light m_currentLight;
    //経路配列
	public CheckPoint[] m_arrayChekPoint;
	public GameObject[] m_arrayStartPosition;
	//作業用
	protected Vector3 m_vecResult;
	//ステージナンバー
	public int m_iStageNo;
	public FileIO m_FIleIO;
	protected float m_fTimer;
	protected Vector3 vecWorkA;
	protected Vector3 vecWorkB;
	public Color m_colorFog;
	public Color m_colorAbient;
	public float m_fFog;
	public void AttachWaterTexture( Texture texData )
	{
		gameObject.renderer.materials[ 0 ].SetTexture( "_Texture1" , texData );
	}
	public override void DestroyIt()
	{
		// Disables the terrain collider before destroying the component.
		m_terrain.collider.enabled = false;
		Destroy( m_terrain );
		Destroy( m_currentLight );

		//コライダーを削除
		for( int i = 0 ; i < m_arrayRemoveTarget.Length ; i++ )
		{
			if( m_arrayRemoveTarget[ i ] != null )
			{
				if( m_arrayRemoveTarget[ i ].collider != null )
				{
					m_arrayRemoveTarget[ i ].collider.enabled = false;
				}
			}
			// RemoveChild is called for every entry, including null ones.
			RemoveChild( m_arrayRemoveTarget[ i ] );
			m_arrayRemoveTarget[ i ] = null;
		}
		for( int i = 0 ; i < m_arrayChekPoint.Length ; i++ )
		{
			m_arrayChekPoint[ i ].DestroyIt();

			m_arrayChekPoint[ i ] = null;
		}
		m_arrayChekPoint = null;


		//スタートポジション
		for( int i = 0 ; i < m_arrayStartPosition.Length ; i++ )
		{
			Destroy( m_arrayStartPosition[ i ] );
			m_arrayStartPosition[ i ] = null;
		}
		m_arrayStartPosition = null;

		m_FIleIO = null;
		base.DestroyIt();
	}
	/// ---------------------------------
	/// <summary>
	/// スタートポジションを取得
	/// </summary>
	/// <param name="vecPosition">位置を格納します</param>
	/// <param name="Direction">方向を格納します</param>
	/// ---------------------------------
	public void GetStartPosition( int iIndex , ref Vector3 vecPosition , ref float fDirection )
	{
		vecPosition = m_arrayStartPosition[ iIndex ].transform.position;
		// Only the yaw is taken from the marker's rotation.
		fDirection =  m_arrayStartPosition[ iIndex ].transform.rotation.eulerAngles.y;
	}
	/// ---------------------------------
	/// <summary>
	/// 指定した位置の地形の高さを取得
	/// </summary>
	/// <param name="fX">X位置</param>
	/// <param name="fZ">Z位置</param>
	/// <returns>指定した位置の地形の高さを返却</returns>
	/// ---------------------------------
	public float GetTerrainHeight( float fX , float fZ )
	{
		//地面との境界から距離をLerpで演算
		float fPositionX = fX - m_terrain.transform.position.x;
		float fPositionZ = fZ - m_terrain.transform.position.z;
		// InverseLerp clamps to 0..1, so positions outside the terrain read the edge height. For
		// example, with the terrain at x=1000 and size 2000, fX=1500 maps to 0.25.
		fPositionX = Mathf.InverseLerp (0.0f, m_terrain.terrainData.size.x, fPositionX);
		fPositionZ = Mathf.InverseLerp (0.0f, m_terrain.terrainData.size.z, fPositionZ);
		//地形の高さを調べ、地面位置から高さを加算して返却。
		return m_terrain.terrainData.GetInterpolatedHeight (fPositionX, fPositionZ) + m_terrain.transform.position.y;
	}
	void Awake () 
	{
		// Registers itself first, because CheckPoint.FindContinuePoint reads terrain height
		// through this global.
		MasterControl.g_MasterControl.m_checkPointManage = this;
		m_vecResult = new Vector3();
		vecWorkA = new Vector3();
		vecWorkB = new Vector3();
		m_fTimer = 0;
		Vector3 vecPosition = new Vector3();
		float fDirection = 0;
		// Handles at most 5 boats, skipping indices beyond the controller array and null entries.
		// m_arrayStartPosition needs an entry for each boat that is placed.
		for( int i = 0 ; i < 5 ; i++ )
		{
			if( MasterControl.g_MasterControl.m_arrayBoatController.Length <= i )
			{
				continue;
			}
			if( MasterControl.g_MasterControl.m_arrayBoatController[ i ] != null )
			{
				GetStartPosition( i , ref vecPosition , ref fDirection );
				MasterControl.g_MasterControl.m_arrayBoatController[ i ].gameObject.transform.position = vecPosition;
				MasterControl.g_MasterControl.m_arrayBoatController[ i ].m_vecAngle.y = fDirection;
				MasterControl.g_MasterControl.m_arrayBoatController[ i ].LookForward();
			}
		}
		CameraControl.g_CameraControl.m_skyBox.material = null;
		// Clears the skybox material, then loads the stage's skybox by m_iStageNo.
		CameraControl.g_CameraControl.m_skyBox.material = ObjectManage.g_ObjectManage.LoadSkyBoxMaterial( m_iStageNo );
	}

	void Start () 
	{
		//チェックポイントを使って経路検索
		for( int i = 0 ; i < m_arrayChekPoint.Length ; i++ )
		{
			// Runs in Start so that every CheckPoint's Awake has already moved its markers and
			// allocated its arrays.
			m_arrayChekPoint[ i ].SearchCourse();
		}
		MeshRenderer meshData = gameObject.GetComponent< MeshRenderer >();
		Vector3 vecLookAt = new Vector3();
		// Boats face a point on checkpoint 3, a quarter of the way from In, or 0.4 on stage 2; the
		// stage needs at least four checkpoints.
		if( m_iStageNo != 2 )
		{
			vecLookAt = m_arrayChekPoint[ 3 ].GetPointDataPosition( 0.25f );
		}
		else
		{
			vecLookAt = m_arrayChekPoint[ 3 ].GetPointDataPosition( 0.4f );
		}

		for( int i = 0 ; i < 5 ; i++ )
		{
			if( MasterControl.g_MasterControl.m_arrayBoatController.Length <= i )
			{
				continue;
			}
			if( MasterControl.g_MasterControl.m_arrayBoatController[ i ] == null )
			{
				continue;
			}
			// Copies this object's _Reflection texture into child renderers 0 and 2 of each boat
			// model, so each model needs at least three.
			MasterControl.g_MasterControl.m_arrayBoatController[ i ].m_modelControl.m_arrayChildMeshRender[ 0 ].materials[ 0 ].SetTexture( "_Reflection" , meshData.materials[ 0 ].GetTexture( "_Reflection" ) );
			MasterControl.g_MasterControl.m_arrayBoatController[ i ].m_modelControl.m_arrayChildMeshRender[ 2 ].materials[ 0 ].SetTexture( "_Reflection" , meshData.materials[ 0 ].GetTexture( "_Reflection" ) );
			MasterControl.g_MasterControl.m_arrayBoatController[ i ].m_splashLR.SetTintColor( m_currentLight.color );


			MasterControl.g_MasterControl.m_arrayBoatController[ i ].gameObject.transform.LookAt( vecLookAt );
			MasterControl.g_MasterControl.m_arrayBoatController[ i ].m_vecAngle.y =  MasterControl.g_MasterControl.m_arrayBoatController[ i ].gameObject.transform.eulerAngles.y;
			MasterControl.g_MasterControl.m_arrayBoatController[ i ].LookForward();
		}
		// Unloads unused assets and forces a collection once setup is done, then logs the heap
		// size.
		Resources.UnloadUnusedAssets();
		System.GC.Collect();
		Debug.Log( "Memory " + System.GC.GetTotalMemory( true ) );
		RenderSettings.fogColor = m_colorFog;
		RenderSettings.ambientLight = m_colorAbient;
		RenderSettings.fogMode = FogMode.ExponentialSquared;
		RenderSettings.fogDensity = m_fFog ;
		// Race pre-start is triggered only after the boats, fog and lighting are set.
		MasterControl.g_MasterControl.PreStartRace();
		// For a 640-pixel-high screen the first two terms give 5 + 4 = 9, before the FPS tuning
		// term is added.
		m_terrain.heightmapPixelError = 5 + 2560.0f / Screen.height + 1.0f / ( FPS_Check.g_fpsCheck.m_fNowTuning ) * 0.5f  ;
	}
	/// <summary>
	/// 2つのチェックポイント肩身を返します。
	/// </summary>
	/// <param name="iCheckPointBase"></param>
	/// <param name="iCheckPointTarget"></param>
	/// <returns></returns>
	public int GetCheckPointDiff( int iCheckPointBase , int iCheckPointTarget )
	{
		// Counts forward steps around the loop. With 10 checkpoints, going from 8 to 2 gives 10 −
		// 6 = 4; equal indices give 0.
		if( iCheckPointBase > iCheckPointTarget )
		{
			return m_arrayChekPoint.Length - (iCheckPointBase - iCheckPointTarget);
		}
		return iCheckPointTarget - iCheckPointBase;
	}
	/// <summary>
	/// 次のインデックス番号に加算します。
	/// </summary>
	/// <param name="iIndex"></param>
	public void NextIndex( ref int iIndex )
	{
		iIndex++;
		// Wraps past the last checkpoint to 0.
		if( m_arrayChekPoint.Length <= iIndex )
		{
			iIndex = 0;
		}
	}
	/// <summary>
	/// 一つ前のインデックス番号
	/// </summary>
	/// <param name="iIndex"></param>
	/// <returns></returns>
	public int PrevIndex( int iIndex )
	{
		iIndex--;

		// Wraps below 0 to the last checkpoint.
		if( 0 > iIndex )
		{
			iIndex = m_arrayChekPoint.Length - 1;
		}
		return iIndex;
	}
	public override void UpdateObject(  )
	{
		m_fTimer += Time.deltaTime;
		if( m_fTimer >= 0.8f )
		{
			// Subtracts rather than resets so the leftover time carries into the next 0.8-second
			// period.
			m_fTimer -= 0.8f;
			if( CameraControl.g_CameraControl.m_bcTarget != null )
			{
				CheckOutPlace();
			}
		}
	}
	/// <summary>
	/// 目的ポイントからの距離を取得
	/// </summary>
	/// <param name="iTargetCheckPoiint"></param>
	public float GetDistance( int iTargetCheckPoiint , Vector3 vecPosition )
	{
		float fDistance = 0;
		fDistance =		Vector3.Distance( m_arrayChekPoint[ iTargetCheckPoiint ].m_goCourse_In.transform.position , vecPosition ) ;
		fDistance += 	Vector3.Distance( m_arrayChekPoint[ iTargetCheckPoiint ].m_goCourse_Out.transform.position , vecPosition ) ;
		return fDistance;
	}
	public void CheckOutPlace()
	{
		// Pairs each checkpoint i with i+1; the loop bound excludes the last index, so no pair
		// wraps back to 0 here.
		for( int i = 0 ; i < m_arrayChekPoint.Length - 1 ; i++ )
		{
			int iIndexA = i;
			int iIndexB = i;
			NextIndex( ref iIndexB );
			float fDistance = Vector3.Distance( CameraControl.g_CameraControl.m_bcTarget.m_currentBody.transform.position , m_arrayChekPoint[ iIndexA ].m_goCourse_Out.transform.position );
			float fDistanceNext = Vector3.Distance( CameraControl.g_CameraControl.m_bcTarget.m_currentBody.transform.position , m_arrayChekPoint[ iIndexB ].m_goCourse_Out.transform.position );
			// The camera target's body must be within 1500 units of this gate's Out marker and
			// within 1000 units of the next one's.
			if( fDistance < 1500 && fDistanceNext < 1000 )
			{
				float fLengthMy = Vector3.Distance( CameraControl.g_CameraControl.m_cameraObject.transform.position , m_arrayChekPoint[ iIndexA ].m_goCourse_Out.transform.position );
				float fLengthNxt = Vector3.Distance( CameraControl.g_CameraControl.m_cameraObject.transform.position , m_arrayChekPoint[ iIndexB ].m_goCourse_Out.transform.position );
				// Continues only when the body is nearer to both markers than the camera is.
				if( fDistance < fLengthMy && fDistanceNext < fLengthNxt )
				{
					// Advances B again, so markers run from gate i to gate i+2, which can wrap to
					// 0.
					NextIndex( ref iIndexB );
					vecWorkA = CameraControl.g_CameraControl.m_cameraObject.WorldToScreenPoint( m_arrayChekPoint[ iIndexA ].m_goCourse_Out.transform.position );
					vecWorkB = CameraControl.g_CameraControl.m_cameraObject.WorldToScreenPoint( m_arrayChekPoint[ iIndexB ].m_goCourse_Out.transform.position );
					//矢印を交差させて表示
					float fDistanceAB = Vector3.Distance( m_arrayChekPoint[ iIndexB ].m_goCourse_Out.transform.position , m_arrayChekPoint[ iIndexA ].m_goCourse_Out.transform.position );
					// Compares the screen x of the two Out markers to choose the direction in
					// which markers are laid.
					if( vecWorkA.x < vecWorkB.x )
					{
						//左に曲げる印
						vecWorkA = m_arrayChekPoint[ iIndexB ].m_goCourse_Out.transform.position - m_arrayChekPoint[ iIndexA ].m_goCourse_Out.transform.position;
						vecWorkA.Normalize();
						vecWorkB.Set( 0.0f ,  50.0f ,0.0f );
						// Spawns markers every 250 units along the line, raised 50 on y; a
						// 600-unit span gives markers at 0, 250 and 500.
						for( float fPoint = 0 ; fPoint < fDistanceAB ; fPoint += 250.0f )
						{
							ObjectManage.g_ObjectManage.CreateLeftTurn( m_arrayChekPoint[ iIndexA ].m_goCourse_Out.transform.position + vecWorkA * fPoint + vecWorkB);
						}
					}
					else
					{
						//右に曲げる印
						vecWorkA = m_arrayChekPoint[ iIndexA ].m_goCourse_Out.transform.position - m_arrayChekPoint[ iIndexB ].m_goCourse_Out.transform.position;
						vecWorkA.Normalize();
						vecWorkB.Set( 0.0f ,  50.0f ,0.0f );
						for( float fPoint = 0 ; fPoint < fDistanceAB ; fPoint += 250.0f )
						{
							ObjectManage.g_ObjectManage.CreateLeftTurn( m_arrayChekPoint[ iIndexB ].m_goCourse_Out.transform.position + vecWorkA * fPoint + vecWorkB);
						}
					}
					// Skips the next pair after markers are spawned.
					i++;
				}
			}
		}
	}
	/// <summary>
	/// Mirrors CheckOutPlace but uses the In markers and CreateRightTurn.
	/// </summary>
	public void CheckInPlace()
	{
		for( int i = 0 ; i < m_arrayChekPoint.Length - 1 ; i++ )
		{
			int iIndexA = i;
			int iIndexB = i;
			NextIndex( ref iIndexB );
			float fDistance = Vector3.Distance( CameraControl.g_CameraControl.m_bcTarget.m_currentBody.transform.position , m_arrayChekPoint[ iIndexA ].m_goCourse_In.transform.position );
			float fDistanceNext = Vector3.Distance( CameraControl.g_CameraControl.m_bcTarget.m_currentBody.transform.position , m_arrayChekPoint[ iIndexB ].m_goCourse_In.transform.position );
			if( fDistance < 1500 && fDistanceNext < 1000 )
			{
				float fLengthMy = Vector3.Distance( CameraControl.g_CameraControl.m_cameraObject.transform.position , m_arrayChekPoint[ iIndexA ].m_goCourse_In.transform.position );
				float fLengthNxt = Vector3.Distance( CameraControl.g_CameraControl.m_cameraObject.transform.position , m_arrayChekPoint[ iIndexB ].m_goCourse_In.transform.position );
				if( fDistance < fLengthMy && fDistanceNext < fLengthNxt )
				{
					NextIndex( ref iIndexB );
					vecWorkA = CameraControl.g_CameraControl.m_cameraObject.WorldToScreenPoint( m_arrayChekPoint[ iIndexA ].m_goCourse_In.transform.position );
					vecWorkB = CameraControl.g_CameraControl.m_cameraObject.WorldToScreenPoint( m_arrayChekPoint[ iIndexB ].m_goCourse_In.transform.position );
					//矢印を交差させて表示
					float fDistanceAB = Vector3.Distance( m_arrayChekPoint[ iIndexB ].m_goCourse_In.transform.position , m_arrayChekPoint[ iIndexA ].m_goCourse_In.transform.position );
					if( vecWorkA.x < vecWorkB.x )
					{
						//左に曲げる印
						vecWorkA = m_arrayChekPoint[ iIndexB ].m_goCourse_In.transform.position - m_arrayChekPoint[ iIndexA ].m_goCourse_In.transform.position;
						vecWorkA.Normalize();
						vecWorkB.Set( 0.0f ,  50.0f ,0.0f );
						for( float fPoint = 0 ; fPoint < fDistanceAB ; fPoint += 250.0f )
						{
							ObjectManage.g_ObjectManage.CreateRightTurn( m_arrayChekPoint[ iIndexA ].m_goCourse_In.transform.position + vecWorkA * fPoint + vecWorkB );
						}
					}
					else
					{
						//右に曲げる印
						vecWorkA = m_arrayChekPoint[ iIndexA ].m_goCourse_In.transform.position - m_arrayChekPoint[ iIndexB ].m_goCourse_In.transform.position;
						vecWorkA.Normalize();
						vecWorkB.Set( 0.0f ,  50.0f ,0.0f );
						for( float fPoint = 0 ; fPoint < fDistanceAB ; fPoint += 250.0f )
						{
							ObjectManage.g_ObjectManage.CreateRightTurn( m_arrayChekPoint[ iIndexB ].m_goCourse_In.transform.position + vecWorkA * fPoint + vecWorkB );
						}
					}
					i++;
				}
			}
		}
	}
}
/// <summary>
/// 同じポイントにいる数を記録するだとか
/// </summary>
public class CoursePointData
{
	public float m_fPoint;
	/// <summary>
	/// Read from a single character of the header in FromText.
	/// </summary>
	public int m_iMaxArriveCheckPointDiff;
	/// <summary>
	/// Smallest sum of two opposite bins, in raw bin units without the ×50 scale.
	/// </summary>
	public float m_fSmallWidth;
	public byte[] m_arrayDistance; 
	public float GetOverRunSpace( Vector3 vecDirection )
	{
		// The angle is taken against Axis_Z; negative values are shifted up by 360, so -30 becomes
		// 330.
		float fAngle = BaseControl.GetDiffAngle( vecDirection , BaseControl.Axis_Z );
		if( fAngle < 0 )
		{
			fAngle += 360;
		}
		// Halving maps 2 degrees to a bin, so 330 reads bin 165. This relies on the angle staying
		// below 360, since 360 would index past the 180 bins.
		fAngle /= 2;
		return m_arrayDistance[ (int)fAngle ] * 50;
	}
	public void Destroy()
	{
		m_arrayDistance = null;
	}

	/// <summary>
	/// Header layout: 2 characters for the point, 1 for the checkpoint difference, then 180
	/// single-character bins, so it needs at least 183 characters.
	/// </summary>
	public void FromText( string strHeader )
	{
		// The two-character value is scaled by 0.01, so 50 becomes 0.5.
		m_fPoint = ( BaseControl.EXtoInt( strHeader.Substring( 0 , 2 ) ) ) * 0.01f;
		m_iMaxArriveCheckPointDiff = ( BaseControl.EXtoInt( strHeader.Substring( 2 , 1 ) ) );
		m_arrayDistance = new byte[ 180 ];
		for( int i = 0 ; i < 180 ; i++ )
		{
			m_arrayDistance[ i ] = (byte)BaseControl.EXtoInt( strHeader.Substring( 3 + i , 1 ) );
		}
		m_fSmallWidth = 100000;
		for( int i = 0 ; i < 90 ; i++ )
		{
			// Bins i and i+90 are 180 degrees apart, so each sum covers two opposite directions.
			// For example, bins of 3 and 4 give 7.
			float fResult = m_arrayDistance[ i ] + m_arrayDistance[ i + 90 ];
			if( fResult < m_fSmallWidth )
			{
				m_fSmallWidth = fResult;
			}
		}
	}
}
