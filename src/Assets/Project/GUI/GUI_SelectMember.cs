/*
 * Drives the free-practice member and stage selection screen, polled each GUI pass through DoGUI
 * and CheckUpdate. In normal mode, clicking a slot button opens m_selectPanel at that slot and
 * switches to member-select mode, which locks every other slot. Member-select mode ends when the
 * panel reports a result in m_iResult or when the same slot is clicked again, and the screen then
 * returns to normal. Picks and stage choices are written straight into MasterControl's race-manage
 * fields. UpdateFromSelectedMember and UpdateStage then rebuild the faces, names, type badges and
 * stage art from those fields. DoStart hides every stage button, and FinishOpenEffect shows the
 * unlocked ones and marks the current stage.
 */
using UnityEngine;

public class GUI_SelectMember : GUI_Base
{
    /// <summary>
    /// Indices into the inherited m_arrayControl; OK and Back are toggled together by ShowOKBack.
    /// </summary>
    private const int Button_OK = 0;
    private const int Button_Back = 1;
    private const int Button_Next = 2;

    /// <summary>
    /// Training stage n (0..3) maps to control n + 2, so m_iTraingStage 2 drives control 4
    /// (Button_Stage3).
    /// </summary>
    private const int Button_Stage1 = 2;
    private const int Button_Stage2 = 3;
    private const int Button_Stage3 = 4;
    private const int Button_Stage4 = 5;
    
    // 자유연습시 타입
    private const int Type_Player = 0;
    /// <summary>
    /// Indices into m_arrayTypeTexture that choose the badge drawn for each slot in
    /// UpdateFromSelectedMember.
    /// </summary>
    private const int Type_CPU = 1;
    private const int Type_CPU_Rival = 2;   // 인게임에서 라이벌 캐릭터 골라질수 있음.
    
    /// <summary>
    /// Mode_Normal polls every slot button; Mode_SelectMember waits on the open member panel, and
    /// only in that mode are the non-target slots disabled.
    /// </summary>
    public enum InnerModeSelectMember
    { 
        Mode_Normal,
        Mode_SelectMember,
    }
    public InnerModeSelectMember m_runMode = InnerModeSelectMember.Mode_Normal;

    public SelectPanel m_selectPanel;
    public UIControl[] m_arraySelectButton;
    public NWTextName[] m_arrayName;
    public GUITexture[] m_arrayFace;

    /// <summary>
    /// Slot whose panel is open; set in Check_ModeNormal and used as the write index into
    /// m_arrayTraingCharacterID when a pick arrives.
    /// </summary>
    public int m_iTargetCharacter = 0;

    /// <summary>
    /// Pixel offsets added to each slot button's screen position when its name is placed.
    /// </summary>
    public float m_fOffsetName_X;
    public float m_fOffsetName_Y;

    // 스테이지
    public AnimatedGUITexture m_guiTextureStage;
    public NWText m_nwTextStageName;

    // 타입 버튼
    public AnimatedGUITexture[] m_arrayTypeAnimationTexture;
    /// <summary>
    /// Badge textures indexed by the Type_ constants; DestroyIt only nulls these entries rather
    /// than destroying them.
    /// </summary>
    public Texture[] m_arrayTypeTexture;
    
    /// <summary>
    /// Tears down the child controls and arrays before the base teardown; faces go through
    /// ReleaseGUITexture instead of DestroyIt.
    /// </summary>
    public override void DestroyIt()
    {
        m_selectPanel.DestroyIt();
        m_selectPanel = null;

        for (int i = 0; i < m_arraySelectButton.Length; i++)
        {
            m_arraySelectButton[i].DestroyIt();
            m_arraySelectButton[i] = null;
        }
        m_arraySelectButton = null;

        for (int i = 0; i < m_arrayName.Length; i++)
        {
            m_arrayName[i].DestroyIt();
            m_arrayName[i] = null;
        }
        m_arrayName = null;

        for (int i = 0; i < m_arrayFace.Length; i++)
        {
            ReleaseGUITexture(m_arrayFace[i]);
        }
        m_arrayFace = null;

        for (int i = 0; i < m_arrayTypeAnimationTexture.Length; i++)
        {
            m_arrayTypeAnimationTexture[i].DestroyIt();
            m_arrayTypeAnimationTexture[i] = null;
        }
        m_arrayTypeAnimationTexture = null;

        for (int i = 0; i < m_arrayTypeTexture.Length; i++) 
        {
            m_arrayTypeTexture[i] = null;
        }
        m_arrayTypeTexture = null;

        m_guiTextureStage.DestroyIt();
        m_nwTextStageName.DestroyIt();
        m_nwTextStageName = null;

        base.DestroyIt();
    }

    /// <summary>
    /// Shows the stage buttons whose m_iEnableTraningStage entry is positive and highlights the one
    /// matching m_iTraingStage; bSelect records whether any was highlighted. Stage 1 has no else
    /// branch, so when it is locked it keeps the hidden state from DoStart. Example: stages 0 and 2
    /// unlocked with m_iTraingStage 1 gives no highlight in the checks, so the fallback below
    /// highlights Stage1.
    /// </summary>
    public override void FinishOpenEffect()
    {
        // 습득한 경기장 미리 열어준다.
        bool bSelect = false;
        if (MasterControl.g_MasterControl.m_raceManage.m_iEnableTraningStage[0] > 0)
        {
            m_arrayControl[Button_Stage1].Show(true);

            if (MasterControl.g_MasterControl.m_raceManage.m_iTraingStage == 0)
            {
                m_arrayControl[Button_Stage1].SetState(false, true);
                bSelect = true;
            }
        }

        if (MasterControl.g_MasterControl.m_raceManage.m_iEnableTraningStage[1] > 0)
        {
            m_arrayControl[Button_Stage2].Show(true);

            if (MasterControl.g_MasterControl.m_raceManage.m_iTraingStage == 1)
            {
                m_arrayControl[Button_Stage2].SetState(false, true);
                bSelect = true;
            }
        }
        else
        {
            m_arrayControl[Button_Stage2].Show(false);
        }

        if (MasterControl.g_MasterControl.m_raceManage.m_iEnableTraningStage[2] > 0)
        {
            m_arrayControl[Button_Stage3].Show(true);

            if (MasterControl.g_MasterControl.m_raceManage.m_iTraingStage == 2)
            {
                m_arrayControl[Button_Stage3].SetState(false, true);
                bSelect = true;
            }
        }
        else
        {
            m_arrayControl[Button_Stage3].Show(false);
        }

        if (MasterControl.g_MasterControl.m_raceManage.m_iEnableTraningStage[3] > 0)
        {
            m_arrayControl[Button_Stage4].Show(true);

            if (MasterControl.g_MasterControl.m_raceManage.m_iTraingStage == 3)
            {
                m_arrayControl[Button_Stage4].SetState(false, true);
                bSelect = true;
            }
        }
        else
        {
            m_arrayControl[Button_Stage4].Show(false);
        }

        // Fallback when the current stage is locked or outside 0..3; Stage1 is highlighted even if
        // it is hidden.
        if (bSelect == false) 
        {
            m_arrayControl[Button_Stage1].SetState(false, true);
        }
    }

    public override void DoAwake()
    {
    }
    
    public override void DoStart()
    {
        // The stage name is looked up by m_iTraingStage, so that value must already be a valid
        // index into m_arrayStageName; text sizes scale with screen width.
        NWTextData nwTextData = new NWTextData();
        nwTextData.SetText(MasterControl.g_MasterControl.m_arrayStageName[MasterControl.g_MasterControl.m_raceManage.m_iTraingStage], 3, 0, 48.0f * BaseControl.ScreenSizeRate_W(), 32.0f * BaseControl.ScreenSizeRate_W(), 0, 0, 24.0f * BaseControl.ScreenSizeRate_W());
        nwTextData.SetColor_F(0.8f, 0.8f, 0.8f, 0.8f);
        nwTextData.SetColor_B(0.1f, 0.1f, 0.1f, 1.0f);
        m_nwTextStageName.SetData(ref nwTextData);
        // Converts the object's world position to pixel offsets, with Y measured from the top by
        // subtracting from Screen.height.
        m_nwTextStageName.m_fCurrentOffsetX = BaseControl.ScreenX(m_nwTextStageName.gameObject.transform.position.x);
        m_nwTextStageName.m_fCurrentOffsetY = Screen.height - BaseControl.ScreenY(m_nwTextStageName.gameObject.transform.position.y);

        UpdateStage();
       
        UpdateFromSelectedMember();
        // Every stage button starts hidden with no texture; FinishOpenEffect is what shows the
        // unlocked ones again.
        m_arrayControl[Button_Stage1].Show(false);
        m_arrayControl[Button_Stage2].Show(false);
        m_arrayControl[Button_Stage3].Show(false);
        m_arrayControl[Button_Stage4].Show(false);
        m_arrayControl[Button_Stage1].guiTexture.texture = null;
        m_arrayControl[Button_Stage2].guiTexture.texture = null;
        m_arrayControl[Button_Stage3].guiTexture.texture = null;
        m_arrayControl[Button_Stage4].guiTexture.texture = null;
    }

    /// <summary>
    /// The break means only the first clicked slot is handled in a call. The panel opens at that
    /// button's position, and OK/Back and the stage art and name are hidden while it is open.
    /// </summary>
    private void Check_ModeNormal() 
    {
        for (int i = 0; i < m_arraySelectButton.Length; i++) 
        {
            if (m_arraySelectButton[i].IsClick()) 
            {                 
                m_selectPanel.SetTargetPosition(SelectPanel.MoveState.Panel_Open, 0.2f, 
                    m_arraySelectButton[i].transform.position.x,
                    m_arraySelectButton[i].transform.position.y,
                    0.55f, 0.05f, 0); // 멤버실행창 열어준다.

                m_runMode = InnerModeSelectMember.Mode_SelectMember;
                ShowOKBack(false);
                m_iTargetCharacter = i;
                m_guiTextureStage.guiTexture.enabled = false;
                m_nwTextStageName.m_bEnable = false;
                break;
            }      
        }

        // Every slot except the target is disabled, so only the target can cancel the panel in
        // Check_ModeSelectMember.
        if (m_runMode == InnerModeSelectMember.Mode_SelectMember)
        {
            for (int i = 0; i < m_arraySelectButton.Length; i++)
            {
                if (m_iTargetCharacter != i)
                {
                    m_arraySelectButton[i].m_bEnable = false;
                }                
            }
        }
    }

    private void ShowOKBack(bool bShow) 
    {
        m_arrayControl[Button_OK].Show(bShow);
        m_arrayControl[Button_Back].Show(bShow);
    }

    /// <summary>
    /// 선수 선택
    /// </summary>
    private void Check_ModeSelectMember()
    {
        if (m_selectPanel.m_iResult >= 0)   // 멤버 선수 선택완료
        {
            // A non-negative m_iResult is the picked character ID. The mode returns to normal,
            // every slot is re-enabled and reset to unselected, and the ID is stored for the
            // target slot.
            m_runMode = InnerModeSelectMember.Mode_Normal;

            ShowOKBack(true);            
            for (int i = 0; i < m_arraySelectButton.Length; i++) 
            {
                m_arraySelectButton[i].m_bEnable = true;
                m_arraySelectButton[i].SetState(false, false);
            }

            // The pick goes into shared race data, and UpdateFromSelectedMember then redraws every
            // slot from that data, not just the changed one.
            MasterControl.g_MasterControl.m_raceManage.m_arrayTraingCharacterID[m_iTargetCharacter] = m_selectPanel.m_iResult;
            UpdateFromSelectedMember();

            m_guiTextureStage.guiTexture.enabled = true;
            m_nwTextStageName.m_bEnable = true;

        }

        // Clicking the open slot again cancels: the panel is closed and the same restore steps
        // run, but no ID is written.
        if (m_arraySelectButton[m_iTargetCharacter].IsClick()) 
        {
            // 캐릭 선택시 캐릭창이 닫힌다.
            m_selectPanel.CloseWindow();
            m_runMode = InnerModeSelectMember.Mode_Normal;

            ShowOKBack(true);
            for (int i = 0; i < m_arraySelectButton.Length; i++)
            {
                m_arraySelectButton[i].m_bEnable = true;
                m_arraySelectButton[i].SetState(false, false);
            }

            m_guiTextureStage.guiTexture.enabled = true;
            m_nwTextStageName.m_bEnable = true;
        }
    
    }

    /// <summary>
    /// Replaces the stage preview for the current m_iTraingStage. The old animation is destroyed
    /// first, then a new one is created at (0.52, 0.6, -10) and its pixel inset is passed through
    /// GetMulRect with 0.65. The name text is updated to match.
    /// </summary>
    private void UpdateStage()
    {
        if (m_guiTextureStage != null)
        {
            m_guiTextureStage.DestroyIt();
        }

        m_guiTextureStage = ObjectManage.g_ObjectManage.CreateStageAnimation(MasterControl.g_MasterControl.m_raceManage.m_iTraingStage, new Vector3(0.52f, 0.6f, -10.0f));
        m_guiTextureStage.SetAnimationCount(-1, 0, 0);
        m_guiTextureStage.guiTexture.pixelInset = BaseControl.GetMulRect(m_guiTextureStage.guiTexture.pixelInset, 0.65f);

        m_nwTextStageName.m_nwTextData.m_strText = MasterControl.g_MasterControl.m_arrayStageName[MasterControl.g_MasterControl.m_raceManage.m_iTraingStage];

        // 설정중이면 감추기
        if (m_runMode == InnerModeSelectMember.Mode_SelectMember)
        {
            m_guiTextureStage.guiTexture.enabled = false;
        }
    }

    /// <summary>
    /// Redraws every slot from m_arrayTraingCharacterID, so m_arrayFace, m_arrayName,
    /// m_arraySelectButton and m_arrayTypeAnimationTexture need at least as many entries, and each
    /// ID must index m_arrayCharacterParam.
    /// </summary>
    private void UpdateFromSelectedMember()
    {
        for (int i = 0; i < MasterControl.g_MasterControl.m_raceManage.m_arrayTraingCharacterID.Length; i++)
        {
            int iID = MasterControl.g_MasterControl.m_raceManage.m_arrayTraingCharacterID[i];

            // 얼굴
            m_arrayFace[i].guiTexture.texture = ObjectManage.g_ObjectManage.LoadFace(MasterControl.g_MasterControl.m_arrayCharacterParam[iID].m_iFaceTextureID);

            // 이름
            m_arrayName[i].SetDataArray(ref MasterControl.g_MasterControl.m_arrayCharacterParam[iID].m_arrayName);
            // The name X is the button's inset x plus its screen x plus m_fOffsetName_X; the name
            // Y is measured from the top of the screen plus m_fOffsetName_Y.
            m_arrayName[i].SetRealOffsetXY(
                m_arraySelectButton[i].guiTexture.pixelInset.x + BaseControl.ScreenX(m_arraySelectButton[i].transform.position.x) + m_fOffsetName_X,
                 BaseControl.ScreenHeight - BaseControl.ScreenY(m_arraySelectButton[i].transform.position.y) + m_fOffsetName_Y);

            // 타입
            if (iID == MasterControl.UserCharacterID)   // 유저
            {
                m_arrayTypeAnimationTexture[i].guiTexture.texture = m_arrayTypeTexture[Type_Player];
                m_arrayTypeAnimationTexture[i].SetAnimationCount(0, 0, -1); // 유저는 무한 반짝이고 있음.
            }
            else if (iID == MasterControl.RivalCharcterID_0 || iID == MasterControl.RivalCharcterID_1 || iID == MasterControl.RivalCharcterID_2) // 라이벌
            {
                // Any of the three rival IDs gets the rival badge, with the same animation counts
                // as a plain CPU and not the looping count used for the user.
                m_arrayTypeAnimationTexture[i].guiTexture.texture = m_arrayTypeTexture[Type_CPU_Rival];
                m_arrayTypeAnimationTexture[i].SetAnimationCount(0, 0, 0);
            }
            else
            {
                m_arrayTypeAnimationTexture[i].guiTexture.texture = m_arrayTypeTexture[Type_CPU];
                m_arrayTypeAnimationTexture[i].SetAnimationCount(0, 0, 0);
            }            
        }
    }

    /// <summary>
    /// Runs the mode handler first, then polls the stage buttons in an else-if chain, so at most
    /// one stage change happens per call and the lowest index wins. Each branch sets
    /// m_iTraingStage, highlights only its own button and rebuilds the preview. Stage clicks are
    /// handled in both modes, and UpdateStage keeps the art hidden while a member is being chosen.
    /// </summary>
    private void CheckUpdate()
    {
        switch (m_runMode)
        { 
            case InnerModeSelectMember.Mode_Normal:
                Check_ModeNormal();
                break;            
            case InnerModeSelectMember.Mode_SelectMember:
                Check_ModeSelectMember();
                break;
        }

        if (m_arrayControl[Button_Stage1].IsClick())
        {
            MasterControl.g_MasterControl.m_raceManage.m_iTraingStage = 0;

            m_arrayControl[Button_Stage1].SetState(false, true);
            m_arrayControl[Button_Stage2].SetState(false, false);
            m_arrayControl[Button_Stage3].SetState(false, false);
            m_arrayControl[Button_Stage4].SetState(false, false);
            UpdateStage();
        }
        else if (m_arrayControl[Button_Stage2].IsClick())
        {
        MasterControl.g_MasterControl.m_raceManage.m_iTraingStage = 1;

            m_arrayControl[Button_Stage1].SetState(false, false);
            m_arrayControl[Button_Stage2].SetState(false, true);
            m_arrayControl[Button_Stage3].SetState(false, false);
            m_arrayControl[Button_Stage4].SetState(false, false);
            UpdateStage();
        }
        else if (m_arrayControl[Button_Stage3].IsClick())
        {
            MasterControl.g_MasterControl.m_raceManage.m_iTraingStage = 2;

            m_arrayControl[Button_Stage1].SetState(false, false);
            m_arrayControl[Button_Stage2].SetState(false, false);
            m_arrayControl[Button_Stage3].SetState(false, true);
            m_arrayControl[Button_Stage4].SetState(false, false);
            UpdateStage();
        }
        else if (m_arrayControl[Button_Stage4].IsClick())
        {
            MasterControl.g_MasterControl.m_raceManage.m_iTraingStage = 3;

            m_arrayControl[Button_Stage1].SetState(false, false);
            m_arrayControl[Button_Stage2].SetState(false, false);
            m_arrayControl[Button_Stage3].SetState(false, false);
            m_arrayControl[Button_Stage4].SetState(false, true);
            UpdateStage();
        }
    }

    /// <summary>
    /// All input handling for this screen goes through CheckUpdate on each GUI pass.
    /// </summary>
    public override void DoGUI()
    {
        CheckUpdate();
    }
}
