/*
 * Places a race HUD guide arrow behind the current target point and, every update interval, aims a
 * child pointer at the checkpoint three steps past the last one passed. UpdateData supplies the
 * target point and direction, and Update redraws the arrow from them each frame. Update also
 * drives the goal marker, which CallLastLaps enables and ResetGoalEffect disables. Outside a race,
 * with the HUD option at 0, or while the camera follows a non-player, the arrow is parked at a far
 * offset from BaseControl.Axis_Z.
 */
using UnityEngine;


public class GuidArrow : MonoBehaviour
{
    public GameObject m_Goal;
    /// <summary>
    /// Single shared instance, assigned in Awake, so other code can reach the arrow without a
    /// reference.
    /// </summary>
    public static GuidArrow g_guidArrow;

    public AnimationCurve m_goalCurve;

	/// <summary>
	/// Seconds between pointer re-aims; a value of 0 is replaced with 0.5 in Start.
	/// </summary>
	public float m_fUpdateInterval;
	public float m_fTimer;
	public float m_fDistance;
    public float m_fHeight;
    
    public int m_iLastCheckPoint;
    public Vector3 m_vecTargetPoint;
    public Vector3 m_vecTargetDirection;
    
	public GameObject m_targetGameObject;
    public Vector3 m_vecTarget;
    
    /// <summary>
    /// Holds the best consecutive-checkpoint count found by the last direction sweep in Update.
    /// </summary>
    public int m_iPassCheckPointCount;
    public bool m_bCallGoalEffect;
    public Vector3 m_vecPosition;
    Vector3 vecLocalMove;

    /// <summary>
    /// Stores the checkpoint data and sets an initial position a distance back along the camera's
    /// forward axis at a fixed height, unless the HUD is off, in which case the arrow is parked
    /// instead.
    /// </summary>
    public void UpdateData(int iLastCheckPoint, Vector3 vecTargetPoint, Vector3 vecTargetDirection)
    {
        if (OptionSetting.g_HUD == 0)
        {
            base.transform.position = BaseControl.GetAddVector3(BaseControl.Axis_Z, 0, -1000f, 0);
            return;
        }

        m_iLastCheckPoint = iLastCheckPoint;
        m_vecTargetPoint = vecTargetPoint;
        m_vecTargetDirection = vecTargetDirection;
        m_vecTargetDirection.y = 0f;
        // Flattened and negated so that Update's -150 factor lands the arrow ahead along the
        // original direction: a direction of (1,0,0) is stored as (-1,0,0) and gives an offset of
        // (150,25,0) from the target point.
        m_vecTargetDirection *= -1f;
        m_vecPosition = m_vecTargetPoint + CameraControl.g_CameraControl.m_cameraObject.transform.forward * -m_fDistance;
        m_vecPosition.y = m_fHeight;
        base.transform.position = m_vecPosition;
    }

    void Awake()
    {
        g_guidArrow = this;
        m_bCallGoalEffect = false;
    }

    void GoalEffectControl()
    {
        if (m_bCallGoalEffect == false)
        {
            return;
        }

        // The marker only shows when four NextIndex steps from the last checkpoint give a smaller
        // index, meaning the steps passed back toward index 0, the checkpoint used as the goal.
        Vector3 vecCross = new Vector3(0, 0, 0);
        int iCheckIndex = m_iLastCheckPoint;
        MasterControl.g_MasterControl.m_checkPointManage.NextIndex(ref iCheckIndex);
        MasterControl.g_MasterControl.m_checkPointManage.NextIndex(ref iCheckIndex);
        MasterControl.g_MasterControl.m_checkPointManage.NextIndex(ref iCheckIndex);
        MasterControl.g_MasterControl.m_checkPointManage.NextIndex(ref iCheckIndex);

        if (m_iLastCheckPoint > iCheckIndex)
        {
            int iCrossIndex = 0;
            // Camera forward scaled by 1000 on x and z and 0 on y gives a flat 1000-unit ray to
            // test against checkpoint 0.
            Vector3 vecTemp = BaseControl.GetMulVector3(CameraControl.g_CameraControl.m_cameraObject.transform.forward, 1000f, 0, 1000);

            if (MasterControl.g_MasterControl.m_checkPointManage.m_arrayChekPoint[0].GetCrossPoint(
                CameraControl.g_CameraControl.m_cameraObject.transform.position,
                CameraControl.g_CameraControl.m_cameraObject.transform.position + vecTemp,
                ref iCrossIndex,
                ref vecCross))
            {

                // Curve input is the hit distance over 1000, raised to the fourth power and scaled
                // by 90: a curve value of 0.5 gives 0.0625 * 90 = 5.625.
                float fTemp = m_goalCurve.Evaluate(Vector3.Distance(CameraControl.g_CameraControl.m_cameraObject.transform.position, vecCross) / 1000f);
                fTemp = fTemp * fTemp;
                fTemp = fTemp * fTemp;
                fTemp = fTemp * 90f;

                // Pushes the marker beyond the crossing by 1.5 times its offset from a point 30
                // below the target point.
                m_Goal.transform.position = vecCross + (vecCross - BaseControl.GetAddVector3(m_vecTargetPoint, 0f, -30f, 0f)) * 1.5f;
                m_Goal.transform.localScale = BaseControl.GetVector3(fTemp, fTemp, fTemp);
                m_Goal.transform.LookAt(BaseControl.GetAddVector3(CameraControl.g_CameraControl.m_cameraObject.transform.position, 0f, 35f, 0f));
            }
        }
    }

    public void CallLastLaps()
    {
        m_bCallGoalEffect = true;
        // Resetting to 0 makes the four-step check count from the start of the checkpoint list.
        m_iLastCheckPoint = 0;
        m_Goal.transform.position = BaseControl.GetAddVector3(BaseControl.Axis_Z, 0, -1000f, 0);
    }

    public void ResetGoalEffect()
    {
        m_bCallGoalEffect = false;
        m_Goal.transform.position = BaseControl.GetAddVector3(BaseControl.Axis_Z, 0f, -1000f, 0f);
    }

    void Start()
	{
        if (m_fUpdateInterval == 0)
        {
            m_fUpdateInterval = 0.5f;
        }

        m_fTimer = 0f;
    }

    void Update()
    {

        if (MasterControl.g_MasterControl.IsInRace() == false)
        {
            vecLocalMove = BaseControl.GetAddVector3(BaseControl.Axis_Z, 0f, -1000f, 0f);
            if (base.transform.position != vecLocalMove)
            {
                base.transform.position = vecLocalMove;
            }

            return;
        }

        if (OptionSetting.g_HUD == 0)
        {
            vecLocalMove = BaseControl.GetAddVector3(BaseControl.Axis_Z, 0f, -1000f, 0f);
            if (base.transform.position != vecLocalMove)
            {
                base.transform.position = vecLocalMove;
            }

            return;
        }

        // A null camera target falls through and the arrow is still drawn.
        if (CameraControl.g_CameraControl.m_bcTarget != null)
        {
            if (CameraControl.g_CameraControl.m_bcTarget.m_bPlayer == false)
            {
                vecLocalMove = BaseControl.GetAddVector3(BaseControl.Axis_Z, 0, -1000f, 0);
                if (base.transform.position != vecLocalMove)
                {
                    base.transform.position = vecLocalMove;
                }

                return;
            }
        }

        // 방향 따라 방향지시선 표시
        base.transform.position = BaseControl.GetAddVector3(m_vecTargetPoint + (m_vecTargetDirection * -150f), 0, 25f, 0);

        GoalEffectControl();

        // The heavier direction sweep below runs once per interval rather than every frame.
        m_fTimer += Time.deltaTime;
        if (m_fUpdateInterval > m_fTimer)
        {
            return;
        }

        m_fTimer = 0f;
        float fAngle;
        int iMaxPass = 0;
        Vector3 vecMaxCrossPoint = new Vector3(0, 0, 1);
        Vector3 vecDirection = new Vector3(0, 0, 1);
        Vector3 vecCrossPoint = new Vector3(0, 0, 1);

        int iPass = 0;
        float fTempAngle = 0f;
        float fSaveAngle = 0f;
        float fDirectionAngle = 0f;

        // Tries 36 headings in 10 degree steps; more checkpoints crossed wins, and on a tie the
        // heading closest to the stored target direction is kept.
        for (fAngle = 0; fAngle < 360; fAngle += 10f)
        {

            iPass = CheckCrossPoint_Inner(m_iLastCheckPoint, m_vecTargetPoint, BaseControl.Roate_AxisY(fAngle, vecDirection), 5, ref vecCrossPoint);

            if (iPass > iMaxPass)
            {
                iMaxPass = iPass;
                vecMaxCrossPoint = vecCrossPoint;
                fSaveAngle = fAngle;
                fDirectionAngle = BaseControl.GetDiffAngle(m_vecTargetDirection, BaseControl.Roate_AxisY(fAngle, vecDirection));
            }
            else if (iPass == iMaxPass)
            {
                fTempAngle = BaseControl.GetDiffAngle(m_vecTargetDirection, BaseControl.Roate_AxisY(fAngle, vecDirection));

                if (fDirectionAngle > fTempAngle)
                {
                    fDirectionAngle = fTempAngle;
                    iMaxPass = iPass;
                    vecMaxCrossPoint = vecCrossPoint;
                    fSaveAngle = fAngle;
                }
            }
        }

        m_iPassCheckPointCount = iMaxPass;

        int iNextCheckPoint = m_iLastCheckPoint;
        MasterControl.g_MasterControl.m_checkPointManage.NextIndex(ref iNextCheckPoint);
        MasterControl.g_MasterControl.m_checkPointManage.NextIndex(ref iNextCheckPoint);
        MasterControl.g_MasterControl.m_checkPointManage.NextIndex(ref iNextCheckPoint);
        // The pointer's aim comes from a point at 0.15 along the checkpoint three steps ahead.
        vecMaxCrossPoint = MasterControl.g_MasterControl.m_checkPointManage.m_arrayChekPoint[iNextCheckPoint].GetPointDataPosition(0.15f);
        // Raises the look point by its horizontal distance from the target point: 30 and 40 units
        // apart on x and z give a lift of 50.
        m_targetGameObject.transform.LookAt(BaseControl.GetAddVector3(vecMaxCrossPoint, 0, Mathf.Sqrt(Mathf.Pow(vecMaxCrossPoint.x - m_vecTargetPoint.x, 2) + Mathf.Pow(vecMaxCrossPoint.z - m_vecTargetPoint.z, 2)), 0));
    }

    /// <summary>
    /// Wraps BaseControl.GetVisibleDistance, discarding its left and right outputs.
    /// </summary>
    public float GetVisibleDistance(Vector3 vecCenter, Vector3 vecDirection, float fDistance, float fWidth)
    {
        float fLeft = 0;
        float fRight = 0;

        return BaseControl.GetVisibleDistance(vecCenter, vecDirection, fDistance, fWidth, ref fLeft, ref fRight);
    }

    /// <summary>
    /// Counts how many checkpoints in a row, starting after iLastCheckPoint, an 800-unit ray from
    /// vecBasePoint crosses, stopping at the first miss and returning at most 7.
    /// </summary>
    private int CheckCrossPoint_Inner(int iLastCheckPoint, Vector3 vecBasePoint, Vector3 vecDirection, float fCheckWidth, ref Vector3 vecCrossPoint)
    {
        int i = 0;
        int iOutIndex = 0;
        int iPass = 0;

        float fTemp = 0f;
        float fAngle = 0f;

        vecDirection *= 800f;

        // Steps past the last passed checkpoint so the count begins with the next one.
        MasterControl.g_MasterControl.m_checkPointManage.NextIndex(ref iLastCheckPoint);
        for (i = 0; i < 7; i++)
        {
            if (MasterControl.g_MasterControl.m_checkPointManage.m_arrayChekPoint[iLastCheckPoint].GetCrossPoint(
                vecBasePoint,
                vecBasePoint + vecDirection,
                ref iOutIndex,
                ref vecCrossPoint) == true)
            {
                MasterControl.g_MasterControl.m_checkPointManage.NextIndex(ref iLastCheckPoint);
                iPass += 1;
            }
            else
            {
                break;
            }
        }

        return iPass;
    }
}
