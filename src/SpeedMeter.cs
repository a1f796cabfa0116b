/*
 * Shows the camera target's speed as up to three digit images followed by a fixed image in slot 3,
 * refreshing at most once every 0.07 seconds. Update throttles, then either calls SetSpeed or
 * clears all four images when there is no target or racer panels are hidden. SetSpeed splits the
 * value into digits and does nothing if they are unchanged. Otherwise it lays the shown digits out
 * from x = 0, with the leading digit large and the rest small.
 */
using UnityEngine;

public class SpeedMeter : DestroyerIt
{
    /// <summary>
    /// Slots 0, 1 and 2 hold the hundreds, tens and ones digits, and slot 3 holds the trailing
    /// image.
    /// </summary>
    public GUITexture[] m_arrayGuiTexture;
    /// <summary>
    /// Entries 0..9 are the digit images and entry 10 is the image shown in slot 3.
    /// </summary>
    public Texture[] m_arrayNum;
    public float m_fNowSpeed;
    public float m_fLargeSize;
    public float m_fSmallSize;
    public float m_fLargeOffset;
    public float m_fSmallOffset;

    protected Rect rectA;
    /// <summary>
    /// Hundreds, tens and ones digits of the converted speed.
    /// </summary>
    protected int iD1, iD2, iD3;
    protected float fBase;
    // Use this for initialization

    void Awake()
    {
        iLastD3 = -1;
        iLastD2 = -1;
        iLastD1 = -1;
        rectA = new Rect();

        // Sizes and offsets are authored for an 800-pixel-wide screen; a 40-pixel size becomes 64
        // at 1280 wide.
        m_fLargeSize = m_fLargeSize / 800f * Screen.width;
        m_fSmallSize = m_fSmallSize / 800f * Screen.width;

        m_fLargeOffset = m_fLargeOffset / 800f * Screen.width;
        m_fSmallOffset = m_fSmallOffset / 800f * Screen.width;

    }
    /// <summary>
    /// Sets the size and x offset of one slot while keeping its y.
    /// </summary>
    void SetTextureParam( int iIndex , float fStartX , float fWidth , float fHeight)
    {
        rectA = m_arrayGuiTexture[iIndex].pixelInset;
        rectA.width = fWidth;
        rectA.height = fHeight;
        rectA.x = fStartX;

        m_arrayGuiTexture[iIndex].pixelInset = rectA;
    }


    private float fUpdateTimer;
    int iLastD3;
    int iLastD2;
    int iLastD1;


    void Update()
    {
        // Subtracting the interval rather than zeroing keeps the leftover time, so updates average
        // one per 0.07 seconds.
        fUpdateTimer += Time.deltaTime;

        float fTimeRate;
        fTimeRate = 0.07f;
        if (fUpdateTimer < fTimeRate)
        {
            return;
        }
        else
        {
            fUpdateTimer -= fTimeRate;
        }
        if (CameraControl.g_CameraControl.m_bcTarget != null && MasterControl.g_MasterControl.IsShowRacerPanels())
        {
            // Slot 3's image is restored here because the hidden branch clears it.
            if (m_arrayGuiTexture[3].texture == null)
            {
                m_arrayGuiTexture[3].texture = m_arrayNum[10];
            }
            SetSpeed( CameraControl.g_CameraControl.m_bcTarget.m_fSpeed );
        }
        else
        {
            iLastD1 = -1;   //the digits are set again when shown
            if (m_arrayGuiTexture[0].texture != null)
            {
                m_arrayGuiTexture[0].texture = null;
            }
            if (m_arrayGuiTexture[1].texture != null)
            {
                m_arrayGuiTexture[1].texture = null;
            }
            if (m_arrayGuiTexture[2].texture != null)
            {
                m_arrayGuiTexture[2].texture = null;
            }
            if (m_arrayGuiTexture[3].texture != null)
            {
                m_arrayGuiTexture[3].texture = null;
            }
        }
       
    }
    
    
    public void SetSpeed( float fSpeed )
    {
        // Example: 100 becomes 53.99 and truncates to 53, giving digits 0, 5 and 3.
        m_fNowSpeed = fSpeed / 1.852f;

        // For 123, iD1 = 1, iD2 = (123 - 100) / 10 = 2 and iD3 = 123 - 100 - 20 = 3.
        iD1 = ((int)m_fNowSpeed) / 100;
        iD2 = (((int)m_fNowSpeed) - iD1 * 100)  / 10;
        iD3 = ((int)m_fNowSpeed) - iD1 * 100 - iD2 * 10;

        // For non-negative speeds only the hundreds value can exceed 9; a truncated speed of 1000
        // or more shows 9 in that slot.
        if (iD1 > 9)
        {
            iD1 = 9;
        }
        if (iD2 > 9)
        {
            iD2 = 9;
        }
        if (iD3 > 9)
        {
            iD3 = 9;
        }

        // Textures are reassigned only when a digit changes; the -1 values set in Awake and on
        // hiding force the first draw.
        if (iD3 == iLastD3 && iD2 == iLastD2 && iD1 == iLastD1)
        {
            return;
        }
        iLastD3 = iD3;
        iLastD2 = iD2;
        iLastD1 = iD1;



        // Below 10, only the ones digit is shown, large at x = 0, with the trailing image one
        // large offset after it.
        if (iD2 == 0 && iD1 == 0)
        {
            if (m_arrayGuiTexture[0].texture != null)
            {
                m_arrayGuiTexture[0].texture = null;
            }
            if (m_arrayGuiTexture[1].texture != null)
            {
                m_arrayGuiTexture[1].texture = null;
            }
            m_arrayGuiTexture[2].texture = m_arrayNum[iD3];

            fBase = 0;
            SetTextureParam(2, fBase, m_fLargeSize, m_fLargeSize);


            fBase += m_fLargeOffset;
            SetTextureParam(3, fBase, m_fSmallSize, m_fSmallSize);
        }
        else
        if (iD1 == 0)
        {
            if (m_arrayGuiTexture[0].texture != null)
            {
                m_arrayGuiTexture[0].texture = null;
            }
            m_arrayGuiTexture[1].texture = m_arrayNum[iD2];
            m_arrayGuiTexture[2].texture = m_arrayNum[iD3];


            fBase = 0;
            SetTextureParam(1, fBase, m_fLargeSize, m_fLargeSize);

            fBase += m_fLargeOffset;
            SetTextureParam(2, fBase, m_fSmallSize, m_fSmallSize);

            fBase += m_fSmallOffset;
            SetTextureParam(3, fBase, m_fSmallSize, m_fSmallSize);
        }
        else
        {
            m_arrayGuiTexture[0].texture = m_arrayNum[iD1];
            m_arrayGuiTexture[1].texture = m_arrayNum[iD2];
            m_arrayGuiTexture[2].texture = m_arrayNum[iD3];



            fBase = 0;
            SetTextureParam(0, fBase, m_fLargeSize, m_fLargeSize);


            fBase += m_fLargeOffset;
            SetTextureParam(1, fBase, m_fSmallSize, m_fSmallSize);


            fBase += m_fSmallOffset;
            SetTextureParam(2, fBase, m_fSmallSize, m_fSmallSize);


            fBase += m_fSmallOffset;
            SetTextureParam(3, fBase, m_fSmallSize, m_fSmallSize);
        }
    }
}
