/*
 * Plays a looping animation on the object's legacy GUITexture. Each loop lasts m_fLoopTime
 * seconds, and three curves sampled over the loop pick the texture frame, scale the base pixel
 * rectangle and tint the base color. Each effect has its own loop counter, so the three can stop
 * at different times. When m_bRemoveIt is set, the object destroys itself at the end of its first
 * loop.
 */
using UnityEngine;


public class AnimatedGUITexture : DestroyerIt
{
    public AnimationCurve m_curveAnimation_Timing;
    public AnimationCurve m_curveAnimation_Size;
    public AnimationCurve m_curveAnimation_Color;
    public Texture[] m_arrayTexture;
    public float m_fLoopTime;
    public int m_iLoopCount_Animation;
    public int m_iLoopCount_Animation_Size;
    public int m_iLoopCount_Animation_Color;

    protected Rect m_rectBase;
    protected Color m_colorBase;

    protected float m_fTimer;
    protected bool m_bEnable;

    public bool m_bRemoveIt;


    /// <summary>
    /// Rescales the inset once through BaseControl.ScreenSize and keeps the result as the base
    /// rectangle that size animation multiplies. The texture stays hidden until Start.
    /// </summary>
    void Awake()
    {
        m_colorBase = guiTexture.color;
        guiTexture.pixelInset = BaseControl.ScreenSize(guiTexture.pixelInset);
        m_rectBase = guiTexture.pixelInset;
        guiTexture.enabled = false;
    }
    /// <summary>
    /// Call this after changing pixelInset from outside; otherwise size animation keeps scaling the
    /// old base.
    /// </summary>
    public void UpdateBaseSize()
    {
        m_rectBase = guiTexture.pixelInset;
    }
    void Start()
    {
        m_bEnable = true;
        if (!guiTexture.enabled)
        {
            guiTexture.enabled = true;
        }
    }


    public override void DestroyIt()
    {
        m_bEnable = false;
        for (int i = 0; i < m_arrayTexture.Length; i++)
        {
            m_arrayTexture[i] = null;
        }
        m_arrayTexture = null;
        m_curveAnimation_Timing = null;
        m_curveAnimation_Size = null;
        m_curveAnimation_Color = null;
        ReleaseGUITexture(guiTexture);
        RemoveIt();
    }

    /// <summary>
    /// Also resets the inset and color to their bases, so a restarted animation does not begin from
    /// the last animated frame.
    /// </summary>
    public void SetAnimationCount(int iAnimation, int iSizeAnimation, int iColorAnimation)
    {
        m_iLoopCount_Animation = iAnimation;
        m_iLoopCount_Animation_Size = iSizeAnimation;
        m_iLoopCount_Animation_Color = iColorAnimation;
        guiTexture.pixelInset = m_rectBase;
        guiTexture.color = m_colorBase;
    }

    void Update()
    {

        if (!m_bEnable)
        {
            return;
        }

        // A positive count drops by one per finished loop, and its effect stops at 0. A negative
        // count is never decremented, so that effect runs forever. The frame that completes a loop
        // only resets the timer and applies nothing.
        m_fTimer += Time.deltaTime;
        if (m_fTimer > m_fLoopTime)
        {
            m_fTimer = 0.0f;
            if (m_iLoopCount_Animation > 0)
            {
                m_iLoopCount_Animation--;
            }
            if (m_iLoopCount_Animation_Size > 0)
            {
                m_iLoopCount_Animation_Size--;
            }
            if (m_iLoopCount_Animation_Color > 0)
            {
                m_iLoopCount_Animation_Color--;
            }

            if (m_bRemoveIt)
            {
                DestroyIt();
            }

            return;
        }
        float fRate = m_fTimer / m_fLoopTime;

         if (m_iLoopCount_Animation > 0 || m_iLoopCount_Animation < 0 )
         {

             // The frame index is the array length times the timing curve value, truncated. With 4
             // textures, a value of 0.6 gives index 2, while 1.0 gives 4, which wraps to 0.
             int iID = (int)(m_arrayTexture.Length * m_curveAnimation_Timing.Evaluate(fRate));
             if (iID >= m_arrayTexture.Length)
             {
                 iID = 0;
             }

             guiTexture.texture = m_arrayTexture[iID];

         }

         if (m_iLoopCount_Animation_Size > 0 || m_iLoopCount_Animation_Size < 0)
        {
            guiTexture.pixelInset = BaseControl.GetMulRect(m_rectBase, m_curveAnimation_Size.Evaluate(fRate));
        }

        if (m_iLoopCount_Animation_Color > 0 || m_iLoopCount_Animation_Color < 0)
        {
            guiTexture.color = m_colorBase * m_curveAnimation_Color.Evaluate(fRate);
        }
    }
}
