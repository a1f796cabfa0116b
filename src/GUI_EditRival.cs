/*
 * Drives an edit screen for one character's entry in MasterControl's parameter table: six name
 * lines, boat model, hull texture, face, upper and lower colours, and force, ability and tuning
 * sliders drawn over DrawBar gauges. DoAwake hides every sub-control. DoStart loads the
 * character's values and sets the tuning range from the race's tuning level. FinishOpenEffect
 * shows the controls and places the slider knobs. Each DoGUI runs ControlCheck, which in normal
 * mode polls buttons and pickers and updates the preview model, and in text mode waits for the
 * input panel's OK or Cancel.
 */
using UnityEngine;

public class GUI_EditRival : GUI_Base {
	/// <summary>
	/// The Button_ constants index m_arrayControl. The GUI_ constants index m_arrayGUITexture, for
	/// the face preview and the model's graph.
	/// </summary>
	const int Button_OK = 0;
	const int Button_Cancel = 1;
	const int Button_Input = 2;
	const int Button_NextModel = 3;
	const int Button_NextTexture = 4;
	const int Button_NextTexture_Face = 5;
	const int Button_ForceSelect = 6;
	const int Button_AbilitySelect = 7;
	const int Button_Tuning = 8;
	const int GUI_CurrentTexture = 1;
	const int GUI_GraphTexture = 9;

	public DispModels m_modelDisp;
	public NWText[] m_arrayNWText;

	public GUI_Base.InnerMode m_innerMode;
	public InputAlphaNum m_inputAlphaNum;

	public ColorSelectControl m_colorSelect_F;
	public ColorSelectControl m_colorSelect_B;

	public UIControl_TextureSelect[] m_arrayTextureSelect;
	public UIControl_TextureSelect[] m_arrayTextureSelect_Face;

	public DrawBar m_drawBar_Force;
	public DrawBar m_drawBar_Ability;
	public DrawBar m_drawBar_Tuning;

	/// <summary>
	/// Read at index m_iCurrentModel by SetGraph.
	/// </summary>
	public Texture[] m_arrayGraphTexture;
	/// <summary>
	/// The colours last applied to the preview model. CheckColor compares against them, so SetColor
	/// runs only when a picker changes.
	/// </summary>
	public Color m_colorLast_F;
	public Color m_colorLast_B;
	public int m_iCurrentModel;

	/// <summary>
	/// The first ID shown on the current page of tiles. It advances a page at a time and resets to
	/// 0 past the end.
	/// </summary>
	public int m_iShowTexture;
	public int m_iShowTexture_Face;

	public int m_iTargetCharacterID;
	public int m_iLastSelectedTextureID;
	public int m_iLastSelectedFaceTextureID;

	/// <summary>
	/// After DoStart, the left value is the lowest allowed tuning and the right value is the
	/// distance of the highest allowed tuning from 1.
	/// </summary>
	public float m_fTuning_LeftLimit;
	public float m_fTuning_RightLimit;

	public override void DestroyIt() {
		m_modelDisp.DestroyIt();
		m_modelDisp = null;
		for(int a = 0;a < m_arrayNWText.Length;a++) {
			m_arrayNWText[a].DestroyIt();
			m_arrayNWText[a] = null;
		}
		m_arrayNWText = null;

		if(m_inputAlphaNum != null) {
			m_inputAlphaNum.DestroyIt();
			m_inputAlphaNum = null;
		}
		
		m_colorSelect_F.DestroyIt();
		m_colorSelect_B.DestroyIt();
		m_colorSelect_F = null;
		m_colorSelect_B = null;
		
		for(int a = 0;a < m_arrayTextureSelect.Length;a++) {
			m_arrayTextureSelect[a].DestroyIt();
			m_arrayTextureSelect[a] = null;
		}
		m_arrayTextureSelect = null;
		
		for(int a = 0;a < m_arrayTextureSelect_Face.Length;a++) {
			m_arrayTextureSelect_Face[a].DestroyIt();
			m_arrayTextureSelect_Face[a] = null;
		}
		m_arrayTextureSelect_Face = null;

		m_drawBar_Force.DestroyIt();
		m_drawBar_Ability.DestroyIt();
		m_drawBar_Tuning.DestroyIt();

		base.DestroyIt();
	}

	/// <summary>
	/// Everything stays hidden until the open effect finishes. CreateModel(1) gives m_modelDisp the
	/// model control that the final Show(false) uses.
	/// </summary>
	public override void DoAwake() {
		for(int a = 0;a < m_arrayNWText.Length;a++) {
			m_arrayNWText[a].Disable();
		}
		for(int a = 0;a < m_arrayTextureSelect.Length;a++) {
			m_arrayTextureSelect[a].Show(false);
		}
		for(int a = 0;a < m_arrayTextureSelect_Face.Length;a++) {
			m_arrayTextureSelect_Face[a].Show(false);
		}
		m_drawBar_Force.Show(false);
		m_drawBar_Ability.Show(false);
		m_drawBar_Tuning.Show(false);

		m_colorSelect_F.Show(false);
		m_colorSelect_B.Show(false);
		m_modelDisp.CreateModel(1);

		SetGraph();

		m_modelDisp.m_modelControl.Show(false);
	}

	public override void FinishOpenEffect() {
		for(int a = 0;a < m_arrayNWText.Length;a++) {
			m_arrayNWText[a].Enable();
		}
		for(int a = 0;a < m_arrayTextureSelect.Length;a++) {
			m_arrayTextureSelect[a].Show(true);
		}
		for(int a = 0;a < m_arrayTextureSelect_Face.Length;a++) {
			m_arrayTextureSelect_Face[a].Show(true);
		}
		m_colorSelect_F.Show(true);
		m_colorSelect_B.Show(true);

		m_drawBar_Force.Show(true);
		m_drawBar_Ability.Show(true);
		m_drawBar_Tuning.Show(true);

		m_modelDisp.m_modelControl.Show(true);

		Rect rect_position = new Rect();
		// The force knob x is the area's left plus its width times m_fType_Force. For example,
		// area x 100, width 200 and 0.25 give 150.
		float fT = MasterControl.g_MasterControl.m_arrayCharacterParam[m_iTargetCharacterID].m_fType_Force;
		rect_position = m_arrayControl[Button_ForceSelect].guiTexture.pixelInset;
		rect_position.x = m_arrayControl[Button_ForceSelect].m_rectDraggableArea.x + m_arrayControl[Button_ForceSelect].m_rectDraggableArea.width * fT;
		m_arrayControl[Button_ForceSelect].guiTexture.pixelInset = rect_position;

		// The ability position is Control's share of Control plus CourseAnalysis. For example, 3
		// and 1 give 0.75.
		fT = MasterControl.g_MasterControl.m_arrayCharacterParam[m_iTargetCharacterID].m_fControl / (MasterControl.g_MasterControl.m_arrayCharacterParam[m_iTargetCharacterID].m_fControl + MasterControl.g_MasterControl.m_arrayCharacterParam[m_iTargetCharacterID].m_fCourseAnalysis);
		rect_position = m_arrayControl[Button_AbilitySelect].guiTexture.pixelInset;
		rect_position.x = m_arrayControl[Button_AbilitySelect].m_rectDraggableArea.x + m_arrayControl[Button_AbilitySelect].m_rectDraggableArea.width * fT;
		m_arrayControl[Button_AbilitySelect].guiTexture.pixelInset = rect_position;


		// The gauge shades the disallowed margins and reports their screen x through GetLimitLeft
		// and GetLimitRight.
		m_drawBar_Tuning.m_fCutOff_Left = m_fTuning_LeftLimit;
		m_drawBar_Tuning.m_fCutOff_Right = m_fTuning_RightLimit;

		float fPX = 0;
		float fPY = -48;
			
		float fLX= m_drawBar_Tuning.GetLimitLeft(m_drawBar_Tuning.m_fCutOff_Left);
		float fRX= m_drawBar_Tuning.GetLimitRight(m_drawBar_Tuning.m_fCutOff_Right);

		// Clamps the stored tuning into [left, 1 - right] and writes it back to the shared table.
		// With level 1 limits that range is [0.35, 0.65].
		if(MasterControl.g_MasterControl.m_arrayCharacterParam[m_iTargetCharacterID].m_fTuning < m_fTuning_LeftLimit) {
			MasterControl.g_MasterControl.m_arrayCharacterParam[m_iTargetCharacterID].m_fTuning = m_fTuning_LeftLimit;
		}
		if(MasterControl.g_MasterControl.m_arrayCharacterParam[m_iTargetCharacterID].m_fTuning > 1 - m_fTuning_RightLimit) {
			MasterControl.g_MasterControl.m_arrayCharacterParam[m_iTargetCharacterID].m_fTuning = 1 - m_fTuning_RightLimit;
		}

		// The draggable area spans the allowed zone, shifted left by half the knob width, so the
		// knob's centre travels between the limits.
		m_arrayControl[Button_Tuning].m_rectDraggableArea.x = fLX - m_arrayControl[Button_Tuning].guiTexture.pixelInset.width *0.5f;
		m_arrayControl[Button_Tuning].m_rectDraggableArea.width = fRX - fLX;

		// Places the knob centre on the full gauge width at the tuning fraction. For example, left
		// 100, right 300 and tuning 0.5 give 200.
		fPX = ((m_drawBar_Tuning.GetLimitRight(0)) - (m_drawBar_Tuning.GetLimitLeft(0))) * MasterControl.g_MasterControl.m_arrayCharacterParam[m_iTargetCharacterID].m_fTuning;
		fPX += m_drawBar_Tuning.GetLimitLeft(0);

		m_arrayControl[Button_Tuning].SetPosition(
				fPX - m_arrayControl[Button_Tuning].guiTexture.pixelInset.width *0.5f,fPY
		);

		m_drawBar_Tuning.SetPositionAndSelectMark(
				0,MasterControl.g_MasterControl.m_arrayCharacterParam[m_iTargetCharacterID].m_fTuning
		);

		// With fewer than two enabled boats there is nothing to cycle to, so the next-model button
		// is hidden.
		if(MasterControl.g_MasterControl.m_raceManage.GetEnableBoatCount() < 2) {
			m_arrayControl[Button_NextModel].Show(false);
		}
		// Passing 0 redraws the current pages without advancing.
		UpdateTextureIndex(0);
		UpdateTextureIndex_Face(0);
	}

	public override void DoStart() {
		// Higher tuning levels widen the allowed range. Unknown levels use level 0's 0.4..0.6.
		switch(MasterControl.g_MasterControl.m_raceManage.m_iAdvanceTuningLevel) {
			case 0:
			default:
				m_fTuning_LeftLimit = 0.4f;
				m_fTuning_RightLimit = 0.6f;
				break;
			case 1:
				m_fTuning_LeftLimit = 0.35f;
				m_fTuning_RightLimit = 0.65f;
				break;
			case 2:
				m_fTuning_LeftLimit = 0.275f;
				m_fTuning_RightLimit = 0.725f;
				break;
			case 3:
				m_fTuning_LeftLimit = 0.175f;
				m_fTuning_RightLimit = 0.825f;
				break;
			case 4:
				m_fTuning_LeftLimit = 0f;
				m_fTuning_RightLimit = 1f;
				break;
		}
		// Turns the right limit into a margin from 1, so 0.65 becomes 0.35 and 1 becomes 0. The
		// clamps and the gauge cut-off expect this form.
		m_fTuning_RightLimit = 1f - m_fTuning_RightLimit;

		m_iCurrentModel = MasterControl.g_MasterControl.m_arrayCharacterParam[m_iTargetCharacterID].m_iBoatType;
		m_modelDisp.m_iBoatType = -1;
		m_modelDisp.CreateModel(m_iCurrentModel);

		SetGraph();

		m_innerMode = GUI_Base.InnerMode.Mode_Normal;

		m_arrayNWText[0].SetData(ref MasterControl.g_MasterControl.m_arrayCharacterParam[m_iTargetCharacterID].m_arrayName[0]);
		m_arrayNWText[1].SetData(ref MasterControl.g_MasterControl.m_arrayCharacterParam[m_iTargetCharacterID].m_arrayName[1]);
		m_arrayNWText[2].SetData(ref MasterControl.g_MasterControl.m_arrayCharacterParam[m_iTargetCharacterID].m_arrayName[2]);
		m_arrayNWText[3].SetData(ref MasterControl.g_MasterControl.m_arrayCharacterParam[m_iTargetCharacterID].m_arrayName[3]);
		m_arrayNWText[4].SetData(ref MasterControl.g_MasterControl.m_arrayCharacterParam[m_iTargetCharacterID].m_arrayName[4]);
		m_arrayNWText[5].SetData(ref MasterControl.g_MasterControl.m_arrayCharacterParam[m_iTargetCharacterID].m_arrayName[5]);

		for(int a = 0;a < m_arrayTextureSelect_Face.Length;a++) {
			m_arrayTextureSelect_Face[a].SetIDAndTextureFace(a);
		}

		m_iLastSelectedFaceTextureID = MasterControl.g_MasterControl.m_arrayCharacterParam[m_iTargetCharacterID].m_iFaceTextureID;
		// A negative stored face ID falls back to face 0.
		if(m_iLastSelectedFaceTextureID < 0) {
			m_iLastSelectedFaceTextureID = 0;
		}

		m_arrayGUITexture[GUI_CurrentTexture].texture = ObjectManage.g_ObjectManage.LoadFace(m_iLastSelectedFaceTextureID);

		m_iLastSelectedTextureID = MasterControl.g_MasterControl.m_arrayCharacterParam[m_iTargetCharacterID].m_iTextureID;

		m_colorSelect_F.m_selectedColor = MasterControl.g_MasterControl.m_arrayCharacterParam[m_iTargetCharacterID].m_colorUpper;
		m_colorSelect_B.m_selectedColor = MasterControl.g_MasterControl.m_arrayCharacterParam[m_iTargetCharacterID].m_colorLower;
		
		// Snapshot of the loaded colours, so CheckColor reacts only to later picker changes.
		m_colorLast_F = m_colorSelect_F.m_selectedColor;
		m_colorLast_B = m_colorSelect_B.m_selectedColor;
		
		m_modelDisp.m_modelControl.SetColor(0,m_colorSelect_F.m_selectedColor);
		m_modelDisp.m_modelControl.SetColor(1,m_colorSelect_B.m_selectedColor);

		m_modelDisp.m_modelControl.SetTexture(0,m_iLastSelectedTextureID);
	}

	/// <summary>
	/// Shows or hides all normal-mode controls together when the text panel closes or opens.
	/// </summary>
	public void ShowModeNormalControls(bool bShow) {
		m_modelDisp.m_modelControl.Show(bShow);
		for(int a = 0;a < m_arrayControl.Length;a++) {
			m_arrayControl[a].Show(bShow);
		}
		// The loop above would show the next-model button again, so it is re-hidden when fewer
		// than two boats are enabled.
		if(bShow && MasterControl.g_MasterControl.m_raceManage.GetEnableBoatCount() < 2) {
			m_arrayControl[Button_NextModel].Show(false);
		}
		for(int a = 0;a < m_arrayNWText.Length;a++) {
			m_arrayNWText[a].m_bEnable = bShow;
		}
		for(int a = 0;a < m_arrayTextureSelect.Length;a++) {
			m_arrayTextureSelect[a].Show(bShow);
		}
		for(int a = 0;a < m_arrayTextureSelect_Face.Length;a++) {
			m_arrayTextureSelect_Face[a].Show(bShow);
		}
		m_drawBar_Force.Show(bShow);
		m_drawBar_Ability.Show(bShow);
		m_drawBar_Tuning.Show(bShow);

		for(int a = 0;a < m_arrayGUITexture.Length;a++) {
			if(m_arrayGUITexture[a].enabled != bShow) {
				m_arrayGUITexture[a].enabled = bShow;
			}
		}

		m_colorSelect_F.Show(bShow);
		m_colorSelect_B.Show(bShow);
	}

	/// <summary>
	/// Text mode hides the normal controls before creating the input panel. Normal mode destroys
	/// the panel first, and m_inputAlphaNum is cleared.
	/// </summary>
	public void ModeChange(GUI_Base.InnerMode mode) {
		switch(mode) {
			case GUI_Base.InnerMode.Mode_InputText:
				ShowModeNormalControls(false);
				m_inputAlphaNum = ObjectManage.g_ObjectManage.CreateInputText(Vector3.zero).GetComponent<InputAlphaNum>();
				break;
			case GUI_Base.InnerMode.Mode_Normal:
				m_inputAlphaNum.DestroyIt();
				m_inputAlphaNum = null;
				ShowModeNormalControls(true);
				break;
		}
		m_innerMode = mode;
	}

	void ControlCheck() {
		switch(m_innerMode) {
			case GUI_Base.InnerMode.Mode_InputText:
				// OK copies the six edited lines back into the name texts before closing. Cancel
				// closes without copying.
				if(m_inputAlphaNum.m_OK.IsClick()) {
					
					m_arrayNWText[0].m_nwTextData.Copy(ref m_inputAlphaNum.m_arrayTextData[0]);
					m_arrayNWText[1].m_nwTextData.Copy(ref m_inputAlphaNum.m_arrayTextData[1]);
					m_arrayNWText[2].m_nwTextData.Copy(ref m_inputAlphaNum.m_arrayTextData[2]);
					m_arrayNWText[3].m_nwTextData.Copy(ref m_inputAlphaNum.m_arrayTextData[3]);
					m_arrayNWText[4].m_nwTextData.Copy(ref m_inputAlphaNum.m_arrayTextData[4]);
					m_arrayNWText[5].m_nwTextData.Copy(ref m_inputAlphaNum.m_arrayTextData[5]);

					ModeChange(GUI_Base.InnerMode.Mode_Normal);
				} else if(m_inputAlphaNum.m_Cancel.IsClick()) {
					ModeChange(GUI_Base.InnerMode.Mode_Normal);
				}
				break;
			case GUI_Base.InnerMode.Mode_Normal:
				if(m_arrayControl[Button_Input].IsClick()) {
					// ModeChange must run first because it creates the panel that the names are
					// copied into.
					ModeChange(GUI_Base.InnerMode.Mode_InputText);

					m_inputAlphaNum.m_arrayTextData[0].Copy(ref m_arrayNWText[0].m_nwTextData);
					m_inputAlphaNum.m_arrayTextData[1].Copy(ref m_arrayNWText[1].m_nwTextData);
					m_inputAlphaNum.m_arrayTextData[2].Copy(ref m_arrayNWText[2].m_nwTextData);
					m_inputAlphaNum.m_arrayTextData[3].Copy(ref m_arrayNWText[3].m_nwTextData);
					m_inputAlphaNum.m_arrayTextData[4].Copy(ref m_arrayNWText[4].m_nwTextData);
					m_inputAlphaNum.m_arrayTextData[5].Copy(ref m_arrayNWText[5].m_nwTextData);
				}
				// Advances by the tile count, so each click shows the next full page.
				if(m_arrayControl[Button_NextTexture].IsClick()) {
					UpdateTextureIndex(m_arrayTextureSelect.Length);
				}
				
				// CheckTexture returns true only when the chosen ID changed, so the model is
				// retextured once per change.
				if(CheckTexture()) {
					m_modelDisp.m_modelControl.SetTexture(0,m_iLastSelectedTextureID);
				}
				
				if(m_arrayControl[Button_NextTexture_Face].IsClick()) {
					UpdateTextureIndex_Face(m_arrayTextureSelect_Face.Length);
				}
				
				CheckTextureFace();
				
				ForceAndAbility();

				CheckColor();

				// A new model is built, so the current colours, texture and graph must be applied
				// to it again.
				if(m_arrayControl[Button_NextModel].IsClick()) {
					m_iCurrentModel = MasterControl.g_MasterControl.m_raceManage.GetNextBoat(m_iCurrentModel);
					m_modelDisp.CreateModel(m_iCurrentModel);
					m_modelDisp.m_modelControl.SetColor(0,m_colorSelect_F.m_selectedColor);
					m_modelDisp.m_modelControl.SetColor(1,m_colorSelect_B.m_selectedColor);
					m_modelDisp.m_modelControl.SetTexture(0,m_iLastSelectedTextureID);
					SetGraph();
				}

				break;
		}
	}

	void CheckColor() {
		if(m_colorLast_F != m_colorSelect_F.m_selectedColor) {
			m_modelDisp.m_modelControl.SetColor(0,m_colorSelect_F.m_selectedColor);
			m_colorLast_F = m_colorSelect_F.m_selectedColor;
		}
		if(m_colorLast_B != m_colorSelect_B.m_selectedColor) {
			m_modelDisp.m_modelControl.SetColor(1,m_colorSelect_B.m_selectedColor);
			m_colorLast_B = m_colorSelect_B.m_selectedColor;
		}
	}

	/// <summary>
	/// Adds iNext to the page start and wraps to 0 once it reaches BoatTextureCount. With 10
	/// textures and 4 tiles, clicks give starts 0, 4, 8, 0. At 8, the tiles show IDs 8 and 9 and
	/// the last two are hidden. A tile is highlighted when its ID equals m_iLastSelectedTextureID.
	/// </summary>
	void UpdateTextureIndex(int iNext) {
		m_iShowTexture += iNext;

		if(ObjectManage.BoatTextureCount <= m_iShowTexture) {
			m_iShowTexture = 0;
		}

		int a;
		int iBase = m_iShowTexture;

		for(a = 0;a < m_arrayTextureSelect.Length;a++) {
			if(a + iBase < ObjectManage.BoatTextureCount) {
				m_arrayTextureSelect[a].Show(true);
				m_arrayTextureSelect[a].SetIDAndTexture(a + iBase);
				if(m_iLastSelectedTextureID == a + iBase){
					m_arrayTextureSelect[a].SetState(false,true);
				} else {
					m_arrayTextureSelect[a].SetState(false,false);
				}
			} else {
				m_arrayTextureSelect[a].Show(false);
				if(m_iLastSelectedTextureID == a + iBase){
					m_arrayTextureSelect[a].SetState(false,true);
				} else {
					m_arrayTextureSelect[a].SetState(false,false);
				}
			}
		}
	}

	/// <summary>
	/// Same paging as UpdateTextureIndex, over face IDs below 49.
	/// </summary>
	void UpdateTextureIndex_Face(int iNext) {
		m_iShowTexture_Face += iNext;
		
		if(49 <= m_iShowTexture_Face) {
			m_iShowTexture_Face = 0;
		}

		int a;
		int iBase = m_iShowTexture_Face;
		
		for(a = 0;a < m_arrayTextureSelect_Face.Length;a++) {
			if(a + iBase < 49) {
				m_arrayTextureSelect_Face[a].Show(true);
				m_arrayTextureSelect_Face[a].SetIDAndTextureFace(a + iBase);
				if(m_iLastSelectedFaceTextureID == a + iBase){
					m_arrayTextureSelect_Face[a].SetState(false,true);
				} else {
					m_arrayTextureSelect_Face[a].SetState(false,false);
				}
			} else {
				m_arrayTextureSelect_Face[a].Show(false);
				if(m_iLastSelectedFaceTextureID == a + iBase){
					m_arrayTextureSelect_Face[a].SetState(false,true);
				} else {
					m_arrayTextureSelect_Face[a].SetState(false,false);
				}
			}
		}

	}
	
	/// <summary>
	/// Makes the first clicked tile the only highlighted one, then reads the ID of the first
	/// highlighted tile. It stores the ID and returns true only when it differs from the last
	/// selection. With no tile highlighted, nothing changes.
	/// </summary>
	bool CheckTexture() {
		int a = 0,b;

		for(;a < m_arrayTextureSelect.Length;a++) {
			if(m_arrayTextureSelect[a].IsClick()) {
				for(b = 0;b < m_arrayTextureSelect.Length;b++) {
					if(b == a) {
						m_arrayTextureSelect[b].SetState(false,true);
					} else {
						m_arrayTextureSelect[b].SetState(false,false);
					}
				}
				break;
			}
		}

				
		int iCurrentID = -1;
		
		for(a = 0;a < m_arrayTextureSelect.Length;a++) {
			if(m_arrayTextureSelect[a].m_bCurrentState) {
				iCurrentID = m_arrayTextureSelect[a].m_iID;
				break;
			}
		}
		
		if(iCurrentID >= 0) {
			if(m_iLastSelectedTextureID != iCurrentID) {
				m_iLastSelectedTextureID = iCurrentID;
				return true;
			}
		} 

		return false;
	}

	bool CheckTextureFace() {
		int a = 0,b;
		
		for(;a < m_arrayTextureSelect_Face.Length;a++) {
			if(m_arrayTextureSelect_Face[a].IsClick()) {
				for(b = 0;b < m_arrayTextureSelect_Face.Length;b++) {
					if(b == a) {
						m_arrayTextureSelect_Face[b].SetState(false,true);
					} else {
						m_arrayTextureSelect_Face[b].SetState(false,false);
					}
				}
				break;
			}
		}
		
		
		int iCurrentID = -1;
		
		for(a = 0;a < m_arrayTextureSelect_Face.Length;a++) {
			if(m_arrayTextureSelect_Face[a].m_bCurrentState) {
				iCurrentID = m_arrayTextureSelect_Face[a].m_iID;
				break;
			}
		}
		
		if(iCurrentID >= 0) {
			if(m_iLastSelectedFaceTextureID != iCurrentID) {
				m_iLastSelectedFaceTextureID = iCurrentID;
				// Shows the newly chosen face in the preview texture.
				m_arrayGUITexture[GUI_CurrentTexture].texture = ObjectManage.g_ObjectManage.LoadFace(m_iLastSelectedFaceTextureID);
				return true;
			}
		} 

		return false;
	}
	
	/// <summary>
	/// Turns each knob's offset into a fraction of its draggable width and passes it to the
	/// matching gauge. The marker is 1 while the knob is pressed and 0 otherwise.
	/// </summary>
	void ForceAndAbility() {
		int iSelectMarkType = 0;
		if(m_arrayControl[Button_ForceSelect].IsPress()) {
			iSelectMarkType = 1;
		}
		m_drawBar_Force.SetPositionAndSelectMark(
				iSelectMarkType,
				(m_arrayControl[Button_ForceSelect].guiTexture.pixelInset.x - m_arrayControl[Button_ForceSelect].m_rectDraggableArea.x) / 
				(m_arrayControl[Button_ForceSelect].m_rectDraggableArea.width)
		);

		iSelectMarkType = 0;
		if(m_arrayControl[Button_AbilitySelect].IsPress()) {
			iSelectMarkType = 1;
		}
		m_drawBar_Ability.SetPositionAndSelectMark(
				iSelectMarkType,
				(m_arrayControl[Button_AbilitySelect].guiTexture.pixelInset.x - m_arrayControl[Button_AbilitySelect].m_rectDraggableArea.x) / 
				(m_arrayControl[Button_AbilitySelect].m_rectDraggableArea.width)
		);

		float fX = 0,fY = 0;
		float fT = 0;
		
		m_arrayControl[Button_Tuning].GetPosition(ref fX,ref fY);
		
		fT = (
				fX - m_arrayControl[Button_Tuning].m_rectDraggableArea.x
		) / (
				m_arrayControl[Button_Tuning].m_rectDraggableArea.width
		);

		// Rescales the knob's 0..1 fraction into the allowed range. With margins 0.35 and 0.35 the
		// span is 0.3, so 0 gives 0.35 and 0.5 gives 0.5. The clamps below catch positions outside
		// the area.
		fT = (1f - m_fTuning_RightLimit - m_fTuning_LeftLimit) * fT + m_fTuning_LeftLimit;

		if(fT < m_fTuning_LeftLimit) {
			fT = m_fTuning_LeftLimit;
		}
		if(fT > 1 - m_fTuning_RightLimit) {
			fT = 1 - m_fTuning_RightLimit;
		}

		m_drawBar_Tuning.SetPositionAndSelectMark(
				m_arrayControl[Button_Tuning].IsPress() ? 1 : 0,
				fT
		);
	}

	void SetGraph() {
		m_arrayGUITexture[GUI_GraphTexture].texture = m_arrayGraphTexture[m_iCurrentModel];
	}

	/// <summary>
	/// After the input logic, copies each name text's screen position into its offsets so it draws
	/// at its object.
	/// </summary>
	public override void DoGUI() {
		ControlCheck();
		for(int a = 0;a < m_arrayNWText.Length;a++) {
			m_arrayNWText[a].m_fCurrentOffsetX = BaseControl.ScreenX(m_arrayNWText[a].gameObject.transform.position.x);
			m_arrayNWText[a].m_fCurrentOffsetY = BaseControl.ScreenY(m_arrayNWText[a].gameObject.transform.position.y);
		}
	}

}
