/*
 * Draws a string in IMGUI as a row of per-character textures taken from the shared AlphaNum glyph
 * tables, with position, scale and rotation. SetData copies layout and colours into m_nwTextData,
 * and CurrentOffsetFromPosition anchors the row to the object's screen position. Nothing is drawn
 * until m_bEnable is true, which Enable sets. Each character is sorted into one of four glyph sets
 * by trying the AlphaNum lookups in a fixed order; LockData can cache that result so OnGUI skips
 * the lookups on later frames. m_iType picks whether the A textures, the B textures or both are
 * drawn, and in which order.
 */
using UnityEngine;

public class NWText : DestroyerIt
{
	//====================================================
	// Variable
	const int		Type_Alpha_L	= 0;
	const int		Type_Alpha_S	= 1;
	const int		Type_Number		= 2;
	const int		Type_Other		= 3;

	//====================================================
	public NWTextData	m_nwTextData;
	/// <summary>
	/// Screen-space origin added to every glyph rectangle after the layout values are scaled;
	/// CurrentOffsetFromPosition sets it, or a caller can set it directly.
	/// </summary>
	public float		m_fCurrentOffsetX;
	public float		m_fCurrentOffsetY;
	
	/// <summary>
	/// Uniform scale applied to layout position, spacing, glyph size and the raised-glyph shift,
	/// but not to m_fCurrentOffsetX/Y; Awake sets it to 1.
	/// </summary>
	public	float		m_fSize;
	public	bool		m_bEnable;
	
	public	float		m_fCharacterOffset_Small;
	
	/// <summary>
	/// Scratch rectangles rewritten for every glyph: rectA is the glyph cell and rectB a copy
	/// raised by one eighth of the scaled height.
	/// </summary>
	protected Rect		rectA;
	protected Rect		rectB;

	/// <summary>
	/// Rotation pivot; OnGUI recomputes it every frame as the centre of the first glyph cell, so
	/// the value SetData stores is replaced before it is used.
	/// </summary>
	protected Vector2 	vecCenter;

	protected bool		m_bLocked;
	/// <summary>
	/// Per-character cache filled by LockData: the index into the set's texture array and the set
	/// tag, or -1 for a character no lookup found; both arrays are sized to the text length at lock
	/// time.
	/// </summary>
	protected int[]		m_arrayIndex;
	protected int[]		m_arrayType;

	public override void DestroyIt()
	{
		m_nwTextData	= null;
		m_arrayIndex	= null;
		m_arrayType		= null;

		base.DestroyIt();
	}

	/// <summary>
	/// Starts unlocked at scale 1 with a fresh data object whose text is null, so OnGUI returns
	/// early until SetData or Update_Text supplies a string.
	/// </summary>
	void Awake()
	{
		rectA			= new Rect();
		rectB			= new Rect();
		m_fSize			= 1f;
		m_bLocked		= false;
		m_nwTextData	= new NWTextData();
	}
	
	//====================================================
	// Interface
	//====================================================
	public void SetData( ref NWTextData nwText )
	{
		// Copies the caller's values into the owned object instead of keeping the reference, so
		// later changes to nwText do not reach this component; Copy turns a null text into an
		// empty one.
		if( m_nwTextData == null )
			m_nwTextData = new NWTextData();

		m_nwTextData.Copy( ref nwText );

		vecCenter		= new Vector2();
		// Centre of the whole row before scaling: X 10, width 20 and five characters at spacing 16
		// give 10 + (20 + 80) / 2 = 60.
		vecCenter.Set(	m_nwTextData.m_fX + ( m_nwTextData.m_fWdth + m_nwTextData.m_strText.Length * m_nwTextData.m_fOffsetX ) / 2.0f,
						m_nwTextData.m_fY + ( m_nwTextData.m_fHeight / 2.0f ) );
	}

	public void CurrentOffsetFromPosition()
	{
		// The Y result is subtracted from Screen.height so the offset is measured from the top
		// edge, as IMGUI coordinates are.
		m_fCurrentOffsetX	= BaseControl.ScreenX( gameObject.transform.position.x );
		m_fCurrentOffsetY	= Screen.height - BaseControl.ScreenY( gameObject.transform.position.y );
	}

	public void Update_Text( string strData )
	{
		// Replaces only the string and leaves any LockData cache as it was; the locked drawers
		// loop over the new length but read the old arrays, so LockData has to run again after any
		// change to the text.
		m_nwTextData.m_strText	= strData;
	}
	
	public void Enable()
	{
		m_bEnable = true;
	}
	
	public void Disable()
	{
		m_bEnable = false;
	}

	public void SetSize( float fSize )
	{
		m_fSize	= fSize;
	}
	
	/// <summary>
	/// Classifies every character once, trying the large-letter, small-letter, number and other
	/// lookups in that order and keeping the first non-negative index, so a character found by two
	/// lookups always uses the earlier set. From then on OnGUI takes the locked path.
	/// </summary>
	public void LockData()
	{
		int		iIndex;

		// The text must be set first: taking Length of a null m_strText throws here.
		m_arrayIndex	= new int[ m_nwTextData.m_strText.Length ];
		m_arrayType		= new int[ m_nwTextData.m_strText.Length ];

		m_bLocked		= true;

		for( int i = 0 ; i < m_nwTextData.m_strText.Length; ++i )
		{
			iIndex = AlphaNum.g_AlphaNum.Index_Alpha_L( m_nwTextData.m_strText[ i ] );
			if( 0 <= iIndex )
			{
				m_arrayIndex[ i ]	= iIndex;
				m_arrayType[ i ]	= Type_Alpha_L;
			}
			else
			{
				iIndex = AlphaNum.g_AlphaNum.Index_Alpha_S( m_nwTextData.m_strText[ i ] );
				if( 0 <= iIndex )
				{
					m_arrayIndex[ i ]	= iIndex;
					m_arrayType[ i ]	= Type_Alpha_S;
				}
				else
				{
					iIndex = AlphaNum.g_AlphaNum.Index_Number( m_nwTextData.m_strText[ i ] );
					if( 0 <= iIndex )
					{
						m_arrayIndex[ i ]	= iIndex;
						m_arrayType[ i ]	= Type_Number;
					}
					else
					{
						iIndex = AlphaNum.g_AlphaNum.Index_Other( m_nwTextData.m_strText[ i ] );
						if( 0 <= iIndex )
						{
							m_arrayIndex[ i ]	= iIndex;
							m_arrayType[ i ]	= Type_Other;
						}
						else
						{
							m_arrayType[ i ]	= -1;	//unknown: nothing drawn
						}
					}
				}
			}
		}
	}
	
	//====================================================
	void Draw_Alpha_L( int iIndex, Rect rectTarget )
	{
		// m_iType selects the layers: 0 draws the A texture and 1 the B texture, both in m_colorF;
		// 2 draws B in m_colorF, then A over it in m_colorB; 3 draws A in m_colorF, then B over it
		// in m_colorB. Any other value draws nothing. The three drawers below follow the same
		// scheme with their own texture sets.
		switch( m_nwTextData.m_iType )
		{
			case 0:
				GUI.color	= m_nwTextData.m_colorF;
				GUI.DrawTexture( rectTarget, AlphaNum.g_AlphaNum.m_arrayAlpha_LA[ iIndex ], ScaleMode.StretchToFill, true );
			break;
			case 1:
				GUI.color	= m_nwTextData.m_colorF;
				GUI.DrawTexture( rectTarget, AlphaNum.g_AlphaNum.m_arrayAlpha_LB[ iIndex ], ScaleMode.StretchToFill, true );
			break;
			case 2:
				GUI.color	= m_nwTextData.m_colorF;
				GUI.DrawTexture( rectTarget, AlphaNum.g_AlphaNum.m_arrayAlpha_LB[ iIndex ], ScaleMode.StretchToFill, true );
				GUI.color	= m_nwTextData.m_colorB;
				GUI.DrawTexture( rectTarget, AlphaNum.g_AlphaNum.m_arrayAlpha_LA[ iIndex ], ScaleMode.StretchToFill, true );
			break;
			case 3:
				GUI.color	= m_nwTextData.m_colorF;
				GUI.DrawTexture( rectTarget, AlphaNum.g_AlphaNum.m_arrayAlpha_LA[ iIndex ], ScaleMode.StretchToFill, true );
				GUI.color	= m_nwTextData.m_colorB;
				GUI.DrawTexture( rectTarget, AlphaNum.g_AlphaNum.m_arrayAlpha_LB[ iIndex ], ScaleMode.StretchToFill, true );
			break;
		}
	}

	void Draw_Alpha_S( int iIndex, Rect rectTarget )
	{
		switch( m_nwTextData.m_iType )
		{
			case 0:
				GUI.color	= m_nwTextData.m_colorF;
				GUI.DrawTexture( rectTarget, AlphaNum.g_AlphaNum.m_arrayAlpha_SA[ iIndex ], ScaleMode.StretchToFill, true );
			break;
			case 1:
				GUI.color	= m_nwTextData.m_colorF;
				GUI.DrawTexture( rectTarget, AlphaNum.g_AlphaNum.m_arrayAlpha_SB[ iIndex ], ScaleMode.StretchToFill, true );
			break;
			case 2:
				GUI.color	= m_nwTextData.m_colorF;
				GUI.DrawTexture( rectTarget, AlphaNum.g_AlphaNum.m_arrayAlpha_SB[ iIndex ], ScaleMode.StretchToFill, true );
				GUI.color	= m_nwTextData.m_colorB;
				GUI.DrawTexture( rectTarget, AlphaNum.g_AlphaNum.m_arrayAlpha_SA[ iIndex ], ScaleMode.StretchToFill, true );
			break;
			case 3:
				GUI.color	= m_nwTextData.m_colorF;
				GUI.DrawTexture( rectTarget, AlphaNum.g_AlphaNum.m_arrayAlpha_SA[ iIndex ], ScaleMode.StretchToFill, true );
				GUI.color	= m_nwTextData.m_colorB;
				GUI.DrawTexture( rectTarget, AlphaNum.g_AlphaNum.m_arrayAlpha_SB[ iIndex ], ScaleMode.StretchToFill, true );
			break;
		}
	}

	void Draw_Alpha_Number( int iIndex, Rect rectTarget )
	{
		switch( m_nwTextData.m_iType )
		{
			case 0:
				GUI.color	= m_nwTextData.m_colorF;
				GUI.DrawTexture( rectTarget, AlphaNum.g_AlphaNum.m_arrayNumber_A[ iIndex ], ScaleMode.StretchToFill, true );
			break;
			case 1:
				GUI.color	= m_nwTextData.m_colorF;
				GUI.DrawTexture( rectTarget, AlphaNum.g_AlphaNum.m_arrayNumber_B[ iIndex ], ScaleMode.StretchToFill, true );
			break;
			case 2:
				GUI.color	= m_nwTextData.m_colorF;
				GUI.DrawTexture( rectTarget, AlphaNum.g_AlphaNum.m_arrayNumber_B[ iIndex ], ScaleMode.StretchToFill, true );
				GUI.color	= m_nwTextData.m_colorB;
				GUI.DrawTexture( rectTarget, AlphaNum.g_AlphaNum.m_arrayNumber_A[ iIndex ], ScaleMode.StretchToFill, true );
			break;
			case 3:
				GUI.color	= m_nwTextData.m_colorF;
				GUI.DrawTexture( rectTarget, AlphaNum.g_AlphaNum.m_arrayNumber_A[ iIndex ], ScaleMode.StretchToFill, true );
				GUI.color	= m_nwTextData.m_colorB;
				GUI.DrawTexture( rectTarget, AlphaNum.g_AlphaNum.m_arrayNumber_B[ iIndex ], ScaleMode.StretchToFill, true );
			break;
		}
	}

	void Draw_Alpha_Other( int iIndex, Rect rectTarget )
	{
		switch( m_nwTextData.m_iType )
		{
			case 0:
				GUI.color	= m_nwTextData.m_colorF;
				GUI.DrawTexture( rectTarget, AlphaNum.g_AlphaNum.m_arrayOther_A[ iIndex ], ScaleMode.StretchToFill, true );
			break;
			case 1:
				GUI.color	= m_nwTextData.m_colorF;
				GUI.DrawTexture( rectTarget, AlphaNum.g_AlphaNum.m_arrayOther_B[ iIndex ], ScaleMode.StretchToFill, true );
			break;
			case 2:
				GUI.color	= m_nwTextData.m_colorF;
				GUI.DrawTexture( rectTarget, AlphaNum.g_AlphaNum.m_arrayOther_B[ iIndex ], ScaleMode.StretchToFill, true );
				GUI.color	= m_nwTextData.m_colorB;
				GUI.DrawTexture( rectTarget, AlphaNum.g_AlphaNum.m_arrayOther_A[ iIndex ], ScaleMode.StretchToFill, true );
			break;
			case 3:
				GUI.color	= m_nwTextData.m_colorF;
				GUI.DrawTexture( rectTarget, AlphaNum.g_AlphaNum.m_arrayOther_A[ iIndex ], ScaleMode.StretchToFill, true );
				GUI.color	= m_nwTextData.m_colorB;
				GUI.DrawTexture( rectTarget, AlphaNum.g_AlphaNum.m_arrayOther_B[ iIndex ], ScaleMode.StretchToFill, true );
			break;
		}
	}
	
	//====================================================
	void DrawLocked_Set_A()
	{
		// One colour serves the whole pass, because every glyph in it comes from the A textures.
		GUI.color = m_nwTextData.m_colorF;

		for( int i = 0 ; i < m_nwTextData.m_strText.Length; ++i )
		{
			// Cell i starts at origin + (X + spacing * i) * size: with origin 100, X 10, spacing
			// 16 and size 2, glyph 3 starts at 100 + (10 + 48) * 2 = 216.
			rectA.Set(	( m_fCurrentOffsetX + ( m_nwTextData.GetX() + m_nwTextData.GetOffsetX() * i ) * m_fSize ),
						( m_fCurrentOffsetY + ( m_nwTextData.GetY() * m_fSize ) ),
						m_nwTextData.GetWidth() * m_fSize, 
						m_nwTextData.GetHeight() * m_fSize );

			// Small letters stay in the cell, while the other sets are raised by an eighth of the
			// scaled height, for example 4 pixels for height 32 at size 1. A -1 tag matches no
			// case, so that character is skipped.
			switch( m_arrayType[ i ] )
			{
				case	Type_Alpha_L:
					rectB = rectA;
					rectB.y -= m_nwTextData.GetHeight() * 0.125f * m_fSize;
					GUI.DrawTexture( rectB, AlphaNum.g_AlphaNum.m_arrayAlpha_LA[ m_arrayIndex[ i ] ], ScaleMode.StretchToFill, true ); 
				break;
				case	Type_Alpha_S:
					GUI.DrawTexture( rectA, AlphaNum.g_AlphaNum.m_arrayAlpha_SA[ m_arrayIndex[ i ] ], ScaleMode.StretchToFill, true );
				break;
				case	Type_Number:
					rectB = rectA;
					rectB.y -= m_nwTextData.GetHeight() * 0.125f * m_fSize;
					GUI.DrawTexture( rectB, AlphaNum.g_AlphaNum.m_arrayNumber_A[ m_arrayIndex[ i ] ], ScaleMode.StretchToFill, true );
				break;
				case	Type_Other:
					rectB = rectA;
					rectB.y -= m_nwTextData.GetHeight() * 0.125f * m_fSize;
					GUI.DrawTexture( rectB, AlphaNum.g_AlphaNum.m_arrayOther_A[ m_arrayIndex[ i ] ], ScaleMode.StretchToFill, true );
				break;
			}
		}
	}

	void DrawLocked_Set_B()
	{
		// Same layout and raising as DrawLocked_Set_A, but with the B textures drawn in m_colorB.
		GUI.color = m_nwTextData.m_colorB;

		for( int i = 0 ; i < m_nwTextData.m_strText.Length; ++i )
		{
			rectA.Set(	( m_fCurrentOffsetX + ( m_nwTextData.GetX() + m_nwTextData.GetOffsetX() * i ) * m_fSize ),
						( m_fCurrentOffsetY + ( m_nwTextData.GetY() * m_fSize ) ),
						m_nwTextData.GetWidth() * m_fSize, 
						m_nwTextData.GetHeight() * m_fSize );

			switch( m_arrayType[ i ] )
			{
				case	Type_Alpha_L:
					rectB = rectA;
					rectB.y -= m_nwTextData.GetHeight() * 0.125f * m_fSize;
					GUI.DrawTexture( rectB, AlphaNum.g_AlphaNum.m_arrayAlpha_LB[ m_arrayIndex[ i ] ], ScaleMode.StretchToFill, true ); 
				break;
				case	Type_Alpha_S:
					GUI.DrawTexture( rectA, AlphaNum.g_AlphaNum.m_arrayAlpha_SB[ m_arrayIndex[ i ] ], ScaleMode.StretchToFill, true );
				break;
				case	Type_Number:
					rectB = rectA;
					rectB.y -= m_nwTextData.GetHeight() * 0.125f * m_fSize;
					GUI.DrawTexture( rectB, AlphaNum.g_AlphaNum.m_arrayNumber_B[ m_arrayIndex[ i ] ], ScaleMode.StretchToFill, true );
				break;
				case	Type_Other:
					rectB = rectA;
					rectB.y -= m_nwTextData.GetHeight() * 0.125f * m_fSize;
					GUI.DrawTexture( rectB, AlphaNum.g_AlphaNum.m_arrayOther_B[ m_arrayIndex[ i ] ], ScaleMode.StretchToFill, true );
				break;
			}
		}
	}
	
	void OnGUI()
	{
		// Nothing is drawn without data, with null or empty text, or while disabled.
		if( m_nwTextData					== null	) return;
		if( m_nwTextData.m_strText		== null	) return;
		if( m_nwTextData.m_strText		== string.Empty	) return;

		if( m_bEnable == false ) return;


		// The pivot is the centre of the first glyph cell, not of the whole row: origin 100, X 10,
		// width 20 and size 2 give x = 100 + (10 + 10) * 2 = 140.
		vecCenter.Set( m_fCurrentOffsetX +	( ( m_nwTextData.GetX() + m_nwTextData.GetWidth() / 2.0f ) ) * m_fSize,
						m_fCurrentOffsetY + (   m_nwTextData.GetY() + m_nwTextData.GetHeight() / 2.0f ) * m_fSize );
		// RotateAroundPivot changes GUI.matrix, so the rotation applies to every texture drawn
		// after it in this OnGUI call.
		GUIUtility.RotateAroundPivot( m_nwTextData.m_fRotate, vecCenter );

		if( m_bLocked )
		{
			//==========================================
			switch( m_nwTextData.m_iType )
			{
				// Locked path: 0 draws A only, 1 B only, 2 B then A on top, 3 A then B on top;
				// here A is always drawn in m_colorF and B in m_colorB, whichever one lies on top.
				case 0:
				{
					DrawLocked_Set_A();
				}
				break;
				case 1:
				{
					DrawLocked_Set_B();
				}
				break;
				case 2:
				{
					DrawLocked_Set_B();
					DrawLocked_Set_A();
				}
				break;
				case 3:
				{
					DrawLocked_Set_A();
					DrawLocked_Set_B();
				}
				break;
			}
		}
		else
		{
			//=================================
			for( int i = 0 ; i < m_nwTextData.m_strText.Length; ++i )
			{
				// The unlocked path repeats the lookups that LockData would cache, in the same
				// order, for every character on every frame; a character that no lookup finds is
				// skipped.
				rectA.Set(	( m_fCurrentOffsetX + ( m_nwTextData.GetX() + m_nwTextData.GetOffsetX() * i ) * m_fSize ),
							( m_fCurrentOffsetY + ( m_nwTextData.GetY() * m_fSize ) ),
							m_nwTextData.GetWidth() * m_fSize, 
							m_nwTextData.GetHeight() * m_fSize );

				int iIndex;

				iIndex = AlphaNum.g_AlphaNum.Index_Alpha_L( m_nwTextData.m_strText[ i ] );
				if( 0 <= iIndex )
				{
					rectB = rectA;
					rectB.y -= m_nwTextData.GetHeight() * 0.125f * m_fSize;
					Draw_Alpha_L( iIndex, rectB );
					continue;
				}

				iIndex = AlphaNum.g_AlphaNum.Index_Alpha_S( m_nwTextData.m_strText[ i ] );
				if( 0 <= iIndex )
				{
					// Small letters use the unraised cell, as in the locked path.
					Draw_Alpha_S( iIndex, rectA );
					continue;
				}

				iIndex = AlphaNum.g_AlphaNum.Index_Number( m_nwTextData.m_strText[ i ] );
				if( 0 <= iIndex )
				{
					rectB = rectA;
					rectB.y -= m_nwTextData.GetHeight() * 0.125f * m_fSize;
					Draw_Alpha_Number( iIndex, rectB );
					continue;
				}

				iIndex = AlphaNum.g_AlphaNum.Index_Other( m_nwTextData.m_strText[ i ] );
				if( 0 <= iIndex )
				{
					rectB = rectA;
					rectB.y -= m_nwTextData.GetHeight() * 0.125f * m_fSize;
					Draw_Alpha_Other( iIndex, rectB );
					continue;
				}
			}
		}
	}
}
