/*
 * Makes a GUITexture act as a button. Each Update polls the mouse or the touches, swaps between
 * the normal and pressed textures, calls OnPress when a press begins and OnClick when it ends, and
 * can drag the texture within m_rectDraggableArea. A click is held in m_bClick until IsClick reads
 * it. With m_bDoubleState on, the control is a toggle whose texture follows m_bCurrentState rather
 * than the live press.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

public class UIControl : DestroyerIt
{
    public int m_iID;

    public bool m_bEnable;

    public bool m_bEnableDrag;

    public bool m_bDoubleState;

    /// <summary>
    /// An all-zero rect means the whole screen; Awake replaces it, and Start then scales it to
    /// screen units.
    /// </summary>
    public Rect m_rectDraggableArea;

    public Texture m_texNormal;

    public Texture m_texPress;

    /// <summary>
    /// OnClick flips this on every click; it picks the texture only for double-state controls.
    /// </summary>
    public bool m_bCurrentState;

    /// <summary>
    /// Set by OnClick and cleared by IsClick, so each click is reported to one reader only once.
    /// </summary>
    public bool m_bClick;

    protected bool m_bPress;

    protected bool m_bPress_Back;

    protected Vector2 m_vecPosition;

    protected Vector2 m_vecPosition_Last;

    protected Vector2 m_vecPosition_Work;

    protected Rect m_rectGuiposition;

    protected Rect rectWork;

    protected bool m_bClosed;

    protected Color m_colorNormal;

    protected Color m_colorDisable;

    private void Awake()
    {
        this.m_bClosed = false;
        this.m_bPress = false;
        this.m_bPress_Back = false;
        this.m_bEnable = true;
        this.m_vecPosition = default(Vector2);
        this.m_vecPosition_Last = default(Vector2);
        this.m_vecPosition_Work = default(Vector2);
        this.m_rectGuiposition = default(Rect);
        if (this.m_rectDraggableArea.x == 0f && this.m_rectDraggableArea.y == 0f && this.m_rectDraggableArea.width == 0f && this.m_rectDraggableArea.height == 0f)
        {
            // Divides the screen size by the rate here because Start multiplies by it again. For
            // example, a width of 1280 at rate 2 becomes 640, then 1280.
            this.m_rectDraggableArea = new Rect(0f, 0f, Screen.width / BaseControl.ScreenSizeRate_W(), Screen.height / BaseControl.ScreenSizeRate_W());
        }
        this.m_bCurrentState = false;
        this.m_bClick = false;
        this.rectWork = default(Rect);
        this.m_colorNormal = base.guiTexture.color;
        // Fully transparent; Show hides a control by color, while Enable switches the texture
        // component off.
        this.m_colorDisable = new Color(0f, 0f, 0f, 0f);
    }

    private void Start()
    {
        this.m_rectDraggableArea.x *= BaseControl.ScreenSizeRate_W();
        this.m_rectDraggableArea.y *= BaseControl.ScreenSizeRate_W();
        this.m_rectDraggableArea.width *= BaseControl.ScreenSizeRate_W();
        this.m_rectDraggableArea.height *= BaseControl.ScreenSizeRate_W();
        // Multiplies the authored inset by the width-based screen rate once, before the subclass
        // DoStart runs.
        this.rectWork = base.guiTexture.pixelInset;
        this.rectWork.x *= BaseControl.ScreenSizeRate_W();
        this.rectWork.y *= BaseControl.ScreenSizeRate_W();
        this.rectWork.width *= BaseControl.ScreenSizeRate_W();
        this.rectWork.height *= BaseControl.ScreenSizeRate_W();
        base.guiTexture.pixelInset = this.rectWork;
        this.DoStart();
    }

    public virtual void DoStart()
    {
    }

    public override void DestroyIt()
    {
        this.m_bClosed = true;
        this.m_texNormal = null;
        this.m_texPress = null;
        this.RemoveIt();
    }

    /// <summary>
    /// Turning it off also sets m_bEnable false, so Update ignores input until Show(true) or
    /// Enable(true).
    /// </summary>
    public virtual void Show(bool bShow)
    {
        if (this.m_bEnable != bShow)
        {
            this.m_bEnable = bShow;
            if (bShow)
            {
                base.guiTexture.color = this.m_colorNormal;
            }
            else
            {
                base.guiTexture.color = this.m_colorDisable;
            }
        }
    }

    public bool IsInRect(Vector3 vecPosition)
    {
        return base.guiTexture.HitTest(vecPosition);
    }

    public bool IsPress()
    {
        return this.m_bPress;
    }

    /// <summary>
    /// Reading the flag clears it.
    /// </summary>
    public bool IsClick()
    {
        bool bClick = this.m_bClick;
        this.m_bClick = false;
        return bClick;
    }

    public void Enable(bool bEnable)
    {
        this.m_bEnable = bEnable;
        if (!bEnable)
        {
            if (base.guiTexture.enabled)
            {
                base.guiTexture.enabled = false;
            }
        }
        else if (!base.guiTexture.enabled)
        {
            base.guiTexture.enabled = true;
        }
    }

    /// <summary>
    /// Sets the press and toggle state directly, without calling OnPress or OnClick.
    /// </summary>
    public void SetState(bool bPress, bool bCurrentState)
    {
        this.m_bPress = bPress;
        this.m_bPress_Back = bPress;
        this.m_bCurrentState = bCurrentState;
    }

    public void SetPosition(float fX, float fY)
    {
        this.rectWork = base.guiTexture.pixelInset;
        this.rectWork.x = fX;
        this.rectWork.y = fY;
        base.guiTexture.pixelInset = this.rectWork;
    }

    public Rect GetPixelInset()
    {
        return base.guiTexture.pixelInset;
    }

    public void GetPosition(ref float fX, ref float fY)
    {
        fX = base.guiTexture.pixelInset.x;
        fY = base.guiTexture.pixelInset.y;
    }

    /// <summary>
    /// Of all touches that hit the texture, follows the one nearest the last recorded position, so
    /// the same finger keeps driving a drag. It returns true if any touch hits, and leaves the
    /// position unchanged when none does.
    /// </summary>
    public bool Update_Android()
    {
        bool result = false;
        float fMinDistance = 100000f;
        float fDistance = 100000f;
        int iNearest = -1;
        for (int i = 0; i < Input.touchCount; i++)
        {
            if (this.IsInRect(Input.GetTouch(i).position))
            {
                Touch touch = Input.GetTouch(i);
                fDistance = Vector2.Distance(touch.position, this.m_vecPosition);
                if (fDistance < fMinDistance)
                {
                    fMinDistance = fDistance;
                    iNearest = i;
                }
                result = true;
            }
        }
        if (iNearest >= 0)
        {
            this.m_vecPosition = Input.GetTouch(iNearest).position;
        }
        return result;
    }

    /// <summary>
    /// Records the mouse position even when nothing is pressed; the control counts as pressed only
    /// while the left button is held over it.
    /// </summary>
    public bool Update_PC()
    {
        this.m_vecPosition = Input.mousePosition;
        return this.IsInRect(this.m_vecPosition) && Input.GetMouseButton(0);
    }

    /// <summary>
    /// Makes the same texture choice as Update, but assigns it without the null and equality
    /// checks.
    /// </summary>
    public void RedrawButtonGUI()
    {
        if (!this.m_bDoubleState)
        {
            if (this.m_bPress)
            {
                base.guiTexture.texture = this.m_texPress;
            }
            else
            {
                base.guiTexture.texture = this.m_texNormal;
            }
        }
        else if (this.m_bCurrentState)
        {
            base.guiTexture.texture = this.m_texPress;
        }
        else
        {
            base.guiTexture.texture = this.m_texNormal;
        }
    }

    private void Update()
    {
        if (this.m_bClosed)
        {
            return;
        }
        if (!this.m_bEnable)
        {
            return;
        }
        // Saves last frame's press state and position first, so the edge tests and drag delta
        // below compare against the previous frame.
        this.m_bPress_Back = this.m_bPress;
        this.m_vecPosition_Last = this.m_vecPosition;
        if (!BaseControl.IsAndroid)
        {
            this.m_bPress = this.Update_PC();
        }
        else
        {
            this.m_bPress = this.Update_Android();
        }
        if (!this.m_bDoubleState)
        {
            if (this.m_bPress)
            {
                // Swaps the texture only when the target texture is set and differs from the
                // current one.
                if (this.m_texPress != null && base.guiTexture.texture != this.m_texPress)
                {
                    base.guiTexture.texture = this.m_texPress;
                }
            }
            else if (this.m_texNormal != null && base.guiTexture.texture != this.m_texNormal)
            {
                base.guiTexture.texture = this.m_texNormal;
            }
        }
        else if (this.m_bCurrentState)
        {
            if (this.m_texPress != null && base.guiTexture.texture != this.m_texPress)
            {
                base.guiTexture.texture = this.m_texPress;
            }
        }
        else if (this.m_texNormal != null && base.guiTexture.texture != this.m_texNormal)
        {
            base.guiTexture.texture = this.m_texNormal;
        }
        // A press edge calls OnPress, and a release edge calls OnClick.
        if (this.m_bPress)
        {
            if (!this.m_bPress_Back)
            {
                this.OnPress();
            }
            // Drags only when the pointer was already pressed last frame, so the first press frame
            // cannot jump. For example, moving from (100,100) to (110,95) shifts the inset by +10
            // and -5.
            if (this.m_bEnableDrag && this.m_bPress_Back)
            {
                this.m_vecPosition_Work = this.m_vecPosition - this.m_vecPosition_Last;
                this.m_rectGuiposition = base.guiTexture.pixelInset;
                this.m_rectGuiposition.x = this.m_rectGuiposition.x + this.m_vecPosition_Work.x;
                this.m_rectGuiposition.y = this.m_rectGuiposition.y + this.m_vecPosition_Work.y;
                if (this.InDragArea())
                {
                    base.guiTexture.pixelInset = this.m_rectGuiposition;
                }
            }
        }
        else if (this.m_bPress_Back)
        {
            this.OnClick();
        }
    }

    /// <summary>
    /// Tests only the inset's x,y corner. Strictly inside is accepted as is. If only x is inside, y
    /// snaps to the nearer top or bottom edge, and if only y is inside, x snaps likewise; with both
    /// outside, the move is refused. For example, area (0,0,100,100) and y 120 give |120-0| &gt;
    /// |120-100|, so y becomes 100.
    /// </summary>
    private bool InDragArea()
    {
        float x = this.m_rectGuiposition.x;
        float y = this.m_rectGuiposition.y;
        if (this.m_rectDraggableArea.x < x && this.m_rectDraggableArea.x + this.m_rectDraggableArea.width > x && this.m_rectDraggableArea.y < y && this.m_rectDraggableArea.y + this.m_rectDraggableArea.height > y)
        {
            return true;
        }
        if (this.m_rectDraggableArea.x < x && this.m_rectDraggableArea.x + this.m_rectDraggableArea.width > x)
        {
            if (Mathf.Abs(this.m_rectGuiposition.y - this.m_rectDraggableArea.y) > Mathf.Abs(this.m_rectGuiposition.y - (this.m_rectDraggableArea.y + this.m_rectDraggableArea.height)))
            {
                this.m_rectGuiposition.y = this.m_rectDraggableArea.y + this.m_rectDraggableArea.height;
            }
            else
            {
                this.m_rectGuiposition.y = this.m_rectDraggableArea.y;
            }
            return true;
        }
        if (this.m_rectDraggableArea.y < y && this.m_rectDraggableArea.y + this.m_rectDraggableArea.height > y)
        {
            if (Mathf.Abs(this.m_rectGuiposition.x - this.m_rectDraggableArea.x) > Mathf.Abs(this.m_rectGuiposition.x - (this.m_rectDraggableArea.x + this.m_rectDraggableArea.width)))
            {
                this.m_rectGuiposition.x = this.m_rectDraggableArea.x + this.m_rectDraggableArea.width;
            }
            else
            {
                this.m_rectGuiposition.x = this.m_rectDraggableArea.x;
            }
            return true;
        }
        return false;
    }

    /// <summary>
    /// Flips the toggle state and records the click. Only non-draggable controls play a sound: the
    /// short one for toggles, the long one for plain buttons.
    /// </summary>
    public virtual void OnClick()
    {
        if (!this.m_bCurrentState)
        {
            this.m_bCurrentState = true;
        }
        else
        {
            this.m_bCurrentState = false;
        }
        this.m_bClick = true;
        if (!this.m_bEnableDrag)
        {
            if (this.m_bDoubleState)
            {
                SoundManage.CallButtonSound(SoundManage.GUISound.ButtonShort, base.gameObject.transform.position);
            }
            else
            {
                SoundManage.CallButtonSound(SoundManage.GUISound.ButtonLong, base.gameObject.transform.position);
            }
        }
    }

    public virtual void OnPress()
    {
    }

    public virtual void OnPressMove()
    {
    }
}
