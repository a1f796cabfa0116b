/*
 * A dial pointer drawn with immediate-mode GUI at an angle. Awake converts the texture inset and
 * the drag area to screen size with BaseControl.ScreenSize. It then records m_vecCenter, the pivot
 * one rect height below the pointer's starting corner. Update polls mouse or touch like a button:
 * it swaps the normal and pressed textures, fires the OnPress and OnClick hooks, and always lets
 * the pointer be dragged inside the area. It then recomputes m_fAngle from the pointer's offset to
 * the pivot. OnGUI draws the texture rotated by m_fAngle, and SetAngle places the pointer at a
 * given angle. DestroyIt sets m_bClosed, which stops both Update and OnGUI.
 */
using UnityEngine;
//***********************************************************************
//<FileName>UIControl_Rotate.cs</FileName>
//<Description>表的圆环指针</Description>
//***********************************************************************
/// <summary>
/// 封装了GuiTexture的按键体验的操作。 
/// 旋转的就是了 
/// </summary>
public class UIControl_Rotate : DestroyerIt
{
    /// <summary>
    /// 编号
    /// </summary>
    public int m_iID;
    /// <summary>
    /// 可拖拽区域
    /// </summary>
    public Rect m_rectDraggableArea;
    /// <summary>
    /// 平常的图片
    /// </summary>
    public Texture m_texNormal;
    /// <summary>
    /// 按下的图片
    /// </summary>
    public Texture m_texPress;
    /// <summary>
    /// 表盘中心
    /// </summary>
    public Vector2 m_vecCenter;

    #region 定位数据
    /// <summary>
    /// 当前帧是不是按下
    /// </summary>
    protected bool m_bPress;
    /// <summary>
    /// 上一帧是不是按下
    /// </summary>
    protected bool m_bPress_Back;
    /// <summary>
    /// 当前帧的位置
    /// </summary>
    protected Vector2 m_vecPosition;
    /// <summary>
    /// 上一帧的位置
    /// </summary>
    protected Vector2 m_vecPosition_Last;
    /// <summary>
    /// 当前帧的活动值
    /// </summary>
    protected Vector2 m_vecPosition_Work;
    #endregion

    /// <summary>
    /// 当前GUI的位置包围盒
    /// </summary>
    protected Rect m_rectGuiposition;
    /// <summary>
    /// 临时包围盒
    /// </summary>
    protected Rect rectWork;
    /// <summary>
    /// 临时向量
    /// </summary>
    protected Vector2 vecWork;
    /// <summary>
    /// 是不是关闭
    /// </summary>
    protected bool m_bClosed;
    /// <summary>
    /// 角度
    /// </summary>
    public float m_fAngle;
    /// <summary>
    /// 初始化
    /// </summary>
    private void Awake()
    {
        m_bClosed = false;
        m_bPress = false;
        m_bPress_Back = false;
        m_vecPosition = new Vector2();
        m_vecPosition_Last = new Vector2();
        m_vecPosition_Work = new Vector2();
        vecWork = new Vector2();
        m_rectGuiposition = new Rect();
        rectWork = new Rect();

        // Scaling runs first, so the all-zero test below sees the already-scaled rect.
        m_rectDraggableArea = BaseControl.ScreenSize(m_rectDraggableArea);
        guiTexture.pixelInset = BaseControl.ScreenSize(guiTexture.pixelInset);

        if (m_rectDraggableArea.x == 0 && m_rectDraggableArea.y == 0 && m_rectDraggableArea.width == 0 && m_rectDraggableArea.height == 0)
        {
            m_rectDraggableArea = new Rect(0, 0, Screen.width, Screen.height);
        }

        // The object's viewport position times screen size, plus the inset, gives the pointer's
        // screen corner. Subtracting the height on y puts the pivot straight below that corner, so
        // the starting angle computed in Update is 0.
        m_vecCenter.x = gameObject.transform.position.x * BaseControl.ScreenWidth + guiTexture.pixelInset.x;
        m_vecCenter.y = gameObject.transform.position.y * BaseControl.ScreenHeight + guiTexture.pixelInset.y - guiTexture.pixelInset.height;
    }
    /// <summary>
    /// 加载下 
    /// </summary>
    void Start()
    {
        
    }
    /// <summary>
    /// 销毁一切
    /// </summary>
    public override void DestroyIt()
    {
        m_bClosed = true;
        m_texNormal = null;
        m_texPress = null;

        RemoveIt();
    }
    /// <summary>
    /// 判断一个位置是不是在自己的方位
    /// </summary>
    /// <param name="vecPosition"></param>
    /// <returns></returns>
    public bool IsInRect(Vector3 vecPosition)
    {
        return guiTexture.HitTest(vecPosition);
    }
    /// <summary>
    /// 获取按下状态
    /// </summary>
    /// <returns></returns>
    public bool IsPress()
    {
        return m_bPress;
    }
    /// <summary>
    /// 设置操作的状态
    /// </summary>
    /// <param name="bPress"></param>
    /// <param name="bCurrentState"></param>
    public void SetState(bool bPress, bool bCurrentState)
    {
        // bCurrentState is ignored here. As in the button, bPress becomes the previous-frame value
        // for the next Update, so passing true while nothing is held makes that Update call
        // OnClick.
        m_bPress = bPress;
        m_bPress_Back = bPress;
    }
    /// <summary>
    /// 设置操作的位置
    /// </summary>
    /// <param name="fX"></param>
    /// <param name="fY"></param>
    public void SetPosition(float fX, float fY)
    {
        rectWork = guiTexture.pixelInset;
        rectWork.x = fX;
        rectWork.y = fY;
        guiTexture.pixelInset = rectWork;
    }
    /// <summary>
    /// 获取操作的位置
    /// </summary>
    /// <returns></returns>
    public Rect GetPixelInset()
    {
        return guiTexture.pixelInset;
    }
    /// <summary>
    /// 获取操作的位置
    /// </summary>
    /// <param name="fX"></param>
    /// <param name="fY"></param>
    public void GetPosition(ref float fX, ref float fY)
    {
        fX = guiTexture.pixelInset.x;
        fY = guiTexture.pixelInset.y;
    }
    /// <summary>
    /// 安卓的输入方式更新操作
    /// </summary>
    /// <returns></returns>
    public bool Update_Android()
    {
        int i;
        bool bResult = false;

        // 100000 acts as a larger-than-any-distance starting value for the nearest-touch search.
        float fMin = 100000;
        float fNowMin = 100000;
        int iBestIndex = -1;
        for (i = 0; i < Input.touchCount; i++)
        {
            // Among the hitting touches, the one nearest the last position wins, so a drag stays
            // on the same finger.
            if (IsInRect(Input.GetTouch(i).position))
            {
                Touch t = Input.GetTouch(i);
                fNowMin = Vector2.Distance(t.position, m_vecPosition);
                if (fNowMin < fMin)
                {
                    fMin = fNowMin;
                    iBestIndex = i;
                }

                bResult = true;
            }

        }

        // If no touch hits, m_vecPosition is kept, and the next delta starts from it.
        if (iBestIndex >= 0)
        {
            m_vecPosition = Input.GetTouch(iBestIndex).position;
        }

        return bResult;
    }
    /// <summary>
    /// PC的输入模式更新操作
    /// </summary>
    /// <returns></returns>
    public bool Update_PC()
    {
        // The position updates even outside the control, so the drag follows the cursor.
        m_vecPosition = Input.mousePosition;
        return IsInRect(m_vecPosition) && Input.GetMouseButton(0);
    }
    /// <summary>
    /// 操作摇杆纹理
    /// </summary>
    private void Update()
    {
        // Set only by DestroyIt, after which no input is polled.
        if (m_bClosed)
        {
            return;
        }
        m_bPress_Back = m_bPress;
        m_vecPosition_Last = m_vecPosition;

        //不同平台的实现方式是不一样的 
        if (!BaseControl.IsAndroid)
        {
            //PC的实现方式
            m_bPress = Update_PC();
        }
        else
        {
            //安卓的实现方式
            m_bPress = Update_Android();
        }
        // There is no latched state here; the texture tracks the live press only.
        if (m_bPress)
        {
            if (m_texPress != null && guiTexture.texture.name != m_texPress.name)
            {
                guiTexture.texture = m_texPress;
            }
        }
        else
        {
            if (m_texNormal != null && guiTexture.texture.name != m_texNormal.name)
            {
                guiTexture.texture = m_texNormal;
            }
        }

        if (m_bPress)
        {
            //看一下是不是第一次按下 
            if (!m_bPress_Back)
            {
                OnPress();
            }
            //要看看是否允许拖拽
            if (m_bPress_Back)
            {
                //计算拖拽的变化量 位移
                m_vecPosition_Work = m_vecPosition - m_vecPosition_Last;
                //计算拖拽摔片当前的位置
                m_rectGuiposition = guiTexture.pixelInset;
                // Snapping in InDragArea may change these values before they are applied.
                m_rectGuiposition.x += m_vecPosition_Work.x;
                m_rectGuiposition.y += m_vecPosition_Work.y;
                //看看是否在可拖动区域之内 
                if (InDragArea())
                {
                    //重新对齐坐标
                    guiTexture.pixelInset = m_rectGuiposition;
                }
            }
        }
        else if (m_bPress_Back)
        {
            //当前帧没有按下 并且上一帧是按下的 那么我们想当于点击了 
            OnClick();
        }

        //计算一个角度
        m_fAngle = Mathf.Atan2(gameObject.transform.position.x * BaseControl.ScreenWidth + guiTexture.pixelInset.x - m_vecCenter.x,
            gameObject.transform.position.y * BaseControl.ScreenHeight + guiTexture.pixelInset.y - m_vecCenter.y) * Mathf.Rad2Deg;
    }
    /// <summary>
    /// 计算一个角度 返回这个角度后面的坐标
    /// </summary>
    /// <param name="fAngle"></param>
    /// <param name="fX"></param>
    /// <param name="fY"></param>
    public void CalucAnglePosition(float fAngle, ref float fX, ref float fY)
    {
        // Here the pivot is taken one height below the current inset, not from m_vecCenter. The
        // method only computes a point and moves nothing.
        vecWork.x = guiTexture.pixelInset.x;
        vecWork.y = guiTexture.pixelInset.y - guiTexture.pixelInset.height;

        // The offset from that pivot is always (0, height).
        Vector3 vec = new Vector3((guiTexture.pixelInset.x - vecWork.x),
           (guiTexture.pixelInset.y - vecWork.y),
            0);
        // fX and fY receive the pivot plus the offset turned by BaseControl.Roate_AxisZ with
        // −fAngle.
        vec = BaseControl.Roate_AxisZ(-fAngle, vec);
        fX = vec.x + vecWork.x;
        fY = vec.y + vecWork.y;
    }
    /// <summary>
    /// 设置角度
    /// </summary>
    /// <param name="fAngle"></param>
    public void SetAngle(float fAngle)
    {
        //pivot: the dial centre, the pointer at rest straight above it; turned clockwise, as Update measures m_fAngle
        vecWork.x = m_vecCenter.x - gameObject.transform.position.x * BaseControl.ScreenWidth;
        // Subtracting the object's screen origin moves the pivot into the same frame as
        // pixelInset.
        vecWork.y = m_vecCenter.y - gameObject.transform.position.y * BaseControl.ScreenHeight;

        Vector3 vec = new Vector3(0,
           guiTexture.pixelInset.height,
            0);
        // The pointer's offset has length equal to the rect height, the same as the distance Awake
        // set up between the pivot and the start position.
        vec = BaseControl.Roate_AxisZ(-fAngle, vec);
        Rect rectTemp = guiTexture.pixelInset;
        rectTemp.x = vec.x + vecWork.x;
        rectTemp.y = vec.y + vecWork.y;
        guiTexture.pixelInset = rectTemp;
        // Stored at once so OnGUI draws the new angle. The next Update recomputes it from the
        // moved inset.
        m_fAngle = fAngle;
    }
    /// <summary>
    /// 旋转效果
    /// </summary>
    private void OnGUI()
    {
        if (m_bClosed)
        {
            return;
        }
        // Screen.height minus the bottom-up y, minus the height, gives the top edge in GUI space,
        // where y grows downward.
        rectWork.x = BaseControl.ScreenX(transform.position.x) + guiTexture.pixelInset.x;
        rectWork.y = Screen.height - (BaseControl.ScreenY(transform.position.y) + guiTexture.pixelInset.y) - guiTexture.pixelInset.height;
        rectWork.width = guiTexture.pixelInset.width;
        rectWork.height = guiTexture.pixelInset.height;

        // The rotation pivot for drawing is the middle of the drawn rect, not m_vecCenter.
        vecWork.x = rectWork.x + rectWork.width / 2;
        vecWork.y = rectWork.y + rectWork.height / 2;

        // Draws the same texture the GUITexture holds, turned by m_fAngle degrees through
        // GUIUtility.RotateAroundPivot.
        GUIUtility.RotateAroundPivot(m_fAngle, vecWork);
        GUI.DrawTexture(rectWork, guiTexture.texture);
    }
    /// <summary>
    /// 判断是不是在可拖压区域之内
    /// </summary>
    /// <returns></returns>
    private bool InDragArea()
    {
        // Same rule as the button: a strict inside test on the corner, snapping to the nearer edge
        // when only one axis is out, and rejection when both are out.
        float fX = m_rectGuiposition.x;
        float fY = m_rectGuiposition.y;
        if (m_rectDraggableArea.x < fX && m_rectDraggableArea.x + m_rectDraggableArea.width > fX
            && m_rectDraggableArea.y < fY && m_rectDraggableArea.y + m_rectDraggableArea.height > fY)
        {
            return true;
        }
        //分区域讨论
        if (m_rectDraggableArea.x < fX && m_rectDraggableArea.x + m_rectDraggableArea.width > fX)
        {
            // A tie between the two distances snaps to the lower edge.
            if (Mathf.Abs(m_rectGuiposition.y - m_rectDraggableArea.y) > Mathf.Abs(m_rectGuiposition.y - (m_rectDraggableArea.y + m_rectDraggableArea.height)))
            {
                m_rectGuiposition.y = m_rectDraggableArea.y + m_rectDraggableArea.height;
            }
            else
            {
                m_rectGuiposition.y = m_rectDraggableArea.y;
            }
            return true;
        }
        if (m_rectDraggableArea.y < fY && m_rectDraggableArea.y + m_rectDraggableArea.height > fY)
        {
            if (Mathf.Abs(m_rectGuiposition.x - m_rectDraggableArea.x) > Mathf.Abs(m_rectGuiposition.x - (m_rectDraggableArea.x + m_rectDraggableArea.width)))
            {
                m_rectGuiposition.x = m_rectDraggableArea.x + m_rectDraggableArea.width;
            }
            else
            {
                m_rectGuiposition.x = m_rectDraggableArea.x;
            }
            return true;
        }
        // When both coordinates are outside, Update leaves the pointer where it was.
        return false;
    }
    /// <summary>
    /// 点击触发动作
    /// </summary>
    public virtual void OnClick()
    {

    }
    /// <summary>
    /// 按下触发动作 
    /// </summary>
    public virtual void OnPress()
    {

    }
    /// <summary>
    /// 滑动动作触发的动作
    /// </summary>
    public virtual void OnPressMove()
    {

    }
}
