/*
 * A colour picker: pressing the toggle control slides a row of swatch buttons out to the right,
 * and pressing a swatch makes its colour the selection shown in m_currentSelect. Start fills a
 * 78-entry palette in blocks of six. The last button in m_arrayColorButton pages through that
 * palette six entries at a time. UpdateObject runs each frame. It watches for the toggle changing
 * state, handles presses and eases the buttons open or closed. ChildEnable turns the buttons and
 * swatch textures on or off, and ReDrawColors paints the swatches from the current page.
 */
using UnityEngine;

public class ColorSelectControl : DestroyerIt
{
    public UIControl m_currentControl;
    /// <summary>
    /// Every entry but the last is a swatch button paired with m_arrayColor at the same index; the
    /// last entry is the page button.
    /// </summary>
    public UIControl[] m_arrayColorButton;
    public GUITexture[] m_arrayColor;
    public GUITexture m_currentSelect;
    public float m_fOffset;
    public Color m_selectedColor;
    
    
    /// <summary>
    /// The toggle state seen on the previous frame, used to spot it switching on or off.
    /// </summary>
    public bool m_bLastSelection;
    public bool m_bOpen;

    public Color[] m_arrayColors;
    /// <summary>
    /// Palette index shown by the first swatch; it moves in steps of 6.
    /// </summary>
    public int m_iCurrentNumber;

    /// <summary>
    /// Cooldown so that a held page button advances at most once every 0.5 seconds.
    /// </summary>
    private float fRepeatTime;

    void Awake()
    {
       for (int iCnt = 0; iCnt < m_arrayColorButton.Length; iCnt++)
       {
           // Buttons are tinted white at 0.9 alpha so the swatch colour beneath them stays the
           // colour that is read back as the selection.
           m_arrayColorButton[iCnt].guiTexture.color = new Color(1f, 1f, 1f, 0.9f);
       }
    }
    void Start()
    {



        m_bLastSelection = m_currentControl.m_bCurrentState;
        m_bOpen = false;

        m_currentSelect.color = m_selectedColor;

        m_currentSelect.guiTexture.pixelInset = BaseControl.ScreenSize(m_currentSelect.guiTexture.pixelInset);

        // The slide spacing is scaled by the same screen ratio as the other controls.
        m_fOffset *= BaseControl.ScreenSizeRate_W();

        // 78 entries: four brightness levels of three six-hue sets (72), plus six greys at 72..77.
        m_arrayColors = new Color[78];





        // Each call fills six consecutive entries, so the offsets step by 6 and pages line up with
        // these blocks.
        SetColorData( 0 , 1f );
        SetColorDataHalf( 6 , 1f );
        SetColorData_W( 12 , 1f );

        SetColorData(18, 0.8f);
        SetColorDataHalf(24, 0.8f);
        SetColorData_W(30, 0.8f);

        SetColorData(36, 0.55f);
        SetColorDataHalf(42, 0.55f);
        SetColorData_W(48, 0.55f);

        SetColorData(54, 0.25f);
        SetColorDataHalf(60, 0.25f);
        SetColorData_W(66, 0.25f);

        SetColorGrad(72, 1f);
    }


    /// <summary>
    /// Six greys from fV down to black; only the first depends on fV, the rest are fixed levels.
    /// </summary>
    void SetColorGrad(int iIndex, float fV)
    {
        float fTmpV;
        fTmpV = fV * (1f);
        m_arrayColors[iIndex] = new Color(fTmpV, fTmpV, fTmpV, 1f);
        fTmpV = (0.87f);
        m_arrayColors[iIndex+1] = new Color(fTmpV, fTmpV, fTmpV, 1f);
        fTmpV = (0.7f);
        m_arrayColors[iIndex+2] = new Color(fTmpV, fTmpV, fTmpV, 1f);
        fTmpV = (0.46f);
        m_arrayColors[iIndex+3] = new Color(fTmpV, fTmpV, fTmpV, 1f);
        fTmpV = (0.18f);
        m_arrayColors[iIndex+4] = new Color(fTmpV, fTmpV, fTmpV, 1f);
        fTmpV = (0f);
        m_arrayColors[iIndex+5] = new Color(fTmpV, fTmpV, fTmpV, 1f);

    }

    /// <summary>
    /// Red, yellow, green, cyan, blue, magenta, with the full channels at fV and the others at 5%
    /// of it; at fV 0.8, red is (0.8, 0.04, 0.04).
    /// </summary>
    void SetColorData(int iIndex, float fV)
    {
        float fRise;
        float fLess;

        fRise = fV * (1f);
        fLess = fV * (0.05f);
        m_arrayColors[iIndex] = new Color(fRise, fLess, fLess, 1f);
        m_arrayColors[iIndex + 1] = new Color(fRise, fRise, fLess, 1f);
        m_arrayColors[iIndex + 2] = new Color(fLess, fRise, fLess, 1f);
        m_arrayColors[iIndex + 3] = new Color(fLess, fRise, fRise, 1f);
        m_arrayColors[iIndex + 4] = new Color(fLess, fLess, fRise, 1f);
        m_arrayColors[iIndex + 5] = new Color(fRise, fLess, fRise, 1f);
    }
    /// <summary>
    /// In-between hues that use a half-strength channel; at fV 1 the first is (1, 0.5, 0.05).
    /// </summary>
    void SetColorDataHalf(int iIndex, float fV)
    {
        float fRise;
        float fUp;
        float fLess;

        fRise = fV * (1f);
        fUp = fV * (0.5f);
        fLess = fV * (0.05f);
        m_arrayColors[iIndex] = new Color(fRise, fUp, fLess, 1f);
        m_arrayColors[iIndex + 1] = new Color(fUp, fRise, fLess, 1f);
        m_arrayColors[iIndex + 2] = new Color(fLess, fRise, fUp, 1f);
        m_arrayColors[iIndex + 3] = new Color(fLess, fUp, fRise, 1f);
        m_arrayColors[iIndex + 4] = new Color(fUp, fLess, fRise, 1f);
        m_arrayColors[iIndex + 5] = new Color(fRise, fLess, fUp, 1f);
    }
    /// <summary>
    /// The same six hues as SetColorData, but pale: the full channels are at 95% of fV and the
    /// others at 40%.
    /// </summary>
    void SetColorData_W(int iIndex, float fV)
    {
        float fRise;
        float fLess;

        fRise = fV * (0.95f);
        fLess = fV * (0.4f);
        m_arrayColors[iIndex] = new Color(fRise, fLess, fLess, 1f);
        m_arrayColors[iIndex + 1] = new Color(fRise, fRise, fLess, 1f);
        m_arrayColors[iIndex + 2] = new Color(fLess, fRise, fLess, 1f);
        m_arrayColors[iIndex + 3] = new Color(fLess, fRise, fRise, 1f);
        m_arrayColors[iIndex + 4] = new Color(fLess, fLess, fRise, 1f);
        m_arrayColors[iIndex + 5] = new Color(fRise, fLess, fRise, 1f);
    }


    public void Show(bool bShow)
    {
        m_currentControl.Show( bShow );
        for (int iCnt = 0; iCnt < m_arrayColorButton.Length; iCnt++)
        {
            m_arrayColorButton[iCnt].Show(bShow);
        }
        for (int iCnt = 0; iCnt < m_arrayColor.Length; iCnt++)
        {
            if (m_arrayColor[iCnt].enabled != bShow)
            {
                m_arrayColor[iCnt].enabled = bShow;
            }
        }

        if (m_currentSelect.enabled != bShow)
        {
            m_currentSelect.enabled = bShow;
        }
    }

    public override void DestroyIt()
    {
        // Each swatch release is checked against m_arrayColor's length, since there can be fewer
        // swatches than buttons.
        ReleaseGUITexture(m_currentSelect);
        m_currentControl.DestroyIt();
        for (int iCnt = 0; iCnt < m_arrayColorButton.Length; iCnt++)
        {
            m_arrayColorButton[iCnt].DestroyIt();
            if (m_arrayColor.Length > iCnt)
            {
                ReleaseGUITexture(m_arrayColor[iCnt]);
            }
        }
        m_arrayColorButton = null;
        m_arrayColor = null;
        m_arrayColors = null;
    }


    /// <summary>
    /// Enabling also repaints the swatches, so they always show the current page when they
    /// reappear.
    /// </summary>
    void ChildEnable( bool bEnable )
    {
        if (!bEnable)
        {
            for (int iCnt = 0; iCnt < m_arrayColorButton.Length; iCnt++)
            {
                m_arrayColorButton[iCnt].Enable(false);
                if (m_arrayColor.Length > iCnt)
                {
                    if (m_arrayColor[iCnt].enabled)
                    {
                        m_arrayColor[iCnt].enabled = false;
                    }
                }
            }
        }
        else
        {
            for (int iCnt = 0; iCnt < m_arrayColorButton.Length; iCnt++)
            {
                m_arrayColorButton[iCnt].Enable(true);
                if (m_arrayColor.Length > iCnt)
                {
                    if (!m_arrayColor[iCnt].enabled)
                    {
                        m_arrayColor[iCnt].enabled = true;
                    }
                }
            }
            ReDrawColors();
        }
    }
    void ReDrawColors()
    {
        // Skips the last button, which is the page button; swatch i gets palette entry
        // m_iCurrentNumber + i, so at page 12 the first swatch shows entry 12.
        for (int iCnt = 0; iCnt < m_arrayColorButton.Length - 1 ; iCnt++)
        {
            m_arrayColor[iCnt].color = m_arrayColors[iCnt + m_iCurrentNumber];
        }
    }


    public void SetColor(Color col)
    {
        // Sets the colour directly without changing the open state or the page.
        m_selectedColor = col;
        m_currentSelect.color = m_selectedColor;
    }


    public override void UpdateObject()
    {
        // Nothing updates, not even the slide animation, while the toggle control is disabled.
        if (!m_currentControl.m_bEnable)
        {
            return;
        }
        // A switch on opens the row and a switch off closes it; the stored state changes only on
        // these switches.
        if (!m_bLastSelection && m_currentControl.m_bCurrentState)
        {
            m_bOpen = true;
            m_bLastSelection = m_currentControl.m_bCurrentState;
        }
        else
        if (m_bLastSelection && !m_currentControl.m_bCurrentState)
        {
            m_bOpen = false;
            m_bLastSelection = m_currentControl.m_bCurrentState;
        }
        for (int iCnt = 0; iCnt < m_arrayColorButton.Length - 1; iCnt++)
        {
            if( !m_arrayColorButton[iCnt].m_bEnable )
            {
                continue;
            }
            // A swatch press disables every swatch button, takes the swatch's texture colour as
            // the selection and closes the toggle, so the row slides shut on the next frames.
            if (m_arrayColorButton[iCnt].IsPress())
            {
                for (int i = 0; i < m_arrayColorButton.Length - 1; i++)
                {
                    m_arrayColorButton[i].m_bEnable = false;
                }
                m_selectedColor = m_arrayColor[iCnt].guiTexture.color;
                m_bLastSelection = false;
                m_currentControl.m_bCurrentState = false;
                m_bOpen = false;

                m_currentSelect.color = m_selectedColor;

            }

        }

        if (fRepeatTime > 0)
        {
            fRepeatTime -= Time.deltaTime;
        }
        // Page step: from 72 the next value, 78, is at least 77, so it wraps to 0; the grey block
        // at 72 is the last page.
        if (fRepeatTime <= 0 && m_arrayColorButton[m_arrayColorButton.Length - 1].IsPress())
        {
            m_iCurrentNumber += 6;
            if (m_iCurrentNumber >= m_arrayColors.Length - 1)
            {
                m_iCurrentNumber = 0;
            }
            ReDrawColors();
            fRepeatTime = 0.5f;
        }
            
        float fX = 0f;
        float fZ = 0f;
        float fAfterX;

        int iComplated = 0;
        if (m_bOpen)
        {
            // While open, each button moves 1/8 of the way toward x = m_fOffset * (i + 1) each
            // frame and snaps once within 2 pixels; with an offset of 50, button 2 moves from 0 to
            // 18.75 on the first frame.
            for (int iCnt = 0; iCnt < m_arrayColorButton.Length; iCnt++)
            {
                // Being inside the loop, this re-enables the swatch buttons that a press turned
                // off and repaints them on every pass.
                ChildEnable(true);
                fAfterX = m_fOffset * (iCnt + 1);
                m_arrayColorButton[iCnt].GetPosition(ref fX, ref fZ);
                if (fX <= fAfterX)
                {
                    fX += ((fAfterX - fX) / 8f);
                    if (Mathf.Abs(fAfterX - fX) < 2f)
                    {
                        fX = fAfterX;
                    }
                    m_arrayColorButton[iCnt].SetPosition(fX, fZ);
                    if (m_arrayColor.Length > iCnt)
                    {
                        m_arrayColor[iCnt].pixelInset = m_arrayColorButton[iCnt].GetPixelInset();
                    }
                }
            }
        }
        else
        {
            iComplated = 0;

            // While closed, each button moves a third of the way back toward x = 0 and counts as
            // done once it is within 2 pixels or at 0 or left of it.
            for (int iCnt = 0; iCnt < m_arrayColorButton.Length; iCnt++)
            {


                fAfterX = 0f;
                m_arrayColorButton[iCnt].GetPosition(ref fX, ref fZ);
                if (fX >= fAfterX)
                {
                    fX += ((fAfterX - fX) / 3f);
                    if (Mathf.Abs(fAfterX - fX) < 2f)
                    {
                        fX = fAfterX;
                        iComplated ++;
                    }
                    m_arrayColorButton[iCnt].SetPosition(fX, fZ);
                    if (m_arrayColor.Length > iCnt)
                    {
                        m_arrayColor[iCnt].pixelInset = m_arrayColorButton[iCnt].GetPixelInset();
                    }
                }
                else
                {
                    iComplated ++;
                }
            }
            // Once at least all but one button are done, the row is hidden and its buttons
            // disabled.
            if (iComplated >=  m_arrayColorButton.Length- 1)
            {
                ChildEnable( false );
            }
        }
    }
}
