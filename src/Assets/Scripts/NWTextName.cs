/*
 * Groups a set of NWText pieces that together show one name, and moves, sizes, shows and tints
 * them as one unit. The placement methods write each piece's m_fCurrentOffsetX/Y, either from the
 * bounding box of the pieces' own m_fX, m_fY, m_fWdth and m_fHeight measured against this object's
 * screen position, or from values passed in. Tinting always starts from the copies taken by
 * BackUpColor, so BackUpColor must run first, either directly or through InitData or SetDataArray,
 * before Mul_Color is called.
 */
using UnityEngine;

public class NWTextName : DestroyerIt
{
    public NWText[]		m_arrayNWText;

	/// <summary>
	/// Saved copies of each piece's m_colorF and, below, m_colorB, matched by index to
	/// m_arrayNWText; Mul_Color multiplies these and never the live colours.
	/// </summary>
	public Color[] m_colorF_Back;
	public Color[] m_colorB_Back;

    //<summary>
    //デストラクタ
    //</summary>
    public override void DestroyIt()
    {
		for( int i=0; i < m_arrayNWText.Length; i++ )
		{
			// Each piece tears itself down before its slot is cleared; RemoveIt then removes this
			// object and its components.
			m_arrayNWText[i].DestroyIt();
			m_arrayNWText[i] = null;
		}
		m_arrayNWText = null;
		m_colorF_Back = null;
		m_colorB_Back = null;

		RemoveIt();
    }

	public void BackUpColor()
	{
		// The arrays are rebuilt at the current piece count, so Mul_Color's index stays in range
		// as long as the piece array keeps that length.
		m_colorF_Back = new Color[ m_arrayNWText.Length ];
		m_colorB_Back = new Color[ m_arrayNWText.Length ];

		for( int i=0; i < m_arrayNWText.Length; i++ )
		{
			m_colorF_Back[i] = new Color(
				m_arrayNWText[i].m_nwTextData.m_colorF.r,
				m_arrayNWText[i].m_nwTextData.m_colorF.g,
				m_arrayNWText[i].m_nwTextData.m_colorF.b,
				m_arrayNWText[i].m_nwTextData.m_colorF.a
				);

			m_colorB_Back[i] = new Color(
				m_arrayNWText[i].m_nwTextData.m_colorB.r,
				m_arrayNWText[i].m_nwTextData.m_colorB.g,
				m_arrayNWText[i].m_nwTextData.m_colorB.b,
				m_arrayNWText[i].m_nwTextData.m_colorB.a
				);
		}
	}

	public void LockTextData()
	{
		for( int i=0; i < m_arrayNWText.Length; i++ )
		{
			m_arrayNWText[i].LockData();
		}
	}

	public void InitData()
	{
		BackUpColor();
		DoCenterX();
		DoCenterY();
	}

	public void DoLeft()
	{

		// 999 is the starting minimum, so the smallest m_fX becomes the left edge; if every m_fX
		// is above 999, the edge stays 999.
		float fLeft = 999.0f;
		for( int i=0; i < m_arrayNWText.Length; i++ )
		{
			if( fLeft > m_arrayNWText[i].m_nwTextData.m_fX )
			{ 
				fLeft = m_arrayNWText[i].m_nwTextData.m_fX;
			}
		}

		for( int i=0; i < m_arrayNWText.Length; i++ )
		{
			// Every piece gets the same offset, this object's screen X minus the left edge; for
			// example, screen X 300 and left edge 20 give 280.
			m_arrayNWText[i].m_fCurrentOffsetX = BaseControl.ScreenX( this.gameObject.transform.position.x ) - fLeft;
		}


	}

	public void DoCenterX()
	{
		float fCenter = 0.0f;
		float fRight = 0.0f;
		float fLeft = 999.0f;
		float fright_Wk = 0.0f;
		float fWdth_Total = 0.0f;
		float fWdth_Count = 0.0f;

		for( int i=0; i < m_arrayNWText.Length; i++ )
		{
			fright_Wk = m_arrayNWText[i].m_nwTextData.m_fX + m_arrayNWText[i].m_nwTextData.m_fWdth;
			if( fRight < fright_Wk )
			{ 
				fRight = fright_Wk;
			}

			if( fLeft > m_arrayNWText[i].m_nwTextData.m_fX )
			{
				fLeft = m_arrayNWText[i].m_nwTextData.m_fX;
			}

			fWdth_Total += m_arrayNWText[i].m_nwTextData.m_fWdth;
			fWdth_Count += 1.0f;
		}

		// An empty array leaves the count at zero, so the division is skipped.
		if( fWdth_Count > 0.0f )
		{
			fWdth_Total /= fWdth_Count;
		}

		// The midpoint of the box minus half the average width: pieces at x=10 w=20 and x=40 w=30
		// give right 70, left 10 and average width 25, so 40 − 12.5 = 27.5.
		fCenter = ( fRight + fLeft ) * 0.5f - fWdth_Total * 0.5f ;

		for( int i=0; i < m_arrayNWText.Length; i++ )
		{
			m_arrayNWText[i].m_fCurrentOffsetX =
				BaseControl.ScreenX( this.gameObject.transform.position.x ) -
				fCenter;
		}
	}

	public void DoCenterY()
	{
		for( int i=0; i < m_arrayNWText.Length; i++ )
		{
			// The vertical offset is this object's screen Y flipped against Screen.height, plus
			// half the piece's scaled height (m_fHeight × m_fSize / 2), so height 40 at size 1.5
			// adds 30; unlike X, the value differs from piece to piece.
			m_arrayNWText[i].m_fCurrentOffsetY = 
				m_arrayNWText[i].m_fCurrentOffsetY = Screen.height - BaseControl.ScreenY( this.gameObject.transform.position.y ) +
				m_arrayNWText[i].m_nwTextData.m_fHeight * m_arrayNWText[i].m_fSize / 2.0f;
		}
	}

	/// <summary>
	/// Returns the largest right edge, m_fX + m_fWdth; an empty array returns −9999.
	/// </summary>
	public float GetMaxX()
	{
		float fLeft = 9999.0f;
		float fRight = -9999.0f;
		float fWk = 0.0f;
		float fWk2 = 0.0f;

		for( int i=0; i < m_arrayNWText.Length; i++ )
		{
			fWk = m_arrayNWText[i].m_nwTextData.m_fX;
			fWk2 = m_arrayNWText[i].m_nwTextData.m_fX + m_arrayNWText[i].m_nwTextData.m_fWdth;

			if( fWk < fLeft )
			{
				fLeft = fWk;
			}

			if( fWk2 > fRight )
			{
				fRight = fWk2;
			}
				
		}

		return fRight;
		
	}

	/// <summary>
	/// Returns the midpoint between the smallest m_fY and the largest m_fY + m_fHeight; tops 5 and
	/// 10 with heights 20 and 30 give (5 + 40) / 2 = 22.5, and an empty array gives 0.
	/// </summary>
	public float CenterHeight()
	{
		float fTop = 9999.0f;
		float fButtom = -9999.0f;
		float fWk = 0.0f;
		float fWk2 = 0.0f;

		for( int i=0; i < m_arrayNWText.Length; i++ )
		{
			fWk = m_arrayNWText[i].m_nwTextData.m_fY;
			fWk2 = m_arrayNWText[i].m_nwTextData.m_fY + m_arrayNWText[i].m_nwTextData.m_fHeight;
			if( fWk < fTop )
			{
				fTop = fWk;
			}

			if( fWk2 > fButtom )
			{
				fButtom = fWk2;
			}
		}

		return ( fTop + fButtom ) * 0.5f;
	}

	public void SetRealOffsetWithCenterY( float fX, float fY )
	{
		// Y is based on the pieces' own centre height and not on this object's screen position,
		// and X is taken as given.
		float		height = CenterHeight();

		// ＮＷｔｅｘｔの座標を無理矢理設定しているコードです。
		for( int i=0; i < m_arrayNWText.Length; i++ )
		{
			m_arrayNWText[i].m_fCurrentOffsetX = fX;
			m_arrayNWText[i].m_fCurrentOffsetY = height + fY;
		}			
	}



	public void SetOffsetXY( float fX, float fY )
	{
		// Because the offsets are recentred first, repeated calls do not pile up: each call adds
		// fX and fY once to fresh centred offsets.
		DoCenterX();
		DoCenterY();

		// ＮＷｔｅｘｔの座標を無理矢理設定しているコードです。
		for( int i=0; i < m_arrayNWText.Length; i++ )
		{
			m_arrayNWText[i].m_fCurrentOffsetX += fX;
			m_arrayNWText[i].m_fCurrentOffsetY += fY;
		}
	}

	public void SetOffsetNotCenterXY( float fX, float fY )
	{
		// ＮＷｔｅｘｔの座標を無理矢理設定しているコードです。
		for( int i=0; i < m_arrayNWText.Length; i++ )
		{
			m_arrayNWText[i].m_fCurrentOffsetX = BaseControl.ScreenX( this.gameObject.transform.position.x ) + fX;
			m_arrayNWText[i].m_fCurrentOffsetY = Screen.height - BaseControl.ScreenY( this.gameObject.transform.position.y ) + fY;
		}
	}

	public float GetNameOffsetX()
	{
		float	fWdth = 0.0f;

		// Indices 0 to 5 are read directly, so the array needs at least six pieces; a piece with
		// empty m_strText adds nothing to the summed m_fOffsetX.
		if( m_arrayNWText[0].m_nwTextData.m_strText.Length > 0 ) fWdth += m_arrayNWText[0].m_nwTextData.m_fOffsetX;
		if( m_arrayNWText[1].m_nwTextData.m_strText.Length > 0 ) fWdth += m_arrayNWText[1].m_nwTextData.m_fOffsetX;
		if( m_arrayNWText[2].m_nwTextData.m_strText.Length > 0 ) fWdth += m_arrayNWText[2].m_nwTextData.m_fOffsetX;
		if( m_arrayNWText[3].m_nwTextData.m_strText.Length > 0 ) fWdth += m_arrayNWText[3].m_nwTextData.m_fOffsetX;
		if( m_arrayNWText[4].m_nwTextData.m_strText.Length > 0 ) fWdth += m_arrayNWText[4].m_nwTextData.m_fOffsetX;
		if( m_arrayNWText[5].m_nwTextData.m_strText.Length > 0 ) fWdth += m_arrayNWText[5].m_nwTextData.m_fOffsetX;

		return fWdth;
	}

	public float GetNameOffsetY()
	{
		float	fHeight = 0.0f;

		// Keeps the largest bottom edge among the first six pieces; since it starts at 0, the
		// result is never negative.
		if( m_arrayNWText[0].m_nwTextData.m_fY + m_arrayNWText[0].m_nwTextData.m_fHeight > fHeight ) fHeight = m_arrayNWText[0].m_nwTextData.m_fY + m_arrayNWText[0].m_nwTextData.m_fHeight;
		if( m_arrayNWText[1].m_nwTextData.m_fY + m_arrayNWText[1].m_nwTextData.m_fHeight > fHeight ) fHeight = m_arrayNWText[1].m_nwTextData.m_fY + m_arrayNWText[1].m_nwTextData.m_fHeight;
		if( m_arrayNWText[2].m_nwTextData.m_fY + m_arrayNWText[2].m_nwTextData.m_fHeight > fHeight ) fHeight = m_arrayNWText[2].m_nwTextData.m_fY + m_arrayNWText[2].m_nwTextData.m_fHeight;
		if( m_arrayNWText[3].m_nwTextData.m_fY + m_arrayNWText[3].m_nwTextData.m_fHeight > fHeight ) fHeight = m_arrayNWText[3].m_nwTextData.m_fY + m_arrayNWText[3].m_nwTextData.m_fHeight;
		if( m_arrayNWText[4].m_nwTextData.m_fY + m_arrayNWText[4].m_nwTextData.m_fHeight > fHeight ) fHeight = m_arrayNWText[4].m_nwTextData.m_fY + m_arrayNWText[4].m_nwTextData.m_fHeight;
		if( m_arrayNWText[5].m_nwTextData.m_fY + m_arrayNWText[5].m_nwTextData.m_fHeight > fHeight ) fHeight = m_arrayNWText[5].m_nwTextData.m_fY + m_arrayNWText[5].m_nwTextData.m_fHeight;

		return fHeight;
	}

	public void SetRealOffsetXY( float fX, float fY )
	{
		// ＮＷｔｅｘｔの座標を無理矢理設定しているコードです。
		for( int i=0; i < m_arrayNWText.Length; i++ )
		{
			m_arrayNWText[i].m_fCurrentOffsetX = fX;
			m_arrayNWText[i].m_fCurrentOffsetY = fY;
		}
	}

	public void SetRealOffsetY( float fY )
	{
		// ＮＷｔｅｘｔの座標を無理矢理設定しているコードです。
		for( int i=0; i < m_arrayNWText.Length; i++ )
		{
			m_arrayNWText[i].m_fCurrentOffsetY = fY;
		}
	}

	public void SetSize( float fSize )
	{
		for( int i=0; i < m_arrayNWText.Length; i++ )
		{
			m_arrayNWText[i].SetSize( fSize );
		}
	}

	public void Show( bool bShow )
	{
			for( int i=0; i < m_arrayNWText.Length; i++ )
			{
				m_arrayNWText[i].m_bEnable = bShow;
			}
	}

	public void Mul_Color( float fR, float fG, float fB, float fA )
	{
		for( int i=0; i < m_arrayNWText.Length; i++ )
		{
			// Scaling the saved colour keeps calls from compounding: a saved alpha of 0.8 with fA
			// 0.5 gives 0.4 on every call, and fA 1 restores it.
			m_arrayNWText[i].m_nwTextData.m_colorF.r = m_colorF_Back[i].r * fR;
			m_arrayNWText[i].m_nwTextData.m_colorF.g = m_colorF_Back[i].g * fG;
			m_arrayNWText[i].m_nwTextData.m_colorF.b = m_colorF_Back[i].b * fB;
			m_arrayNWText[i].m_nwTextData.m_colorF.a = m_colorF_Back[i].a * fA;

			m_arrayNWText[i].m_nwTextData.m_colorB.r = m_colorB_Back[i].r * fR;
			m_arrayNWText[i].m_nwTextData.m_colorB.g = m_colorB_Back[i].g * fG;
			m_arrayNWText[i].m_nwTextData.m_colorB.b = m_colorB_Back[i].b * fB;
			m_arrayNWText[i].m_nwTextData.m_colorB.a = m_colorB_Back[i].a * fA;
		}

	}

	public void SetData( int iIndex, ref NWTextData nwTextData )
	{
		// The colour backup is not refreshed here, so Mul_Color still scales this piece's earlier
		// colours.
		m_arrayNWText[iIndex].SetData( ref nwTextData );
	}
	public void SetDataArray( ref NWTextData[] arrayTextData )
	{
		for( int i=0; i < m_arrayNWText.Length; i++ )
		{
			// arrayTextData needs at least as many entries as there are pieces.
			m_arrayNWText[i].SetData( ref arrayTextData[i] );
		}

		// The backup is taken again so that later tinting starts from the new colours.
		BackUpColor();
	}

}
