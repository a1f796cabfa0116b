/*
 * Runs the boat tuning screen for the first character, whose parameters are at index 0. DoStart
 * sets the allowed tuning range from the advance tuning level, builds the boat model and graph,
 * and shows the stage animation and name. FinishOpenEffect then sets the slider's pixel range and
 * places the slider at the stored tuning value. It also clears m_bLocks, which DoGUI checks before
 * reading the slider. From then on, each GUI pass turns the slider's x position into a tuning
 * value in the allowed range and writes it back to the character.
 */
using UnityEngine;

public class GUI_Tuning : GUI_Base
{
    //Member
    public DispModels m_modelDisp;
    public DrawBar m_drawBar;
    public AnimatedGUITexture m_animationTexture;
    public Texture[] m_arrayGraphTexture;
    public NWText m_nwTextStageName;

    //Work
    protected bool m_bLocks;

    protected Color m_colorDisableArea;
    protected Color m_colorEnableArea;
    /// <summary>
    /// Both limits are margins from the ends of a 0–1 scale once DoStart has run: the allowed range
    /// is from the left limit to 1 minus the right limit.
    /// </summary>
    public float m_fTuning_LeftLimit;
    public float m_fTuning_RightLimit;


    //Define
    private const int Button_Slider = 2;
    private const int Label_Graph = 3;

    public override void DoAwake()
    {
        m_bLocks = true;
    }

    public override void DoStart()
    {
        //トレーニングモードの定数
        m_colorDisableArea = new Color(0, 0, 0, 0);
        m_colorEnableArea = new Color(0.5f, 0.5f, 0.5f, 0.5f);

        // Higher levels widen the range. Level 2 gives 0.275 to 0.725, level 4 the full 0 to 1,
        // and any other level 0.4 to 0.6.
        switch (MasterControl.g_MasterControl.m_raceManage.m_iAdvanceTuningLevel)
        {
            case 1: m_fTuning_LeftLimit = 0.35f; m_fTuning_RightLimit = 0.65f; break;
            case 2: m_fTuning_LeftLimit = 0.275f; m_fTuning_RightLimit = 0.725f; break;
            case 3: m_fTuning_LeftLimit = 0.175f; m_fTuning_RightLimit = 0.825f; break;
            case 4: m_fTuning_LeftLimit = 0f; m_fTuning_RightLimit = 1f; break;
            default: m_fTuning_LeftLimit = 0.4f; m_fTuning_RightLimit = 0.6f; break;
        }

        // Converts the right limit into a margin. For level 1, 0.65 becomes 0.35, so both sides
        // cut 0.35 off the scale.
        m_fTuning_RightLimit = 1f - m_fTuning_RightLimit;

        //エリアを見えなくしておく
        m_arrayControl[Button_Slider].guiTexture.color = m_colorDisableArea;

        //ボートのモデル表示タイプ計算
        m_modelDisp.m_iBoatType = -1;

        //パラメータの設定
        m_modelDisp.CreateModel(MasterControl.g_MasterControl.m_arrayCharacterParam[0].m_iBoatType);
        // m_arrayGraphTexture must have an entry for every boat type that can occur.
        m_arrayGUITexture[Label_Graph].texture = m_arrayGraphTexture[MasterControl.g_MasterControl.m_arrayCharacterParam[0].m_iBoatType];
        m_modelDisp.m_modelControl.SetColor(0, MasterControl.g_MasterControl.m_arrayCharacterParam[0].m_colorUpper);
        m_modelDisp.m_modelControl.SetColor(1, MasterControl.g_MasterControl.m_arrayCharacterParam[0].m_colorLower);
        m_modelDisp.m_modelControl.SetTexture(0, MasterControl.g_MasterControl.m_arrayCharacterParam[0].m_iTextureID);

        //スターティング画像を作る
        Vector3 posScreen = new Vector3(0.02f, 0.56f, 0f);
        int stageIndex = 0;
        if (MasterControl.g_MasterControl.m_raceMode == MasterControl.RaceMode.Mode_League)
        {
            // In league mode, every four league stages share one stage entry. For example, league
            // stage 9 gives stage index 2.
            stageIndex = MasterControl.g_MasterControl.m_raceManage.m_iCurrentLeagueStage / 4;
        }
        else
        {
            stageIndex = MasterControl.g_MasterControl.m_raceManage.m_iTraingStage;
        }
        // The same stageIndex selects both the animation and the entry in m_arrayStageName.
        m_animationTexture = ObjectManage.g_ObjectManage.CreateStageAnimation(
            stageIndex, posScreen);

        m_animationTexture.guiTexture.pixelInset = BaseControl.GetMulRect(
            m_animationTexture.guiTexture.pixelInset, 0.65f);

        NWTextData textData = new NWTextData();
        textData.SetText(
            MasterControl.g_MasterControl.m_arrayStageName[stageIndex],
            3,
            0f,
            48f * BaseControl.ScreenSizeRate_W(),
            32f * BaseControl.ScreenSizeRate_W(),
            0f,
            0f,
            24f * BaseControl.ScreenSizeRate_W());

        textData.SetColor_F(0.8f, 0.8f, 0.8f, 0.8f);
        textData.SetColor_B(0.1f, 0.1f, 0.1f, 1f);
        m_nwTextStageName.SetData(ref textData);
        m_nwTextStageName.m_fCurrentOffsetX = BaseControl.ScreenX(m_nwTextStageName.transform.position.x);
        // Flips the y coordinate by subtracting from Screen.height, so the text offset is measured
        // from the top of the screen.
        m_nwTextStageName.m_fCurrentOffsetY = Screen.height - BaseControl.ScreenY(m_nwTextStageName.transform.position.y);
    }

    public override void DoGUI()
    {
        // Stays locked until FinishOpenEffect has set the draggable area. Without that, the
        // division below would use an area that has not been set up.
        if (m_bLocks) { return; }

        //ボタンを押しているかどうか
        int pressState = 0;
        if(m_arrayControl[Button_Slider].IsPress()){pressState = 1;}
        else{pressState = 0;}

        //ボタンから値を取得
        float posX = 0f;
        float posY = 0f;
        float tuning = 0f;
        m_arrayControl[Button_Slider].GetPosition(ref posX, ref posY);
        // Gives the slider's fraction across the draggable area, then maps it into the allowed
        // range. For level 1, halfway gives 0.3 × 0.5 + 0.35 = 0.5.
        tuning = (posX - m_arrayControl[Button_Slider].m_rectDraggableArea.x)
            / m_arrayControl[Button_Slider].m_rectDraggableArea.width;
        tuning = (1 - m_fTuning_RightLimit - m_fTuning_LeftLimit) * tuning + m_fTuning_LeftLimit;
        // Clamps positions outside the draggable area to the ends of the allowed range.
        if (tuning < m_fTuning_LeftLimit ) { tuning = m_fTuning_LeftLimit; }
        if (tuning > 1f - m_fTuning_RightLimit) { tuning = 1f - m_fTuning_RightLimit; }
        m_drawBar.SetPositionAndSelectMark(pressState, tuning);

        // Writes the tuning value to the character on each unlocked GUI pass, not just when the
        // slider is released.
        MasterControl.g_MasterControl.m_arrayCharacterParam[0].m_fTuning = tuning;
    }

    public override void FinishOpenEffect()
    {
        // Passes the margins to the bar, which turns them into pixel limits through GetLimitLeft
        // and GetLimitRight.
        m_drawBar.m_fCutOff_Left = m_fTuning_LeftLimit;
        m_drawBar.m_fCutOff_Right = m_fTuning_RightLimit;

        float tuning = 0f;
        float posY = -48f;

        float leftPos = m_drawBar.GetLimitLeft(m_drawBar.m_fCutOff_Left);
        float rightPos = m_drawBar.GetLimitRight(m_drawBar.m_fCutOff_Right);

        // Clamps a stored tuning value that lies outside the current level's range before the
        // slider is placed.
        if (MasterControl.g_MasterControl.m_arrayCharacterParam[0].m_fTuning < m_fTuning_LeftLimit)
        {
            MasterControl.g_MasterControl.m_arrayCharacterParam[0].m_fTuning = m_fTuning_LeftLimit;
        }
        if (MasterControl.g_MasterControl.m_arrayCharacterParam[0].m_fTuning > 1f - m_fTuning_RightLimit)
        {
            MasterControl.g_MasterControl.m_arrayCharacterParam[0].m_fTuning = 1f - m_fTuning_RightLimit;
        }

        //移動可能エリアの設定
        m_arrayControl[Button_Slider].m_rectDraggableArea.x = leftPos - m_arrayControl[Button_Slider].guiTexture.pixelInset.width * 0.5f;
        m_arrayControl[Button_Slider].m_rectDraggableArea.width = rightPos - leftPos;

        //ボタンの位置探索
        tuning = (m_drawBar.GetLimitRight(0f) - m_drawBar.GetLimitLeft(0f)) * MasterControl.g_MasterControl.m_arrayCharacterParam[0].m_fTuning;
        tuning += m_drawBar.GetLimitLeft(0f);
        // Subtracts half the button width to centre the button on the computed point. The y
        // position is fixed at -48.
        m_arrayControl[Button_Slider].SetPosition(
            tuning - m_arrayControl[Button_Slider].guiTexture.pixelInset.width * 0.5f, posY);

        //ドローバーから値を設定
        m_drawBar.SetPositionAndSelectMark(0, MasterControl.g_MasterControl.m_arrayCharacterParam[0].m_fTuning);

        m_bLocks = false;
    }

    /// <summary>
    /// Destroys the model, bar and animation that this screen created, then hands over to the base
    /// cleanup.
    /// </summary>
    public override void DestroyIt()
    {
        m_modelDisp.DestroyIt();
        m_modelDisp = null;
        m_drawBar.DestroyIt();
        m_drawBar = null;
        m_animationTexture.DestroyIt();
        m_animationTexture = null;

        m_arrayGraphTexture = null;

        base.DestroyIt();
    }
}
