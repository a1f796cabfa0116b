/*
 * Drives one computer-controlled boat by turning its own timers into throttle, turn and boost
 * inputs for a BoatController. Update_AI runs every frame and keeps two timers. The control timer
 * fires DoBoatControl, which steers toward m_vecNextTargetPosition or away from close obstacles
 * and then sets throttle and boost in EvaluateThrottlePoint. The recheck timer fires
 * DoCheckCourse, which sweeps candidate targets through two EvaluateCourse buffers and keeps
 * whichever scores higher. Character parameters set the timings, search distance and angle step,
 * and lap and crash feedback from PassChekPoint and HitCollision can refresh them or force a new
 * search. m_boatControl must be assigned and Init_AI called before Update_AI.
 */
using System;
using UnityEngine;

/// <summary>
/// Per-boat AI state. Nearly every method reads m_boatControl's body and character parameters, so
/// the reference must stay valid until DestroyIt.
/// </summary>
public class AI_Control
{
	public BoatController m_boatControl;
	public int m_iCharacterID;
	/// <summary>
	/// Seconds between control decisions. UpdateAIParams derives it from m_fControl and then scales
	/// it by 0.75.
	/// </summary>
	protected float m_fControlTiming;
	/// <summary>
	/// Seconds between course searches. UpdateAIParams derives it from m_fCourseAnalysis and then
	/// scales it by 0.75.
	/// </summary>
	protected float m_fReCheckCourseTiming;
	protected float m_fSearchDistance;
	protected float m_fSearchAngleInterval;
	/// <summary>
	/// Speed factor clamped to [0.1, 4] by CalucBaseParam. A higher value narrows the Normal and
	/// CheckPoint search arcs.
	/// </summary>
	protected float m_fSpeedPoint;
	/// <summary>
	/// Predicted position after the stabilizing time, written by CalucBrakingPoint and read by the
	/// obstacle and traffic checks.
	/// </summary>
	protected Vector3 m_vecBrakingPoint;
	protected Vector3 m_vecNextTargetPosition;
	/// <summary>
	/// Scratch vectors that any method may overwrite, so their contents must not be relied on
	/// across calls.
	/// </summary>
	protected Vector3 vecWorkA;
	protected Vector3 vecWorkB;
	protected Vector3 vecWorkC;
	protected AI_Control.ControlMode m_controlMode;
	/// <summary>
	/// Both timers accumulate Time.deltaTime. Passing the interval triggers the action and
	/// subtracts the interval, so a negative value postpones the next action.
	/// </summary>
	protected float m_fTimer_Control;
	protected float m_fTimer_Recheck;
	protected float m_fLastVelocity;
	/// <summary>
	/// Two evaluators. m_iEvaluateCurrentIndex marks the one whose selected position is steered
	/// toward, and m_iEvaluateSubIndex marks the scratch one for new candidates. The two indices
	/// always hold 0 and 1 in some order.
	/// </summary>
	protected EvaluateCourse[] m_evaluateCourse;
	protected int m_iEvaluateCurrentIndex;
	protected int m_iEvaluateSubIndex;
	/// <summary>
	/// Number of consecutive searches that returned the same target. Values above 1 widen the next
	/// search.
	/// </summary>
	protected int m_iLastCheckPointCount;
	protected Vector3 m_vecLastTargetPoint;
	protected Vector3 m_vecLastPosition;
	/// <summary>
	/// Seconds the boat has moved no more than 2 units per frame while not frozen. Above 5 it
	/// triggers the reverse manoeuvre.
	/// </summary>
	protected float m_fLockTime;
	protected float m_fNowControl_LR;
	protected float m_fNowControl_Throttle;
	protected float m_fNowControl_Boost;
	protected float m_fLastControl_LR;
	protected float m_fLastControl_Throttle;
	protected float m_fLastControl_Boost;
	/// <summary>
	/// True when the last control step turned away from a close obstacle. While true, Update_AI
	/// does not clear the turn input.
	/// </summary>
	protected bool m_bCautation;
	/// <summary>
	/// Throttle multiplier taken from stage data at each checkpoint-style search.
	/// EvaluateThrottlePoint can raise it when another boat is close, and it keeps that increase
	/// until the next such search.
	/// </summary>
	protected float m_fCheckPointThrottlePoint;
	protected float m_fSkills_StartCharge;
	protected float m_fSkills_LastCharge;
	private float fTotalCrash;
	private float fLapTimeAve;
	private float fTotalLap;
	private int iCountofCheckPointClear;
	/// <summary>
	/// Ring buffers of the last 3 lap times and the last 10 crash counts. Their write indices wrap
	/// to 0.
	/// </summary>
	private float[] timeBack;
	private float[] CrashBack;
	private int itimeBackIndex;
	private int iCrashIndex;
	/// <summary>
	/// Last target read from stored lap data, so an identical target is not evaluated again.
	/// </summary>
	private int fromAIDatas_iLastTargetCheckPoint;
	private float fromAIDatas_fTargetPosition;
	private float fLastTime;
	/// <summary>
	/// While positive, Update_AI skips control decisions and only runs course searches, keeping the
	/// reverse inputs set when the lock was detected.
	/// </summary>
	private float fReverseTime;

	public AI_Control()
	{
	}

	/// <summary>
	/// Releases both evaluators and the boat reference. It requires that Init_AI has run, because
	/// it dereferences m_evaluateCourse.
	/// </summary>
	public void DestroyIt()
	{
		for (int i = 0; i < this.m_evaluateCourse.Length; i++)
		{
			this.m_evaluateCourse[i].DestroyIt();
			this.m_evaluateCourse[i] = null;
		}
		this.m_evaluateCourse = null;
		this.m_boatControl = null;
	}

	public float GetTimeInterval_Control()
	{
		return this.m_fControlTiming;
	}

	public float GetTimeInterval_Analysis()
	{
		return this.m_fReCheckCourseTiming;
	}

	/// <summary>
	/// Lowers the control timer by the current recheck timer value, which postpones the first
	/// control decision. For example, with a recheck value of 0.4, a control timer at 0 starts at
	/// -0.4.
	/// </summary>
	public void StartBoatTiming()
	{
		this.m_fTimer_Control -= this.m_fTimer_Recheck;
	}

	/// <summary>
	/// Clears race data and creates both evaluators before UpdateAIParams, which calls Init_Data on
	/// them.
	/// </summary>
	private void Init_AIParams()
	{
		this.m_boatControl.m_characterParam.ResetRaceData();
		this.m_evaluateCourse = new EvaluateCourse[2];
		this.m_evaluateCourse[0] = new EvaluateCourse();
		this.m_evaluateCourse[1] = new EvaluateCourse();
		this.UpdateAIParams();
		this.m_iEvaluateCurrentIndex = 0;
		this.m_iEvaluateSubIndex = 1;
		this.m_vecLastTargetPoint = new Vector3();
		this.m_iLastCheckPointCount = 0;
		this.m_bCautation = false;
		this.m_vecLastPosition = new Vector3();
		this.m_fSkills_StartCharge = 0f;
		this.m_fSkills_LastCharge = 0f;
	}

	/// <summary>
	/// Rebuilds the timings from the character parameters. With m_fControl 0.5, the control
	/// interval is 0.08 + 0.5 * 0.35 = 0.255. With m_fCourseAnalysis 1, the recheck interval is
	/// 0.5, the search distance 3000 and the angle step 10. With analysis 0 these become 3.2, 1500
	/// and 25.
	/// </summary>
	private void UpdateAIParams()
	{
		this.m_boatControl.m_characterParam.Formalize();
		this.m_boatControl.m_characterParam.StartNewRace();
		this.m_fControlTiming = 0.08f + (1f - this.m_boatControl.m_characterParam.m_fControl) * 0.35f;
		this.m_fReCheckCourseTiming = 0.5f + (1f - this.m_boatControl.m_characterParam.m_fCourseAnalysis) * 2.7f;
		// Starts the recheck timer short of a full interval by a control-dependent amount plus a
		// random 0.05 to 0.1, so the next search comes after only that gap.
		this.m_fTimer_Recheck = this.m_fReCheckCourseTiming - ((1f - this.m_boatControl.m_characterParam.m_fControl) * 0.3f + UnityEngine.Random.Range(0.05f, 0.1f));
		// Uses the recheck value just set, pushing the control timer negative by 1.5 times it.
		this.m_fTimer_Control -= this.m_fTimer_Recheck * 1.5f;
		this.m_fSearchDistance = 3000f - (1f - this.m_boatControl.m_characterParam.m_fCourseAnalysis) * 1500f;
		this.m_fSearchAngleInterval = 25f - 15f * this.m_boatControl.m_characterParam.m_fCourseAnalysis;
		// Both evaluators receive the intervals before the 0.75 scaling below, while this class
		// runs its own timers 25% shorter.
		this.m_evaluateCourse[0].Init_Data(this.m_boatControl.m_iBoatType, this.m_fReCheckCourseTiming, this.m_fSearchDistance, this.m_fSearchAngleInterval, this.m_fControlTiming);
		this.m_evaluateCourse[1].Init_Data(this.m_boatControl.m_iBoatType, this.m_fReCheckCourseTiming, this.m_fSearchDistance, this.m_fSearchAngleInterval, this.m_fControlTiming);
		this.m_fControlTiming *= 0.75f;
		this.m_fReCheckCourseTiming *= 0.75f;
	}

	/// <summary>
	/// Init_AIParams must run first, because it allocates the evaluators that UpdateAIParams
	/// configures.
	/// </summary>
	public void Init_AI()
	{
		this.Init_AIParams();
		this.m_vecNextTargetPosition = new Vector3();
		this.m_vecBrakingPoint = new Vector3();
		this.vecWorkA = new Vector3();
		this.vecWorkB = new Vector3();
		this.vecWorkC = new Vector3();
		this.m_fNowControl_LR = 0f;
		this.m_fNowControl_Throttle = 0f;
		this.m_fNowControl_Boost = 0f;
		// Until the first search, the boat aims at a point 1000 units straight ahead.
		this.m_vecNextTargetPosition = this.m_boatControl.m_currentBody.transform.position + this.m_boatControl.m_currentBody.transform.forward * 1000f;
		this.m_controlMode = AI_Control.ControlMode.FullMode;
		this.timeBack = new float[3];
		this.CrashBack = new float[10];
		// Sets the timer above the interval, so the first Update_AI call runs a course search
		// immediately.
		this.m_fTimer_Recheck = this.m_fReCheckCourseTiming + 0.1f;
	}

	/// <summary>
	/// Returns the reversed surface-forward vector, stretched to the search distance and rotated
	/// about Y by fAngle through BaseControl.Roate_AxisY.
	/// </summary>
	private Vector3 GetRotatedForward(float fAngle)
	{
		return BaseControl.Roate_AxisY(fAngle, -this.m_boatControl.GetSurfeceFoward() * this.m_fSearchDistance);
	}

	/// <summary>
	/// Blends surface-forward with the velocity direction, weighting velocity by speed / 150. At
	/// speed 300 the weight is 2, so the vector is (forward + 2 * dir) / 3, negated, scaled by half
	/// the search distance and then rotated.
	/// </summary>
	private Vector3 GetRotatedForwardAndVector(float fAngle)
	{
		float fSpeedRate = this.m_boatControl.m_currentBody.velocity.magnitude / 150f;
		return BaseControl.Roate_AxisY(fAngle, -(this.m_boatControl.GetSurfeceFoward() + fSpeedRate * this.m_boatControl.m_currentBody.velocity.normalized) / (1f + fSpeedRate) * this.m_fSearchDistance * 0.5f);
	}

	/// <summary>
	/// Called when a checkpoint is passed. It can start a checkpoint search, records checkpoint
	/// data only during a race, and counts a lap only at checkpoint 0.
	/// </summary>
	public void PassChekPoint(int iCheckPoint, int iCrashCount, float fTime)
	{
		// Passing the checkpoint just before the current target's checkpoint starts an immediate
		// search with CheckPoint settings.
		if (MasterControl.g_MasterControl.m_checkPointManage.PrevIndex(this.m_evaluateCourse[this.m_iEvaluateCurrentIndex].m_iCheckPointNo) == iCheckPoint)
		{
			this.DoCheckCourse(AI_Control.FindNextPointType.CheckPoint);
		}
		if (!MasterControl.g_MasterControl.IsInRace())
		{
			return;
		}
		this.m_boatControl.m_characterParam.SetLastCheckPointData(this.m_boatControl.m_iLastPassCheckPoint, this.m_boatControl.m_iLastPassCourse, this.m_evaluateCourse[this.m_iEvaluateCurrentIndex].m_iCheckPointNo, MasterControl.g_MasterControl.m_checkPointManage.m_arrayChekPoint[iCheckPoint].GetPointData(this.m_evaluateCourse[this.m_iEvaluateCurrentIndex].m_vecSelectPosition), Vector3.Distance(this.m_boatControl.m_currentBody.transform.position, this.m_vecNextTargetPosition));
		// A lap is counted only at checkpoint 0 with fTime above 5.
		if (iCheckPoint == 0 && fTime > 5f)
		{
			this.CrashBack[this.iCrashIndex] = iCrashCount;
			this.iCrashIndex++;
			if (this.iCrashIndex >= this.CrashBack.Length)
			{
				this.iCrashIndex = 0;
			}
			this.timeBack[this.itimeBackIndex] = fTime;
			this.itimeBackIndex++;
			if (this.itimeBackIndex >= this.timeBack.Length)
			{
				this.itimeBackIndex = 0;
			}
			this.m_boatControl.m_characterParam.EvaluateLaps(fTime, iCrashCount);
			this.fTotalCrash += iCrashCount;
			this.fTotalLap += 1f;
			this.fLapTimeAve += fTime;
			// A level-up recomputes all timings and search ranges through UpdateAIParams, which
			// also resets the control and recheck timers' phase.
			int iLevelUpCount = this.m_boatControl.m_characterParam.LevelUpCheck();
			if (iLevelUpCount > 0)
			{
				this.UpdateAIParams();
			}
		}
	}

	/// <summary>
	/// Ground hits are recorded against the last passed checkpoint and course. Every collision then
	/// triggers a wide Crash search.
	/// </summary>
	public void HitCollision(bool bEarth)
	{
		if (bEarth)
		{
			this.m_boatControl.m_characterParam.m_arrayStageParam[MasterControl.g_MasterControl.m_checkPointManage.m_iStageNo].Crash(this.m_boatControl.m_iLastPassCheckPoint, this.m_boatControl.m_iLastPassCourse);
		}
		this.DoCheckCourse(AI_Control.FindNextPointType.Crash);
	}

	/// <summary>
	/// Acts only on a Complete evaluation. If the scratch evaluator scored strictly higher, the
	/// indices swap, so ties keep the current target and the old current becomes the next scratch.
	/// </summary>
	private void SwapCheckTargetInformation(EvaluateCourse.EvaluateState evaluateState)
	{
		if (evaluateState != EvaluateCourse.EvaluateState.Complete)
		{
			return;
		}
		if (this.m_evaluateCourse[this.m_iEvaluateSubIndex].m_fEvaluatePoint > this.m_evaluateCourse[this.m_iEvaluateCurrentIndex].m_fEvaluatePoint)
		{
			if (this.m_iEvaluateCurrentIndex == 0)
			{
				this.m_iEvaluateCurrentIndex = 1;
				this.m_iEvaluateSubIndex = 0;
			}
			else
			{
				this.m_iEvaluateCurrentIndex = 0;
				this.m_iEvaluateSubIndex = 1;
			}
		}
	}

	/// <summary>
	/// Evaluates the target stored for lap slot iBestLapIndex at the last passed checkpoint into
	/// evaluator iEvaluateTarget. It returns false when no data exists, when the target equals the
	/// previous lookup, or when the evaluation does not complete.
	/// </summary>
	private bool SearchCurrentEvaluateDatafromAIDatas(int iBestLapIndex, int iEvaluateTarget)
	{
		if (!this.m_boatControl.m_characterParam.IsCheckPointData(iBestLapIndex, this.m_boatControl.m_iLastPassCheckPoint, this.m_boatControl.m_iLastPassCourse))
		{
			return false;
		}
		int iTargetCheckPoint = 0;
		float fTargetPosition = 0f;
		this.m_boatControl.m_characterParam.GetCheckPointData(iBestLapIndex, this.m_boatControl.m_iLastPassCheckPoint, ref iTargetCheckPoint, ref fTargetPosition);
		this.vecWorkB = MasterControl.g_MasterControl.m_checkPointManage.m_arrayChekPoint[iTargetCheckPoint].GetPointDataPosition(fTargetPosition);
		// The cache is shared across all lap slots, so consecutive slots holding the same target
		// are evaluated only once.
		if (iTargetCheckPoint == this.fromAIDatas_iLastTargetCheckPoint && this.fromAIDatas_fTargetPosition == fTargetPosition)
		{
			return false;
		}
		this.fromAIDatas_iLastTargetCheckPoint = iTargetCheckPoint;
		this.fromAIDatas_fTargetPosition = fTargetPosition;
		// The speed ratio divides by the last recorded speed plus 0.0001, so a stop at the last
		// search gives a very large ratio instead of a division by zero.
		if (this.m_evaluateCourse[iEvaluateTarget].Evaluate(this.m_boatControl.m_iLastPassCheckPoint, this.m_boatControl.m_currentBody.transform.position, this.m_boatControl.m_currentBody.velocity, this.vecWorkB, this.m_boatControl.m_currentBody.velocity.magnitude / (this.m_fLastVelocity + 0.0001f), this.m_boatControl.m_characterParam.GetSaftyWidth(), this.m_boatControl.m_characterParam.m_fType_Force, this.m_boatControl.m_characterParam.m_fCourseAnalysis) == EvaluateCourse.EvaluateState.Complete)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Full search used at checkpoints and on the normal timer. It scores straight ahead first,
	/// then stored lap targets, then a symmetric fan of angles, and finally sets
	/// m_fCheckPointThrottlePoint for the next two checkpoints.
	/// </summary>
	private void FindTargetInformationforCheckPoint(float fSearchArea, float fIntervalBase, float fIntervalLevel)
	{
		// For example, a base of 10, analysis 0.5 and level 8.5 give a starting step of 10 + 0.5 *
		// 8.5 = 14.25.
		float fAngleInterval = fIntervalBase + (1f - this.m_boatControl.m_characterParam.m_fCourseAnalysis) * fIntervalLevel;
		// When stopped, the facing direction replaces velocity, because a zero vector cannot be
		// normalized into a direction.
		if (this.m_boatControl.m_currentBody.velocity.magnitude == 0f)
		{
			this.vecWorkA = this.m_boatControl.m_currentBody.transform.forward;
		}
		else
		{
			this.vecWorkA = this.m_boatControl.m_currentBody.velocity;
		}
		this.vecWorkA.Normalize();
		this.vecWorkA *= this.m_fSearchDistance;
		EvaluateCourse.EvaluateState evaluateState = this.m_evaluateCourse[this.m_iEvaluateCurrentIndex].Evaluate(this.m_boatControl.m_iLastPassCheckPoint, this.m_boatControl.m_currentBody.transform.position, this.m_boatControl.m_currentBody.velocity, this.m_boatControl.m_currentBody.transform.position + this.vecWorkA, this.m_boatControl.m_currentBody.velocity.magnitude / (this.m_fLastVelocity + 0.0001f), this.m_boatControl.m_characterParam.GetSaftyWidth(), this.m_boatControl.m_characterParam.m_fType_Force, this.m_boatControl.m_characterParam.m_fCourseAnalysis);
		float fEvaluatePoint = this.m_evaluateCourse[this.m_iEvaluateCurrentIndex].m_fEvaluatePoint;
		// Raises the straight-ahead score by 5%, so a candidate has to beat it by more than that
		// to win a swap.
		this.m_evaluateCourse[this.m_iEvaluateCurrentIndex].m_fEvaluatePoint = fEvaluatePoint * 1.05f;
		for (int i = 0; i < this.m_boatControl.m_characterParam.m_arrayStageParam[MasterControl.g_MasterControl.m_checkPointManage.m_iStageNo].m_arrayCheckPointData.Length; i++)
		{
			if (this.SearchCurrentEvaluateDatafromAIDatas(i, this.m_iEvaluateSubIndex))
			{
				this.SwapCheckTargetInformation(EvaluateCourse.EvaluateState.Complete);
			}
		}
		float fAngle = 0f;
		float fSaftyControl = 1.05f;
		// With a step of 14.25, the first pass evaluates angle 0 on both sides. The step then
		// becomes 16.39, giving 16.39, then 35.24 after a step of 18.85, until the angle reaches
		// fSearchArea.
		while (fAngle < fSearchArea)
		{
			fAngleInterval *= 1.15f;
			evaluateState = this.m_evaluateCourse[this.m_iEvaluateSubIndex].Evaluate(this.m_boatControl.m_iLastPassCheckPoint, this.m_boatControl.m_currentBody.transform.position, this.m_boatControl.m_currentBody.velocity, this.m_boatControl.m_currentBody.transform.position + BaseControl.Roate_AxisY(fAngle, this.vecWorkA), this.m_boatControl.m_currentBody.velocity.magnitude / (this.m_fLastVelocity + 0.0001f), this.m_boatControl.m_characterParam.GetSaftyWidth(), this.m_boatControl.m_characterParam.m_fType_Force, this.m_boatControl.m_characterParam.m_fCourseAnalysis);
			// Each pair is weighted by a factor that starts at 1.05 and shrinks by 0.955 per pass
			// (1.05, 1.0028, 0.9576 and so on), so wider angles need better raw scores to win.
			this.m_evaluateCourse[this.m_iEvaluateSubIndex].m_fEvaluatePoint *= fSaftyControl;
			this.SwapCheckTargetInformation(evaluateState);
			evaluateState = this.m_evaluateCourse[this.m_iEvaluateSubIndex].Evaluate(this.m_boatControl.m_iLastPassCheckPoint, this.m_boatControl.m_currentBody.transform.position, this.m_boatControl.m_currentBody.velocity, this.m_boatControl.m_currentBody.transform.position + BaseControl.Roate_AxisY(-fAngle, this.vecWorkA), this.m_boatControl.m_currentBody.velocity.magnitude / (this.m_fLastVelocity + 0.0001f), this.m_boatControl.m_characterParam.GetSaftyWidth(), this.m_boatControl.m_characterParam.m_fType_Force, this.m_boatControl.m_characterParam.m_fCourseAnalysis);
			this.m_evaluateCourse[this.m_iEvaluateSubIndex].m_fEvaluatePoint *= fSaftyControl;
			this.SwapCheckTargetInformation(evaluateState);
			fSaftyControl *= 0.955f;
			fAngle += fAngleInterval;
		}
		// Looks up the next and next-after checkpoints through NextIndex, along with the course
		// nearest the boat on each, to query the stage throttle point.
		int iNextCheckPoint = this.m_boatControl.m_iLastPassCheckPoint;
		MasterControl.g_MasterControl.m_checkPointManage.NextIndex(ref iNextCheckPoint);
		int iNextNextCheckPoint = iNextCheckPoint;
		MasterControl.g_MasterControl.m_checkPointManage.NextIndex(ref iNextNextCheckPoint);
		int iNextCourse = MasterControl.g_MasterControl.m_checkPointManage.m_arrayChekPoint[iNextCheckPoint].SearchCourseFromPosition(this.m_boatControl.m_currentBody.transform.position);
		int iNextNextCourse = MasterControl.g_MasterControl.m_checkPointManage.m_arrayChekPoint[iNextNextCheckPoint].SearchCourseFromPosition(this.m_boatControl.m_currentBody.transform.position);
		this.m_fCheckPointThrottlePoint = this.m_boatControl.m_characterParam.m_arrayStageParam[MasterControl.g_MasterControl.m_checkPointManage.m_iStageNo].GetDistancePoint(this.m_boatControl.m_characterParam.m_fType_Force, Vector3.Distance(this.m_boatControl.m_currentBody.transform.position, this.m_evaluateCourse[this.m_iEvaluateCurrentIndex].m_vecSelectPosition), this.m_boatControl.m_iLastPassCheckPoint, this.m_boatControl.m_iLastPassCourse, iNextCheckPoint, iNextCourse, iNextNextCheckPoint, iNextNextCourse);
	}

	/// <summary>
	/// Same fan search without the straight-ahead bonus, stored lap data, angle weighting or
	/// throttle update. Crash searches use it, so m_fCheckPointThrottlePoint keeps its last value.
	/// </summary>
	private void FindTargetInformation(float fSearchArea, float fIntervalBase, float fIntervalLevel)
	{
		float fAngle = 0f;
		float fAngleInterval = fIntervalBase + (1f - this.m_boatControl.m_characterParam.m_fCourseAnalysis) * fIntervalLevel;
		if (this.m_boatControl.m_currentBody.velocity.magnitude == 0f)
		{
			this.vecWorkA = this.m_boatControl.m_currentBody.transform.forward;
		}
		else
		{
			this.vecWorkA = this.m_boatControl.m_currentBody.velocity;
		}
		this.vecWorkA.Normalize();
		this.vecWorkA *= this.m_fSearchDistance;
		EvaluateCourse.EvaluateState evaluateState = this.m_evaluateCourse[this.m_iEvaluateCurrentIndex].Evaluate(this.m_boatControl.m_iLastPassCheckPoint, this.m_boatControl.m_currentBody.transform.position, this.m_boatControl.m_currentBody.velocity, this.m_boatControl.m_currentBody.transform.position + this.vecWorkA, this.m_boatControl.m_currentBody.velocity.magnitude / (this.m_fLastVelocity + 0.0001f), this.m_boatControl.m_characterParam.GetSaftyWidth(), this.m_boatControl.m_characterParam.m_fType_Force, this.m_boatControl.m_characterParam.m_fCourseAnalysis);
		while (fAngle < fSearchArea)
		{
			fAngleInterval *= 1.15f;
			evaluateState = this.m_evaluateCourse[this.m_iEvaluateSubIndex].Evaluate(this.m_boatControl.m_iLastPassCheckPoint, this.m_boatControl.m_currentBody.transform.position, this.m_boatControl.m_currentBody.velocity, this.m_boatControl.m_currentBody.transform.position + BaseControl.Roate_AxisY(fAngle, this.vecWorkA), this.m_boatControl.m_currentBody.velocity.magnitude / (this.m_fLastVelocity + 0.0001f), this.m_boatControl.m_characterParam.GetSaftyWidth(), this.m_boatControl.m_characterParam.m_fType_Force, this.m_boatControl.m_characterParam.m_fCourseAnalysis);
			this.SwapCheckTargetInformation(evaluateState);
			evaluateState = this.m_evaluateCourse[this.m_iEvaluateSubIndex].Evaluate(this.m_boatControl.m_iLastPassCheckPoint, this.m_boatControl.m_currentBody.transform.position, this.m_boatControl.m_currentBody.velocity, this.m_boatControl.m_currentBody.transform.position + BaseControl.Roate_AxisY(-fAngle, this.vecWorkA), this.m_boatControl.m_currentBody.velocity.magnitude / (this.m_fLastVelocity + 0.0001f), this.m_boatControl.m_characterParam.GetSaftyWidth(), this.m_boatControl.m_characterParam.m_fType_Force, this.m_boatControl.m_characterParam.m_fCourseAnalysis);
			this.SwapCheckTargetInformation(evaluateState);
			fAngle += fAngleInterval;
		}
	}

	private void EvaluateCurrentCourse(AI_Control.FindNextPointType searchType)
	{
		if (this.fLastTime - Time.realtimeSinceStartup > 0f && this.fLastTime - Time.realtimeSinceStartup < 0.1f)
		{
			return;
		}
		// Picks the arc, step base and step growth for the search type. For Normal with
		// m_fSpeedPoint 1 the arc is 32. With a repeat count of 3 it grows to 48.5, and the level
		// becomes 17 - 0.75 = 16.25, because the level doubles once the count exceeds 1.
		float fSearchArea = 25f;
		float fSearchAngleInterval = this.m_fSearchAngleInterval;
		float fIntervalLevel = 10f;
		switch (searchType)
		{
			case AI_Control.FindNextPointType.Normal:
			{
				fSearchArea = 40f - this.m_fSpeedPoint * 8f;
				fSearchAngleInterval = this.m_fSearchAngleInterval;
				fIntervalLevel = 8.5f;
				if (this.m_iLastCheckPointCount > 1)
				{
					fSearchArea += this.m_iLastCheckPointCount * 5.5f;
					fIntervalLevel = fIntervalLevel + fIntervalLevel - this.m_iLastCheckPointCount * 0.25f;
				}
				if (fSearchArea > 120f)
				{
					fSearchArea = 120f;
				}
				if (fIntervalLevel < 3f)
				{
					fIntervalLevel = 3f;
				}
				this.FindTargetInformationforCheckPoint(fSearchArea, fSearchAngleInterval, fIntervalLevel);
				break;
			}
			case AI_Control.FindNextPointType.Crash:
			{
				// A crash searches a fixed wide arc of 100 degrees or more with a coarser step,
				// capped at 120. Its level is 45 - 1.25 per repeat, but never below 7.
				fSearchArea = 100f;
				fSearchAngleInterval = this.m_fSearchAngleInterval * 1.5f;
				fIntervalLevel = 22.5f;
				if (this.m_iLastCheckPointCount > 1)
				{
					fSearchArea += this.m_iLastCheckPointCount * 5.5f;
					fIntervalLevel = fIntervalLevel + fIntervalLevel - this.m_iLastCheckPointCount * 1.25f;
				}
				if (fSearchArea > 120f)
				{
					fSearchArea = 120f;
				}
				if (fIntervalLevel < 7f)
				{
					fIntervalLevel = 7f;
				}
				this.FindTargetInformation(fSearchArea, fSearchAngleInterval, fIntervalLevel);
				break;
			}
			case AI_Control.FindNextPointType.CheckPoint:
			{
				// A checkpoint search uses a wider arc than Normal (55 against 40 before the speed
				// term) and 1.2 times the angle step.
				fSearchArea = 55f - this.m_fSpeedPoint * 8f;
				fSearchAngleInterval = this.m_fSearchAngleInterval * 1.2f;
				fIntervalLevel = 13f;
				if (this.m_iLastCheckPointCount > 1)
				{
					fSearchArea += this.m_iLastCheckPointCount * 5.5f;
					fIntervalLevel = fIntervalLevel + fIntervalLevel - this.m_iLastCheckPointCount * 0.25f;
				}
				if (fSearchArea > 120f)
				{
					fSearchArea = 120f;
				}
				if (fIntervalLevel < 3f)
				{
					fIntervalLevel = 3f;
				}
				this.FindTargetInformationforCheckPoint(fSearchArea, fSearchAngleInterval, fIntervalLevel);
				break;
			}
		}
		// Compares with Unity's Vector3 equality, which tolerates tiny differences. An unchanged
		// target increments the repeat count that widens later searches, and any change resets it.
		if (this.m_vecLastTargetPoint == this.m_evaluateCourse[this.m_iEvaluateCurrentIndex].m_vecSelectPosition)
		{
			this.m_iLastCheckPointCount++;
		}
		else
		{
			this.m_iLastCheckPointCount = 0;
		}
		this.m_vecNextTargetPosition = this.m_evaluateCourse[this.m_iEvaluateCurrentIndex].m_vecSelectPosition;
		this.m_vecLastTargetPoint = this.m_vecNextTargetPosition;
	}

	/// <summary>
	/// Predicts where the boat will be after the stabilizing time returned by Stabilized_Regist.
	/// Speed 200 gives a forward weight of 100 / 200 = 0.5, so the direction is normalized velocity
	/// plus half of forward, renormalized. That direction is scaled by speed times the acceleration
	/// ratio (at least 1) and multiplied by the time.
	/// </summary>
	public void CalucBrakingPoint(Vector3 vecBaseVelocity)
	{
		float fStabilizedTime = this.m_boatControl.Stabilized_Regist(this.m_fControlTiming);
		float fForwardRate = 100f / vecBaseVelocity.magnitude;
		float fVelocityAcceleration = this.m_boatControl.m_currentBody.velocity.magnitude / (this.m_fLastVelocity + 0.001f);
		if (fVelocityAcceleration <= 1f)
		{
			fVelocityAcceleration = 1f;
		}
		if (fForwardRate > 1f)
		{
			fForwardRate = 1f;
		}
		this.vecWorkA = vecBaseVelocity.normalized + this.m_boatControl.m_currentBody.transform.forward * fForwardRate;
		this.vecWorkA.Normalize();
		this.vecWorkA = this.vecWorkA * vecBaseVelocity.magnitude * fVelocityAcceleration;
		this.m_vecBrakingPoint = this.m_boatControl.m_currentBody.transform.position + this.vecWorkA * fStabilizedTime;
	}

	/// <summary>
	/// Records the speed after the search, so the next search's speed ratio compares against this
	/// moment.
	/// </summary>
	private void DoCheckCourse(AI_Control.FindNextPointType searchType)
	{
		this.EvaluateCurrentCourse(searchType);
		this.m_fLastVelocity = this.m_boatControl.m_currentBody.velocity.magnitude;
	}

	/// <summary>
	/// Facing plus velocity direction weighted by speed / GetMaregedParam, so at higher speed the
	/// velocity direction dominates. The result is not normalized, and callers use only its
	/// direction.
	/// </summary>
	private Vector3 GetMargedFoward()
	{
		return this.m_boatControl.m_currentBody.transform.forward + this.m_boatControl.m_currentBody.velocity.normalized * (this.m_boatControl.m_currentBody.velocity.magnitude / this.m_boatControl.m_characterParam.GetMaregedParam());
	}

	/// <summary>
	/// One control decision. It updates the braking point, measures clear distance ahead, and
	/// either turns away from an obstacle or turns toward the target outside a dead zone. It then
	/// sets throttle and boost and stores the inputs as the last ones.
	/// </summary>
	private void DoBoatControl()
	{
		if (this.m_boatControl.m_currentBody.velocity.magnitude == 0f)
		{
			this.CalucBrakingPoint(this.m_boatControl.m_currentBody.transform.forward * 50f);
		}
		else
		{
			this.CalucBrakingPoint(this.m_boatControl.m_currentBody.velocity);
		}
		float diffAngle = BaseControl.GetDiffAngle(this.GetMargedFoward(), this.m_vecNextTargetPosition - this.m_boatControl.m_currentBody.transform.position);
		this.m_fNowControl_LR = 0f;
		float fLeft = 0f;
		float fRight = 0f;
		float fFrontDistance = 0f;
		float fBrakingDistance = Vector3.Distance(this.m_boatControl.m_currentBody.transform.position, this.m_vecBrakingPoint);
		// Both rays start 5 units behind the boat and are flattened to Y = 0.
		float fBrakingVisible = BaseControl.CastRayforHitEarth(BaseControl.GetZeroY(this.m_boatControl.m_currentBody.transform.position - this.m_boatControl.m_currentBody.transform.forward * 5f), BaseControl.GetZeroY(this.m_vecBrakingPoint - this.m_boatControl.m_currentBody.transform.position), fBrakingDistance);
		fFrontDistance = BaseControl.GetVisibleDistance(BaseControl.GetZeroY(this.m_boatControl.m_currentBody.transform.position - this.m_boatControl.m_currentBody.transform.forward * 5f), BaseControl.GetZeroY(this.GetMargedFoward()), 1000f, this.m_boatControl.m_characterParam.GetSaftyWidth() + 5f, ref fLeft, ref fRight);
		// A negative result means nothing was found, so it counts as 1000 units of clear water.
		if (fFrontDistance < 0f)
		{
			fFrontDistance = 1000f;
		}
		// An obstacle nearer than the braking distance times the safety factor forces a full turn.
		// The direction comes from comparing fLeft and fRight.
		if (fFrontDistance < fBrakingDistance * this.m_boatControl.m_characterParam.GetSaftyControl())
		{
			if (fRight < fLeft)
			{
				this.m_fNowControl_LR = -1f;
			}
			else
			{
				this.m_fNowControl_LR = 1f;
			}
			this.m_bCautation = true;
		}
		else
		{
			// The dead zone is ControlAngle * (1 + (1 - m_fControl) * 0.5). For example, an angle
			// of 10 with control 0.6 turns only beyond 12 either way.
			if (diffAngle < -(this.m_boatControl.m_characterParam.GetControlAngle() + (1f - this.m_boatControl.m_characterParam.m_fControl) * this.m_boatControl.m_characterParam.GetControlAngle() * 0.5f))
			{
				this.m_fNowControl_LR = 1f;
			}
			if (diffAngle > this.m_boatControl.m_characterParam.GetControlAngle() + (1f - this.m_boatControl.m_characterParam.m_fControl) * this.m_boatControl.m_characterParam.GetControlAngle() * 0.5f)
			{
				this.m_fNowControl_LR = -1f;
			}
			this.m_bCautation = false;
		}
		this.EvaluateThrottlePoint(fFrontDistance, fBrakingVisible, fBrakingDistance);
		this.m_fLastControl_LR = this.m_fNowControl_LR;
		this.m_fLastControl_Throttle = this.m_fNowControl_Throttle;
		this.m_fLastControl_Boost = this.m_fNowControl_Boost;
	}

	private void SetThrottleAndBoost(float fThrottle, float fBoost)
	{
		this.m_fNowControl_Throttle = fThrottle;
		this.m_fNowControl_Boost = fBoost;
	}

	/// <summary>
	/// Pure integer arithmetic that truncates toward zero. With target 17, base 12 and diff 5, the
	/// result is 10 + 5 = 15.
	/// </summary>
	private int CalucDiff(int iTarget, int iBase, int iDiff)
	{
		return iBase / iDiff * iDiff + (iTarget - iBase) / iDiff * iDiff;
	}

	/// <summary>
	/// Returns the distance to the closest other boat divided by 0.0714. With no other boats it
	/// returns 10000 / 0.0714.
	/// </summary>
	private float NearestBoat()
	{
		float fNearest = 10000f;
		float fDistance = 1000f;
		for (int i = 0; i < MasterControl.g_MasterControl.m_arrayBoatController.Length; i++)
		{
			if (i != this.m_boatControl.m_iBoatID)
			{
				fDistance = Vector3.Distance(this.m_boatControl.m_currentBody.transform.position, MasterControl.g_MasterControl.m_arrayBoatController[i].m_currentBody.transform.position);
				if (fDistance < fNearest)
				{
					fNearest = fDistance;
				}
			}
		}
		return fNearest / 0.0714f;
	}

	/// <summary>
	/// Sets m_fNowControl_Throttle and m_fNowControl_Boost. An active boost timer always keeps full
	/// throttle and boost.
	/// </summary>
	private void EvaluateThrottlePoint(float fFrontDistance, float fBrakingPointVisibleDistance, float fBrakingPointDistance)
	{
		if (this.m_boatControl.m_fBoostTimer > 0f)
		{
			this.SetThrottleAndBoost(1f, 1f);
			return;
		}
		float fSelectDistance = Vector3.Distance(this.m_boatControl.m_currentBody.transform.position, this.m_evaluateCourse[this.m_iEvaluateCurrentIndex].m_vecSelectPosition);
		float fNearestBoat = this.NearestBoat();
		// A boat within the force-scaled range raises the throttle multiplier by the distance to
		// the selected position times a nearness term.
		if (fNearestBoat < this.m_boatControl.m_characterParam.m_fType_Force * 50f)
		{
			this.m_fCheckPointThrottlePoint += fSelectDistance * (fNearestBoat * 0.075f * this.m_boatControl.m_characterParam.m_fType_Force);
		}
		// Open water ahead must exceed both a braking-distance threshold and 90 times the safety
		// factor, each compared against front distance times the throttle multiplier.
		if (fFrontDistance * this.m_fCheckPointThrottlePoint > fBrakingPointDistance * this.m_boatControl.m_characterParam.GetSaftyBoostRange() - this.m_boatControl.m_characterParam.GetSaftyBoostRange() * 0.2f * this.m_boatControl.m_characterParam.GetSaftyControl() && fFrontDistance * this.m_fCheckPointThrottlePoint > 90f * this.m_boatControl.m_characterParam.GetSaftyControl())
		{
			// Boosts only when the angle to the selected position is below a boost angle scaled by
			// force, throttle multiplier, booster rate and random control.
			if (this.m_boatControl.m_characterParam.GetBoostTurnAngle() * (1f + this.m_boatControl.m_characterParam.m_fType_Force * 0.2f) * (this.m_fCheckPointThrottlePoint * 0.95f + this.m_boatControl.m_boosterPanel.m_fNowRate * 0.05f * this.m_fCheckPointThrottlePoint + this.m_boatControl.m_characterParam.GetRandomControl() * this.m_fCheckPointThrottlePoint * 0.15f) > BaseControl.GetDiffAngle(this.m_boatControl.m_currentBody.transform.forward, this.m_evaluateCourse[this.m_iEvaluateCurrentIndex].m_vecSelectPosition - this.m_boatControl.m_currentBody.transform.position))
			{
				this.SetThrottleAndBoost(1f, 1f);
			}
			else
			{
				this.SetThrottleAndBoost(1f, 0f);
			}
			// Boosts anyway when the safe speed is low and the road ahead is long enough.
			if (this.m_boatControl.GetSafeSpeed() < this.m_boatControl.m_characterParam.m_fControl * 0.25f && fFrontDistance > 50f + 75f * (1f - this.m_boatControl.m_characterParam.m_fControl))
			{
				this.SetThrottleAndBoost(1f, 1f);
			}
			// In league mode, when the lap marker is 2 and the boat has passed the current
			// target's checkpoint with the view ahead beyond checkpoint 0, the charge accumulates
			// until it exceeds 1 - m_fControl, then boosts. Only Init_AIParams resets the charge.
			if (MasterControl.g_MasterControl.m_raceMode == MasterControl.RaceMode.Mode_League && MasterControl.g_MasterControl.m_arrayLastLap[this.m_boatControl.m_iBoatID] == 2 && this.m_boatControl.m_iLastPassCheckPoint > this.m_evaluateCourse[this.m_iEvaluateCurrentIndex].m_iCheckPointNo && fFrontDistance > MasterControl.g_MasterControl.m_checkPointManage.GetDistance(0, this.m_boatControl.m_currentBody.transform.position))
			{
				this.m_fSkills_LastCharge += Time.deltaTime;
				if (this.m_fSkills_LastCharge > 1f - this.m_boatControl.m_characterParam.m_fControl)
				{
					this.SetThrottleAndBoost(1f, 1f);
				}
			}
		}
		else if (fFrontDistance < 50f)
		{
			this.SetThrottleAndBoost(-0.75f, 0f);
			// Reverses and pushes the control timer back by 0.5 s, holding the reverse longer
			// before the next decision.
			this.m_fTimer_Control -= 0.5f;
		}
		else
		{
			this.SetThrottleAndBoost(1f, 0f);
		}
		// Checks exactly five slots of m_arrayBoatPosition. The first boat that is close, inside a
		// cone toward the braking point and passed at high speed cancels boost. For example, with
		// force 0.5 that means within 0.55 of the braking distance, within 30 degrees and above
		// speed 225. Throttle becomes 1 if boosting was planned, otherwise 0.3.
		for (int i = 0; i < 5; i++)
		{
			if (i != this.m_boatControl.m_iBoatID)
			{
				if (!(Vector3.Distance(MasterControl.g_MasterControl.m_boatView.m_arrayBoatPosition[i], this.m_boatControl.m_currentBody.transform.position) < fBrakingPointDistance * (1f - 0.9f * this.m_boatControl.m_characterParam.m_fType_Force)) || !(Mathf.Abs(BaseControl.GetDiffAngle(MasterControl.g_MasterControl.m_boatView.m_arrayBoatPosition[i] - this.m_boatControl.m_currentBody.transform.position, this.m_vecBrakingPoint - this.m_boatControl.m_currentBody.transform.position)) < 45f - 30f * this.m_boatControl.m_characterParam.m_fType_Force) || !(this.m_boatControl.m_currentBody.velocity.magnitude > 100f + 250f * this.m_boatControl.m_characterParam.m_fType_Force))
				{
					continue;
				}
				if (this.m_fNowControl_Boost == 1f)
				{
					this.m_fNowControl_Boost = 0f;
					this.m_fNowControl_Throttle = 1f;
					break;
				}
				else
				{
					this.m_fNowControl_Boost = 0f;
					this.m_fNowControl_Throttle = 0.3f;
					break;
				}
			}
		}
	}

	/// <summary>
	/// Sets m_fSpeedPoint from m_fSpeed. For example, a speed of 200 gives 200 / 1.852 * 0.015 =
	/// 1.62, and 1.62 ^ 2.5 is about 3.34, which is then clamped into [0.1, 4].
	/// </summary>
	private void CalucBaseParam()
	{
		this.m_fSpeedPoint = this.m_boatControl.m_fSpeed / 1.852f * 0.015f;
		this.m_fSpeedPoint = Mathf.Pow(this.m_fSpeedPoint, 2.5f);
		if (this.m_fSpeedPoint >= 4f)
		{
			this.m_fSpeedPoint = 4f;
		}
		if (this.m_fSpeedPoint <= 0.1f)
		{
			this.m_fSpeedPoint = 0.1f;
		}
	}

	/// <summary>
	/// Per-frame entry point. It runs timed decisions and searches, detects a stuck boat, and sends
	/// the current inputs to the boat every frame, repeating the last decision between control
	/// ticks.
	/// </summary>
	public void Update_AI()
	{
		this.m_fTimer_Recheck += Time.deltaTime;
		this.CalucBaseParam();
		// During the reverse phase only searches run, and the lock timer is not checked.
		if (this.fReverseTime > 0f)
		{
			this.fReverseTime -= Time.deltaTime;
			if (this.m_fTimer_Recheck > this.m_fReCheckCourseTiming)
			{
				this.DoCheckCourse(AI_Control.FindNextPointType.Normal);
				this.m_fTimer_Recheck -= this.m_fReCheckCourseTiming;
			}
		}
		else
		{
			this.m_fTimer_Control += Time.deltaTime;
			if (this.m_fTimer_Control > this.m_fControlTiming)
			{
				// The skip chance in percent is the integer part of (1.05 - m_fControl) * 3.
				// Control 0 gives 3%, control 0.5 gives 1%, and control above about 0.72 never
				// skips. A skip delays the next decision by 0.1 to 0.3 s.
				if (UnityEngine.Random.Range(0, 100) < (int)((1.05f - this.m_boatControl.m_characterParam.m_fControl) * 3f))
				{
					this.m_fTimer_Control -= 0.1f + UnityEngine.Random.Range(0f, 0.2f);
				}
				else
				{
					this.DoBoatControl();
					this.m_fTimer_Control -= this.m_fControlTiming;
				}
			}
			if (this.m_fTimer_Recheck > this.m_fReCheckCourseTiming)
			{
				this.DoCheckCourse(AI_Control.FindNextPointType.Normal);
				this.m_fTimer_Recheck -= this.m_fReCheckCourseTiming;
			}
			// Releases the turn once the target is back inside the dead zone, unless the last
			// decision was an obstacle escape.
			if (!this.m_bCautation && this.m_fNowControl_LR != 0f && Mathf.Abs(BaseControl.GetDiffAngle(this.GetMargedFoward(), this.m_vecNextTargetPosition - this.m_boatControl.m_currentBody.transform.position)) <= this.m_boatControl.m_characterParam.GetControlAngle() + (1f - this.m_boatControl.m_characterParam.m_fControl) * this.m_boatControl.m_characterParam.GetControlAngle() * 0.5f)
			{
				this.m_fNowControl_LR = 0f;
			}
			// After more than 5 s stuck, the boat reverses for 3 s. It is shifted back by
			// GetMulVector3 of its forward vector with factors 5, 0, 5, and the turn goes toward
			// the side whose ray, rotated 30 or -30, found more room.
			if (this.m_fLockTime > 5f)
			{
				this.fReverseTime = 3f;
				this.m_fNowControl_Throttle = -1f;
				this.m_boatControl.m_currentBody.transform.position -= BaseControl.GetMulVector3(this.m_boatControl.m_currentBody.transform.forward, 5f, 0f, 5f);
				float fLeftDistance = BaseControl.CastRayforHitEarth(this.m_boatControl.m_currentBody.transform.position, BaseControl.Roate_AxisY(30f, this.m_boatControl.m_currentBody.transform.forward), 500f);
				float fRightDistance = BaseControl.CastRayforHitEarth(this.m_boatControl.m_currentBody.transform.position, BaseControl.Roate_AxisY(-30f, this.m_boatControl.m_currentBody.transform.forward), 500f);
				if (fRightDistance > fLeftDistance)
				{
					this.m_fNowControl_LR = -1f;
				}
				else
				{
					this.m_fNowControl_LR = 1f;
				}
				UnityEngine.Debug.Log("lock It ============================");
			}
		}
		// Inputs reach the boat only when it is not frozen. Boost is cleared here when the panel
		// cannot boost, so the planned boost never bypasses the panel.
		if (!this.m_boatControl.IsCheckFreeze())
		{
			this.m_boatControl.Control_Throttle(this.m_fNowControl_Throttle);
			this.m_boatControl.Control_Turn(this.m_fNowControl_LR);
			if (!this.m_boatControl.m_boosterPanel.IsBoostable())
			{
				this.m_fNowControl_Boost = 0f;
			}
			this.m_boatControl.Control_Boost(this.m_fNowControl_Boost);
		}
		// Any move over 2 units resets the lock timer. Otherwise the timer grows only while the
		// boat is not frozen.
		if (Vector3.Distance(this.m_vecLastPosition, this.m_boatControl.m_currentBody.transform.position) > 2f)
		{
			this.m_fLockTime = 0f;
		}
		else if (!this.m_boatControl.IsCheckFreeze())
		{
			this.m_fLockTime += Time.deltaTime;
		}
		this.m_vecLastPosition = this.m_boatControl.m_currentBody.transform.position;
	}

	/// <summary>
	/// Only FullMode is assigned by the code shown.
	/// </summary>
	public enum ControlMode
	{
		FullMode,
		Tuning
	}

	/// <summary>
	/// Selects the search arc, step and search routine in EvaluateCurrentCourse.
	/// </summary>
	public enum FindNextPointType
	{
		Normal,
		CheckPoint,
		Crash
	}
}
