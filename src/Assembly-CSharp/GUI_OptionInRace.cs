/*
 * Builds the in-race pause menu: a pause toggle, an exit button, pad/tilt and HUD on/off toggle
 * pairs, and BGM and sound volume sliders, all held in the inherited m_arrayControl. DoGUI is the
 * per-frame driver. The pause toggle's state decides whether the game is paused, whether the race
 * controls or the option controls are visible, and which tint the four backdrop textures get. Only
 * while paused does DoGUI call DoCheck_Pads and CheckSoundVolume. Those two write the player's
 * choices into the static OptionSetting fields, and SetOptionData reads those fields back so the
 * controls match the stored settings.
 */
using UnityEngine;

public class GUI_OptionInRace : GUI_Base
{
    /// <summary>
    /// Fixed slots in the inherited m_arrayControl; the scene must supply at least eight controls
    /// in this order.
    /// </summary>
    private const int Buttonl_Pause = 0;
    private const int Buttonl_Exit = 1;
    private const int Index_Control_Pad = 2;
    private const int Index_Control_Tilt = 3;
    private const int Index_Control_BGM = 4;
    private const int Index_Control_Sound = 5;
    private const int Index_Control_HUD_OFF = 6;
    private const int Index_Control_HUD_ON = 7;

	public DrawBar m_drawBar_BGM;

	public DrawBar m_drawBar_Sound;

	/// <summary>
	/// Backdrop tints for m_arrayGUITexture[0..3]: m_colorNormal while paused, and m_colorDisable
	/// while running, which has zero alpha and so hides them.
	/// </summary>
	private Color m_colorNormal;

	private Color m_colorDisable;

	public bool m_bEnable;

	public GUI_OptionInRace()
	{
	}

	/// <summary>
	/// Unpauses the game, syncs the controls to the stored settings and forces the pause toggle
	/// off. m_bEnable and both colors must be set before the closing DoGUI call, because DoGUI
	/// returns early while disabled and otherwise assigns uninitialised colors.
	/// </summary>
	public override void DoStart()
	{
		BaseControl.Pause(false);
		this.SetOptionData();
		this.m_bEnable = true;
		this.m_colorNormal = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		this.m_colorDisable = new Color(0f, 0f, 0f, 0f);
		this.m_arrayControl[Buttonl_Pause].SetState(false, false);
		this.DoGUI();
		return;
	}

	/// <summary>
	/// Re-syncs the controls to OptionSetting after the open effect, then refreshes visibility
	/// once.
	/// </summary>
	public override void FinishOpenEffect()
	{
		this.SetOptionData();
		this.DoGUI();
		return;
	}

	/// <summary>
	/// Places each slider thumb from the stored fraction: x = value × draggable width − 12 ×
	/// ScreenSizeRate_W, y = draggable area y. For example, 0.5 with a width of 200 at rate 1 gives
	/// x = 88. It also copies the fraction into the matching DrawBar.
	/// </summary>
	private void SetOptionData()
	{
		this.m_arrayControl[Index_Control_BGM].SetPosition(OptionSetting.g_BGM * this.m_arrayControl[Index_Control_BGM].m_rectDraggableArea.width - 12f * BaseControl.ScreenSizeRate_W(), this.m_arrayControl[Index_Control_BGM].m_rectDraggableArea.y);
		this.m_drawBar_BGM.m_fPercent = OptionSetting.g_BGM;
		this.m_arrayControl[Index_Control_Sound].SetPosition(OptionSetting.g_Sound * this.m_arrayControl[Index_Control_Sound].m_rectDraggableArea.width - 12f * BaseControl.ScreenSizeRate_W(), this.m_arrayControl[Index_Control_Sound].m_rectDraggableArea.y);
		this.m_drawBar_Sound.m_fPercent = OptionSetting.g_Sound;
		// OptionSetting.g_Control 1 selects the pad toggle and any other value selects tilt; g_HUD
		// 1 selects HUD on and any other value selects HUD off.
		if (OptionSetting.g_Control == 1)
		{
			this.m_arrayControl[Index_Control_Pad].SetState(false, true);
			this.m_arrayControl[Index_Control_Tilt].SetState(false, false);
		}
		else
		{
			this.m_arrayControl[Index_Control_Pad].SetState(false, false);
			this.m_arrayControl[Index_Control_Tilt].SetState(false, true);
		}
		if (OptionSetting.g_HUD == 1)
		{
			this.m_arrayControl[Index_Control_HUD_OFF].SetState(false, false);
			this.m_arrayControl[Index_Control_HUD_ON].SetState(false,true);
		}
		else
		{
			this.m_arrayControl[Index_Control_HUD_OFF].SetState(false, true);
			this.m_arrayControl[Index_Control_HUD_ON].SetState(false, false);
		}
	}

	public void Disable_Exit()
	{
		this.m_arrayControl[Buttonl_Exit].Enable(false);
		return;
	}

	public void Enable_Exit()
	{
		this.m_arrayControl[Buttonl_Exit].Enable(true);
		return;
	}

	/// <summary>
	/// Reads each slider back from its thumb: fraction = (thumb pixelInset.x − area.x) /
	/// area.width. For example, with area x = 100 and width = 200, a thumb at 150 gives 0.25.
	/// Results below 0.02, including negatives, snap to 0, and results above 1 clamp to 1. The
	/// select mark is type 1 while the thumb is pressed, otherwise 0.
	/// </summary>
	private void CheckSoundVolume()
	{
		float fPercent;
		int iSelectMarkType;
		bool bChange;
		Rect rect;
		bChange = false;
		rect = this.m_arrayControl[Index_Control_BGM].guiTexture.pixelInset;
		fPercent = (rect.x - this.m_arrayControl[Index_Control_BGM].m_rectDraggableArea.x) / this.m_arrayControl[Index_Control_BGM].m_rectDraggableArea.width;
		if (fPercent < 0.02f)
		{
			fPercent = 0f;
		}
		if (fPercent > 1f)
		{
			fPercent = 1f;
		}
		iSelectMarkType = 0;
		if (this.m_arrayControl[Index_Control_BGM].IsPress())
		{
			iSelectMarkType = 1;
		}
		// The fraction is compared with the bar's previous value before the bar is updated, so
		// audio is reapplied only on frames where either slider actually moved.
		if (fPercent != this.m_drawBar_BGM.m_fPercent)
		{
			bChange = true;
		}
		OptionSetting.g_BGM = fPercent;
		this.m_drawBar_BGM.SetPositionAndSelectMark(iSelectMarkType, fPercent);
		fPercent = (this.m_arrayControl[Index_Control_Sound].guiTexture.pixelInset.x - this.m_arrayControl[Index_Control_Sound].m_rectDraggableArea.x) / this.m_arrayControl[Index_Control_Sound].m_rectDraggableArea.width;
		iSelectMarkType = 0;
		if (fPercent < 0.02f)
		{
			fPercent = 0f;
		}
		if (fPercent > 1f)
		{
			fPercent = 1f;
		}
		if (this.m_arrayControl[Index_Control_Sound].IsPress())
		{
			iSelectMarkType = 1;
		}
		if (fPercent != this.m_drawBar_Sound.m_fPercent)
		{
			bChange = true;
		}
		OptionSetting.g_Sound = fPercent;
		this.m_drawBar_Sound.SetPositionAndSelectMark(iSelectMarkType, fPercent);
		if (bChange)
		{
			this.UpdateSoundParam();
		}
		return;
	}

	/// <summary>
	/// Applies a squared volume curve: a slider at 0.5 yields volume 0.25. BGM goes to the camera's
	/// AudioSource, and the sound setting goes to every non-null boat, each of which then runs
	/// UpdateSound.
	/// </summary>
	private void UpdateSoundParam()
	{
		CameraControl.g_CameraControl.m_audioSource.volume = OptionSetting.g_BGM * OptionSetting.g_BGM;
		if (MasterControl.g_MasterControl.m_arrayBoatController != null)
		{
			int i = 0;
			while (i < MasterControl.g_MasterControl.m_arrayBoatController.Length)
			{
				if (MasterControl.g_MasterControl.m_arrayBoatController[i] != null)
				{
					MasterControl.g_MasterControl.m_arrayBoatController[i].m_audioClip.volume = OptionSetting.g_Sound * OptionSetting.g_Sound;
					MasterControl.g_MasterControl.m_arrayBoatController[i].UpdateSound();
				}
				i += 1;
			}
		}
	}

	/// <summary>
	/// Sets every non-null boat's m_audioClip volume to 0 without calling UpdateSound or changing
	/// OptionSetting.g_Sound.
	/// </summary>
	private void MuteEngineSound()
	{
		if (MasterControl.g_MasterControl.m_arrayBoatController != null)
		{
			int i = 0;
			while (i < MasterControl.g_MasterControl.m_arrayBoatController.Length)
			{
				if (MasterControl.g_MasterControl.m_arrayBoatController[i] != null)
				{
					MasterControl.g_MasterControl.m_arrayBoatController[i].m_audioClip.volume = 0f;
				}
				i += 1;
			}
		}
	}

	/// <summary>
	/// Makes each toggle pair act like a radio group. Pressing pad clears tilt and stores 1,
	/// pressing tilt clears pad and stores 0, and either case asks MasterControl to re-check the
	/// control scheme. The HUD pair works the same way, storing 0 for off and 1 for on.
	/// </summary>
	private void DoCheck_Pads()
	{
		if (this.m_arrayControl[Index_Control_Pad].IsPress())
		{
			this.m_arrayControl[Index_Control_Tilt].SetState(false, false);
			OptionSetting.g_Control = 1;
			MasterControl.g_MasterControl.CheckControlforAndroid();
		}
		else if (this.m_arrayControl[Index_Control_Tilt].IsPress())
		{
			this.m_arrayControl[Index_Control_Pad].SetState(false, false);
			OptionSetting.g_Control = 0;
			MasterControl.g_MasterControl.CheckControlforAndroid();
		}
		if (this.m_arrayControl[Index_Control_HUD_OFF].IsPress())
		{
			this.m_arrayControl[Index_Control_HUD_ON].SetState(false, false);
			OptionSetting.g_HUD = 0;
		}
		else
		{
			 if (this.m_arrayControl[Index_Control_HUD_ON].IsPress())
			 {

				 this.m_arrayControl[Index_Control_HUD_OFF].SetState(false, false);

				OptionSetting.g_HUD = 1;

			 }
		}
		// If a press left both toggles of a pair off, the pair is re-selected from the stored
		// setting, so at least one toggle of each pair stays on.
		if (!this.m_arrayControl[Index_Control_Pad].m_bCurrentState && !this.m_arrayControl[Index_Control_Tilt].m_bCurrentState)
		{
			if (OptionSetting.g_Control == 1)
			{

				this.m_arrayControl[Index_Control_Pad].SetState(false, true);
				this.m_arrayControl[Index_Control_Tilt].SetState(false, false);

			}
			else
			{
				this.m_arrayControl[Index_Control_Pad].SetState(false, false);
				this.m_arrayControl[Index_Control_Tilt].SetState(false, true);
			}

			
		}
		if (!this.m_arrayControl[Index_Control_HUD_OFF].m_bCurrentState && !this.m_arrayControl[Index_Control_HUD_ON].m_bCurrentState)
		{
			if (OptionSetting.g_HUD == 1)
			{

				this.m_arrayControl[Index_Control_HUD_OFF].SetState(false, false);
				this.m_arrayControl[Index_Control_HUD_ON].SetState(false, true);

			}
			else
			{

				this.m_arrayControl[Index_Control_HUD_OFF].SetState(false, true);
				this.m_arrayControl[Index_Control_HUD_ON].SetState(false, false);

			}
		}
		
	}

	/// <summary>
	/// True while the pause toggle is on.
	/// </summary>
	public bool IsPause()
	{
		return this.m_arrayControl[Buttonl_Pause].m_bCurrentState;
	}

	/// <summary>
	/// Does nothing until DoStart has set m_bEnable.
	/// </summary>
	public override void DoGUI()
	{
		if (!this.m_bEnable)
		{
			return;
		}
		// The pause toggle drives the game pause directly, and the race controls are shown only
		// while the game is not paused.
		BaseControl.Pause(this.m_arrayControl[Buttonl_Pause].m_bCurrentState);
		if (this.m_arrayControl[Buttonl_Pause].m_bCurrentState)
		{
			MasterControl.g_MasterControl.ShowControls(false);
		}
		else
		{
			MasterControl.g_MasterControl.ShowControls(true);
		}
		// Every option control and both volume bars are shown only while paused.
		this.m_arrayControl[Index_Control_Pad].Show(this.m_arrayControl[Buttonl_Pause].m_bCurrentState);
		this.m_arrayControl[Index_Control_Tilt].Show(this.m_arrayControl[Buttonl_Pause].m_bCurrentState);
		this.m_arrayControl[Index_Control_BGM].Show(this.m_arrayControl[Buttonl_Pause].m_bCurrentState);
		this.m_arrayControl[Index_Control_Sound].Show(this.m_arrayControl[Buttonl_Pause].m_bCurrentState);
		this.m_arrayControl[Buttonl_Exit].Show(this.m_arrayControl[Buttonl_Pause].m_bCurrentState);
		this.m_arrayControl[Index_Control_HUD_OFF].Show(this.m_arrayControl[Buttonl_Pause].m_bCurrentState);
        this.m_arrayControl[Index_Control_HUD_ON].Show(this.m_arrayControl[Buttonl_Pause].m_bCurrentState);
		this.m_drawBar_BGM.Show(this.m_arrayControl[Buttonl_Pause].m_bCurrentState);
		this.m_drawBar_Sound.Show(this.m_arrayControl[Buttonl_Pause].m_bCurrentState);
		// Each backdrop color is written only when it differs, so repeated frames make no
		// redundant assignments; at least four entries are required in m_arrayGUITexture.
		if (!this.m_arrayControl[Buttonl_Pause].m_bCurrentState)
		{
			if (this.m_arrayGUITexture[0].color != this.m_colorDisable)
			{
				this.m_arrayGUITexture[0].color = this.m_colorDisable;
			}
			if (this.m_arrayGUITexture[1].color != this.m_colorDisable)
			{
				this.m_arrayGUITexture[1].color = this.m_colorDisable;
			}
			if (this.m_arrayGUITexture[2].color != this.m_colorDisable)
			{
				this.m_arrayGUITexture[2].color = this.m_colorDisable;
			}
			if (this.m_arrayGUITexture[3].color != this.m_colorDisable)
			{
				this.m_arrayGUITexture[3].color = this.m_colorDisable;
			}
		}
		else
		{
			if (this.m_arrayGUITexture[0].color != this.m_colorNormal)
			{
				this.m_arrayGUITexture[0].color = this.m_colorNormal;
			}
			if (this.m_arrayGUITexture[1].color != this.m_colorNormal)
			{
				this.m_arrayGUITexture[1].color = this.m_colorNormal;
			}
			if (this.m_arrayGUITexture[2].color != this.m_colorNormal)
			{
				this.m_arrayGUITexture[2].color = this.m_colorNormal;
			}
			if (this.m_arrayGUITexture[3].color != this.m_colorNormal)
			{
				this.m_arrayGUITexture[3].color = this.m_colorNormal;
			}
			// Input on the options is read only while paused, because the controls are hidden
			// otherwise.
			this.DoCheck_Pads();
			this.CheckSoundVolume();
		}
		return;
	}
}
