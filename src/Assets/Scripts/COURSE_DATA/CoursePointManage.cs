/*
 * Holds a course's point records, filled line by line from text, and locates a float value among
 * them by binary search. Init_Data sizes the array and resets the write index. AddLine then parses
 * each line that starts with the inner-point header into a new record at that index. Both search
 * methods share the iSearch fields and fSearchParam as scratch state, and they expect the records
 * to be sorted in ascending order of m_fPoint. Init_CoursePointManage must run before any parsing
 * so that the header characters are set.
 */
using UnityEngine;

public class CoursePointManage {

	public	CoursePointData[]	m_arrayCoursePointData ;
	protected int m_iNowIndex ;
	protected int m_iLastPositionCount ;
	protected string m_strLastPosition ;

	protected string	m_strHeader ;

	public static char	Header_CheckPoint ;
	public static char	Header_InnerPoint ;


	//----------------------------------------------------------------
	//	2 分検索用データ

	protected int iSearchStart ;
	protected int iSearchEnd ;
	protected int iSearchHalf ;
	protected float fSearchParam ;

	//----------------------------------------------------------------
	public CoursePointManage() {

	}

	public static void Init_CoursePointManage(){
		Header_CheckPoint = 'C' ;
		Header_InnerPoint = 'P' ;
	}



	/// <summary>
	/// Returns false only when the line begins with the checkpoint header, so the string must be
	/// non-empty.
	/// </summary>
	public static bool	IsChainedLine( ref string strData ){
		if( strData[ 0 ] == Header_CheckPoint ){
			return false ;
		}
		return true ;
	}




	public void Destroy(){
		for( int nI = 0 ; nI < m_arrayCoursePointData.Length ; nI ++ ){
			if( m_arrayCoursePointData[ nI ] != null ){
				m_arrayCoursePointData[ nI ].Destroy();
			}
			m_arrayCoursePointData[ nI ] = null ;
		}

		m_arrayCoursePointData = null ;
	}



	//-----------------------------------
	private void	CheckHalfPointUpper(){
		// Keeps the target between the start and end values: if the midpoint's value is larger,
		// the midpoint becomes the new end, and otherwise it becomes the new start.
		if( m_arrayCoursePointData[ iSearchHalf ].m_fPoint > fSearchParam ){
			iSearchEnd = iSearchHalf ;
		}
		else{
			iSearchStart = iSearchHalf ;
		}
		iSearchHalf = ( iSearchStart + iSearchEnd ) / 2 ;

	}



	private bool	FindPointIndexData( float fData  , ref int iStart , ref int iEnd , ref float fWeightStart , ref float fWeightEnd ){

		iSearchStart = iStart ;
		iSearchEnd = iEnd ;
		iSearchHalf = ( iSearchStart + iSearchEnd ) / 2 ;

		fSearchParam = fData  ;

		// The array length caps the number of halvings, and a gap below 2 means start and end are
		// adjacent.
		for( int nExit = 0 ; nExit < m_arrayCoursePointData.Length ; nExit ++ ){

			CheckHalfPointUpper();

			if( ( iSearchEnd - iSearchStart ) < 2 ){
				iStart = iSearchStart ;
				iEnd = iSearchEnd ;

				fWeightStart = fData - m_arrayCoursePointData[ iSearchStart ].m_fPoint ;
				// For example, with points 10 and 20 and fData 12, fWeightStart is 1 - 2/10 = 0.8
				// and fWeightEnd is 0.2, so the nearer record gets the larger weight.
				fWeightStart = 1.0f - ( fWeightStart / ( m_arrayCoursePointData[ iSearchEnd ].m_fPoint - m_arrayCoursePointData[ iSearchStart ].m_fPoint ) ) ;
				fWeightEnd = 1.0f - fWeightStart ;

				return	true ;
			}
		}

		UnityEngine.Debug.Log( "Failed " + iSearchStart.ToString() + "to" + iSearchEnd.ToString() + " [" + fData.ToString() + "]" );
		return	false ;
	}



	public int	FindNearPoint( float fPoint ){
		iSearchStart = 0 ;
		// The end is one past the last index.
		iSearchEnd = m_arrayCoursePointData.Length ;
		iSearchHalf = ( iSearchStart + iSearchEnd ) / 2 ;

		fSearchParam = fPoint  ;

		for( int nExit = 0 ; nExit < m_arrayCoursePointData.Length ; nExit ++ ){

			CheckHalfPointUpper();

			// Once fewer than four entries remain, the three entries from iSearchStart are
			// compared directly. A distance of 100 or more never wins, so iTarget then stays at
			// iSearchStart.
			if( ( iSearchEnd - iSearchStart ) < 4 ){
				float	fDist ;
				float	fMin = 100.0f ;
				int		iTarget = iSearchStart ;

				fDist = Mathf.Abs( m_arrayCoursePointData[ iSearchStart ].m_fPoint - fPoint ) ;
				if( fDist < fMin ){
					fMin = fDist ;
					iTarget = iSearchStart ;
				}
				fDist = Mathf.Abs( m_arrayCoursePointData[ iSearchStart + 1 ].m_fPoint - fPoint ) ;
				if( fDist < fMin ){
					fMin = fDist ;
					iTarget = iSearchStart + 1 ;
				}
				fDist = Mathf.Abs( m_arrayCoursePointData[ iSearchStart + 2 ].m_fPoint - fPoint ) ;
				if( fDist < fMin ){
					fMin = fDist ;
					iTarget = iSearchStart + 2 ;
				}

				return	iTarget ;
			}
		}

		UnityEngine.Debug.Log( "Failed " + iSearchStart.ToString() + "to" + iSearchEnd.ToString() + " [" + fPoint.ToString() + "]" );
		// -1 means the window did not narrow within Length iterations.
		return	-1 ;
	} 





	//----------------------------------------------------------------
	//	データ初期化
	public void Init_Data( int iDataCount , string strHeader ){
		m_strHeader = strHeader ;

		// Slots are filled only by AddLine, and any left unused stay null, which Destroy skips.
		m_arrayCoursePointData = new	CoursePointData[ iDataCount ] ;

		// This is both the next slot to fill and the count of records added so far, which DispInfo
		// prints.
		m_iNowIndex = 0 ;
	} 

	public void DispInfo(){
		UnityEngine.Debug.Log( "Course [" + m_strHeader + "]  CoursePoint " + m_iNowIndex.ToString()  ) ;
	}



	//----------------------------------------------------------------
	//	データ追加
	public bool AddLine(
		ref string strData 
		){

		// Lines shorter than two characters are skipped but still report success.
		if( strData.Length < 2 ){
			return	true ;
		}
		// Only inner-point lines create records, and AddLine returns true in every case.
		if( strData[ 0 ] == Header_InnerPoint ){
			m_arrayCoursePointData[ m_iNowIndex ] = new CoursePointData() ;
			m_arrayCoursePointData[ m_iNowIndex ].FromText( strData );
			m_iNowIndex ++ ;
		}
		return	true ;
	}
}
