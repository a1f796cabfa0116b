/*
 * Draws a horizontal gauge with Unity's immediate-mode GUI: a background, an inner field, a fill
 * bar (one texture, or a left and right pair split at the fill point), shaded cut-off zones at
 * each end and a marker at the fill point. Every rectangle comes from m_rectBase, which is moved
 * to the object's screen position and scaled on each call. Callers set the fill and marker with
 * SetPositionAndSelectMark, toggle drawing with Show, and use GetLimitLeft and GetLimitRight to
 * line controls up with the zone edges.
 */
using UnityEngine;

public class DrawBar : DestroyerIt {
	public Texture m_textureBar;
	public Texture m_textureBar_R;
	public Texture m_textureBar_L;
	public Texture m_textureBack;
	public Texture m_textureBackF;
	public Texture[] m_selectMark;
	public Texture m_textureCutOff;

	/// <summary>
	/// Fill fraction, expected in 0..1. It scales the fill width and places the marker.
	/// </summary>
	public float m_fPercent;
	/// <summary>
	/// Index into m_selectMark. A negative or out-of-range index, or a null entry, draws no marker.
	/// </summary>
	public int m_iSelectMark;

	public float m_fBarSizeX;
	public float m_fBarSizeY;
	public float m_fBackFieldSizeY;

	public Rect m_rectSelectMark;
	public Rect m_rectBase;
	protected Rect m_rectBaseToScreen;
	public Rect m_rectBar;
	protected Rect m_rectCutOffEdge;

	/// <summary>
	/// Fractions of the base width shaded from the left and right edges. Zero or less draws nothing
	/// on that side.
	/// </summary>
	public float m_fCutOff_Left;
	public float m_fCutOff_Right;
	public bool m_bShow;

	public override void DestroyIt() {
		m_textureBar = null;
		m_textureBar_R = null;
		m_textureBar_L = null;
		m_textureBack = null;
		m_textureBackF = null;

		for(int a = 0;a < m_selectMark.Length;a++) {
			m_selectMark[a] = null;
		}
		m_selectMark = null;

		RemoveIt();
	}

	public void SetPositionAndSelectMark(int iSelect,float fParcent) {
		m_fPercent = fParcent;
		m_iSelectMark = iSelect;
	}

	public void Show(bool bShow) {
		m_bShow = bShow;
	}

	/// <summary>
	/// Rebuilds the screen rectangle as OnGUI does and returns the x where the left zone ends. For
	/// example, x 100, width 200 and fCutOff 0.4 give 180, and fCutOff 0 gives 100.
	/// </summary>
	public float GetLimitLeft(float fCutOff) {
		m_rectBaseToScreen = m_rectBase;
		m_rectBaseToScreen.x = BaseControl.ScreenX(gameObject.transform.position.x);
		// GUI rectangles measure y from the top, so the converted y is subtracted from
		// ScreenHeight. Both sizes use the width rate, so proportions are kept.
		m_rectBaseToScreen.y = BaseControl.ScreenHeight - BaseControl.ScreenY(gameObject.transform.position.y);
		m_rectBaseToScreen.width *= BaseControl.ScreenSizeRate_W();
		m_rectBaseToScreen.height *= BaseControl.ScreenSizeRate_W();

		if(fCutOff > 0) {
			return m_rectBaseToScreen.x + m_rectBaseToScreen.width * fCutOff;
		} else {
			return m_rectBaseToScreen.x;
		}
	}

	/// <summary>
	/// Mirror of GetLimitLeft measured from the right edge. With x 100, width 200 and fCutOff 0.4
	/// it returns 100 + 200 - 80 = 220, and fCutOff 0 gives 300.
	/// </summary>
	public float GetLimitRight(float fCutOff) {
		m_rectBaseToScreen = m_rectBase;
		m_rectBaseToScreen.x = BaseControl.ScreenX(gameObject.transform.position.x);
		m_rectBaseToScreen.y = BaseControl.ScreenHeight - BaseControl.ScreenY(gameObject.transform.position.y);
		m_rectBaseToScreen.width *= BaseControl.ScreenSizeRate_W();
		m_rectBaseToScreen.height *= BaseControl.ScreenSizeRate_W();

		if(fCutOff > 0) {
			return m_rectBaseToScreen.x + m_rectBaseToScreen.width - m_rectBaseToScreen.width * fCutOff;
		} else {
			return m_rectBaseToScreen.x + m_rectBaseToScreen.width;
		}
	}

	void OnGUI() {
		if(!m_bShow) return;

		m_rectBaseToScreen = m_rectBase;
		m_rectBaseToScreen.x = BaseControl.ScreenX(gameObject.transform.position.x);
		m_rectBaseToScreen.y = BaseControl.ScreenHeight - BaseControl.ScreenY(gameObject.transform.position.y);
		m_rectBaseToScreen.width *= BaseControl.ScreenSizeRate_W();
		m_rectBaseToScreen.height *= BaseControl.ScreenSizeRate_W();

		if(m_textureBack != null) {
			GUI.DrawTexture(m_rectBaseToScreen,m_textureBack);
		}
		if(m_textureBackF != null) {
			// The field and bar are inset equally on both sides. Width 200 with m_fBarSizeX 0.8
			// gives a 20 inset and a 160 span, so m_fPercent 0.5 fills 80 of it.
			m_rectBar.x = (m_rectBaseToScreen.width - m_rectBaseToScreen.width * m_fBarSizeX) / 2f;
			m_rectBar.y = (m_rectBaseToScreen.height - m_rectBaseToScreen.height * m_fBackFieldSizeY) / 2f;
			m_rectBar.height = m_rectBaseToScreen.height - m_rectBar.y * 2f;
			m_rectBar.width = (m_rectBaseToScreen.width - m_rectBar.x * 2f) * 1f;
			m_rectBar.x += m_rectBaseToScreen.x;
			m_rectBar.y += m_rectBaseToScreen.y;
			GUI.DrawTexture(m_rectBar,m_textureBackF);
		}

		if(m_textureBar != null) {
			m_rectBar.x = (m_rectBaseToScreen.width - m_rectBaseToScreen.width * m_fBarSizeX) / 2f;
			m_rectBar.y = (m_rectBaseToScreen.height - m_rectBaseToScreen.height * m_fBarSizeY) / 2f;
			m_rectBar.height = m_rectBaseToScreen.height - m_rectBar.y * 2f;
			m_rectBar.width = (m_rectBaseToScreen.width - m_rectBar.x * 2f) * m_fPercent;
			m_rectBar.x += m_rectBaseToScreen.x;
			m_rectBar.y += m_rectBaseToScreen.y;
			GUI.DrawTexture(m_rectBar,m_textureBar);
		} else if(m_textureBar_L != null && m_textureBar_R != null) {
			m_rectBar.x = (m_rectBaseToScreen.width - m_rectBaseToScreen.width * m_fBarSizeX) / 2f;
			m_rectBar.y = (m_rectBaseToScreen.height - m_rectBaseToScreen.height * m_fBarSizeY) / 2f;
			m_rectBar.height = m_rectBaseToScreen.height - m_rectBar.y * 2f;
			m_rectBar.width = (m_rectBaseToScreen.width - m_rectBar.x * 2f) * m_fPercent;
			m_rectBar.x += m_rectBaseToScreen.x;
			m_rectBar.y += m_rectBaseToScreen.y;
			GUI.DrawTexture(m_rectBar,m_textureBar_L);
			// The right texture starts where the left one ends and takes the rest of the span (W *
			// m_fBarSizeX minus the left width), so the pair always covers the whole span: 80 + 80
			// in the example.
			m_rectBar.x += m_rectBar.width;
			m_rectBar.width = (m_rectBaseToScreen.width - (m_rectBaseToScreen.width - m_rectBaseToScreen.width * m_fBarSizeX) )  * 1f - m_rectBar.width;
			GUI.DrawTexture(m_rectBar,m_textureBar_R);
		}

		if(m_textureCutOff != null) {
			m_rectCutOffEdge = m_rectBaseToScreen;
			if(m_fCutOff_Left > 0) {
				m_rectCutOffEdge.width = m_rectBaseToScreen.width * m_fCutOff_Left;
				GUI.DrawTexture(m_rectCutOffEdge,m_textureCutOff);
			}
			if(m_fCutOff_Right > 0) {
				m_rectCutOffEdge.width = m_rectBaseToScreen.width * m_fCutOff_Right;
				// Moves the zone to the right edge. Width 200 with m_fCutOff_Right 0.35 gives a
				// 70-wide zone starting at x + 130.
				m_rectCutOffEdge.x += m_rectBaseToScreen.width - m_rectCutOffEdge.width;
				GUI.DrawTexture(m_rectCutOffEdge,m_textureCutOff);
			}
		}

		if(m_selectMark != null) {
			if(m_iSelectMark >= 0 && m_selectMark.Length > m_iSelectMark && m_selectMark[m_iSelectMark] != null) {
				// The marker x is the left inset plus the filled part of the span, which is the
				// fill point. Its y adds half of m_rectBar.height as last set above, putting it on
				// the bar's vertical centre.
				m_rectBar.x = (m_rectBaseToScreen.width - m_rectBaseToScreen.width * m_fBarSizeX) * 0.5f + m_rectBaseToScreen.width * m_fBarSizeX * m_fPercent;

				m_rectBar.y = (m_rectBaseToScreen.height - m_rectBaseToScreen.height * m_fBarSizeY) / 2f;
				m_rectBar.x += m_rectBaseToScreen.x;
				m_rectBar.y += m_rectBaseToScreen.y;
				m_rectBar.y += m_rectBar.height * 0.5f;

				// Subtracting half the scaled marker size centres the marker on that point.
				m_rectBar.x -= m_rectSelectMark.width * BaseControl.ScreenSizeRate_W() * 0.5f;
				m_rectBar.y -= m_rectSelectMark.height * BaseControl.ScreenSizeRate_W() * 0.5f;

				m_rectBar.width = m_rectSelectMark.width * BaseControl.ScreenSizeRate_W();
				m_rectBar.height = m_rectSelectMark.height * BaseControl.ScreenSizeRate_W();

				GUI.DrawTexture(m_rectBar,m_selectMark[m_iSelectMark]);
			}
		}
	}
}
