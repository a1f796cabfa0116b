/*
 * Runs a screen-level GUI made of UIControls and plain GUITextures: it plays an opening effect,
 * then ends the screen when one of its exit controls is clicked. Awake records each element's
 * starting position, inset and color. OnGUI advances m_fTimer and blends every element from a
 * shared base value toward that recorded value, so the elements move, grow or fade in over
 * m_fEffectTime. Subclasses hook in through DoAwake, DoStart, DoGUI and FinishOpenEffect. Callers
 * poll IsExit and then read m_iResult. DestroyIt tears down the audio, the controls and the
 * textures.
 */
using System;
using System.Runtime.CompilerServices;
using UnityEngine;

public class GUI_Base : DestroyerIt
{
    public enum Mode
    {
        Mode_Do,
        Mode_DoExit,
        Mode_Exit
    }

    public enum InnerMode
    {
        Mode_Normal,
        Mode_InputText
    }

    /// <summary>
    /// Receives the ID passed to SetExit; when a click ends the screen, this is the index into
    /// m_arrayControl of the exit control that was clicked.
    /// </summary>
    public int m_iResult;

    /// <summary>
    /// Moves from Mode_Do to Mode_DoExit in SetExit, then to Mode_Exit on the next OnGUI, after
    /// DoGUI has run once more.
    /// </summary>
    public GUI_Base.Mode m_mode;

    public UIControl[] m_arrayControl;

    /// <summary>
    /// Each entry is an index into m_arrayControl, not a control ID; entries are tested in array
    /// order.
    /// </summary>
    public int[] m_arrayExitTarget;

    public GUITexture[] m_arrayGUITexture;

    public AudioSource m_audioSource;

    public bool m_bEffect_Move;

    public bool m_bEffect_Size;

    public bool m_bEffect_Color;

    public AnimationCurve m_animationVector;

    public AnimationCurve m_animationSize;

    public AnimationCurve m_animationColor;

    public float m_fEffectTime;

    /// <summary>
    /// The position every element starts from when the move effect is on; the curve value weights
    /// the element's own position against it.
    /// </summary>
    public Vector3 m_vecMoveBase;

    /// <summary>
    /// Scales the recorded inset to form the size effect's starting rect; with 0.5, an inset of
    /// (100,40,200,80) starts at (50,20,100,40).
    /// </summary>
    public float m_fBaseSize;

    public Color m_colorBase;

    /// <summary>
    /// Seconds since Start; OnGUI clamps it to m_fEffectTime, so effect curves are sampled only on
    /// 0..1.
    /// </summary>
    public float m_fTimer;

    /// <summary>
    /// These arrays run parallel to m_arrayControl and m_arrayGUITexture, index for index; Awake
    /// fills them, and the effect methods read them every OnGUI.
    /// </summary>
    protected Vector3[] m_arrayControl_Vector;

    protected Vector3[] m_arrayGUITexture_Vector;

    protected Rect[] m_arrayControl_Rect;

    protected Rect[] m_arrayGUITexture_Rect;

    protected Rect[] m_arrayControl_Rect_Base;

    protected Rect[] m_arrayGUITexture_Rect_Base;

    protected Color[] m_arrayControl_Color;

    protected Color[] m_arrayGUITexture_Color;

    /// <summary>
    /// Stops and destroys the audio first, then releases the controls and textures, and only then
    /// calls the base teardown.
    /// </summary>
    public override void DestroyIt()
    {
        if (this.m_audioSource != null)
        {
            this.m_audioSource.loop = false;
            this.m_audioSource.Stop();
            UnityEngine.Object.Destroy(this.m_audioSource);
            this.m_audioSource = null;
        }
        this.m_arrayExitTarget = null;
        this.m_arrayControl_Vector = null;
        this.m_arrayGUITexture_Vector = null;
        this.m_arrayControl_Rect = null;
        this.m_arrayGUITexture_Rect = null;
        this.m_arrayControl_Rect_Base = null;
        this.m_arrayGUITexture_Rect_Base = null;
        this.m_arrayControl_Color = null;
        this.m_arrayGUITexture_Color = null;
        // Each non-null control is torn down through its own DestroyIt before its slot is cleared.
        for (int i = 0; i < this.m_arrayControl.Length; i++)
        {
            if (this.m_arrayControl[i] != null)
            {
                this.m_arrayControl[i].DestroyIt();
            }
            this.m_arrayControl[i] = null;
        }
        this.m_arrayControl = null;
        for (int i = 0; i < this.m_arrayGUITexture.Length; i++)
        {
            this.ReleaseGUITexture(this.m_arrayGUITexture[i]);
            this.m_arrayGUITexture[i] = null;
        }
        this.m_arrayGUITexture = null;
        base.DestroyIt();
    }

    /// <summary>
    /// Captures each element's authored position, inset and color before any effect changes them;
    /// null slots keep default values.
    /// </summary>
    private void Awake()
    {
        this.m_mode = GUI_Base.Mode.Mode_Do;
        if (this.m_arrayControl.Length > 0)
        {
            this.m_arrayControl_Vector = new Vector3[this.m_arrayControl.Length];
            this.m_arrayControl_Rect = new Rect[this.m_arrayControl.Length];
            this.m_arrayControl_Rect_Base = new Rect[this.m_arrayControl.Length];
            this.m_arrayControl_Color = new Color[this.m_arrayControl.Length];
            for (int i = 0; i < this.m_arrayControl.Length; i++)
            {
                this.m_arrayControl_Vector[i] = default(Vector3);
                this.m_arrayControl_Rect[i] = default(Rect);
                this.m_arrayControl_Rect_Base[i] = default(Rect);
                this.m_arrayControl_Color[i] = default(Color);
                if (!(this.m_arrayControl[i] == null))
                {
                    this.m_arrayControl_Vector[i] = this.m_arrayControl[i].transform.position;
                    this.m_arrayControl_Rect[i] = BaseControl.ScreenSize(this.m_arrayControl[i].guiTexture.pixelInset);
                    this.m_arrayControl_Rect_Base[i] = BaseControl.ScreenSize(this.m_arrayControl[i].guiTexture.pixelInset);
                    // Shrinks the base rect by m_fBaseSize in all four components, so the size
                    // effect grows from this rect to the recorded one.
                    this.m_arrayControl_Rect_Base[i].x = this.m_arrayControl_Rect_Base[i].x * this.m_fBaseSize;
                    this.m_arrayControl_Rect_Base[i].y = this.m_arrayControl_Rect_Base[i].y * this.m_fBaseSize;
                    this.m_arrayControl_Rect_Base[i].width = this.m_arrayControl_Rect_Base[i].width * this.m_fBaseSize;
                    this.m_arrayControl_Rect_Base[i].height = this.m_arrayControl_Rect_Base[i].height * this.m_fBaseSize;
                    this.m_arrayControl_Color[i] = this.m_arrayControl[i].guiTexture.color;
                }
            }
        }
        if (this.m_arrayGUITexture.Length > 0)
        {
            this.m_arrayGUITexture_Vector = new Vector3[this.m_arrayGUITexture.Length];
            this.m_arrayGUITexture_Rect = new Rect[this.m_arrayGUITexture.Length];
            this.m_arrayGUITexture_Rect_Base = new Rect[this.m_arrayGUITexture.Length];
            this.m_arrayGUITexture_Color = new Color[this.m_arrayGUITexture.Length];
            for (int i = 0; i < this.m_arrayGUITexture.Length; i++)
            {
                this.m_arrayGUITexture_Vector[i] = default(Vector3);
                this.m_arrayGUITexture_Rect[i] = default(Rect);
                this.m_arrayGUITexture_Rect_Base[i] = default(Rect);
                this.m_arrayGUITexture_Color[i] = default(Color);
                if (!(this.m_arrayGUITexture[i] == null))
                {
                    this.m_arrayGUITexture_Vector[i] = this.m_arrayGUITexture[i].transform.position;
                    this.m_arrayGUITexture_Rect[i] = BaseControl.ScreenSize(this.m_arrayGUITexture[i].pixelInset);
                    this.m_arrayGUITexture_Rect_Base[i] = BaseControl.ScreenSize(this.m_arrayGUITexture[i].pixelInset);
                    this.m_arrayGUITexture_Rect_Base[i].x = this.m_arrayGUITexture_Rect_Base[i].x * this.m_fBaseSize;
                    this.m_arrayGUITexture_Rect_Base[i].y = this.m_arrayGUITexture_Rect_Base[i].y * this.m_fBaseSize;
                    this.m_arrayGUITexture_Rect_Base[i].width = this.m_arrayGUITexture_Rect_Base[i].width * this.m_fBaseSize;
                    this.m_arrayGUITexture_Rect_Base[i].height = this.m_arrayGUITexture_Rect_Base[i].height * this.m_fBaseSize;
                    this.m_arrayGUITexture_Color[i] = this.m_arrayGUITexture[i].color;
                }
            }
        }
        // The subclass hook runs only after the snapshots exist, so it can read or adjust them.
        this.DoAwake();
    }

    private void MoveCheck()
    {
        // Blends as recorded*d + base*(1-d), with d = curve(time fraction): d=0 puts every element
        // at m_vecMoveBase and d=1 at its own position. With d=0.25, recorded x 0.5 and base x 0,
        // x is 0.125.
        float d = this.m_animationVector.Evaluate(this.m_fTimer / this.m_fEffectTime);
        for (int i = 0; i < this.m_arrayControl.Length; i++)
        {
            this.m_arrayControl[i].transform.position = this.m_arrayControl_Vector[i] * d + this.m_vecMoveBase * (1f - d);
        }
        for (int i = 0; i < this.m_arrayGUITexture.Length; i++)
        {
            this.m_arrayGUITexture[i].transform.position = this.m_arrayGUITexture_Vector[i] * d + this.m_vecMoveBase * (1f - d);
        }
    }

    private void SizeCheck()
    {
        // Applies the same blend to each rect component, between the recorded inset and the
        // m_fBaseSize-scaled base. At d=0.5, recorded width 200 and base width 100 give 150.
        float d = this.m_animationSize.Evaluate(this.m_fTimer / this.m_fEffectTime);
        Rect rect = default(Rect);
        for (int i = 0; i < this.m_arrayControl.Length; i++)
        {
            if (!(this.m_arrayControl[i] == null))
            {
                rect.x = this.m_arrayControl_Rect[i].x * d + this.m_arrayControl_Rect_Base[i].x * (1f - d);
                rect.y = this.m_arrayControl_Rect[i].y * d + this.m_arrayControl_Rect_Base[i].y * (1f - d);
                rect.width = this.m_arrayControl_Rect[i].width * d + this.m_arrayControl_Rect_Base[i].width * (1f - d);
                rect.height = this.m_arrayControl_Rect[i].height * d + this.m_arrayControl_Rect_Base[i].height * (1f - d);
                this.m_arrayControl[i].guiTexture.pixelInset = rect;
            }
        }
        for (int i = 0; i < this.m_arrayGUITexture.Length; i++)
        {
            if (!(this.m_arrayGUITexture[i] == null))
            {
                rect.x = this.m_arrayGUITexture_Rect[i].x * d + this.m_arrayGUITexture_Rect_Base[i].x * (1f - d);
                rect.y = this.m_arrayGUITexture_Rect[i].y * d + this.m_arrayGUITexture_Rect_Base[i].y * (1f - d);
                rect.width = this.m_arrayGUITexture_Rect[i].width * d + this.m_arrayGUITexture_Rect_Base[i].width * (1f - d);
                rect.height = this.m_arrayGUITexture_Rect[i].height * d + this.m_arrayGUITexture_Rect_Base[i].height * (1f - d);
                this.m_arrayGUITexture[i].pixelInset = rect;
            }
        }
    }

    private void ColorCheck()
    {
        // The blend runs per RGBA channel, from m_colorBase toward each element's recorded color,
        // so alpha fades too.
        float a = this.m_animationColor.Evaluate(this.m_fTimer / this.m_fEffectTime);
        for (int i = 0; i < this.m_arrayControl.Length; i++)
        {
            this.m_arrayControl[i].guiTexture.color = this.m_arrayControl_Color[i] * a + this.m_colorBase * (1f - a);
        }
        for (int i = 0; i < this.m_arrayGUITexture.Length; i++)
        {
            this.m_arrayGUITexture[i].color = this.m_arrayGUITexture_Color[i] * a + this.m_colorBase * (1f - a);
        }
    }

    /// <summary>
    /// Each effect is independent; effects whose flag is off leave their property as last set.
    /// </summary>
    private void CheckEffect()
    {
        if (this.m_bEffect_Move)
        {
            this.MoveCheck();
        }
        if (this.m_bEffect_Size)
        {
            this.SizeCheck();
        }
        if (this.m_bEffect_Color)
        {
            this.ColorCheck();
        }
    }

    public bool IsExit()
    {
        return this.m_mode == GUI_Base.Mode.Mode_Exit;
    }

    private void Start()
    {
        // With the sound option at zero, the object's audio is deactivated.
        if (OptionSetting.g_Sound == 0f && base.gameObject.audio != null)
        {
            base.gameObject.audio.active = false;
        }
        // Multiplies every inset component of the plain textures by the width-based screen rate.
        for (int i = 0; i < this.m_arrayGUITexture.Length; i++)
        {
            Rect pixelInset = this.m_arrayGUITexture[i].pixelInset;
            pixelInset.x *= BaseControl.ScreenSizeRate_W();
            pixelInset.y *= BaseControl.ScreenSizeRate_W();
            pixelInset.height *= BaseControl.ScreenSizeRate_W();
            pixelInset.width *= BaseControl.ScreenSizeRate_W();
            this.m_arrayGUITexture[i].pixelInset = pixelInset;
        }
        // Resets the clock and applies the curves at time zero, so the elements start in their
        // base state before the first OnGUI.
        this.m_fTimer = 0f;
        this.CheckEffect();
        this.DoStart();
    }

    public virtual void DoAwake()
    {
    }

    public virtual void DoStart()
    {
    }

    public virtual void DoGUI()
    {
    }

    public virtual void FinishOpenEffect()
    {
    }

    /// <summary>
    /// Only marks the request; OnGUI completes the switch to Mode_Exit on its next call.
    /// </summary>
    public void SetExit(int iTargetID)
    {
        this.m_iResult = iTargetID;
        this.m_mode = GUI_Base.Mode.Mode_DoExit;
    }

    private void OnGUI()
    {
        // Once the timer reaches m_fEffectTime this block is skipped, so FinishOpenEffect fires
        // exactly once. With m_fEffectTime at 0 it never fires from here.
        if (this.m_fTimer < this.m_fEffectTime)
        {
            this.m_fTimer += Time.deltaTime;
            if (this.m_fTimer >= this.m_fEffectTime)
            {
                // Clamps before the last evaluation so the curves are sampled at exactly 1,
                // leaving elements at their recorded values.
                this.m_fTimer = this.m_fEffectTime;
                this.CheckEffect();
                this.FinishOpenEffect();
            }
            else
            {
                this.CheckEffect();
            }
        }
        this.DoGUI();
        // Promotes a pending exit after DoGUI has seen Mode_DoExit for one call; from then on exit
        // controls are no longer checked.
        if (this.m_mode == GUI_Base.Mode.Mode_DoExit)
        {
            this.m_mode = GUI_Base.Mode.Mode_Exit;
        }
        if (this.m_mode == GUI_Base.Mode.Mode_Exit)
        {
            return;
        }
        // IsClick clears a control's click flag as it reads it. The loop stops at the first
        // clicked target, so targets later in the array are not read on this call.
        for (int i = 0; i < this.m_arrayExitTarget.Length; i++)
        {
            if (this.m_arrayControl[this.m_arrayExitTarget[i]] != null && this.m_arrayControl[this.m_arrayExitTarget[i]].IsClick())
            {
                this.SetExit(this.m_arrayExitTarget[i]);
                break;
            }
        }
    }
}
