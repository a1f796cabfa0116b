/*
 * Draws one of BoatInformation's drag curves as a bar graph in the immediate-mode GUI, with a text
 * label set up once in Start. Each OnGUI call recomputes the screen position from the object's
 * transform. It then samples the curve chosen by m_iTarget at m_iCount evenly spaced inputs.
 */
using UnityEngine;

public class DispboatInformation : DestroyerIt
{
	public Rect				m_rectArea;		// エリア
	public int				m_iTarget;		// データ対象
	public Texture			m_TextureGraph;	// 内容テクスチャ
	public Texture			m_TextureBack;	// 背景テクスチャ

	public NWText			m_nwText;		// テキスト

	public float			m_fBasePosition_X;//座標
	public float			m_fBasePosition_Y;//座標
	public int				m_iCount;		// グラフ回数
	public string			m_strLabel;		// ラベル
	public Color			m_textColorF;	// 文字の色
	public Color			m_textColorB;	// 縁の色

	void Start()
	{
		NWTextData data = new NWTextData();
		data.SetText(m_strLabel,
					2,
					0.0f,
					16,
					16,
					0.0f,
					0.0f,
					6.0f);
		m_nwText.SetData(ref data);

	}

	/// <summary>
	/// グラフ描画
	/// </summary>
	private void DispGraph()
	{
		m_fBasePosition_X = BaseControl.ScreenX(this.gameObject.transform.position.x);
		// Subtracting from Screen.height flips the y axis, because GUI coordinates grow downward.
		m_fBasePosition_Y = Screen.height - BaseControl.ScreenY(this.gameObject.transform.position.y);

		m_rectArea.x = m_fBasePosition_X;
		m_rectArea.y = m_fBasePosition_Y;
		
		m_nwText.m_fCurrentOffsetX = m_fBasePosition_X;
		m_nwText.m_fCurrentOffsetY = m_fBasePosition_Y;
		
		m_nwText.m_nwTextData.m_colorF = m_textColorF;
		m_nwText.m_nwTextData.m_colorB = m_textColorB;

		Rect rectWork = new Rect();
		

		int iCount = 0;
		float fSize = m_rectArea.width / m_iCount;
		// Samples run from 0 up to (m_iCount − 1) / m_iCount and never reach 1. With 4 bars the
		// curve is read at 0, 0.25, 0.5 and 0.75; with 0 bars the loop draws nothing.
		float fBase = 1.0f / m_iCount;
		float fWork;

		for(iCount = 0; iCount < m_iCount; iCount++)
		{
			fWork = BoatInformation.g_boatInformation.GetEvaluateRegistReal(m_iTarget, fBase * iCount);
			
			rectWork.x = m_fBasePosition_X + fSize * iCount;
			rectWork.y = m_fBasePosition_Y + m_rectArea.height;
			rectWork.width = fSize;
			// The negative height makes each bar extend upward from the bottom edge of the area,
			// by the curve value times the area height.
			rectWork.height = -fWork * m_rectArea.height;

			GUI.DrawTexture(rectWork, m_TextureGraph);
		}
	}

	/// <summary>
	/// 描画
	/// </summary>
	void OnGUI()
	{
		DispGraph();
	}
	/// <summary>
	/// 起動メイン
	/// </summary>
	void Update()
	{

	}
}
