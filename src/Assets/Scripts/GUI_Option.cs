/*
 * Runs the options screen: two volume sliders for BGM and sound effects, and two pairs of toggle
 * buttons for control type and HUD display, all backed by OptionSetting statics. DoStart hides the
 * volume bars; FinishOpenEffect shows them, places the slider knobs and toggles from the saved
 * settings and sets m_bOpened. From then on each DoGUI converts the knob positions back into
 * volumes and applies the BGM volume to the camera's audio source. Button presses write the
 * setting and clear the partner button, and a pair with no button on is reset from the setting.
 */
using UnityEngine;

public class GUI_Option : GUI_Base 
{
    public DrawBar m_drawBar_BGM;       //背景音量
    public DrawBar m_drawBar_Sound;     //SE

    /// <summary>
    /// Settings captured in FinishOpenEffect when the screen finished opening.
    /// </summary>
    protected float m_fLastSound;       //前回の値
    protected float m_fLastBGM;         //前回の値
    protected int m_iLastControl;       //前回の値
    /// <summary>
    /// Volume reading waits for this, because CheckSoundVolume writes OptionSetting from the knob
    /// positions and must not run before FinishOpenEffect has placed them.
    /// </summary>
    protected bool m_bOpened;           //開いたか

    /// <summary>
    /// Indices into the inherited m_arrayControl; Pad/Tilt and HUD_OFF/HUD_ON each act as a pair
    /// with one button selected.
    /// </summary>
    private const int Index_Control_Pad = 1;    //コントロール
    private const int Index_Control_Tilt = 2;   //コントロール
    private const int Index_Control_BGM = 3;    //バックグランド
    private const int Index_Control_Sound = 4;  //サウンド
    private const int Index_Control_HUD_OFF = 5;  //HUD表示
    private const int Index_Control_HUD_ON = 6;  //HUD表示

    // Use this for initialization
    public override void DoStart() 
    {
        m_drawBar_BGM.Show(false);
        m_drawBar_Sound.Show(false);
        m_bOpened = false;
    }

    //表示開始
    public override void FinishOpenEffect()
    {
        m_drawBar_BGM.Show(true);
        m_drawBar_Sound.Show(true);

        m_fLastSound = OptionSetting.g_Sound;
        m_fLastBGM = OptionSetting.g_BGM;
        m_iLastControl = OptionSetting.g_Control;

        //ボタン配置を初期化
        m_arrayControl[Index_Control_BGM].SetPosition(m_fLastBGM * m_arrayControl[Index_Control_BGM].m_rectDraggableArea.width - 12.0f * BaseControl.ScreenSizeRate_W(), m_arrayControl[Index_Control_BGM].m_rectDraggableArea.y);
        m_drawBar_BGM.m_fPercent = OptionSetting.g_BGM;
        m_arrayControl[Index_Control_Sound].SetPosition(m_fLastSound * m_arrayControl[Index_Control_Sound].m_rectDraggableArea.width - 12.0f * BaseControl.ScreenSizeRate_W(), m_arrayControl[Index_Control_Sound].m_rectDraggableArea.y);
        m_drawBar_Sound.m_fPercent = OptionSetting.g_Sound;
        // g_Control 1 selects the pad button; any other value selects tilt.
        if (OptionSetting.g_Control == 1)
        {
            m_arrayControl[Index_Control_Pad].SetState(false, true);
            m_arrayControl[Index_Control_Tilt].SetState(false, false);
        }
        else
        {
            m_arrayControl[Index_Control_Pad].SetState(false, false);
            m_arrayControl[Index_Control_Tilt].SetState(false, true);
        }

        // g_HUD 1 selects HUD on; any other value selects HUD off.
        if (OptionSetting.g_HUD == 1)
        {
            m_arrayControl[Index_Control_HUD_OFF].SetState(false, false);
            m_arrayControl[Index_Control_HUD_ON].SetState(false, true);
        }
        else
        {
            m_arrayControl[Index_Control_HUD_OFF].SetState(false, true);
            m_arrayControl[Index_Control_HUD_ON].SetState(false, false);
        }

        m_bOpened = true;
    }

    //サウンドボリューム確認
    private void CheckSoundVolume()
    {
        float fPercent = 0.0f;
        int iSelectMarkType;
        bool bChange = false;
        UnityEngine.Rect rect = m_arrayControl[Index_Control_BGM].guiTexture.pixelInset;

        // Volume is the knob's offset from the area's left edge over the area width, e.g. knob x
        // 250, area x 50 and width 400 give 0.5; values under 0.02 snap to 0 so the low end
        // reaches silence, and values over 1 are clamped.
        fPercent = (rect.x - m_arrayControl[Index_Control_BGM].m_rectDraggableArea.x) / m_arrayControl[Index_Control_BGM].m_rectDraggableArea.width;
        if (fPercent < 0.02f) fPercent = 0.0f;
        if (fPercent > 1.0f) fPercent = 1.0f;
        iSelectMarkType = 0;
        // Mark type 1 is passed to the bar while the knob is held, otherwise 0.
        if (m_arrayControl[Index_Control_BGM].IsPress()) iSelectMarkType = 1;

        if (fPercent != m_drawBar_BGM.m_fPercent) bChange = true;

        OptionSetting.g_BGM = fPercent;
        m_drawBar_BGM.SetPositionAndSelectMark(iSelectMarkType, fPercent);

        // Same conversion for the sound effect slider, with the same snap below 0.02 and clamp at
        // 1.
        fPercent = (m_arrayControl[Index_Control_Sound].guiTexture.pixelInset.x - m_arrayControl[Index_Control_Sound].m_rectDraggableArea.x) / m_arrayControl[Index_Control_Sound].m_rectDraggableArea.width;
        iSelectMarkType = 0;
        if (fPercent < 0.02f) fPercent = 0.0f;
        if (fPercent > 1.0f) fPercent = 1.0f;
        if (m_arrayControl[Index_Control_Sound].IsPress()) iSelectMarkType = 1;
        
        if (fPercent != m_drawBar_Sound.m_fPercent) bChange = true;

        OptionSetting.g_Sound = fPercent;
        m_drawBar_Sound.SetPositionAndSelectMark(iSelectMarkType, fPercent);

        // Only the BGM volume is pushed to an audio source here.
        UpdateSoundParam();
    }

    //サウンドパラメータ反映
    private void UpdateSoundParam()
    {
        // The slider value is squared, so 0.5 on the slider gives an audio volume of 0.25.
        CameraControl.g_CameraControl.m_audioSource.volume = OptionSetting.g_BGM * OptionSetting.g_BGM;
    }

    // Update is called once per frame
    public override void DoGUI()
    {
        //サウンド変更確認
        if (m_bOpened)
        {
            CheckSoundVolume();
        }

        //コントロール
        if (m_arrayControl[Index_Control_Pad].IsPress())
        {
            m_arrayControl[Index_Control_Tilt].SetState(false, false);
            OptionSetting.g_Control = 1;  
        }
        else if (m_arrayControl[Index_Control_Tilt].IsPress())
        {
            m_arrayControl[Index_Control_Pad].SetState(false, false);
            OptionSetting.g_Control = 0;  
        }

        //HUD表示
        if (m_arrayControl[Index_Control_HUD_OFF].IsPress())
        {
            m_arrayControl[Index_Control_HUD_ON].SetState(false, false);
            OptionSetting.g_HUD = 0;
        }
        else if (m_arrayControl[Index_Control_HUD_ON].IsPress())
        {
            m_arrayControl[Index_Control_HUD_OFF].SetState(false, false);
            OptionSetting.g_HUD = 1;
        }

        // If neither button of the pair is on after the checks above, the one matching the stored
        // setting is switched back on so a choice is always shown.
        if (!m_arrayControl[Index_Control_Pad].m_bCurrentState && !m_arrayControl[Index_Control_Tilt].m_bCurrentState)
        {
            if (OptionSetting.g_Control == 1)
            {
                m_arrayControl[Index_Control_Pad].SetState(false, true);
                m_arrayControl[Index_Control_Tilt].SetState(false, false);
            }
            else
            {
                m_arrayControl[Index_Control_Pad].SetState(false, false);
                m_arrayControl[Index_Control_Tilt].SetState(false, true);
            }
        }

        // Same recovery for the HUD pair, driven by g_HUD.
        if (!m_arrayControl[Index_Control_HUD_OFF].m_bCurrentState && !m_arrayControl[Index_Control_HUD_ON].m_bCurrentState)
        {
            if (OptionSetting.g_HUD == 1)
            {
                m_arrayControl[Index_Control_HUD_OFF].SetState(false, false);
                m_arrayControl[Index_Control_HUD_ON].SetState(false, true);
            }
            else
            {
                m_arrayControl[Index_Control_HUD_OFF].SetState(false, true);
                m_arrayControl[Index_Control_HUD_ON].SetState(false, false);
            }
        }
    }
}
