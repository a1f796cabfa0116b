/*
 * A screen button built on a GUITexture that polls the mouse or touches in every Update. It
 * compares the current press with the previous frame's press to call the OnPress and OnClick
 * hooks. It swaps between the normal and pressed textures. It can optionally drag the texture
 * inside m_rectDraggableArea. With m_bDoubleState set, the texture follows the latched
 * m_bCurrentState instead of the live press. SetState and SetPosition let other code overwrite the
 * press state and the placement between Updates.
 */
using UnityEngine;
//***********************************************************************
//<FileName>UIControl_Grouped.cs</FileName>
//<Description>Grouped按键的封装类、滚条、等等</Description>
//***********************************************************************
/// <summary>
/// 封装了GuiTexture的按键体验的操作。 
/// 可以操作资源组
/// </summary>
public class UIControl_Grouped : DestroyerIt
{
    /// <summary>
    /// 编号
    /// </summary>
    public int m_iID;
    /// <summary>
    /// 是不是有效的 
    /// 如果无效不会调用操作 
    /// </summary>
    public bool m_bEnable;
    /// <summary>
    /// 是不是允许拖拽
    /// </summary>
    public bool m_bEnableDrag;
    /// <summary>
    /// 双态
    /// </summary>
    public bool m_bDoubleState;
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
    /// 当前状态是不是开启
    /// </summary>
    public bool m_bCurrentState;

    #region 拖动结果
    /// <summary>
    /// 是不是拖拽
    /// </summary>
    public bool m_bDragging;
    #endregion

    /// <summary>
    /// 组
    /// </summary>
    public UIControl_Grouped[] m_arrayGroup;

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
    #region 性能数据
    /// <summary>
    /// Seconds of unbroken dragging. Update resets it to 0 on any frame in which the control did
    /// not move.
    /// </summary>
    public float m_fDraggingTime;
    #endregion
    /// <summary>
    /// 初始化
    /// </summary>
    private void Awake()
    {
        m_bPress = false;
        m_bPress_Back = false;
        m_bEnable = true;
        m_vecPosition = new Vector2();
        m_vecPosition_Last = new Vector2();
        m_vecPosition_Work = new Vector2();
        m_rectGuiposition = new Rect();
        m_fDraggingTime = 0;

        // An all-zero area means the whole screen, measured when Awake runs.
        if (m_rectDraggableArea.x == 0 && m_rectDraggableArea.y == 0 && m_rectDraggableArea.width == 0 && m_rectDraggableArea.height == 0)
        {
            m_rectDraggableArea = new Rect(0, 0, Screen.width, Screen.height);
        }
        m_bCurrentState = false;
        rectWork = new Rect();
    }
    /// <summary>
    /// 销毁一切
    /// </summary>
    public override void DestroyIt()
    {
        m_arrayGroup = null;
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
        // vecPosition is in screen pixels, the same space as mousePosition and touch positions.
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
    /// 使能
    /// </summary>
    /// <param name="bEnable"></param>
    public void Enable(bool bEnable)
    {
        // While disabled, Update returns at once, so the press state, texture and drag are frozen
        // and no hooks fire.
        m_bEnable = bEnable;
        if (!bEnable)
        {
            if (guiTexture.enabled)
            {
                guiTexture.enabled = false;
            }
        }
        else
        {
            if (!guiTexture.enabled)
            {
                guiTexture.enabled = true;
            }
        }
    }
    /// <summary>
    /// 设置操作的状态
    /// </summary>
    /// <param name="bPress"></param>
    /// <param name="bCurrentState"></param>
    public void SetState(bool bPress,bool bCurrentState)
    {
        m_bPress = bPress;
        // Update copies m_bPress into m_bPress_Back before polling, so bPress becomes the
        // "previous frame" for the next Update. For example, passing true while nothing is held
        // makes that Update call OnClick.
        m_bPress_Back = bPress;

        m_bCurrentState = bCurrentState;
        // Resets the drag timer so a restored state does not inherit drag time.
        m_fDraggingTime = 0;
    }

    /// <summary>
    /// 设置操作的位置
    /// </summary>
    /// <param name="fX"></param>
    /// <param name="fY"></param>
    public void SetPosition(float fX,float fY)
    {
        rectWork = guiTexture.pixelInset;
        rectWork.x = fX;
        rectWork.y = fY;
        // Rect is a struct, so the copy is edited and assigned back. Width and height are kept.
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
    public void GetPosition(ref float fX,ref float fY)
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
            // Among the touches that hit the control, the one nearest the last known position
            // wins. This keeps a drag on the same finger when several fingers are down.
            if (IsInRect(Input.GetTouch(i).position))
            {
                Touch t = Input.GetTouch(i);
                fNowMin = Vector2.Distance(t.position, m_vecPosition);
                if (fNowMin < fMin)
                {
                    fMin = fNowMin;
                    iBestIndex = i;
                }

                // A hit by any touch counts as a press, even if that touch was not the nearest
                // one.
                bResult = true;
            }
            
        }

        // If no touch hits, m_vecPosition keeps its old value, so the next drag delta starts from
        // there.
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
        // The position updates even when the mouse is outside, so drag deltas follow the cursor
        // exactly.
        m_vecPosition = Input.mousePosition;
        return IsInRect(m_vecPosition) && Input.GetMouseButton(0);
    }
    /// <summary>
    /// 操作摇杆纹理
    /// </summary>
    private void Update()
    {
        if (!m_bEnable)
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
        
        //更新当前操作状态
        if (!m_bCurrentState && m_bPress)
        {
            // The state latches on the first press. Within this class only Awake and SetState set
            // it back to false.
            m_bCurrentState = true;
        }
        if (!m_bDoubleState)
        {
            if (m_bPress)
            {
                // Comparing names avoids reassigning the same texture every frame.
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
        }
        else
        {
            if (m_bCurrentState)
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
        }

        // Cleared every frame, so it is true only on frames in which a drag actually moved the
        // control.
        m_bDragging = false;
        if (m_bPress)
        {
            //看一下是不是第一次按下 
            if (!m_bPress_Back)
            {
                // Fires once, on the frame the press begins.
                OnPress();
            }
            //要看看是否允许拖拽
            if (m_bEnableDrag && m_bPress_Back)
            {
                //计算拖拽的变化量 位移
                m_vecPosition_Work = m_vecPosition - m_vecPosition_Last;
                //计算拖拽摔片当前的位置
                m_rectGuiposition = guiTexture.pixelInset;
                // Requiring a press on the previous frame keeps the first pressed frame from
                // jumping by a stale delta. The move equals the pointer's movement since the last
                // frame.
                m_rectGuiposition.x += m_vecPosition_Work.x;
                m_rectGuiposition.y += m_vecPosition_Work.y;
                //看看是否在可拖动区域之内 
                if (InDragArea())
                {
                    //重新对齐坐标
                    guiTexture.pixelInset = m_rectGuiposition;
                    m_bDragging = true;
                }
            }
        }
        else if (m_bPress_Back)
        {
            //当前帧没有按下 并且上一帧是按下的 那么我们想当于点击了 
            OnClick();
        }

        if (m_bDragging)
        {
            m_fDraggingTime += Time.deltaTime;
        }
        else
        {
            m_fDraggingTime = 0;
        }
    }
    /// <summary>
    /// 判断是不是在可拖压区域之内
    /// </summary>
    /// <returns></returns>
    private bool InDragArea()
    {
        // Only the inset's x and y corner are tested; the width and height play no part.
        float fX = m_rectGuiposition.x;
        float fY = m_rectGuiposition.y;
        // Strict comparisons, so a corner lying exactly on an edge fails this test and falls into
        // the snapping cases below.
        if (m_rectDraggableArea.x < fX && m_rectDraggableArea.x + m_rectDraggableArea.width > fX
            && m_rectDraggableArea.y < fY && m_rectDraggableArea.y + m_rectDraggableArea.height > fY)
        {
            return true;
        }
        //分区域讨论
        if (m_rectDraggableArea.x < fX && m_rectDraggableArea.x + m_rectDraggableArea.width > fX)
        {
            // When x is inside but y is outside, y snaps to the nearer horizontal edge. With area
            // (0,0,800,480) and y 500, |500−0| exceeds |500−480|, so y becomes 480. A tie snaps to
            // the lower edge.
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
        if(m_rectDraggableArea.y < fY && m_rectDraggableArea.y + m_rectDraggableArea.height > fY)
        {
            // The same snapping on x, used when only y is inside.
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
        // When both coordinates are outside, the move is rejected and the control stays where it
        // was.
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
