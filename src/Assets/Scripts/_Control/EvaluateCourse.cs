/*
 * Picks a point ahead on the course for a boat to steer toward. Evaluate shifts the position
 * forward by one control interval, projects a braking point from speed and target direction, and
 * fails if that point isn't visible. It then walks the next checkpoints along the direction,
 * pushing each crossing into a three-deep stack, and scores the newest entry by checkpoint
 * progress and course width. Init_Data must run before Evaluate, since it sets the intervals and
 * allocates the stacks that later steps write into.
 */
using System;
using UnityEngine;

public class EvaluateCourse {

	public enum	EvaluateState : int
	{
		AllFailed,
		FirstPointSelect,
		Complete,
	}

	public EvaluateState	m_evaluateState;

	public int				m_iBoatType;
	public Vector3			m_vecBasePosition;
	public Vector3			m_vecDirection;
	public Vector3			m_vecBoatVelocity;
	public Vector3			m_vecBrakingpoint;
	public int				m_iCheckPointNo;
	public int				m_iCheckPointCount;
	public float			m_fCheckInterval;
	public float			m_fCheckDistance;
	public float			m_fCheckAngleInterval;
	public float			m_fVelocityAcceleration;

	public Vector3			m_vecSelectPosition;		//	選択した地点
	public float			m_fEvaluatePoint;
	public float			m_fCourseWidth;
	public float			m_fForce;
	public float			m_fCourseAnalysis;

	/// <summary>
	/// These are three-deep stacks: index 0 holds the newest pushed crossing, and older entries
	/// shift toward index 2.
	/// </summary>
	public int[]			Stack_CheckPoint;
	public int[]			Stack_Course;
	public Vector3[]		Stack_Position;

	protected Vector3		vecWork;
	protected Vector3		vecWorkA;
	protected Vector3		vecWorkB;
	protected Vector3		vecWorkDirection;

	protected float			m_fControlTiming;

	public	EvaluateCourse()
	{
	}

	public	void	DestroyIt()
	{
		Stack_CheckPoint	= null;
		Stack_Course		= null;
		Stack_Position		= null;
	}

	public	void	Init_Data(int iBoatType, float fCheckInterval, float fCheckDistance, float fCheckAngleInterval, float fControlTiming)
	{
		m_fControlTiming = fControlTiming;
		m_iBoatType = iBoatType;
		m_fCheckInterval = fCheckInterval;
		m_fCheckDistance = fCheckDistance;
		m_fCheckAngleInterval = fCheckAngleInterval;

		vecWork = new Vector3();
		vecWorkA = new Vector3();
		vecWorkB = new Vector3();
		vecWorkDirection = new Vector3();

		//	a re-init mid-race (level-up) keeps the last selected point as the fallback
		if(Stack_Position != null)	return;

		Stack_CheckPoint	= new int[3];
		Stack_Course		= new int[3];
		Stack_Position		= new Vector3[3];

		Stack_Position[0] = new Vector3();
		Stack_Position[1] = new Vector3();
		Stack_Position[2] = new Vector3();
	}

	//	iLastCheckPoint		最後にすでに通過したチェックポイント
	//	vecBoatVelocity		ボートの速度
	//	vecTargetPosition	目的地
	//	fVelocityAcceleration		ブレーキ時の加速度係数を加味する	1.0未満は1.0として扱う
	public	EvaluateState	Evaluate(int iLastCheckPoint, Vector3 vecBasePosition, Vector3 vecBoatVelocity, Vector3 vecTargetPosition, float fVelocityAcceleration, float fCheckWidth, float fForce, float fCourseAnalysis)
	{
		m_vecBasePosition = vecBasePosition;
		m_vecDirection = vecTargetPosition - vecBasePosition;
		m_vecBoatVelocity = vecBoatVelocity;
		m_fForce = fForce;
		m_fCourseAnalysis = fCourseAnalysis;

		// Predicts where the boat will be at the next control step: a velocity of (10,0,0) with a
		// timing of 0.5 moves the base 5 units.
		m_vecBasePosition += vecBoatVelocity * m_fControlTiming;

		if(fVelocityAcceleration < 1f)
		{
			m_fVelocityAcceleration = 1.0f;
		}
		else
		{
			m_fVelocityAcceleration = fVelocityAcceleration;
		}
		//	ブレーキングポイントを探す
		if(!InitBrakingPoint(fCheckWidth))
		{
			m_evaluateState = EvaluateState.AllFailed;

			return m_evaluateState;
		}

		//	ブレーキング地点からのチェックポイント通過を探す　（ボートの方向） または、レースでの最後に選択したチェックポイント
		m_vecDirection = vecTargetPosition - m_vecBrakingpoint;
		// Keeps the previous selection as the result in case nothing newer gets pushed.
		m_vecSelectPosition = Stack_Position[0];
		m_fEvaluatePoint = 0.0f;

		int			iFindStack = CheckCrossPoint(iLastCheckPoint, fCheckWidth);
		// A count of zero means not even the next checkpoint was crossed within the visible range.
		if(iFindStack < 1)
		{
			m_evaluateState = EvaluateState.AllFailed;

			return m_evaluateState;
		}

		//	スタック内を評価
		Evaluate_InStack(iLastCheckPoint, iFindStack);

		m_evaluateState = EvaluateState.Complete;
		return m_evaluateState;
	}

	//	ブレーキング地点などを取得
	public	bool	InitBrakingPoint(float fCheckWidth)
	{
		float	fBoatResistance;

		fBoatResistance = BoatInformation.g_boatInformation.GetEvaluateRegist(m_iBoatType, m_vecDirection, m_vecBoatVelocity);
		//	ブレーキ地点検出の計算
		//	時速 10m  で 開始地点を 0.9   時速 25m なら開始地点を　0.4のためのチェック地点　となる
		//	制御間隔　0.5秒
		float	fDelayCoefficient = Mathf.Pow(fBoatResistance, 3);
		// With a resistance of 1 and a check interval of 0.5, the coefficient is 1 - 0.125 =
		// 0.875, and higher resistance pulls the braking point closer.
		fDelayCoefficient = 1.0f - fDelayCoefficient * m_fCheckInterval * 0.25f;	//	制御間隔を少し足す
		//	速度が低い時は差を広げる
		float	fWork = 100.0f / m_vecBoatVelocity.magnitude;
		if(fWork > 1.0f)
		{
			fWork = 1.0f;
		}

		vecWork = m_vecBoatVelocity.normalized + (m_vecDirection.normalized * fWork);
		vecWork.Normalize();
		// The length becomes 1.1 times speed times the acceleration factor, so at speed 20 and
		// factor 1 the braking point lies 22 times the coefficient ahead.
		vecWork *= (m_vecBoatVelocity.magnitude * 1.1f) * m_fVelocityAcceleration;
		m_vecBrakingpoint = m_vecBasePosition + (vecWork * fDelayCoefficient);

		// Tests visibility to a point 10% beyond the braking point, giving a margin past it.
		return BaseControl.IsVisibleTarget(m_vecBasePosition, (m_vecBrakingpoint - m_vecBasePosition) * 1.1f + m_vecBasePosition, 5.0f, fCheckWidth);
	}

	//----------------------------
	//		他のスタック処理
	//----------------------------
	private	void StackClear()
	{
		Stack_CheckPoint[0] = 0;
		Stack_CheckPoint[1] = 0;
		Stack_CheckPoint[2] = 0;
		Stack_Course[0] = 0;
		Stack_Course[1] = 0;
		Stack_Course[2] = 0;
	}
	private	void PushStack(int iCheckPoint, int iCourse, Vector3 vecPosition)
	{
		// Shifting down drops the oldest entry at index 2.
		Stack_CheckPoint[2] = Stack_CheckPoint[1];
		Stack_CheckPoint[1] = Stack_CheckPoint[0];
		Stack_CheckPoint[0] = iCheckPoint;

		Stack_Course[2] = Stack_Course[1];
		Stack_Course[1] = Stack_Course[0];
		Stack_Course[0] = iCourse;

		Stack_Position[2] = Stack_Position[1];
		Stack_Position[1] = Stack_Position[0];
		Stack_Position[0] = vecPosition;
	}

	private	int CheckCrossPoint(int iLastCheckPoint, float fCheckWidth)
	{
		StackClear();
		// The search starts three quarters of the way from the shifted base to the braking point.
		return CheckCrossPoint_Inner(iLastCheckPoint, (m_vecBrakingpoint * 0.75f + m_vecBasePosition * 0.25f), m_vecDirection, fCheckWidth);
	}
	private	int CheckCrossPoint_Inner(int iLastCheckPoint, Vector3 vecBasePoint, Vector3 vecDirection, float fCheckWidth)
	{
		int			iCheckCount;
		int			iCourseCount = 0;
		float		fVisibleDistance;

		fVisibleDistance = GetVisibleDistance(vecBasePoint, vecDirection, m_fCheckDistance, fCheckWidth);
		vecWorkDirection = m_vecDirection.normalized * (fVisibleDistance);

		// Searching begins at the checkpoint after the last one already passed.
		MasterControl.g_MasterControl.m_checkPointManage.NextIndex(ref iLastCheckPoint);
		// At most seven consecutive checkpoints are tried. The loop stops at the first one not
		// crossed, or at the first whose crossing lies farther from the braking point than the
		// visible distance.
		for(iCheckCount = 0; iCheckCount < 7; iCheckCount++)
		{
			if(MasterControl.g_MasterControl.m_checkPointManage.m_arrayChekPoint[iLastCheckPoint].GetCrossPoint(vecBasePoint, vecBasePoint + vecWorkDirection, ref iCourseCount, ref vecWork))
			{

				if(Vector3.Distance(m_vecBrakingpoint, vecWork) < fVisibleDistance)
				{
					PushStack(iLastCheckPoint, iCourseCount, vecWork);
					MasterControl.g_MasterControl.m_checkPointManage.NextIndex(ref iLastCheckPoint);
				}
				else
				{
					break;
				}
			}
			else
			{
				break;
			}
		}

		// The count equals the number of pushes, which can exceed three even though the stack
		// holds only the last three.
		return iCheckCount;
	}

	//	スタックの先頭を評価
	private	void Evaluate_InStack(int iLastCheckPoint, int iFindStack)
	{
		// Reads the newest stack entry, which is the farthest checkpoint crossed.
		float	fCourseWidth = MasterControl.g_MasterControl.m_checkPointManage.m_arrayChekPoint[Stack_CheckPoint[0]].m_arrayCourseWidth[Stack_Course[0]];
		m_fCourseWidth = fCourseWidth;
		float	fCheckPointDiff = MasterControl.g_MasterControl.m_checkPointManage.GetCheckPointDiff(iLastCheckPoint, Stack_CheckPoint[0]);
		//	コース幅が狭い所は曲がれる力が必要
		m_vecSelectPosition = Stack_Position[0];
		m_iCheckPointNo = Stack_CheckPoint[0];
		// Progress is weighted by 15, and a narrow course costs more when force is low: a
		// difference of 2, width 1500 and force 0.4 give 30 - 0.5/0.5 = 29.
		m_fEvaluatePoint = fCheckPointDiff * 15.0f - (1.0f - fCourseWidth / 3000.0f) * 1.0f / (0.1f + m_fForce);
	}

	public float GetVisibleDistance(Vector3 vecCenter, Vector3 vecDirection, float fDistance, float fWidth)
	{
		float	fNearWidth = 0.0f;
		float	fFarWidth = 0.0f;
		// The near and far widths from BaseControl are discarded, and only the returned distance
		// is used.
		return BaseControl.GetVisibleDistance(vecCenter, vecDirection, fDistance, fWidth, ref fNearWidth, ref fFarWidth);
	}
}
