/*
 * Implements an animated character picker panel. Awake caches screen-scaled rectangles for the
 * panel, its child buttons, face and type icons, and the next and sort buttons. SetTargetPosition
 * starts an open or close move, and OnGUI advances a timer, using AnimationCurves to move and
 * scale every element each call. When an open move finishes, ButtonDataUpdate fills the child
 * buttons from m_arrayAttachIndexList, the current sorted list of character indices. CheckButton
 * pages through that list, re-sorts it, or records a clicked character ID in m_iResult and closes
 * the panel.
 */
using UnityEngine;
using System.Collections;

public class SelectPanel : DestroyerIt
{
	/// <summary>
	/// m_moveState is the current phase; m_moveTargetState is the phase that an animation in
	/// progress will end in.
	/// </summary>
	public enum MoveState
	{
		Panel_Close,
		Panel_Open,
		Panel_Moving,
	}
	public SelectPanel.MoveState m_moveState;
	public SelectPanel.MoveState m_moveTargetState;
	public UIControl[] m_arrayChildButton;
	public NWTextName[] m_arrayName;
	public GUITexture[] m_arrayFace;
	public UIControl m_NextButton;
	public GUITexture[] m_arrayType;
	public Texture[] m_arrayTextureType;
	public UIControl m_SortNormal;
	public UIControl m_SortLevel;
	public UIControl m_SortTime;
	/// <summary>
	/// Character ID chosen by clicking a child button, or -1 from the moment SetTargetPosition
	/// starts a move until a click.
	/// </summary>
	public int m_iResult;
	/// <summary>
	/// Authored offsets that Awake rescales by 800 / Screen.width: 40 on a 1600-pixel-wide screen
	/// becomes 20.
	/// </summary>
	public float m_fOffsetFace_X;
	public float m_fOffsetFace_Y;
	public float m_fOffsetName_X;
	public float m_fOffsetName_Y;
	public bool m_bEnable;
	/// <summary>
	/// Index into m_arrayAttachIndexList; after ButtonDataUpdate it holds the index shown on the
	/// last child button.
	/// </summary>
	public int m_iNowSelectCharacter;
	public Texture m_textureDisable;
	public AnimationCurve m_curveMove;
	public AnimationCurve m_curveSize;
	protected Vector3 m_vecBasetPosition;
	protected Vector3 m_vecTargetPosition;
	protected float m_fTimer;
	protected float m_fMoveTimer;
	protected Rect m_rectFullSize;
	protected Rect m_rectNextButton;
	protected Rect m_rectNormalButton;
	protected Rect m_rectLevelButton;
	protected Rect m_rectTimeButton;
	protected Rect[] m_arrayChildButton_Rect;
	protected Rect[] m_arrayChildFace_Rect;
	protected Rect[] m_arrayChildType_Rect;
	/// <summary>
	/// Character indices in the current sort order; each child button shows one consecutive entry,
	/// wrapping at the end.
	/// </summary>
	protected int[] m_arrayAttachIndexList;
	protected Color m_colorDisable;
	protected Color m_colorEnable;
	protected Color m_colorEnableType;

	public SelectPanel()
	{
	}

	/// <summary>
	/// Destroys or releases every child control and texture and clears all references before
	/// RemoveIt, so none of the arrays or sort buttons may be null.
	/// </summary>
	public override void DestroyIt()
	{
		int i = 0;
		i = 0;
		while (i < this.m_arrayChildButton.Length)
		{
			this.m_arrayChildButton[i].DestroyIt();
			this.m_arrayChildButton[i] = null;
			i += 1;
		}
		this.m_arrayChildButton = null;
		i = 0;
		while (i < this.m_arrayName.Length)
		{
			this.m_arrayName[i].DestroyIt();
			this.m_arrayName[i] = null;
			i += 1;
		}
		this.m_arrayName = null;
		i = 0;
		while (i < this.m_arrayFace.Length)
		{
			this.ReleaseGUITexture(this.m_arrayFace[i]);
			this.m_arrayFace[i] = null;
			i += 1;
		}
		this.m_arrayFace = null;
		i = 0;
		while (i < this.m_arrayType.Length)
		{
			this.ReleaseGUITexture(this.m_arrayType[i]);
			this.m_arrayType[i] = null;
			i += 1;
		}
		this.m_arrayType = null;
		this.m_NextButton.DestroyIt();
		this.m_NextButton = null;
		this.m_SortNormal.DestroyIt();
		this.m_SortNormal = null;
		this.m_SortLevel.DestroyIt();
		this.m_SortLevel = null;
		this.m_SortTime.DestroyIt();
		this.m_SortTime = null;
		this.m_textureDisable = null;
		this.m_arrayTextureType = null;
		this.m_curveMove = null;
		this.m_curveSize = null;
		this.m_arrayChildButton_Rect = null;
		this.m_arrayChildFace_Rect = null;
		this.m_arrayAttachIndexList = null;
		this.m_arrayChildType_Rect = null;
		this.RemoveIt();
		return;
	}

	/// <summary>
	/// Requires m_arrayFace and m_arrayType to be at least as long as m_arrayChildButton, because
	/// one loop indexes all three.
	/// </summary>
	private void Awake()
	{
		this.m_colorDisable = new Color(0.30f, 0.30f, 0.30f, 0.25f);
		this.m_colorEnable = new Color(0.50f, 0.50f, 0.50f, 0.50f);
		this.m_colorEnableType = new Color(0.50f, 0.50f, 0.50f, 0.3f);
		// Builds the initial list in index order so that m_arrayAttachIndexList exists before any
		// button fill.
		this.Sort_ID();
		this.m_SortNormal.SetState(false, true);
		this.m_vecBasetPosition = base.gameObject.transform.position;
		this.m_vecTargetPosition = base.gameObject.transform.position;
		this.m_arrayChildButton_Rect = new Rect[this.m_arrayChildButton.Length];
		this.m_arrayChildFace_Rect = new Rect[this.m_arrayFace.Length];
		this.m_arrayChildType_Rect = new Rect[this.m_arrayType.Length];
		this.m_rectFullSize = BaseControl.ScreenSize(base.guiTexture.pixelInset);
		this.m_fOffsetFace_X = this.m_fOffsetFace_X * 800f / Screen.width;
		this.m_fOffsetFace_Y = this.m_fOffsetFace_Y * 800f / Screen.width;
		this.m_fOffsetName_X = this.m_fOffsetName_X * 800f / Screen.width;
		this.m_fOffsetName_Y = this.m_fOffsetName_Y * 800f / Screen.width;
		int i = 0;
		while (i < this.m_arrayChildButton.Length)
		{
			this.m_arrayChildButton_Rect[i] = new Rect();
			this.m_arrayChildButton_Rect[i] = this.m_arrayChildButton[i].guiTexture.pixelInset;
			// Child buttons keep their own scaled y and height but span the panel width minus 3
			// pixels on each side.
			this.m_arrayChildButton_Rect[i].y = this.m_arrayChildButton_Rect[i].y * BaseControl.ScreenSizeRate_W();
			this.m_arrayChildButton_Rect[i].height = this.m_arrayChildButton_Rect[i].height * BaseControl.ScreenSizeRate_W();
			this.m_arrayChildButton_Rect[i].x = this.m_rectFullSize.x + 3f;
			this.m_arrayChildButton_Rect[i].width = this.m_rectFullSize.width - 6f;
			this.m_arrayChildButton[i].guiTexture.pixelInset = BaseControl.ScreenSize(this.m_arrayChildButton_Rect[i]);
			this.m_arrayChildFace_Rect[i] = new Rect();
			this.m_arrayChildFace_Rect[i] = this.m_arrayFace[i].pixelInset;
			this.m_arrayChildFace_Rect[i].x = this.m_arrayChildButton_Rect[i].x + this.m_fOffsetFace_X;
			this.m_arrayChildFace_Rect[i].y = this.m_arrayChildButton_Rect[i].y + this.m_fOffsetFace_Y;
			this.m_arrayFace[i].guiTexture.pixelInset = BaseControl.ScreenSize(this.m_arrayChildFace_Rect[i]);
			this.m_arrayChildType_Rect[i] = new Rect();
			// The type icon starts at the face rectangle, scaled to 1.2× width and 0.4× height: a
			// 50×50 face gives a 60×20 icon.
			this.m_arrayChildType_Rect[i] = this.m_arrayChildFace_Rect[i];
			this.m_arrayChildType_Rect[i].height = this.m_arrayChildType_Rect[i].height * 0.40f;
			this.m_arrayChildType_Rect[i].width = this.m_arrayChildType_Rect[i].width * 1.20f;
			i += 1;
		}
		this.m_rectNextButton = BaseControl.ScreenSize(this.m_NextButton.guiTexture.pixelInset);
		this.m_rectNormalButton = BaseControl.ScreenSize(this.m_SortNormal.guiTexture.pixelInset);
		this.m_rectLevelButton = BaseControl.ScreenSize(this.m_SortLevel.guiTexture.pixelInset);
		this.m_rectTimeButton = BaseControl.ScreenSize(this.m_SortTime.guiTexture.pixelInset);
		// Starts a 0.2 s close move with base and target x, y both at 0. This enables the panel,
		// and OnGUI hides the controls when the move ends.
		this.SetTargetPosition(SelectPanel.MoveState.Panel_Close, 0.20f, 0f, 0f, 0f, 0f, 0);
		this.m_SortNormal.SetState(false, true);
		return;
	}

	/// <summary>
	/// Hides the controls; sort buttons and type icons are not affected by ShowControl.
	/// </summary>
	private void Start()
	{
		this.ShowControl(false);
		this.m_SortNormal.SetState(false, true);
		return;
	}

	/// <summary>
	/// Copies only the IDs from the CharacterParamSmall entries; their sort values are not kept.
	/// </summary>
	public void AttachIndex(ref ArrayList arrayList)
	{
		this.m_arrayAttachIndexList = new int[arrayList.Count];
		int i = 0;
		while (i < arrayList.Count)
		{
			this.m_arrayAttachIndexList[i] = ((CharacterParamSmall)arrayList[i]).m_iID;
			i += 1;
		}
		return;
	}

	/// <summary>
	/// Collects every character except NextCharacterID_1 and NextCharacterID_2, and any character
	/// with a negative face texture ID. No sort is applied, so the list stays in ascending index
	/// order.
	/// </summary>
	private void Sort_ID()
	{
		ArrayList arrayList = new ArrayList();
		int i = 0;
		while (i < MasterControl.g_MasterControl.m_arrayCharacterParam.Length)
		{
			if (i == MasterControl.NextCharacterID_1)
			{
			}
			else
			{
				if (i == MasterControl.NextCharacterID_2)
				{
				}
				else
				{
					if (MasterControl.g_MasterControl.m_arrayCharacterParam[i].m_iFaceTextureID >= 0)
					{
						CharacterParamSmall characterParamSmall = new CharacterParamSmall();
						characterParamSmall.m_iID = i;
						characterParamSmall.m_fParam = MasterControl.g_MasterControl.m_arrayCharacterParam[i].MakeSortParamFrom_Level();
						arrayList.Add(characterParamSmall);
					}
				}
			}
			i += 1;
		}
		this.AttachIndex(ref arrayList);
		return;
	}

	/// <summary>
	/// Uses the same filter as Sort_ID, then sorts descending by MakeSortParamFrom_Level.
	/// </summary>
	private void Sort_Level()
	{
		ArrayList arrayList = new ArrayList();
		int i = 0;
		while (i < MasterControl.g_MasterControl.m_arrayCharacterParam.Length)
		{
			if (i == MasterControl.NextCharacterID_1)
			{
			}
			else
			{
				if (i == MasterControl.NextCharacterID_2)
				{
				}
				else
				{
					if (MasterControl.g_MasterControl.m_arrayCharacterParam[i].m_iFaceTextureID >= 0)
					{
						CharacterParamSmall characterParamSmall = new CharacterParamSmall();
						characterParamSmall.m_iID = i;
						characterParamSmall.m_fParam = MasterControl.g_MasterControl.m_arrayCharacterParam[i].MakeSortParamFrom_Level();
						arrayList.Add(characterParamSmall);
					}
				}
			}
			i += 1;
		}
		CharacterParamCompare characterParamCompare = new CharacterParamCompare();
		characterParamCompare.Desc();
		arrayList.Sort(characterParamCompare);
		this.AttachIndex(ref arrayList);
		return;
	}

	/// <summary>
	/// Uses the same filter, then sorts ascending by MakeSortParamFrom_Time(0).
	/// </summary>
	private void Sort_Time()
	{
		ArrayList arrayList = new ArrayList();
		int i = 0;
		while (i < MasterControl.g_MasterControl.m_arrayCharacterParam.Length)
		{
			if (i == MasterControl.NextCharacterID_1)
			{
			}
			else
			{
				if (i == MasterControl.NextCharacterID_2)
				{
				}
				else
				{
					if (MasterControl.g_MasterControl.m_arrayCharacterParam[i].m_iFaceTextureID >= 0)
					{
						CharacterParamSmall characterParamSmall = new CharacterParamSmall();
						characterParamSmall.m_iID = i;
						characterParamSmall.m_fParam = MasterControl.g_MasterControl.m_arrayCharacterParam[i].MakeSortParamFrom_Time(0);
						arrayList.Add(characterParamSmall);
					}
				}
			}
			i += 1;
		}
		CharacterParamCompare characterParamCompare = new CharacterParamCompare();
		characterParamCompare.Asc();
		arrayList.Sort(characterParamCompare);
		this.AttachIndex(ref arrayList);
		return;
	}

	/// <summary>
	/// Resets the timer so that OnGUI animates from (fFromX, fFromY) to (fToX, fToY) over
	/// fMoveTimer seconds. Opening shows the controls immediately. z is left unchanged, and
	/// m_iResult returns to -1.
	/// </summary>
	public void SetTargetPosition(SelectPanel.MoveState targetMovestate, float fMoveTimer, float fFromX, float fFromY, float fToX, float fToY, int iSelectTarget)
	{
		if (!this.m_bEnable)
		{
			this.m_bEnable = true;
		}
		if (targetMovestate == SelectPanel.MoveState.Panel_Open)
		{
			this.ShowControl(true);
		}
		this.m_iNowSelectCharacter = iSelectTarget;
		this.m_fMoveTimer = fMoveTimer;
		this.m_fTimer = 0f;
		this.m_moveTargetState = targetMovestate;
		this.m_vecBasetPosition.x = fFromX;
		this.m_vecBasetPosition.y = fFromY;
		this.m_vecTargetPosition.x = fToX;
		this.m_vecTargetPosition.y = fToY;
		this.m_iResult = -1;
	}

	/// <summary>
	/// fRate runs from 0 to 1 when opening and from 1 to 0 when closing: during a close at 0.05 s
	/// of 0.2 s it is 0.75. The move curve blends position as target × t + base × (1 − t), and the
	/// size curve scales every cached rectangle.
	/// </summary>
	private void CalucNextSizeAndPosition()
	{
		float fRate;
		float fSize;
		if (this.m_moveTargetState == SelectPanel.MoveState.Panel_Close)
		{
			fRate = 1f - (this.m_fTimer / this.m_fMoveTimer);
		}
		else
		{
			fRate = this.m_fTimer / this.m_fMoveTimer;
		}
		fSize = this.m_curveSize.Evaluate(fRate);
		float t = this.m_curveMove.Evaluate(fRate);
		base.gameObject.transform.position = this.m_vecTargetPosition * t + this.m_vecBasetPosition * (1f - t);
		base.guiTexture.pixelInset = BaseControl.GetMulRect(this.m_rectFullSize, fSize);
		this.m_NextButton.guiTexture.pixelInset = BaseControl.GetMulRect(this.m_rectNextButton, fSize);
		this.m_SortNormal.guiTexture.pixelInset = BaseControl.GetMulRect(this.m_rectNormalButton, fSize);
		this.m_SortLevel.guiTexture.pixelInset = BaseControl.GetMulRect(this.m_rectLevelButton, fSize);
		this.m_SortTime.guiTexture.pixelInset = BaseControl.GetMulRect(this.m_rectTimeButton, fSize);
		int i = 0;
		while (i < this.m_arrayChildButton.Length)
		{
			this.m_arrayChildButton[i].guiTexture.pixelInset = BaseControl.GetMulRect(this.m_arrayChildButton_Rect[i], fSize);
			this.m_arrayFace[i].pixelInset = BaseControl.GetMulRect(this.m_arrayChildFace_Rect[i], fSize);
			this.m_arrayType[i].pixelInset = BaseControl.GetMulRect(this.m_arrayChildType_Rect[i], fSize);
			// Names are placed in screen coordinates from the button inset and the panel's world
			// position. Their offsets grow with the move curve, and their size is 0.7 of the
			// current scale.
			this.m_arrayName[i].SetRealOffsetXY(this.m_arrayChildButton[i].guiTexture.pixelInset.x + BaseControl.ScreenX(this.m_arrayChildButton[i].transform.position.x) + this.m_fOffsetName_X * t, BaseControl.ScreenHeight - BaseControl.ScreenY(base.gameObject.transform.position.y) - this.m_arrayChildButton[i].guiTexture.pixelInset.y + this.m_fOffsetName_Y * t);
			this.m_arrayName[i].SetSize(fSize * 0.7f);
			i += 1;
		}
		return;
	}

	private bool UsedCharacter(int iCharacter)
	{
		int i = 0;
		while (i < MasterControl.g_MasterControl.m_raceManage.m_arrayTraingCharacterID.Length)
		{
			if (MasterControl.g_MasterControl.m_raceManage.m_arrayTraingCharacterID[i] == iCharacter)
			{
				return true;
			}
			i += 1;
		}
		return false;
	}

	/// <summary>
	/// Steps forward one list index, wrapping to 0: with 10 entries, 9 becomes 0.
	/// </summary>
	private int NextCharacter(int iCharacter)
	{
		iCharacter += 1;
		if (iCharacter >= this.m_arrayAttachIndexList.Length)
		{
			iCharacter = 0;
		}
		return iCharacter;
	}

	/// <summary>
	/// Toggles the child buttons, names, faces, the next button and the panel's own texture. Each
	/// texture's enabled flag is written only when it changes.
	/// </summary>
	private void ShowControl(bool bShow)
	{
		int i = 0;
		while (i < this.m_arrayChildButton.Length)
		{
			this.m_arrayChildButton[i].Show(bShow);
			this.m_arrayName[i].Show(bShow);
			if (this.m_arrayFace[i].guiTexture.enabled != bShow)
			{
				this.m_arrayFace[i].guiTexture.enabled = bShow;
			}
			i += 1;
		}
		this.m_NextButton.Show(bShow);
		if (base.guiTexture.enabled != bShow)
		{
			base.guiTexture.enabled = bShow;
		}
		return;
	}

	/// <summary>
	/// Reuses the current base and target, so the close runs the same path in reverse as fRate
	/// falls from 1 to 0.
	/// </summary>
	public void CloseWindow()
	{
		this.SetTargetPosition(SelectPanel.MoveState.Panel_Close, 0.20f, this.m_vecBasetPosition.x, this.m_vecBasetPosition.y, this.m_vecTargetPosition.x, this.m_vecTargetPosition.y, 0);
		return;
	}

	private void CheckButton()
	{
		// Because m_iNowSelectCharacter holds the last shown index, Next pages by a full set: with
		// four buttons showing 0–3, it refills starting at 4.
		if (this.m_NextButton.IsClick())
		{
			this.ButtonDataUpdate(this.NextCharacter(this.m_iNowSelectCharacter));
		}
		int i = 0;
		while (i < this.m_arrayChildButton.Length)
		{
			if (this.m_arrayChildButton[i].IsClick())
			{
				// CloseWindow resets m_iResult to -1, so the result must be stored after it. The
				// loop stops at the first clicked button.
				this.CloseWindow();
				this.m_iResult = this.m_arrayChildButton[i].m_iID;
				break;
			}
			i += 1;
		}
		// Each sort button re-sorts the list, marks itself as the only selected sort, and refills
		// the buttons from the top of the list.
		if (this.m_SortNormal.IsClick())
		{
			this.Sort_ID();
			this.m_SortNormal.SetState(false, true);
			this.m_SortLevel.SetState(false, false);
			this.m_SortTime.SetState(false, false);
			this.m_iNowSelectCharacter = 0;
			this.ButtonDataUpdate(this.m_iNowSelectCharacter);
		}
		if (this.m_SortLevel.IsClick())
		{
			this.Sort_Level();
			this.m_SortLevel.SetState(false, true);
			this.m_SortNormal.SetState(false, false);
			this.m_SortTime.SetState(false, false);
			this.m_iNowSelectCharacter = 0;
			this.ButtonDataUpdate(this.m_iNowSelectCharacter);
		}
		if (this.m_SortTime.IsClick())
		{
			this.Sort_Time();
			this.m_SortNormal.SetState(false, false);
			this.m_SortLevel.SetState(false, false);
			this.m_SortTime.SetState(false, true);
			this.m_iNowSelectCharacter = 0;
			this.ButtonDataUpdate(this.m_iNowSelectCharacter);
		}
		return;
	}

	/// <summary>
	/// Fills the child buttons with consecutive list entries starting at iTarget, wrapping at the
	/// end of the list. A character already listed in the race's training IDs gets a disabled
	/// button, the disable texture and dimmed colors. The type icon is texture 0 for the user
	/// character, 2 for any of the three rivals, and 1 otherwise.
	/// </summary>
	private void ButtonDataUpdate(int iTarget)
	{
		this.m_iNowSelectCharacter = iTarget;
		int iListIndex = this.m_iNowSelectCharacter;
		int i = 0;
		while (i < this.m_arrayChildButton.Length)
		{
			this.m_arrayChildButton[i].m_iID = this.m_arrayAttachIndexList[iListIndex];
			this.m_arrayFace[i].texture = ObjectManage.g_ObjectManage.LoadFace(MasterControl.g_MasterControl.m_arrayCharacterParam[this.m_arrayAttachIndexList[iListIndex]].m_iFaceTextureID);
			this.m_arrayName[i].SetDataArray(ref MasterControl.g_MasterControl.m_arrayCharacterParam[this.m_arrayAttachIndexList[iListIndex]].m_arrayName);
			if (this.UsedCharacter(this.m_arrayAttachIndexList[iListIndex]))
			{
				this.m_arrayChildButton[i].m_bEnable = false;
				this.m_arrayChildButton[i].guiTexture.texture = this.m_textureDisable;
				this.m_arrayFace[i].guiTexture.color = this.m_colorDisable;
				this.m_arrayName[i].Mul_Color(0.30f, 0.30f, 0.30f, 0.25f);
				this.m_arrayType[i].guiTexture.color = this.m_colorDisable;
				if (this.m_arrayChildButton[i].m_iID == MasterControl.UserCharacterID)
				{
					this.m_arrayType[i].guiTexture.texture = this.m_arrayTextureType[0];
				}
				else
				{
					if ((this.m_arrayChildButton[i].m_iID == MasterControl.RivalCharcterID_0) || ((this.m_arrayChildButton[i].m_iID == MasterControl.RivalCharcterID_1) || (this.m_arrayChildButton[i].m_iID == MasterControl.RivalCharcterID_2)))
					{
						this.m_arrayType[i].guiTexture.texture = this.m_arrayTextureType[2];
					}
					else
					{
						this.m_arrayType[i].guiTexture.texture = this.m_arrayTextureType[1];
					}
				}
			}
			else
			{
				this.m_arrayChildButton[i].m_bEnable = true;
				this.m_arrayFace[i].guiTexture.color = this.m_colorEnable;
				this.m_arrayName[i].Mul_Color(1f, 1f, 1f, 1f);
				this.m_arrayType[i].guiTexture.color = this.m_colorEnableType;
				if (this.m_arrayChildButton[i].m_iID == MasterControl.UserCharacterID)
				{
					this.m_arrayType[i].guiTexture.texture = this.m_arrayTextureType[0];
				}
				else
				{
					if ((this.m_arrayChildButton[i].m_iID == MasterControl.RivalCharcterID_0) || ((this.m_arrayChildButton[i].m_iID == MasterControl.RivalCharcterID_1) || (this.m_arrayChildButton[i].m_iID == MasterControl.RivalCharcterID_2)))
					{
						this.m_arrayType[i].guiTexture.texture = this.m_arrayTextureType[2];
					}
					else
					{
						this.m_arrayType[i].guiTexture.texture = this.m_arrayTextureType[1];
					}
				}
			}
			this.m_iNowSelectCharacter = iListIndex;
			iListIndex = this.NextCharacter(iListIndex);
			i += 1;
		}
		return;
	}

	/// <summary>
	/// Advances the move timer while a move is running. On the call that passes the end, the timer
	/// is clamped, the final layout is applied and the state is committed. A finished open fills
	/// the buttons; a finished close hides them. Button input is checked on every enabled call,
	/// including during a move.
	/// </summary>
	private void OnGUI()
	{
		if (!this.m_bEnable)
		{
			return;
		}
		if (this.m_fTimer < this.m_fMoveTimer)
		{
			this.m_fTimer += Time.deltaTime;
			if (this.m_fTimer > this.m_fMoveTimer)
			{
				this.m_fTimer = this.m_fMoveTimer;
				this.CalucNextSizeAndPosition();
				this.m_moveState = this.m_moveTargetState;
				if (this.m_moveState != SelectPanel.MoveState.Panel_Close)
				{
					this.ButtonDataUpdate(this.m_iNowSelectCharacter);
				}
				else
				{
					this.ShowControl(false);
				}
			}
			else
			{
				this.CalucNextSizeAndPosition();
				this.m_moveState = SelectPanel.MoveState.Panel_Moving;
			}
		}
		this.CheckButton();
		return;
	}
}
