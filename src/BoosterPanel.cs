/*
 * Draws a boost gauge and an acceleration dial for one boat with immediate-mode GUI. It tracks the
 * boost stamina left in m_fNowRate, a fraction from 0 to 1. Boost spends stamina and BoostOff
 * stops spending it. While boost is off, OnGUI refills the stamina at a steady rate so that a full
 * refill takes m_fRecoverTime seconds. Init_Data supplies the boat ID and the recover time, and
 * Accel supplies the value that blends the two dial layers through m_curveAccelColor. The refill
 * sits at the end of OnGUI, after the early returns, so it only happens while the panel is visible
 * and the camera has a target.
 */
using UnityEngine;
//***********************************************************************
//<FileName>BoosterPanel.cs</FileName>
//<Description>加速表盘</Description>
//***********************************************************************
/// <summary>
/// 加速表盘
/// </summary>
public class BoosterPanel : DestroyerIt
{
    /// <summary>
    /// 回复时间
    /// </summary>
    public float m_fRecoverTime;
    /// <summary>
    /// 表盘的宽度和高度
    /// </summary>
    public float m_fWidth, m_fHeigjt;
    /// <summary>
    /// 加速度的控制颜色
    /// </summary>
    public AnimationCurve m_curveAccelColor;

    #region 使用状态
    /// <summary>
    /// 现在剩下多少体力
    /// </summary>
    public float m_fNowRate;
    /// <summary>
    /// Latest acceleration value stored by Accel. OnGUI samples m_curveAccelColor at this value,
    /// and no range is enforced on it here.
    /// </summary>
    public float m_fAccel;
    protected float m_fTimer;
    protected int m_iLastIndex;
    /// <summary>
    /// Time.frameCount of the last refill step. OnGUI compares against it so the refill runs at
    /// most once per frame.
    /// </summary>
    protected int m_iRecoverFrame;
    /// <summary>
    /// 是不是在使用加速
    /// </summary>
    public bool m_bUseBoost;
    #endregion

    /// <summary>
    /// 船的编号
    /// </summary>
    protected int m_iBoatID;
    /// <summary>
    /// 是不是使用显示高亮反馈
    /// </summary>
    protected bool m_bShowMode;

    /// <summary>
    /// 显示的颜色集合
    /// </summary>
    protected Color colu, cold, workColor;
    /// <summary>
    /// 表盘的位置
    /// </summary>
    protected Rect rectA, rectB;
    /// <summary>
    /// Accelerator button rect, rebuilt each GUI event from rectAccelBase and then moved beside the
    /// dial.
    /// </summary>
    protected Rect rectAccelButton;
    protected Rect rectAccelBase;
    /// <summary>
    /// 是不是隐藏
    /// </summary>
    public bool bHide;
    /// <summary>
    /// 初始化
    /// </summary>
    void Awake()
    {
        m_iLastIndex = -1;
        m_bUseBoost = false;
        m_fNowRate = 1;
        colu = new Color(1, 1, 1, 1);
        cold = new Color(1, 1, 1, 1);
        workColor = new Color();
        rectA = new Rect();
        rectB = new Rect();

        // A 128 by 64 base size is converted once by BaseControl.ScreenSize. OnGUI only ever moves
        // copies of the converted rect.
        rectAccelBase = new Rect(0, 0, 128, 64);
        rectAccelBase = BaseControl.ScreenSize(rectAccelBase);
    }
    /// <summary>
    /// 销毁
    /// </summary>
    public override void DestroyIt()
    {
        m_curveAccelColor = null;
        
        RemoveIt();
    }
    /// <summary>
    /// 更新数据
    /// </summary>
    /// <param name="fRecoverTime"></param>
    public void Init_Data(int iBoatID, float fRecoverTime, bool bShowMode)
    {
        m_fRecoverTime = fRecoverTime;
        m_bShowMode = bShowMode;
        m_iBoatID = iBoatID;
    }
    /// <summary>
    /// 加速度表盘
    /// </summary>
    /// <param name="fAccel"></param>
    public void Accel(float fAccel)
    {
        m_fAccel = fAccel;
    }
    /// <summary>
    /// 得到是否能使用加速
    /// </summary>
    /// <returns></returns>
    public bool IsBoostable()
    {
       // True while any stamina remains. Once Boost drains it to exactly 0, this stays false until
       // the refill in OnGUI adds some back.
       if (m_fNowRate > 0)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// 加速 
    /// </summary>
    /// <param name="fRate"></param>
    public void Boost(float fRate)
    {
        if (m_fNowRate < 0)
        {
            m_bUseBoost = false;
            return;
        }
        // fRate is spent on each call and the result is clamped at 0, so an overdraw still turns
        // boost on. For example, 0.1 left minus 0.25 leaves 0.
        m_fNowRate -= fRate;
        if (m_fNowRate < 0)
        {
            m_fNowRate = 0;
        }
        m_bUseBoost = true;
    }
    /// <summary>
    /// 放弃使用加速
    /// </summary>
    public void BoostOff()
    {
        m_bUseBoost = false;
    }
    /// <summary>
    /// 布置颜色
    /// </summary>
    /// <param name="fR"></param>
    /// <param name="fG"></param>
    /// <param name="fB"></param>
    /// <param name="fA"></param>
    private void SetGUIColor(float fR, float fG,float fB, float fA)
    {
        workColor.a = fA;
        workColor.r = fR;
        workColor.g = fG;
        workColor.b = fB;
        GUI.color = workColor;
    }
    /// <summary>
    /// 绘画 
    /// </summary>
    void OnGUI()
    {
        if (bHide)
        {
            return;
        }
        if (!MasterControl.g_MasterControl.IsShowRacerPanels()
            || CameraControl.g_CameraControl.m_bcTarget == null)
        {
            return;
        }
        // Highlighting follows the camera: every GUI event overwrites whatever bShowMode Init_Data
        // stored.
        if (CameraControl.g_CameraControl.m_bcTarget.m_iBoatID == m_iBoatID)
        {
            m_bShowMode = true;
        }
        else
        {
            m_bShowMode = false;
        }
        if(m_bShowMode)
        {
            rectA.x = BaseControl.ScreenX(gameObject.transform.position.x);
            // Subtracting from BaseControl.ScreenHeight moves the position into GUI space, where y
            // grows downward. Subtracting m_fHeigjt then puts the gauge's bottom edge at the
            // object.
            rectA.y = BaseControl.ScreenHeight - BaseControl.ScreenY(gameObject.transform.position.y) - m_fHeigjt;
            rectA.width = m_fWidth * BaseControl.ScreenSizeRate_W();
            // Both sides scale by the width rate, so the gauge keeps its shape on any aspect
            // ratio.
            rectA.height = m_fHeigjt * BaseControl.ScreenSizeRate_W();
            rectB = rectA;
            float fR;
            if (m_fNowRate < 0)
            {
                fR = 0;
            }
            else
            {
                fR = m_fNowRate;
            }
            // Picks a fill frame from the middle slots of m_arrayTextureBoost. Slot 0 is the
            // background and the last slot is the overlay. With 12 textures and 0.55 left, 10 ×
            // 0.55 = 5.5 truncates to 5, and full stamina reaches slot 10.
            int iIndex = (int)((ObjectManage.g_ObjectManage.m_arrayTextureBoost.Length - 2) * fR);
            SetGUIColor(1, 1, 1, 1);
            GUI.DrawTexture(rectA, ObjectManage.g_ObjectManage.m_arrayTextureBoost[0]);
            // The tint brightens with stamina: at 0 it is (0.3, 0.3, 0.1, 0.3) and at 1 it is
            // (1.15, 1.15, 1.25, 0.95).
            SetGUIColor(0.3f + m_fNowRate * 0.85f, 0.3f + m_fNowRate * 0.85f, 0.1f + m_fNowRate * 1.15f, 0.3f + m_fNowRate * 0.65f);
            // Below one step of fill the index is 0, and no fill is drawn so the background is not
            // drawn twice.
            if (iIndex != 0)
            {
                GUI.DrawTexture(rectA, ObjectManage.g_ObjectManage.m_arrayTextureBoost[iIndex]);
            }
            SetGUIColor(1, 1, 1, 1);
            GUI.DrawTexture(rectA, ObjectManage.g_ObjectManage.m_arrayTextureBoost[ObjectManage.g_ObjectManage.m_arrayTextureBoost.Length - 1]);

            // The dial sits directly under the gauge, shifted left by a tenth of the width, and is
            // made square.
            rectA.x += rectA.width * -0.1f;
            rectA.y += rectA.height;
            rectA.height = rectA.width;
            GUI.DrawTexture(rectA, ObjectManage.g_ObjectManage.m_arrayAccel[0]);
            // With curve value c, the lower layer gets alpha (1−c)×0.8 and the upper layer gets
            // c×0.6. For c = 0.25 that gives 0.6 and 0.15.
            cold.a = (1 - m_curveAccelColor.Evaluate(m_fAccel));
            colu.a = (m_curveAccelColor.Evaluate(m_fAccel));
            cold.a *= 0.8f; colu.a *= 0.6f;
            GUI.color = cold;
            GUI.DrawTexture(rectA, ObjectManage.g_ObjectManage.m_arrayAccel[2]);
            GUI.color = colu;
            GUI.DrawTexture(rectA, ObjectManage.g_ObjectManage.m_arrayAccel[3]);
            SetGUIColor(1, 1, 1, 1);
            GUI.DrawTexture(rectA, ObjectManage.g_ObjectManage.m_arrayAccel[1]);

            int iResult = 0;
            // The accelerator button is drawn only when the followed boat is the player's. iResult
            // picks the pressed art (1) or the normal art (0).
            if (CameraControl.g_CameraControl.m_bcTarget != null && CameraControl.g_CameraControl.m_bcTarget.m_bPlayer)
            {
                rectAccelButton = rectAccelBase;
                rectAccelButton.x = rectA.x + rectAccelButton.width * 0.4f;
                rectAccelButton.y = rectA.y - InputControllerData.g_InputControl.m_ucAccel.guiTexture.pixelInset.y + rectAccelButton.height * 0.5f;
                if (InputControllerData.g_InputControl.m_ucAccel.IsPress())
                {
                    iResult = 1;
                }
                GUI.DrawTexture(rectAccelButton, ObjectManage.g_ObjectManage.m_arrayAccelButton[iResult]);
            }
        }
        // The refill needs boost to be off. With m_fRecoverTime 4 and a 0.02 s frame, each frame
        // adds 0.005, so an empty gauge fills in 4 seconds.
        if (!m_bUseBoost && m_iRecoverFrame != Time.frameCount)
        {
            m_iRecoverFrame = Time.frameCount;  //OnGUI runs for each GUI event; recover once a frame
            m_fNowRate += Time.deltaTime * (1.0f / m_fRecoverTime);
            if (m_fNowRate >= 1)
            {
                m_fNowRate = 1;
            }
        }
    }
}
