/*
 * Runs the player edit screen for the first entry of MasterControl's character parameters: boat
 * model, six name text fields, upper and lower colors, texture and a tuning slider. DoAwake hides
 * the sub-controls, and DoStart picks the tuning range from the race manager's advance tuning
 * level. FinishOpenEffect then loads the saved values into the controls, clamps the saved tuning
 * into that range and sets m_bOpened. Only after that does DoGUI run ControlCheck on each call. In
 * normal mode ControlCheck polls the buttons, texture slots, color selectors and slider; in text
 * input mode it waits for OK or Cancel on the InputAlphaNum control, which ModeChange creates and
 * destroys.
 */
using UnityEngine;

public class GUI_EditPlayer : GUI_Base
{
    /// <summary>
    /// Indices into m_arrayControl for the buttons; the Label and GraphTexture constants below
    /// index m_arrayGUITexture instead, so equal numbers in the two groups do not clash.
    /// </summary>
    private const int Button_OK = 0;
    private const int Button_Cancel = 1;
    private const int Button_NextModel = 2;
    private const int Button_NextTexture = 3;
    private const int Button_Input = 4;
    private const int Button_Tuning = 5;
    private const int Label_Tuning = 2;
    private const int Label_Duration = 3;
    private const int Label_Power = 4;
    private const int GraphTexture = 1;

    public DispModels m_modelDisp;
    public NWText[] m_arrayNWText = null;
    /// <summary>
    /// Normal polls the edit controls; InputText hands input to m_inputAlphaNum, which exists only
    /// while in that mode.
    /// </summary>
    public InnerMode m_innerMode = InnerMode.Mode_Normal;
    public InputAlphaNum m_inputAlphaNum;
    public ColorSelectControl m_colorSelect_F;
    public ColorSelectControl m_colorSelect_B;
    public UIControl_TextureSelect[] m_arrayTextureSelect = null;
    public Texture[] m_arrayGraphTexture = null;
    public DrawBar m_drawBar_Tuning;
    /// <summary>
    /// Colors last applied to the model, compared on each call in CheckColor so the model is
    /// recolored only when a selector changes.
    /// </summary>
    public Color m_colorLast_F;
    public Color m_colorLast_B;
    public int m_iCurrentModel = 0;
    /// <summary>
    /// ID of the first texture shown in the select slots; UpdateTextureIndex adds to it and wraps
    /// it back to zero.
    /// </summary>
    public int m_iShowTexture = 0;
    /// <summary>
    /// Texture ID currently applied to the model; it is kept across slot pages so the selection
    /// highlight can follow it.
    /// </summary>
    public int m_iLastSelectedTextureID = 0;
    /// <summary>
    /// The left limit is the lowest allowed tuning; after DoStart the right limit holds the highest
    /// allowed tuning's distance from 1, so the allowed range is [left, 1 - right].
    /// </summary>
    public float m_fTuning_LeftLimit = 0;
    public float m_fTuning_RightLimit = 0;

    /// <summary>
    /// Set at the end of FinishOpenEffect; DoGUI polls the controls only while it is true.
    /// </summary>
    private bool m_bOpened = false;


    /// <summary>
    /// Tears down the owned sub-controls before the base teardown; m_inputAlphaNum is checked for
    /// null because it exists only in text input mode.
    /// </summary>
    public override void DestroyIt()
    {
        m_modelDisp.DestroyIt();
        m_modelDisp = null;

        for(int i = 0; i < m_arrayNWText.Length; ++i){
            m_arrayNWText[i].DestroyIt();
            m_arrayNWText[i] = null;
        }
        m_arrayNWText = null;

        if (m_inputAlphaNum != null) {
            m_inputAlphaNum.DestroyIt();
            m_inputAlphaNum = null;
        }

        m_colorSelect_F.DestroyIt();
        m_colorSelect_B.DestroyIt();
        m_colorSelect_F = null;
        m_colorSelect_B = null;

        for(int i = 0; i < m_arrayTextureSelect.Length; ++i){
            m_arrayTextureSelect[i].DestroyIt();
            m_arrayTextureSelect[i] = null;
        }
        m_arrayTextureSelect = null;

        m_drawBar_Tuning.DestroyIt();

        base.DestroyIt();
    }

    public override void FinishOpenEffect()
    {
        m_modelDisp.m_iBoatType = -1;
        // The saved boat becomes the current model, which SetGraph uses to pick the graph texture.
        m_modelDisp.CreateModel(MasterControl.g_MasterControl.m_arrayCharacterParam[0].m_iBoatType);
        m_iCurrentModel = MasterControl.g_MasterControl.m_arrayCharacterParam[0].m_iBoatType;
        SetGraph();

        m_modelDisp.m_modelControl.Show(false);

        for (int i = 0; i < m_arrayNWText.Length; ++i)
        {
            m_arrayNWText[i].Enable();
        }
        for (int i = 0; i < m_arrayTextureSelect.Length; ++i)
        {
            m_arrayTextureSelect[i].Show(true);
        }
        m_colorSelect_F.Show(true);
        m_colorSelect_B.Show(true);

        m_modelDisp.m_modelControl.Show(true);

        // Binds the six name fields to the saved name entries; indices 0 to 5 require at least six
        // entries in both arrays.
        m_arrayNWText[0].SetData(ref MasterControl.g_MasterControl.m_arrayCharacterParam[0].m_arrayName[0]);
        m_arrayNWText[1].SetData(ref MasterControl.g_MasterControl.m_arrayCharacterParam[0].m_arrayName[1]);
        m_arrayNWText[2].SetData(ref MasterControl.g_MasterControl.m_arrayCharacterParam[0].m_arrayName[2]);
        m_arrayNWText[3].SetData(ref MasterControl.g_MasterControl.m_arrayCharacterParam[0].m_arrayName[3]);
        m_arrayNWText[4].SetData(ref MasterControl.g_MasterControl.m_arrayCharacterParam[0].m_arrayName[4]);
        m_arrayNWText[5].SetData(ref MasterControl.g_MasterControl.m_arrayCharacterParam[0].m_arrayName[5]);

        m_colorSelect_F.SetColor(MasterControl.g_MasterControl.m_arrayCharacterParam[0].m_colorUpper);
        m_colorSelect_B.SetColor(MasterControl.g_MasterControl.m_arrayCharacterParam[0].m_colorLower);
        // Index 0 takes the upper color and 1 the lower color, the same indices CheckColor uses.
        m_modelDisp.m_modelControl.SetColor(0, m_colorSelect_F.m_selectedColor);
        m_modelDisp.m_modelControl.SetColor(1, m_colorSelect_B.m_selectedColor);
        // Seeding the caches here keeps CheckColor from reapplying the loaded colors on its first
        // poll.
        m_colorLast_F = m_colorSelect_F.m_selectedColor;
        m_colorLast_B = m_colorSelect_B.m_selectedColor;

        m_iLastSelectedTextureID = MasterControl.g_MasterControl.m_arrayCharacterParam[0].m_iTextureID;
        m_modelDisp.m_modelControl.SetTexture(0, m_iLastSelectedTextureID);
        // Opens on the group of four that holds the saved texture, e.g. ID 6 gives 4; the value is
        // added to m_iShowTexture rather than assigned.
        UpdateTextureIndex((m_iLastSelectedTextureID / 4) * 4);

        m_drawBar_Tuning.m_fCutOff_Left = m_fTuning_LeftLimit;
        m_drawBar_Tuning.m_fCutOff_Right = m_fTuning_RightLimit;

        float fNextPos = 0.0f;
        float fY = -48.0f;
        // Screen positions of the two ends of the allowed part of the bar, derived from the
        // cut-offs.
        float fLeft = m_drawBar_Tuning.GetLimitLeft(m_drawBar_Tuning.m_fCutOff_Left);
        float fRight = m_drawBar_Tuning.GetLimitRight(m_drawBar_Tuning.m_fCutOff_Right);

        // Limit check
        if ( MasterControl.g_MasterControl.m_arrayCharacterParam[0].m_fTuning < m_fTuning_LeftLimit ) {
            // Writes the clamped value back to the shared parameters; e.g. at level 0 a saved 0.3
            // becomes 0.4.
            MasterControl.g_MasterControl.m_arrayCharacterParam[0].m_fTuning = m_fTuning_LeftLimit;
        }
        // The upper bound is 1 - right because DoStart stored the right limit as a distance from
        // 1; e.g. at level 0 a saved 0.7 becomes 0.6.
        if (MasterControl.g_MasterControl.m_arrayCharacterParam[0].m_fTuning > 1f-m_fTuning_RightLimit) {
            MasterControl.g_MasterControl.m_arrayCharacterParam[0].m_fTuning = 1f-m_fTuning_RightLimit;
        }

        // The drag area spans only the allowed part of the bar and is shifted left by half the
        // button width, so the button's center travels from fLeft to fRight while its position is
        // its left edge.
        m_arrayControl[Button_Tuning].m_rectDraggableArea.x = fLeft - m_arrayControl[Button_Tuning].guiTexture.pixelInset.width * 0.5f;
        m_arrayControl[Button_Tuning].m_rectDraggableArea.width = fRight - fLeft;

        // The knob is placed on the full bar (cut-offs 0), not the allowed part: e.g. a full
        // length of 200 starting at x 100 with tuning 0.5 gives 100 + 100 = 200, and half the
        // button width is then subtracted to center it.
        fNextPos = (m_drawBar_Tuning.GetLimitRight(0) - m_drawBar_Tuning.GetLimitLeft(0)) * MasterControl.g_MasterControl.m_arrayCharacterParam[0].m_fTuning;
        fNextPos += m_drawBar_Tuning.GetLimitLeft(0);

        m_arrayControl[Button_Tuning].SetPosition(fNextPos - m_arrayControl[Button_Tuning].guiTexture.pixelInset.width * 0.5f, fY);
        m_drawBar_Tuning.SetPositionAndSelectMark(0, MasterControl.g_MasterControl.m_arrayCharacterParam[0].m_fTuning);

        m_drawBar_Tuning.Show(true);

        m_bOpened = true;

        // The next-model button stays hidden when fewer than two boats are enabled.
        if (MasterControl.g_MasterControl.m_raceManage.GetEnableBoatCount() < 2) {
            m_arrayControl[Button_NextModel].Show(false);
        }
    }

	// Awake
	public override void DoAwake () {
        // Keeps the sub-controls hidden until FinishOpenEffect shows them, and clears m_bOpened so
        // DoGUI does not poll them yet.
        for (int i = 0; i < m_arrayNWText.Length; ++i)
        {
            m_arrayNWText[i].Disable();
        }
        for (int i = 0; i < m_arrayTextureSelect.Length; ++i)
        {
            m_arrayTextureSelect[i].Show(false);
        }
        m_colorSelect_F.Show(false);
        m_colorSelect_B.Show(false);
        m_drawBar_Tuning.Show(false);
        m_bOpened = false;
	}
	
	public override void DoStart () {
        m_innerMode = InnerMode.Mode_Normal;
        // Higher levels widen the range symmetrically around 0.5; level 4 allows the full 0 to 1,
        // and any unknown level falls back to the level 0 range.
        switch(MasterControl.g_MasterControl.m_raceManage.m_iAdvanceTuningLevel){
            case 0: m_fTuning_LeftLimit = 0.4f; m_fTuning_RightLimit = 0.6f; break;
            case 1: m_fTuning_LeftLimit = 0.35f; m_fTuning_RightLimit = 0.65f; break;
            case 2: m_fTuning_LeftLimit = 0.275f; m_fTuning_RightLimit = 0.725f; break;
            case 3: m_fTuning_LeftLimit = 0.175f; m_fTuning_RightLimit = 0.825f; break;
            case 4: m_fTuning_LeftLimit = 0.0f; m_fTuning_RightLimit = 1.0f; break;
            default : m_fTuning_LeftLimit = 0.4f; m_fTuning_RightLimit = 0.6f; break;
        }
        // Converts the right limit into its distance from 1, e.g. level 1 turns 0.65 into 0.35,
        // giving the range 0.35 to 0.65 that the clamps use.
        m_fTuning_RightLimit = 1.0f-m_fTuning_RightLimit;
	}

    /// <summary>
    /// Shows or hides every normal-mode control as a group so the text input control can take the
    /// screen; name fields are toggled through m_bEnable here rather than through Enable or
    /// Disable.
    /// </summary>
    public void ShowModeNormalControls(bool bShow)
    {
        // Model display
        m_modelDisp.m_modelControl.Show(bShow);

        // GUI Control
        for(int i = 0; i < m_arrayControl.Length; ++i){
            m_arrayControl[i].Show(bShow);
        }
        // Showing all of m_arrayControl would reveal the next-model button, so it is hidden again
        // when fewer than two boats are enabled.
        if (bShow && MasterControl.g_MasterControl.m_raceManage.GetEnableBoatCount() < 2) {
            m_arrayControl[Button_NextModel].Show(false);
        }

        // NWText display
        for (int i = 0; i < m_arrayNWText.Length; ++i)
        {
            m_arrayNWText[i].m_bEnable = bShow;
        }

        // Texture display
        for(int i = 0; i < m_arrayTextureSelect.Length; ++i){
            m_arrayTextureSelect[i].Show(bShow);
        }

        // GUITexture display
        if (m_arrayGUITexture[0].enabled != bShow)
        {
            // Index 0 of m_arrayGUITexture has no named constant but is toggled along with the
            // labels and graph.
            m_arrayGUITexture[0].enabled = bShow;
        }

        // Color Select
        m_colorSelect_F.Show(bShow);
        m_colorSelect_B.Show(bShow);

        // Tuning label
        m_drawBar_Tuning.Show(bShow);

        if (m_arrayGUITexture[Label_Tuning].enabled != bShow)
        {
            m_arrayGUITexture[Label_Tuning].enabled = bShow;
        }
        if (m_arrayGUITexture[Label_Duration].enabled != bShow)
        {
            m_arrayGUITexture[Label_Duration].enabled = bShow;
        }
        if (m_arrayGUITexture[Label_Power].enabled != bShow)
        {
            m_arrayGUITexture[Label_Power].enabled = bShow;
        }
        if (m_arrayGUITexture[GraphTexture].enabled != bShow)
        {
            m_arrayGUITexture[GraphTexture].enabled = bShow;
        }
        
    }

    // ModeChange
    public void ModeChange(InnerMode mode)
    {
        // Switching to Normal destroys m_inputAlphaNum without a null check, so it must only
        // follow InputText mode, as in ControlCheck. m_innerMode is set after the switch, so any
        // other value only updates the field.
        switch(mode){
            case InnerMode.Mode_InputText:
                ShowModeNormalControls(false);
                // The input control is created at the origin, and only its InputAlphaNum component
                // is kept.
                m_inputAlphaNum = ObjectManage.g_ObjectManage.CreateInputText(Vector3.zero).GetComponent<InputAlphaNum>();
                break;

            case InnerMode.Mode_Normal:
                m_inputAlphaNum.DestroyIt();
                m_inputAlphaNum = null;
                ShowModeNormalControls(true);
                break;
        }

        m_innerMode = mode;
    }

    // ForceAndAbility
    void ForceAndAbility()
    {
        int iSelectMarkType = 0;
        float fX = 0;
        float fY = 0;
        float fTunning = 0;

        iSelectMarkType = 0;
        // Mark type 1 is used while the slider button is held, and 0 otherwise.
        if (m_arrayControl[Button_Tuning].IsPress())
        {
            iSelectMarkType = 1;
        }

        m_arrayControl[Button_Tuning].GetPosition(ref fX, ref fY);
        // fX is the button's left edge and the area starts half a button width before fLeft, so
        // this gives the button center's fraction of the allowed span: 0 at fLeft and 1 at fRight.
        fTunning = (fX - m_arrayControl[Button_Tuning].m_rectDraggableArea.x) / m_arrayControl[Button_Tuning].m_rectDraggableArea.width;

        // Maps that fraction onto [left, 1 - right]; e.g. at level 0 the span is 1 - 0.4 - 0.4 =
        // 0.2, so a fraction of 0.5 gives 0.2 * 0.5 + 0.4 = 0.5.
        fTunning = (1f - m_fTuning_RightLimit - m_fTuning_LeftLimit) * fTunning + m_fTuning_LeftLimit;

        // Clamps so that a fraction outside 0 to 1 still yields a value in range.
        if (fTunning < m_fTuning_LeftLimit) { fTunning = m_fTuning_LeftLimit; }
        if (fTunning > 1f - m_fTuning_RightLimit) { fTunning = 1f - m_fTuning_RightLimit; }

        // Only the bar display is updated; this method does not write the value to the character
        // parameters.
        m_drawBar_Tuning.SetPositionAndSelectMark(iSelectMarkType, fTunning);

    }

    // ControlCheck
    void ControlCheck()
    {
        switch(m_innerMode){
            case InnerMode.Mode_InputText:
                if (m_inputAlphaNum.m_OK.IsClick())
                {
                    // Apply name
                    m_arrayNWText[0].m_nwTextData.Copy(ref m_inputAlphaNum.m_arrayTextData[0]);
                    m_arrayNWText[1].m_nwTextData.Copy(ref m_inputAlphaNum.m_arrayTextData[1]);
                    m_arrayNWText[2].m_nwTextData.Copy(ref m_inputAlphaNum.m_arrayTextData[2]);
                    m_arrayNWText[3].m_nwTextData.Copy(ref m_inputAlphaNum.m_arrayTextData[3]);
                    m_arrayNWText[4].m_nwTextData.Copy(ref m_inputAlphaNum.m_arrayTextData[4]);
                    m_arrayNWText[5].m_nwTextData.Copy(ref m_inputAlphaNum.m_arrayTextData[5]);

                    ModeChange(InnerMode.Mode_Normal);
                }
                else if (m_inputAlphaNum.m_Cancel.IsClick())
                {
                    // Cancel returns without copying, so the name fields keep their earlier text.
                    ModeChange(InnerMode.Mode_Normal);
                }
                break;

            case InnerMode.Mode_Normal:
                if (m_arrayControl[Button_Input].IsClick())
                {
                    // ModeChange must run first because it creates m_inputAlphaNum, which the
                    // following lines fill with the current names.
                    ModeChange(InnerMode.Mode_InputText);

                    m_inputAlphaNum.m_arrayTextData[0].Copy(ref m_arrayNWText[0].m_nwTextData);
                    m_inputAlphaNum.m_arrayTextData[1].Copy(ref m_arrayNWText[1].m_nwTextData);
                    m_inputAlphaNum.m_arrayTextData[2].Copy(ref m_arrayNWText[2].m_nwTextData);
                    m_inputAlphaNum.m_arrayTextData[3].Copy(ref m_arrayNWText[3].m_nwTextData);
                    m_inputAlphaNum.m_arrayTextData[4].Copy(ref m_arrayNWText[4].m_nwTextData);
                    m_inputAlphaNum.m_arrayTextData[5].Copy(ref m_arrayNWText[5].m_nwTextData);
                }
                
                if (m_arrayControl[Button_NextTexture].IsClick())
                {
                    // Advances by one page of slots; UpdateTextureIndex wraps back to the first
                    // page once past the last texture.
                    UpdateTextureIndex(m_arrayTextureSelect.Length);
                }
                // Retextures the model only when the selected ID has changed.
                if (CheckTexture() != false)
                {
                    m_modelDisp.m_modelControl.SetTexture(0, m_iLastSelectedTextureID);
                }
                CheckColor();

                if (m_arrayControl[Button_NextModel].IsClick())
                {
                    // The newly created model does not carry the player's choices, so the colors,
                    // texture and graph are applied again.
                    m_iCurrentModel = MasterControl.g_MasterControl.m_raceManage.GetNextBoat(m_iCurrentModel);
                    m_modelDisp.CreateModel(m_iCurrentModel);
                    m_modelDisp.m_modelControl.SetColor(0, m_colorSelect_F.m_selectedColor);
                    m_modelDisp.m_modelControl.SetColor(1, m_colorSelect_B.m_selectedColor);
                    m_modelDisp.m_modelControl.SetTexture(0, m_iLastSelectedTextureID);
                    SetGraph();
                }

                // Tuning slider
                ForceAndAbility();
                break;
        }

    }

    // CheckColor
    void CheckColor()
    {
        // Compares against the cached colors so the model is recolored only on a change.
        if (m_colorLast_F != m_colorSelect_F.m_selectedColor)
        {
            m_modelDisp.m_modelControl.SetColor(0, m_colorSelect_F.m_selectedColor);
            m_colorLast_F = m_colorSelect_F.m_selectedColor;
        }
        if (m_colorLast_B != m_colorSelect_B.m_selectedColor)
        {
            m_modelDisp.m_modelControl.SetColor(1, m_colorSelect_B.m_selectedColor);

            // For any model other than 2, the lower color is also applied to the last child model.
            if (m_iCurrentModel != 2)
            {
                m_modelDisp.m_modelControl.SetColor(m_modelDisp.m_modelControl.m_arrayChildModel.Length - 1, m_colorSelect_B.m_selectedColor);                
            }

            m_colorLast_B = m_colorSelect_B.m_selectedColor;
        }
    }

    // UpdateTextureIndex
    private void UpdateTextureIndex(int iNext)
    {
        int iWork = 0;

        // Advances additively and resets to 0 once past the last texture; e.g. with 10 textures
        // and 4 slots the start goes 0, 4, 8, and then 12 wraps to 0.
        m_iShowTexture = m_iShowTexture + iNext;
        if ( ObjectManage.BoatTextureCount <= m_iShowTexture )
        {
            m_iShowTexture = 0;
        }
        
        iWork = m_iShowTexture;
        // Slot i shows texture i + start; on the page starting at 8, slots 0 and 1 show 8 and 9
        // while slots 2 and 3 are hidden. Only the slot holding the last selected ID is marked, so
        // no slot is highlighted on a page without it.
        for (int i = 0; i < m_arrayTextureSelect.Length; ++i)
        {
            if (i + iWork < ObjectManage.BoatTextureCount)
            {
                m_arrayTextureSelect[i].Show(true);
                m_arrayTextureSelect[i].SetIDAndTexture(i + iWork);
                if (m_iLastSelectedTextureID == i + iWork)
                {
                    m_arrayTextureSelect[i].SetState(false, true);
                }
                else
                {
                   m_arrayTextureSelect[i].SetState(false, false);
                }
            }
            else
            {
                // Hidden slots still have their state set, like the shown ones.
                m_arrayTextureSelect[i].Show(false);
                if (m_iLastSelectedTextureID == i + iWork)
                {
                    m_arrayTextureSelect[i].SetState(false, true);
                }
                else
                {
                   m_arrayTextureSelect[i].SetState(false, false);
                }
            }
        }
    }

    // Check Texture
    bool CheckTexture()
    {
        int iTextureID = -1;

        // A click marks only the clicked slot as selected; if several slots report a click, the
        // first one wins.
        for (int i = 0; i < m_arrayTextureSelect.Length; ++i)
        {
            if (m_arrayTextureSelect[i].IsClick() != false)
            {
                for (int j = 0; j < m_arrayTextureSelect.Length; ++j)
                {
                    if (j == i)
                    {
                        m_arrayTextureSelect[j].SetState(false, true);
                    }
                    else
                    {
                        m_arrayTextureSelect[j].SetState(false, false);
                    }
                }
                break;
            }
        }

        iTextureID = -1;
        // Reads the first slot marked as selected, whether or not it was clicked this call; the
        // result stays -1 when none is marked, as on a page without the chosen texture.
        for (int i = 0; i < m_arrayTextureSelect.Length; ++i)
        {
            if (m_arrayTextureSelect[i].m_bCurrentState != false)
            {
                iTextureID = m_arrayTextureSelect[i].m_iID;
                break;
            }
        }
        // Returns true only for a real change, so the caller retextures once per new choice.
        if ((iTextureID >= 0) && (m_iLastSelectedTextureID != iTextureID))
        {
            m_iLastSelectedTextureID = iTextureID;
            return true;
        }

        return false;
    }

    // SetGraph
    void SetGraph()
    {
        // m_arrayGraphTexture is indexed by boat number, so it needs an entry for every boat that
        // GetNextBoat can return.
        m_arrayGUITexture[GraphTexture].texture = m_arrayGraphTexture[m_iCurrentModel];
    }
    
	// DoGUI
    public override void DoGUI()
	{
        // Controls are polled only after FinishOpenEffect has run.
        if (m_bOpened != false)
        {
            ControlCheck();
        }

        int i = 0;
        // On every call, each name field's offset is refreshed from its world position through
        // ScreenX and ScreenY, so the text follows its object.
        for (i = 0; i < m_arrayNWText.Length; ++i)
        {
            m_arrayNWText[i].m_fCurrentOffsetX = BaseControl.ScreenX(m_arrayNWText[i].gameObject.transform.position.x);
            m_arrayNWText[i].m_fCurrentOffsetY = BaseControl.ScreenY(m_arrayNWText[i].gameObject.transform.position.y);
        }        
	}
}
