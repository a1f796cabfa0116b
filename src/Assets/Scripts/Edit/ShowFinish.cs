/*
 * Animates a GUITexture from a base rectangle and colour towards a target rectangle and colour
 * over m_fTimerLimit seconds, then removes itself. Start scales both rectangles for the screen and
 * enables the object. Each Update adds frame time and calls ChangeShape, which samples three
 * curves at the elapsed fraction so position, size and colour each blend at their own pace. When
 * the time is used up, EndFinish switches a league race to its result mode, with pause forced on
 * during the switch, and destroys the object.
 */
using UnityEngine;

public class showFinish : DestroyerIt
{
    public float m_fTimerLimit;                         //タイマーリミット
    public AnimationCurve m_curvePosition;              //座標カーブ
    public AnimationCurve m_curveColor;                 //色カーブ
    public AnimationCurve m_curveSize;                  //サイズカーブ

    public Rect m_rectBase;                             //初期状態
    public Rect m_rectTarget;                           //目標状態

    public Color m_colorBase;                           //初期状態
    public Color m_colorTarget;                         //目標状態

    /// <summary>
    /// Elapsed seconds, starting from the field default and compared against m_fTimerLimit in
    /// Update.
    /// </summary>
    protected float m_fTimer;                           //経過時間 
    protected Rect rectWork;                            //作業用矩形
    /// <summary>
    /// Update does nothing while this is false; EndFinish clears it so the end step is not repeated
    /// on later frames.
    /// </summary>
    protected bool m_bEnable;                           //可動状態

    void Start()
    {
        //解像度が縮小の場合の補正
        m_rectBase = BaseControl.ScreenSize(m_rectBase);
        m_rectTarget = BaseControl.ScreenSize(m_rectTarget);

        m_bEnable = true;
    }

    //経過時間に応じて形状と色を更新
    void ChangeShape()
    {
        //補正を計算
        float ffSize = m_curveSize.Evaluate(m_fTimer / m_fTimerLimit);
        float ffPosition = m_curvePosition.Evaluate(m_fTimer / m_fTimerLimit);
        float ffColor = m_curveColor.Evaluate(m_fTimer / m_fTimerLimit);
        
        //座標
        rectWork.x = m_rectBase.x * (1.0f - ffPosition) + m_rectTarget.x * ffPosition;
        rectWork.y = m_rectBase.y * (1.0f - ffPosition) + m_rectTarget.y * ffPosition;

        //サイズ
        rectWork.width = m_rectBase.width * (1.0f - ffSize) + m_rectTarget.width * ffSize;
        rectWork.height = m_rectBase.height * (1.0f - ffSize) + m_rectTarget.height * ffSize;

        //描画矩形に反映
        guiTexture.pixelInset = rectWork;

        //色にも反映
        guiTexture.color = m_colorBase * (1.0f - ffColor) + m_colorTarget * ffColor;
    }

    //終了時処理
    void EndFinish()
    {
        if (MasterControl.g_MasterControl.m_runMode == MasterControl.RunMode.Mode_Race_League_Race)
        {
            // The pause flag is saved, forced on while the run mode changes, then put back so the
            // earlier pause setting survives the switch.
            bool bPause = BaseControl.bPause;
            BaseControl.Pause(true);
            MasterControl.g_MasterControl.ChangeRunMode(MasterControl.RunMode.Mode_Race_League_RaceResult);
            BaseControl.Pause(bPause);
        }
        m_bEnable = false;
        DestroyIt();
    }

    //削除
    public override void DestroyIt(){
        base.DestroyIt();
    }

    void Update()
    {
        if (!m_bEnable)
        {
            return;
        }

        // The limit is checked before deltaTime is added, so one more ChangeShape runs past the
        // limit and EndFinish follows on the next frame.
        if (m_fTimer < m_fTimerLimit)
        {
            m_fTimer += Time.deltaTime;
            ChangeShape();
        }
        else
        {
            EndFinish();
        }
    }
}
