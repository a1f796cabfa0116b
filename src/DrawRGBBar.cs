/*
 * Draws a two-layer bar with the immediate-mode GUI: the back texture fills m_rectArea, which is
 * placed on each pass at the object's screen position, and the front texture is drawn over it,
 * inset by m_fEdge.
 */
using UnityEngine;

public class DrawRGBBar : DestroyerIt
{
	//==============================================================================
	//	ïœêîêÈåæ.
	//==============================================================================
	public Texture  m_texture_Back;
	public Texture  m_texture_Front;

	public Color	m_colorFront;

	public Rect		m_rectArea;
	public float	m_fEdge;

	protected Rect	rectWork;
	
	//==============================================================================
	//	ä÷êîíËã`.
	//==============================================================================
	void Start()
	{
	}

	private void DrawData()
	{
		m_rectArea.x	= BaseControl.ScreenX(this.gameObject.transform.position.x);
		m_rectArea.y	= Screen.height - BaseControl.ScreenY(this.gameObject.transform.position.y);
		GUI.DrawTexture(m_rectArea, m_texture_Back);

		rectWork		= m_rectArea;
		rectWork.x		+= m_fEdge;
		rectWork.y		+= m_fEdge;
		// Both sides are inset, so the size shrinks by twice the edge: width 100 with edge 4 gives
		// x + 4 and width 92.
		rectWork.width	-= m_fEdge*2.0f;
		rectWork.height	-= m_fEdge*2.0f;

		GUI.DrawTexture(rectWork, m_texture_Front);
	}

	void OnGUI()
	{
		DrawData();
	}

	void Update ()
	{
	}
}
