/*
 * Holds one text item's string, layout, rotation and two colours, and converts it to and from a
 * compact string. ToText writes the string, a comma, then fixed-width fields built by
 * FloatToExText and BaseControl.ColorToExText4, and FromText reads the same order back by
 * position. NWText takes its own copy of these values through Copy.
 */
using UnityEngine;

public class NWTextData
{
	public string			m_strText;	// 文字列

	public int				m_iType;	// 縁

	public float			m_fWdth;
	public float			m_fHeight;
	
	public float			m_fX;		// 位置オフセット(X
	public float			m_fY;		// 位置オフセット(Y
	
	public float			m_fOffsetX;	// オフセット(文字間
	
	public float			m_fRotate;

	public Color			m_colorF;
	public Color			m_colorB;
	
	public NWTextData()
	{
	}

	//======================================================
	public void Copy( ref NWTextData nwText )
	{
		m_strText	= string.Empty;
		m_strText	= nwText.m_strText;
		// A null source string is stored as empty, so NWText.SetData can take its Length.
		if( m_strText == null ) m_strText = string.Empty;

		m_iType		= nwText.m_iType;
		
		m_fWdth		= nwText.m_fWdth;
		m_fHeight	= nwText.m_fHeight;
		
		m_fX		= nwText.m_fX;
		m_fY		= nwText.m_fY;
		
		m_fOffsetX	= nwText.m_fOffsetX;
		
		m_fRotate	= nwText.m_fRotate;
		
		m_colorF	= nwText.m_colorF;
		m_colorB	= nwText.m_colorB;
	}

	/// <summary>
	/// Clamps position and spacing to zero or more and adds 360 once to a negative rotation: -30
	/// becomes 330, but -400 only becomes -40.
	/// </summary>
	public void Formalize()
	{
		if( m_fX < 0 )
			m_fX = 0;
		if( m_fY < 0 )
			m_fY = 0;
		if( m_fOffsetX < 0 )
			m_fOffsetX = 0;

		if( m_fRotate < 0 )
			m_fRotate += 360.0f;
	}

	public string ToText()
	{
		// Normalises the fields in place before encoding, so calling ToText also changes this
		// object.
		Formalize();

		string	strOut;

		// The text is not escaped, so a comma in it would shift the fields FromText reads. The
		// type is written in plain decimal, which stays one character, the width FromText reads,
		// only for 0 to 9.
		strOut	= m_strText + ",";
		strOut += m_iType;

		strOut += FloatToExText( m_fRotate,		1.0f, 2 );

		strOut += FloatToExText( m_fOffsetX,	1.0f, 2 );		

		strOut += FloatToExText( m_fWdth,		1.0f, 2 );
		strOut += FloatToExText( m_fHeight,		1.0f, 2 );

		strOut += FloatToExText( m_fX,			1.0f, 2 );
		strOut += FloatToExText( m_fY,			1.0f, 2 );

		strOut += BaseControl.ColorToExText4( m_colorF );
		strOut += BaseControl.ColorToExText4( m_colorB );

		return strOut;
	}

	public void FromText( string strData )
	{
		string[]	arrayData;
		int			iStart;

		// Field 1 is read by position: 1 character for type, 2 each for rotation, spacing, width,
		// height, X and Y, then 4 for each colour, in the order ToText wrote them.
		arrayData = strData.Split(',');

		iStart		= 0;

		m_strText	= arrayData[ 0 ];

		m_iType		= int.Parse( arrayData[ 1 ].Substring( iStart, 1 ) );
		iStart++;

		m_fRotate	= BaseControl.EXtoInt( arrayData[ 1 ].Substring( iStart, 2 ) );
		iStart 		+= 2;
		
		m_fOffsetX	= BaseControl.EXtoInt( arrayData[ 1 ].Substring( iStart, 2 ) );
		iStart		+= 2;
		
		m_fWdth		= BaseControl.EXtoInt( arrayData[ 1 ].Substring( iStart, 2 ) );
		iStart		+= 2;
		
		m_fHeight	= BaseControl.EXtoInt( arrayData[ 1 ].Substring( iStart, 2 ) );
		iStart		+= 2;
		
		m_fX		= BaseControl.EXtoInt( arrayData[ 1 ].Substring( iStart, 2 ) );
		iStart		+= 2;
		
		m_fY		= BaseControl.EXtoInt( arrayData[ 1 ].Substring( iStart, 2 ) );
		iStart		+= 2;

		m_colorF	= BaseControl.ExTextToColor4( arrayData[ 1 ].Substring( iStart, 4 ) );
		iStart		+= 4;
		m_colorB	= BaseControl.ExTextToColor4( arrayData[ 1 ].Substring( iStart, 4 ) );
		iStart		+= 4;
	}

	
	string FloatToExText_RotateOffsetType( float fRotate, float fOffset, int iType )
	{
		string	strResult;
		
		int		iRotate;
		int		iOffset;
		int		iData;

		// Packs rotation and spacing at one decimal place together with the type into one integer:
		// rotation 1.5, spacing 2.0 and type 3 give 15 * 100000 + 20 * 10 + 3 = 1500203, and only
		// the last five encoded characters are kept.
		iRotate	= (int)( fRotate * 10.0f );
		iOffset	= (int)( fOffset * 10.0f );

		iData	= iRotate * 100000 + iOffset * 10 + iType;

		strResult	= "00000" + BaseControl.InttoEx( iData );

		return ( strResult.Substring( strResult.Length - 5, 5 ) );
	}
	
	string FloatToExText( float fData, float fMul, int iDigit )
	{
		string	strResult;
		int		iTemp;

		// Truncates toward zero, left-pads the encoded value with zeros and keeps the last iDigit
		// characters, so a one-character encoding c becomes 0c, and any characters beyond iDigit
		// are dropped from the front.
		iTemp	= (int)( fData * fMul );

		strResult = "00000" + BaseControl.InttoEx( iTemp );

		return ( strResult.Substring( strResult.Length - iDigit, iDigit ) );
	}
	
	
	public void SetText( string strData, int iType, 
		float Rotate, float fWidth, float fHeight, float fX, float fY, float fOffsetX )
	{
		// Sets everything except the colours, which SetColor_F and SetColor_B set.
		m_strText	= strData;
		m_iType		= iType;

		m_fRotate	= Rotate;

		m_fWdth		= fWidth;
		m_fHeight	= fHeight;

		m_fX		= fX;
		m_fY		= fY;

		m_fOffsetX	= fOffsetX;
	}
	
	//======================================================
	public	float GetWidth(){ return m_fWdth; }
	public	float GetHeight(){ return m_fHeight; }
	public	float GetX(){ return m_fX; }
	public	float GetY(){ return m_fY; }
	
	public	float GetOffsetX(){ return m_fOffsetX; }
	
	public	void SetColor_F( float fR, float fG, float fB, float fA )
	{
		m_colorF = new Color( fR, fG, fB, fA );
	}

	public	void SetColor_B( float fR, float fG, float fB, float fA )
	{
		m_colorB = new Color( fR, fG, fB, fA );
	}
}
