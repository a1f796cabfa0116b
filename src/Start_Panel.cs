/*
 * Runs the start countdown panel. It shows a number image each second, starts the race on the
 * third step, and removes itself one second later. Between steps it animates the panel's colour
 * and size from curves, relative to the colour and pixel inset saved in Awake.
 */
using UnityEngine;

public class Start_Panel : DestroyerIt
{
    //Members
    public Texture[] m_arrayTexture;

    public float m_fTimer;
    /// <summary>
    /// 0 is the first second before any image swap. Steps 1–2 show count images, 3 is the go step,
    /// and 4 ends the panel.
    /// </summary>
    public int m_iCurrentMode;

    public AnimationCurve m_curveColor_Normal;
    public AnimationCurve m_curveSize_Normal;
    public AnimationCurve m_curveColor_Finish;
    public AnimationCurve m_curveSize_Finish;

    //Work
    protected bool m_bEnable;
    protected Color m_colorBase;
    /// <summary>
    /// Original pixel inset, kept so that each curve scales from the base size rather than from the
    /// previous frame.
    /// </summary>
    protected Rect m_rectBase;

    private void Awake()
    {
        m_bEnable = true;
        m_colorBase = new Color(0.5f, 0.5f, 0.5f, 1f);
        m_rectBase = guiTexture.pixelInset;
        SoundManage.CallButtonSound(SoundManage.GUISound.CountDown, new Vector3(0.5f, 0.5f, 0));
    }

    public void StartRace ()
    {
        m_fTimer = 0;
        m_iCurrentMode = 0;
    }

    /// <summary>
    /// Clearing m_bEnable stops Update, so no later frame runs on the released texture array.
    /// </summary>
    public override void DestroyIt()
    {
        for(int i = 0; i < m_arrayTexture.Length; i++)
        {
            m_arrayTexture[i] = null;
        }
        m_arrayTexture = null;
        m_bEnable = false;
        base.DestroyIt();
    }

    //Work
    private void EndPanel()
    {
        DestroyIt();
    }

	// Update is called once per frame
	void Update ()
    {
        if (!m_bEnable) { return; }

        m_fTimer += Time.deltaTime;

        if(m_fTimer > 1f)
        {
            m_iCurrentMode++; 
            // Subtracts one second instead of resetting to zero, so the leftover time carries into
            // the next step.
            m_fTimer -= 1f;
            //FinishGO Cric
            if(m_iCurrentMode == 3)
            {
                MasterControl.g_MasterControl.StartRace();
              
                // The go step shows m_arrayTexture[2], so the array needs at least three entries.
                guiTexture.texture = m_arrayTexture[m_iCurrentMode - 1];
                SoundManage.CallButtonSound(SoundManage.GUISound.CountDownGo, new Vector3(0.5f, 0.5f, 0));
            }
            //Finish Panel Work
            else if(m_iCurrentMode == 4)
            {
                EndPanel();
            }
            //Change Image
            else
            {
                SoundManage.CallButtonSound(SoundManage.GUISound.CountDown, new Vector3(0.5f, 0.5f, 0));
                guiTexture.texture = m_arrayTexture[m_iCurrentMode - 1];
            }

        }
        else
        {
			// Between steps, the timer runs from 0 to 1, so the curves are read over that range.
			// The go step uses the finish curves.
			if (m_iCurrentMode == 3)
			{
				guiTexture.color = m_colorBase * m_curveColor_Finish.Evaluate(m_fTimer);
				guiTexture.pixelInset = BaseControl.GetMulRect(m_rectBase, m_curveSize_Finish.Evaluate(m_fTimer));
			}
			else
			{
				guiTexture.color = m_colorBase * m_curveColor_Normal.Evaluate(m_fTimer);
				guiTexture.pixelInset = BaseControl.GetMulRect(m_rectBase, m_curveSize_Normal.Evaluate(m_fTimer));
			}
        }
	}
}
