/*
 * Lays out and fills one row of a standings table: a rank text, a face image, a name and a data
 * text placed left to right. Start builds one text setup scaled by screen width rate and m_fSize,
 * puts the rank at the object's screen position, then places the face, name and data text relative
 * to it. SetData later supplies the strings, name data and face texture. ShowControl toggles the
 * texts and name and shows or hides the face by switching its colour between half grey and fully
 * transparent.
 */
using UnityEngine;

public class totalLineData: DestroyerIt
{	
    public NWText       m_nwText_Line;                  //順位表示テキスト
    public NWText       m_nwText_Data;                  //データ表示テキスト
    public NWTextName   m_nwName;                       //名前情報

    public Color        m_txtColor_F;                   //文字色（前面）
    public Color        m_txtColor_B;                   //文字色（背面）

    public float m_fOffsetY;                            //Y軸表示座標補正
    public float m_fSize;                               //表示サイズ倍率
    public float m_fFaceOffsetX;                        //顔座標補正

    public GUITexture m_guiTextrue_Face;                //顔 

    /// <summary>
    /// Both colours are set in Start, so ShowControl relies on Start having run.
    /// </summary>
    protected Color m_colorNormal;
    protected Color m_colorDisable;

    //削除
    public override void DestroyIt(){
        m_nwText_Line.DestroyIt();
        m_nwText_Line = null;

        m_nwText_Data.DestroyIt();
        m_nwText_Data = null;

        m_nwName.DestroyIt();
        m_nwName = null;

        ReleaseGUITexture(m_guiTextrue_Face);

        base.DestroyIt();
    }

    //表示制御
    public void ShowControl(bool bShow)
    {
        m_nwText_Line.m_bEnable = bShow;
        m_nwText_Data.m_bEnable = bShow;
        m_nwName.Show(bShow);

        if (bShow)
        {
            m_guiTextrue_Face.color = m_colorNormal;
        }
        else
        {
            m_guiTextrue_Face.color = m_colorDisable;
        }
    }

	void Start () 
    {
        m_colorNormal = new Color(0.5f, 0.5f, 0.5f, 0.5f);
        m_colorDisable = new Color(0.0f, 0.0f, 0.0f, 0.0f);

        NWTextData nwTextData = new NWTextData();

        float Size_Font = 36.0f;
        float FontOffsetY = 58.0f;
        float FontOffsetX = 14.0f;
        float DataAreaWidth = 192.0f;

        // m_fOffsetY is scaled in place, so Start must run only once per row.
        m_fOffsetY *= BaseControl.ScreenSizeRate_W() * m_fSize;
        Size_Font *= BaseControl.ScreenSizeRate_W() * m_fSize;
        FontOffsetY *= BaseControl.ScreenSizeRate_W() * m_fSize;
        FontOffsetX *= BaseControl.ScreenSizeRate_W() * m_fSize;
        // The data area width scales with screen rate only, not with m_fSize.
        DataAreaWidth *= BaseControl.ScreenSizeRate_W();

        nwTextData.SetText(string.Empty, 2, 0, Size_Font, FontOffsetY, 0.0f, 0.0f, FontOffsetX);
        nwTextData.m_colorF = m_txtColor_F;
        nwTextData.m_colorB = m_txtColor_B;
        // Both texts start from the same setup, so they share font size, offsets and colours.
        m_nwText_Line.SetData(ref nwTextData);
        m_nwText_Data.SetData(ref nwTextData);

        m_nwName.InitData();

        m_nwText_Line.m_fCurrentOffsetX = BaseControl.ScreenX(gameObject.transform.position.x);
        // E.g. Screen.height 640, screen y 400 and FontOffsetY 58 at rate and size 1 with
        // m_fOffsetY 0 give a vertical offset of 182.
        m_nwText_Line.m_fCurrentOffsetY = Screen.height - BaseControl.ScreenY(gameObject.transform.position.y) - FontOffsetY + m_fOffsetY;

        Rect rect;
        rect = new Rect();
        rect = m_guiTextrue_Face.pixelInset;
        // Face x is five font offsets plus the face correction, e.g. 70 plus m_fFaceOffsetX at
        // rate and size 1; its y moves by m_fOffsetY opposite to the text's offset.
        rect.x = FontOffsetX * 5 + m_fFaceOffsetX;
        rect.y -= m_fOffsetY;
        rect.width *= BaseControl.ScreenSizeRate_W();
        rect.height *= BaseControl.ScreenSizeRate_W();
        m_guiTextrue_Face.pixelInset = rect;

        // The name starts one font offset after the face's right edge and is centred on the middle
        // of the rank line.
        m_nwName.SetRealOffsetWithCenterY(m_nwText_Line.m_fCurrentOffsetX + rect.width + rect.x + FontOffsetX, m_nwText_Line.m_fCurrentOffsetY + FontOffsetY * 0.5f);
        m_nwName.SetSize(0.75f);

        // The data text sits 0.75 of the scaled area width right of the name's start, e.g. 192 at
        // rate 1 becomes 144.
        DataAreaWidth *= 0.75f;

        m_nwText_Data.m_fCurrentOffsetX = m_nwText_Line.m_fCurrentOffsetX + rect.width + rect.x + FontOffsetX + DataAreaWidth;
        m_nwText_Data.m_fCurrentOffsetY = m_nwText_Line.m_fCurrentOffsetY;

        ShowControl(true);
	}

    //データ設定
    public void SetData(string strLabel, ref NWTextData[] arrayName, int iFaceID, string strData)
    {
        m_nwText_Line.m_nwTextData.m_strText = strLabel;
        m_nwText_Data.m_nwTextData.m_strText = strData;
        m_nwName.SetDataArray(ref arrayName);
        m_guiTextrue_Face.texture = ObjectManage.g_ObjectManage.LoadFace(iFaceID); 
    }
}
