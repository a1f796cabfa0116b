/*
 * Shows a timed lap readout for one boat: a laps label and count, a time label and value, and six
 * name texts, all sliding and fading along animation curves until the object removes itself.
 * InitData must run first to give the six name texts their data and record their base colours.
 * ShowData then builds the four readout texts, starts a four-second countdown and sets m_bEnable.
 * Update does nothing until then; after that it re-lays the texts about every 0.05 s from the
 * remaining time and plays one sound. It calls DestroyIt once the countdown passes zero, which
 * also clears this boat's slot in MasterControl's display array.
 */
using UnityEngine;

public class DispLapTime : DestroyerIt
{
    /// <summary>
    /// Index into MasterControl.g_MasterControl.m_arrayDisplayTime; DestroyIt nulls that entry, so
    /// it must be a valid index for that array.
    /// </summary>
    public int m_iTargetBoatID;

    public NWText[] m_arrayName = null;

    /// <summary>
    /// Base colours of the six name texts, captured in InitData; Update scales these stored copies
    /// on every step instead of reading back the already faded text colours, so the fade never
    /// compounds.
    /// </summary>
    public Color[] m_arrayNameColorB = null;
    public Color[] m_arrayNameColorF = null;

    public NWText m_Label_Laps = null;
    public NWText m_Data_LapCount = null;
    public NWText m_Label_Time = null;
    public NWText m_Data_Time = null;

    public float m_fTargetX = 0;
    public float m_fTargetY = 0;
    public float m_fOffsetX = 0;
    public float m_fOffsetY = 0;

    public int m_iType_Label_Laps = 0;
    public int m_iType_Data_Laps = 0;
    public string m_strLabel_Laps = null;
    public Color m_colorLabel_Laps_F = new Color();
    public Color m_colorLabel_Laps_B = new Color();
    public Color m_colorData_Laps_F = new Color();
    public Color m_colorData_Laps_B = new Color();
    public float m_fWidth_Label_Laps = 0;
    public float m_fWidth_Data_Laps = 0;
    public float m_fHeight_Label_Laps = 0;
    public float m_fHeight_Data_Laps = 0;
    public float m_fOffset_Label_Laps = 0;
    public float m_fOffset_Data_Laps = 0;

    public int m_iType_Label_Time = 0;
    public int m_iType_Data_Time = 0;
    public string m_strLabel_Time = null;
    public Color m_colorLabel_Time_F = new Color();
    public Color m_colorLabel_Time_B = new Color();
    public Color m_colorData_Time_F = new Color();
    public Color m_colorData_Time_B = new Color();
    public float m_fWidth_Label_Time = 0;
    public float m_fWidth_Data_Time = 0;
    public float m_fHeight_Label_Time = 0;
    public float m_fHeight_DataTime = 0;
    public float m_fOffset_Label_Time = 0;
    public float m_fOffset_Data_Time = 0;

    public float m_fNowX = 0; 
    public float m_fNowY = 0;

    public float m_fStartText = 0;

    /// <summary>
    /// Seconds of display left, set to 4 by ShowData and counted down in Update; halved, it is the
    /// input to all four animation curves, so the curves are read from 2 down to 0.
    /// </summary>
    public float m_fDispTime = 0;

    public string m_strLaps = null;
    public string m_strTime = null;

    public AnimationCurve m_animationCurveStartX;
    public AnimationCurve m_animationCurveStartY;
    public AnimationCurve m_animationCurveAlpha;
    public AnimationCurve m_animationCurveColor;

    public bool m_bEnable = false;

    /// <summary>
    /// Keeps the sound to once per ShowData: set when m_fDispTime first drops to or below
    /// m_fSoundTime, reset by Awake and ShowData.
    /// </summary>
    public bool m_bCallSound = false;
    public float m_fSoundTime = 0;

    /// <summary>
    /// Throttle accumulator for the 0.05 s layout step in Update.
    /// </summary>
    private float fActTime = 0;


    public override void DestroyIt() 
    {
        // Frees this boat's slot first so the master control no longer refers to an object that is
        // being torn down.
        MasterControl.g_MasterControl.m_arrayDisplayTime[m_iTargetBoatID] = null;

		// Assumes all six name entries are still present; unlike the loop in Update, this one does
		// not skip nulls.
		for( int i = 0; i < 6; i++ ) {
	        m_arrayName[i].DestroyIt();
	        m_arrayName[i] = null;
		}
        m_arrayName = null;

        m_Label_Laps.DestroyIt();
        m_Data_LapCount.DestroyIt();
        m_Label_Time.DestroyIt();
        m_Data_Time.DestroyIt();

        m_arrayNameColorB = null;
        m_arrayNameColorF = null;

        m_strLabel_Laps = null;
        m_strLabel_Time = null;
        m_strLaps = null;
        m_strTime = null;

        m_animationCurveStartX = null;
        m_animationCurveStartY = null;
        m_animationCurveAlpha = null;
        m_animationCurveColor = null;

        this.ReleaseGUITexture(this.guiTexture);

        m_strLabel_Laps = null;
        m_strLaps = null;
        m_strTime = null;

        m_bEnable = false;

        this.RemoveIt();
    }
    void Awake()
    {
         // Design values are scaled by the width ratio; the Y values use the width ratio too, so
         // the whole layout scales uniformly.
         m_fTargetX *= BaseControl.ScreenSizeRate_W();
         m_fTargetY *= BaseControl.ScreenSizeRate_W();
         m_fOffsetX *= BaseControl.ScreenSizeRate_W();
         m_fOffsetY *= BaseControl.ScreenSizeRate_W();
                          
         m_fWidth_Label_Laps *= BaseControl.ScreenSizeRate_W();
         m_fWidth_Data_Laps *= BaseControl.ScreenSizeRate_W();
         m_fHeight_Label_Laps *= BaseControl.ScreenSizeRate_W();
         m_fHeight_Data_Laps *= BaseControl.ScreenSizeRate_W();
         m_fOffset_Label_Laps *= BaseControl.ScreenSizeRate_W();
         m_fOffset_Data_Laps *= BaseControl.ScreenSizeRate_W();

         m_fWidth_Label_Time *= BaseControl.ScreenSizeRate_W();
         m_fWidth_Data_Time *= BaseControl.ScreenSizeRate_W();
         m_fHeight_Label_Time *= BaseControl.ScreenSizeRate_W();
         m_fHeight_DataTime *= BaseControl.ScreenSizeRate_W();
         m_fOffset_Label_Time *= BaseControl.ScreenSizeRate_W();
         m_fOffset_Data_Time *= BaseControl.ScreenSizeRate_W();
         
        // Replaces the scaled offset with a tenth of the screen width, e.g. 128 at a width of
        // 1280; this is the distance the start-X curve multiplies in Update.
        m_fOffsetX = Screen.width * 0.1f;
        
        m_bCallSound = false;
    }
    private string GetTime( float fTime )
    {
        return BaseControl.GetTimeText(fTime);
    }

    /// <summary>
    /// Expects at least six entries in nwTextData and six non-null texts in m_arrayName; each text
    /// takes its data by reference, then its colours are copied before LockData.
    /// </summary>
    public void InitData(ref NWTextData[] nwTextData)
    {
        m_arrayName[0].SetData(ref nwTextData[0]);
        m_arrayName[1].SetData(ref nwTextData[1]);
        m_arrayName[2].SetData(ref nwTextData[2]);
        m_arrayName[3].SetData(ref nwTextData[3]);
        m_arrayName[4].SetData(ref nwTextData[4]);
        m_arrayName[5].SetData(ref nwTextData[5]);

        m_arrayNameColorB = new Color[6];
        m_arrayNameColorF = new Color[6];

        for (int i = 0; i < 6; i++)
        {
            m_arrayNameColorB[i] = new Color();
            m_arrayNameColorF[i] = new Color();
            m_arrayNameColorB[i] = m_arrayName[i].m_nwTextData.m_colorB;
            m_arrayNameColorF[i] = m_arrayName[i].m_nwTextData.m_colorF;
        }

		m_arrayName[0].LockData();
		m_arrayName[1].LockData();
		m_arrayName[2].LockData();
		m_arrayName[3].LockData();
		m_arrayName[4].LockData();
		m_arrayName[5].LockData();
    }

    public void ShowData( int iLaps, float fTime, float fTotalTime )
    {
        // Each call builds fresh text data for the four readout texts, so a later ShowData
        // replaces the earlier layout and colours.
        m_Label_Laps.m_nwTextData = new NWTextData();
        m_Label_Laps.m_nwTextData.SetText( m_strLabel_Laps, m_iType_Label_Laps,0, m_fWidth_Label_Laps, m_fHeight_Label_Laps, 0,-m_fHeight_Label_Laps * 0.125f, m_fOffset_Label_Laps * 0.55f);
        m_Label_Laps.m_nwTextData.SetColor_F(m_colorLabel_Laps_F.r, m_colorLabel_Laps_F.g, m_colorLabel_Laps_F.b, m_colorLabel_Laps_F.a);
        m_Label_Laps.m_nwTextData.SetColor_B(m_colorLabel_Laps_B.r, m_colorLabel_Laps_B.g, m_colorLabel_Laps_B.b, m_colorLabel_Laps_B.a);

        m_Data_LapCount.m_nwTextData = new NWTextData();
        // The data texts start empty and receive their strings through Update_Text further down.
        m_Data_LapCount.m_nwTextData.SetText(string.Empty, m_iType_Data_Laps, 15.0f, m_fWidth_Data_Laps, m_fHeight_Data_Laps, 0 , 0, m_fOffset_Data_Laps * 0.75f);
        m_Data_LapCount.m_nwTextData.SetColor_F(m_colorData_Laps_F.r, m_colorData_Laps_F.g, m_colorData_Laps_F.b, m_colorData_Laps_F.a);
        m_Data_LapCount.m_nwTextData.SetColor_B(m_colorData_Laps_B.r, m_colorData_Laps_B.g, m_colorData_Laps_B.b, m_colorData_Laps_B.a);

        m_Label_Time.m_nwTextData = new NWTextData();
        m_Label_Time.m_nwTextData.SetText(m_strLabel_Time, m_iType_Label_Time,0, m_fWidth_Label_Time, m_fHeight_Label_Time, 0, -m_fHeight_Label_Time * 0.125f, m_fOffset_Label_Time * 0.75f);
        m_Label_Time.m_nwTextData.SetColor_F(m_colorLabel_Time_F.r, m_colorLabel_Time_F.g, m_colorLabel_Time_F.b, m_colorLabel_Time_F.a);
        m_Label_Time.m_nwTextData.SetColor_B(m_colorLabel_Time_B.r, m_colorLabel_Time_B.g, m_colorLabel_Time_B.b, m_colorLabel_Time_B.a);

        m_Data_Time.m_nwTextData = new NWTextData();
        m_Data_Time.m_nwTextData.SetText(string.Empty, m_iType_Data_Time, 0.0f, m_fWidth_Data_Time, m_fHeight_DataTime, 0, 0, m_fOffset_Data_Time * 0.75f);
        m_Data_Time.m_nwTextData.SetColor_F(m_colorData_Time_F.r, m_colorData_Time_F.g, m_colorData_Time_F.b, m_colorData_Time_F.a);
        m_Data_Time.m_nwTextData.SetColor_B(m_colorData_Time_B.r, m_colorData_Time_B.g, m_colorData_Time_B.b, m_colorData_Time_B.a);

        m_strLaps = iLaps.ToString();
        // The time text is the total time followed by this lap's time in brackets, both formatted
        // by BaseControl.GetTimeText.
        m_strTime = BaseControl.GetTimeText( fTotalTime ) +"["+ BaseControl.GetTimeText(fTime) +"]";

        // Four seconds on screen; Update destroys the object once this falls below zero.
        m_fDispTime = 4.0f;

        m_Data_LapCount.Update_Text(m_strLaps);
        m_Data_Time.Update_Text(m_strTime);

        for (int i = 0; i < 6; i++)
        {
            // Name size grows with screen width: 0.65 at ratio 1, and 0.65 + 0.5 * 0.6 = 0.95 at
            // ratio 1.5.
            m_arrayName[i].m_fSize = 0.65f + ( BaseControl.ScreenSizeRate_W() - 1 ) * 0.6f;
            m_arrayName[i].Enable();
        }

        m_Label_Laps.Enable();
        m_Data_LapCount.Enable();
        m_Label_Time.Enable();
        m_Data_Time.Enable();

        // Lets Update start animating from the next frame.
        m_bEnable = true;

        m_Label_Laps.LockData();
        m_Data_LapCount.LockData();
        m_Label_Time.LockData();
        m_Data_Time.LockData();

        m_bCallSound = false;
    }

    void Update()
    {
        if (m_bEnable == false)
        {
            return;
        }

        // Destruction is checked before the countdown is reduced, so the step that first takes
        // m_fDispTime below zero still lays out, and the next frame destroys.
        if (m_fDispTime < 0)
        {
            m_bEnable = false;

            DestroyIt();
            return;
        }

        m_fDispTime -= Time.deltaTime;

        // Layout runs only about twenty times a second; adding 0.05 instead of resetting keeps the
        // leftover, e.g. from 0.03 a 0.07 s frame gives -0.04, then 0.01. The countdown itself
        // still runs every frame.
        fActTime -= Time.deltaTime;
        if (fActTime > 0)
        {
            return;
        }

        fActTime += 0.05f;

        // Fires once the remaining time reaches m_fSoundTime, at the readout position computed on
        // the previous layout step.
        if (m_bCallSound == false && m_fDispTime <= m_fSoundTime)
        {
            SoundManage.CallButtonSound(SoundManage.GUISound.TimeCall, new Vector3(m_fNowX, m_fNowY, 0));
            m_bCallSound = true;
        }

        float fNowX = 0;

        // The alpha curve scales only the alpha channels and the colour curve only RGB, both
        // sampled at the same remaining-time point.
        float fNowValue = m_animationCurveAlpha.Evaluate(m_fDispTime / 2.0f);
        float fNowValueColor = m_animationCurveColor.Evaluate(m_fDispTime / 2.0f);

        // Position is the target plus a curve-weighted offset, so a curve value of 0 puts the
        // readout exactly at the target.
        m_fNowX = m_fTargetX + m_animationCurveStartX.Evaluate(m_fDispTime / 2.0f) * m_fOffsetX;
        m_fNowY = m_fTargetY + m_animationCurveStartY.Evaluate(m_fDispTime / 2.0f) * m_fOffsetY;

        // fNowX is a running x cursor: each text sits at the cursor plus the animated origin, then
        // the cursor advances past it.
        m_Label_Laps.m_fCurrentOffsetX = fNowX + m_fNowX;
        m_Label_Laps.m_fCurrentOffsetY = m_fNowY;
        
        fNowX += m_Label_Laps.m_nwTextData.m_fWdth;
        m_Label_Laps.m_nwTextData.SetColor_F(m_colorLabel_Laps_F.r * fNowValueColor, m_colorLabel_Laps_F.g * fNowValueColor, m_colorLabel_Laps_F.b * fNowValueColor, m_colorLabel_Laps_F.a * fNowValue);
        m_Label_Laps.m_nwTextData.SetColor_B(m_colorLabel_Laps_B.r * fNowValueColor, m_colorLabel_Laps_B.g * fNowValueColor, m_colorLabel_Laps_B.b * fNowValueColor, m_colorLabel_Laps_B.a * fNowValue);

        m_Data_LapCount.m_fCurrentOffsetX = fNowX + m_fNowX;
        m_Data_LapCount.m_fCurrentOffsetY = m_fNowY;
        
        // Advances by the per-character width times the lap string length, less 1; e.g. width 20
        // and "12" give 39.
        fNowX += m_Data_LapCount.m_nwTextData.GetWidth() * m_Data_LapCount.m_nwTextData.m_strText.Length - 1;
        m_Data_LapCount.m_nwTextData.SetColor_F(m_colorData_Laps_F.r * fNowValueColor, m_colorData_Laps_F.g * fNowValueColor, m_colorData_Laps_F.b * fNowValueColor, m_colorData_Laps_F.a * fNowValue);
        m_Data_LapCount.m_nwTextData.SetColor_B(m_colorData_Laps_B.r * fNowValueColor, m_colorData_Laps_B.g * fNowValueColor, m_colorData_Laps_B.b * fNowValueColor, m_colorData_Laps_B.a * fNowValue);

        m_Label_Time.m_fCurrentOffsetX = fNowX + m_fNowX;
        m_Label_Time.m_fCurrentOffsetY = m_fNowY;
        
        fNowX += m_Label_Time.m_nwTextData.GetWidth();
        m_Label_Time.m_nwTextData.SetColor_F(m_colorLabel_Time_F.r * fNowValueColor, m_colorLabel_Time_F.g * fNowValueColor, m_colorLabel_Time_F.b * fNowValueColor, m_colorLabel_Time_F.a * fNowValue);
        m_Label_Time.m_nwTextData.SetColor_B(m_colorLabel_Time_B.r * fNowValueColor, m_colorLabel_Time_B.g * fNowValueColor, m_colorLabel_Time_B.b * fNowValueColor, m_colorLabel_Time_B.a * fNowValue);

        m_Data_Time.m_fCurrentOffsetX = fNowX + m_fNowX;
        m_Data_Time.m_fCurrentOffsetY = m_fNowY;

        m_Data_Time.m_nwTextData.SetColor_F(m_colorData_Time_F.r * fNowValueColor, m_colorData_Time_F.g * fNowValueColor, m_colorData_Time_F.b * fNowValueColor, m_colorData_Time_F.a * fNowValue);
        m_Data_Time.m_nwTextData.SetColor_B(m_colorData_Time_B.r * fNowValueColor, m_colorData_Time_B.g * fNowValueColor, m_colorData_Time_B.b * fNowValueColor, m_colorData_Time_B.a * fNowValue);
        
        // The time text is not measured; the cursor moves a fixed 14.25 times the offset value
        // passed to SetText for the time text.
        fNowX += m_fOffset_Data_Time * 0.75f * 14.25f;

        // All six names share one x position because the cursor is not advanced inside the loop;
        // entries with no text object or no data are skipped.
        for (int i = 0; i < 6; i++)
        {
            if (m_arrayName[i] == null)
            {
                continue;
            }

            if (m_arrayName[i].m_nwTextData == null)
            {
                continue;
            }

            m_arrayName[i].m_fCurrentOffsetX = fNowX + m_fNowX;
            m_arrayName[i].m_fCurrentOffsetY = m_fNowY;

            m_arrayName[i].m_nwTextData.SetColor_F(m_arrayNameColorF[i].r * fNowValueColor, m_arrayNameColorF[i].g * fNowValueColor, m_arrayNameColorF[i].b * fNowValueColor, m_arrayNameColorF[i].a * fNowValue);
            m_arrayName[i].m_nwTextData.SetColor_B(m_arrayNameColorB[i].r * fNowValueColor, m_arrayNameColorB[i].g * fNowValueColor, m_arrayNameColorB[i].b * fNowValueColor, m_arrayNameColorB[i].a * fNowValue);

        }
    }
}
