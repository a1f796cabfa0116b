using System;
using UnityEngine;

public class AI_Control
{
	public BoatController m_boatControl;
	public int m_iCharacterID;
	protected float m_fControlTiming;
	protected float m_fReCheckCourseTiming;
	protected float m_fSearchDistance;
	protected float m_fSearchAngleInterval;
	protected float m_fSpeedPoint;
	protected Vector3 m_vecBrakingPoint;
	protected Vector3 m_vecNextTargetPosition;
	protected Vector3 vecWorkA;
	protected Vector3 vecWorkB;
	protected Vector3 vecWorkC;
	protected AI_Control.ControlMode m_controlMode;
	protected float m_fTimer_Control;
	protected float m_fTimer_Recheck;
	protected float m_fLastVelocity;
	protected EvaluateCourse[] m_evaluateCourse;
	protected int m_iEvaluateCurrentIndex;
	protected int m_iEvaluateSubIndex;
	protected int m_iLastCheckPointCount;
	protected Vector3 m_vecLastTargetPoint;
	protected Vector3 m_vecLastPosition;
	protected float m_fLockTime;
	protected float m_fNowControl_LR;
	protected float m_fNowControl_Throttle;
	protected float m_fNowControl_Boost;
	protected float m_fLastControl_LR;
	protected float m_fLastControl_Throttle;
	protected float m_fLastControl_Boost;
	protected bool m_bCautation;
	protected float m_fCheckPointThrottlePoint;
	protected float m_fSkills_StartCharge;
	protected float m_fSkills_LastCharge;
	private float fTotalCrash;
	private float fLapTimeAve;
	private float fTotalLap;
	private int iCountofCheckPointClear;
	private float[] timeBack;
	private float[] CrashBack;
	private int itimeBackIndex;
	private int iCrashIndex;
	private int fromAIDatas_iLastTargetCheckPoint;
	private float fromAIDatas_fTargetPosition;
	private float fLastTime;
	private float fLockTime;

	public AI_Control()
	{
	}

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
		float controlTiming = this.m_fControlTiming;
		return controlTiming;
	}

	public float GetTimeInterval_Analysis()
	{
		float reCheckCourseTiming = this.m_fReCheckCourseTiming;
		return reCheckCourseTiming;
	}

	public void StartBoatTiming()
	{
		this.m_fTimer_Control -= this.m_fTimer_Recheck;
	}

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

	private void UpdateAIParams()
	{
		this.m_boatControl.m_characterParam.Formalize();
		this.m_boatControl.m_characterParam.StartNewRace();
		this.m_fControlTiming = 0.08f + (1f - this.m_boatControl.m_characterParam.m_fControl) * 0.35f;
		this.m_fReCheckCourseTiming = 0.5f + (1f - this.m_boatControl.m_characterParam.m_fCourseAnalysis) * 2.7f;
		this.m_fTimer_Recheck = this.m_fReCheckCourseTiming - ((1f - this.m_boatControl.m_characterParam.m_fControl) * 0.3f + UnityEngine.Random.Range(0.05f, 0.1f));
		this.m_fTimer_Control -= this.m_fTimer_Recheck * 1.5f;
		this.m_fSearchDistance = 3000f - (1f - this.m_boatControl.m_characterParam.m_fCourseAnalysis) * 1500f;
		this.m_fSearchAngleInterval = 25f - 15f * this.m_boatControl.m_characterParam.m_fCourseAnalysis;
		this.m_evaluateCourse[0].Init_Data(this.m_boatControl.m_iBoatType, this.m_fReCheckCourseTiming, this.m_fSearchDistance, this.m_fSearchAngleInterval, this.m_fControlTiming);
		this.m_evaluateCourse[1].Init_Data(this.m_boatControl.m_iBoatType, this.m_fReCheckCourseTiming, this.m_fSearchDistance, this.m_fSearchAngleInterval, this.m_fControlTiming);
		this.m_fControlTiming *= 0.75f;
		this.m_fReCheckCourseTiming *= 0.75f;
	}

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
		this.m_vecNextTargetPosition = this.m_boatControl.m_currentBody.transform.position + this.m_boatControl.m_currentBody.transform.forward * 1000f;
		this.m_controlMode = AI_Control.ControlMode.FullMode;
		this.timeBack = new float[3];
		this.CrashBack = new float[10];
		this.m_fTimer_Recheck = this.m_fReCheckCourseTiming + 0.1f;
	}

	private Vector3 GetRotatedForward(float fAngle)
	{
		Vector3 vector3 = BaseControl.Roate_AxisY(fAngle, -this.m_boatControl.GetSurfeceFoward() * this.m_fSearchDistance);
		return vector3;
	}

	private Vector3 GetRotatedForwardAndVector(float fAngle)
	{
		float single = this.m_boatControl.m_currentBody.velocity.magnitude / 150f;
		Vector3 vector3 = BaseControl.Roate_AxisY(fAngle, -(this.m_boatControl.GetSurfeceFoward() + single * this.m_boatControl.m_currentBody.velocity.normalized) / (1f + single) * this.m_fSearchDistance * 0.5f);
		return vector3;
	}

	public void PassChekPoint(int iCheckPoint, int iCrashCount, float fTime)
	{
		if (MasterControl.g_MasterControl.m_checkPointManage.PrevIndex(this.m_evaluateCourse[this.m_iEvaluateCurrentIndex].m_iCheckPointNo) == iCheckPoint)
		{
			this.DoCheckCourse(AI_Control.FindNextPointType.CheckPoint);
		}
		if (!MasterControl.g_MasterControl.IsInRace())
		{
			return;
		}
		this.m_boatControl.m_characterParam.SetLastCheckPointData(this.m_boatControl.m_iLastPassCheckPoint, this.m_boatControl.m_iLastPassCourse, this.m_evaluateCourse[this.m_iEvaluateCurrentIndex].m_iCheckPointNo, MasterControl.g_MasterControl.m_checkPointManage.m_arrayChekPoint[iCheckPoint].GetPointData(this.m_evaluateCourse[this.m_iEvaluateCurrentIndex].m_vecSelectPosition), Vector3.Distance(this.m_boatControl.m_currentBody.transform.position, this.m_vecNextTargetPosition));
		if (iCheckPoint == 0 && fTime > 5f)
		{
			this.CrashBack[this.iCrashIndex] = (float)iCrashCount;
			this.iCrashIndex++;
			if (this.iCrashIndex >= (int)this.CrashBack.Length)
			{
				this.iCrashIndex = 0;
			}
			this.timeBack[this.itimeBackIndex] = fTime;
			this.itimeBackIndex++;
			if (this.itimeBackIndex >= (int)this.timeBack.Length)
			{
				this.itimeBackIndex = 0;
			}
			this.m_boatControl.m_characterParam.EvaluateLaps(fTime, iCrashCount);
			this.fTotalCrash += (float)iCrashCount;
			this.fTotalLap += 1f;
			this.fLapTimeAve += fTime;
			int strength = this.m_boatControl.m_characterParam.LevelUpCheck();
			if (strength > 0)
			{
				this.UpdateAIParams();
			}
		}
	}

	public void HitCollision(bool bEarth)
	{
		if (bEarth)
		{
			this.m_boatControl.m_characterParam.m_arrayStageParam[MasterControl.g_MasterControl.m_checkPointManage.m_iStageNo].Crash(this.m_boatControl.m_iLastPassCheckPoint, this.m_boatControl.m_iLastPassCourse);
		}
		this.DoCheckCourse(AI_Control.FindNextPointType.Crash);
	}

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

	private bool SearchCurrentEvaluateDatafromAIDatas(int iBestLapIndex, int iEvaluateTarget)
	{
		if (!this.m_boatControl.m_characterParam.IsCheckPointData(iBestLapIndex, this.m_boatControl.m_iLastPassCheckPoint, this.m_boatControl.m_iLastPassCourse))
		{
			return false;
		}
		int int32 = 0;
		float single = 0f;
		this.m_boatControl.m_characterParam.GetCheckPointData(iBestLapIndex, this.m_boatControl.m_iLastPassCheckPoint, ref int32, ref single);
		this.vecWorkB = MasterControl.g_MasterControl.m_checkPointManage.m_arrayChekPoint[int32].GetPointDataPosition(single);
		if (int32 == this.fromAIDatas_iLastTargetCheckPoint && this.fromAIDatas_fTargetPosition == single)
		{
			return false;
		}
		this.fromAIDatas_iLastTargetCheckPoint = int32;
		this.fromAIDatas_fTargetPosition = single;
		if (this.m_evaluateCourse[iEvaluateTarget].Evaluate(this.m_boatControl.m_iLastPassCheckPoint, this.m_boatControl.m_currentBody.transform.position, this.m_boatControl.m_currentBody.velocity, this.vecWorkB, this.m_boatControl.m_currentBody.velocity.magnitude / (this.m_fLastVelocity + 0.0001f), this.m_boatControl.m_characterParam.GetSaftyWidth(), this.m_boatControl.m_characterParam.m_fType_Force, this.m_boatControl.m_characterParam.m_fCourseAnalysis) == EvaluateCourse.EvaluateState.Complete)
		{
			return true;
		}
		return false;
	}

	private void FindTargetInformationforCheckPoint(float fSearchArea, float fIntervalBase, float fIntervalLevel)
	{
		float fCourseAnalysis = fIntervalBase + (1f - this.m_boatControl.m_characterParam.m_fCourseAnalysis) * fIntervalLevel;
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
		this.m_evaluateCourse[this.m_iEvaluateCurrentIndex].m_fEvaluatePoint = fEvaluatePoint * 1.05f;
		for (int i = 0; i < (int)this.m_boatControl.m_characterParam.m_arrayStageParam[MasterControl.g_MasterControl.m_checkPointManage.m_iStageNo].m_arrayCheckPointData.Length; i++)
		{
			if (this.SearchCurrentEvaluateDatafromAIDatas(i, this.m_iEvaluateSubIndex))
			{
				this.SwapCheckTargetInformation(EvaluateCourse.EvaluateState.Complete);
			}
		}
		float single1 = 0f;
		float fSaftyControl = 1.05f;
		while (single1 < fSearchArea)
		{
			fCourseAnalysis *= 1.15f;
			evaluateState = this.m_evaluateCourse[this.m_iEvaluateSubIndex].Evaluate(this.m_boatControl.m_iLastPassCheckPoint, this.m_boatControl.m_currentBody.transform.position, this.m_boatControl.m_currentBody.velocity, this.m_boatControl.m_currentBody.transform.position + BaseControl.Roate_AxisY(single1, this.vecWorkA), this.m_boatControl.m_currentBody.velocity.magnitude / (this.m_fLastVelocity + 0.0001f), this.m_boatControl.m_characterParam.GetSaftyWidth(), this.m_boatControl.m_characterParam.m_fType_Force, this.m_boatControl.m_characterParam.m_fCourseAnalysis);
			this.m_evaluateCourse[this.m_iEvaluateSubIndex].m_fEvaluatePoint *= fSaftyControl;
			this.SwapCheckTargetInformation(evaluateState);
			evaluateState = this.m_evaluateCourse[this.m_iEvaluateSubIndex].Evaluate(this.m_boatControl.m_iLastPassCheckPoint, this.m_boatControl.m_currentBody.transform.position, this.m_boatControl.m_currentBody.velocity, this.m_boatControl.m_currentBody.transform.position + BaseControl.Roate_AxisY(-single1, this.vecWorkA), this.m_boatControl.m_currentBody.velocity.magnitude / (this.m_fLastVelocity + 0.0001f), this.m_boatControl.m_characterParam.GetSaftyWidth(), this.m_boatControl.m_characterParam.m_fType_Force, this.m_boatControl.m_characterParam.m_fCourseAnalysis);
			this.m_evaluateCourse[this.m_iEvaluateSubIndex].m_fEvaluatePoint *= fSaftyControl;
			this.SwapCheckTargetInformation(evaluateState);
			fSaftyControl *= 0.955f;
			single1 += fCourseAnalysis;
		}
		int iLastPassCheckPoint = this.m_boatControl.m_iLastPassCheckPoint;
		MasterControl.g_MasterControl.m_checkPointManage.NextIndex(ref iLastPassCheckPoint);
		int num = iLastPassCheckPoint;
		MasterControl.g_MasterControl.m_checkPointManage.NextIndex(ref num);
		int single2 = MasterControl.g_MasterControl.m_checkPointManage.m_arrayChekPoint[iLastPassCheckPoint].SearchCourseFromPosition(this.m_boatControl.m_currentBody.transform.position);
		int num1 = MasterControl.g_MasterControl.m_checkPointManage.m_arrayChekPoint[num].SearchCourseFromPosition(this.m_boatControl.m_currentBody.transform.position);
		this.m_fCheckPointThrottlePoint = this.m_boatControl.m_characterParam.m_arrayStageParam[MasterControl.g_MasterControl.m_checkPointManage.m_iStageNo].GetDistancePoint(this.m_boatControl.m_characterParam.m_fType_Force, Vector3.Distance(this.m_boatControl.m_currentBody.transform.position, this.m_evaluateCourse[this.m_iEvaluateCurrentIndex].m_vecSelectPosition), this.m_boatControl.m_iLastPassCheckPoint, this.m_boatControl.m_iLastPassCourse, iLastPassCheckPoint, single2, num, num1);
	}

	private void FindTargetInformation(float fSearchArea, float fIntervalBase, float fIntervalLevel)
	{
		float single = 0f;
		float fCourseAnalysis = fIntervalBase + (1f - this.m_boatControl.m_characterParam.m_fCourseAnalysis) * fIntervalLevel;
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
		while (single < fSearchArea)
		{
			fCourseAnalysis *= 1.15f;
			evaluateState = this.m_evaluateCourse[this.m_iEvaluateSubIndex].Evaluate(this.m_boatControl.m_iLastPassCheckPoint, this.m_boatControl.m_currentBody.transform.position, this.m_boatControl.m_currentBody.velocity, this.m_boatControl.m_currentBody.transform.position + BaseControl.Roate_AxisY(single, this.vecWorkA), this.m_boatControl.m_currentBody.velocity.magnitude / (this.m_fLastVelocity + 0.0001f), this.m_boatControl.m_characterParam.GetSaftyWidth(), this.m_boatControl.m_characterParam.m_fType_Force, this.m_boatControl.m_characterParam.m_fCourseAnalysis);
			this.SwapCheckTargetInformation(evaluateState);
			evaluateState = this.m_evaluateCourse[this.m_iEvaluateSubIndex].Evaluate(this.m_boatControl.m_iLastPassCheckPoint, this.m_boatControl.m_currentBody.transform.position, this.m_boatControl.m_currentBody.velocity, this.m_boatControl.m_currentBody.transform.position + BaseControl.Roate_AxisY(-single, this.vecWorkA), this.m_boatControl.m_currentBody.velocity.magnitude / (this.m_fLastVelocity + 0.0001f), this.m_boatControl.m_characterParam.GetSaftyWidth(), this.m_boatControl.m_characterParam.m_fType_Force, this.m_boatControl.m_characterParam.m_fCourseAnalysis);
			this.SwapCheckTargetInformation(evaluateState);
			single += fCourseAnalysis;
		}
	}

	private void EvaluateCurrentCourse(AI_Control.FindNextPointType searchType)
	{
		if (this.fLastTime - Time.realtimeSinceStartup > 0f && this.fLastTime - Time.realtimeSinceStartup < 0.1f)
		{
			return;
		}
		float single = 25f;
		float fSearchAngleInterval = this.m_fSearchAngleInterval;
		float single1 = 10f;
		switch (searchType)
		{
			case AI_Control.FindNextPointType.Normal:
			{
				single = 40f - this.m_fSpeedPoint * 8f;
				fSearchAngleInterval = this.m_fSearchAngleInterval;
				single1 = 8.5f;
				if (this.m_iLastCheckPointCount > 1)
				{
					single += (float)this.m_iLastCheckPointCount * 5.5f;
					single1 = single1 + single1 - (float)this.m_iLastCheckPointCount * 0.25f;
				}
				if (single > 120f)
				{
					single = 120f;
				}
				if (single1 < 3f)
				{
					single1 = 3f;
				}
				this.FindTargetInformationforCheckPoint(single, fSearchAngleInterval, single1);
				break;
			}
			case AI_Control.FindNextPointType.Crash:
			{
				single = 100f;
				fSearchAngleInterval = this.m_fSearchAngleInterval * 1.5f;
				single1 = 22.5f;
				if (this.m_iLastCheckPointCount > 1)
				{
					single += (float)this.m_iLastCheckPointCount * 5.5f;
					single1 = single1 + single1 - (float)this.m_iLastCheckPointCount * 1.25f;
				}
				if (single > 120f)
				{
					single = 120f;
				}
				if (single1 < 7f)
				{
					single1 = 7f;
				}
				this.FindTargetInformation(single, fSearchAngleInterval, single1);
				break;
			}
			case AI_Control.FindNextPointType.CheckPoint:
			{
				single = 55f - this.m_fSpeedPoint * 8f;
				fSearchAngleInterval = this.m_fSearchAngleInterval * 1.2f;
				single1 = 13f;
				if (this.m_iLastCheckPointCount > 1)
				{
					single += (float)this.m_iLastCheckPointCount * 5.5f;
					single1 = single1 + single1 - (float)this.m_iLastCheckPointCount * 0.25f;
				}
				if (single > 120f)
				{
					single = 120f;
				}
				if (single1 < 3f)
				{
					single1 = 3f;
				}
				this.FindTargetInformationforCheckPoint(single, fSearchAngleInterval, single1);
				break;
			}
		}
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

	public void CalucBrakingPoint(Vector3 vecBaseVelocity)
	{
		float single = this.m_boatControl.Stabilized_Regist(this.m_fControlTiming);
		float single1 = 100f / vecBaseVelocity.magnitude;
		float single2 = this.m_boatControl.m_currentBody.velocity.magnitude / (this.m_fLastVelocity + 0.001f);
		if (single2 <= 1f)
		{
			single2 = 1f;
		}
		if (single1 > 1f)
		{
			single1 = 1f;
		}
		this.vecWorkA = vecBaseVelocity.normalized + this.m_boatControl.m_currentBody.transform.forward * single1;
		this.vecWorkA.Normalize();
		this.vecWorkA = this.vecWorkA * vecBaseVelocity.magnitude * single2;
		this.m_vecBrakingPoint = this.m_boatControl.m_currentBody.transform.position + this.vecWorkA * single;
	}

	private void DoCheckCourse(AI_Control.FindNextPointType searchType)
	{
		this.EvaluateCurrentCourse(searchType);
		this.m_fLastVelocity = this.m_boatControl.m_currentBody.velocity.magnitude;
	}

	private Vector3 GetMargedFoward()
	{
		Vector3 vector3 = this.m_boatControl.m_currentBody.transform.forward + this.m_boatControl.m_currentBody.velocity.normalized * (this.m_boatControl.m_currentBody.velocity.magnitude / this.m_boatControl.m_characterParam.GetMaregedParam());
		return vector3;
	}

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
		float single = 0f;
		float single1 = 0f;
		float zeroY = 0f;
		float single2 = Vector3.Distance(this.m_boatControl.m_currentBody.transform.position, this.m_vecBrakingPoint);
		float fBrakingVisible = single2;
		fBrakingVisible = BaseControl.CastRayforHitEarth(BaseControl.GetZeroY(this.m_boatControl.m_currentBody.transform.position - this.m_boatControl.m_currentBody.transform.forward * 5f), BaseControl.GetZeroY(this.m_vecBrakingPoint - this.m_boatControl.m_currentBody.transform.position), single2);
		zeroY = BaseControl.GetVisibleDistance(BaseControl.GetZeroY(this.m_boatControl.m_currentBody.transform.position - this.m_boatControl.m_currentBody.transform.forward * 5f), BaseControl.GetZeroY(this.GetMargedFoward()), 1000f, this.m_boatControl.m_characterParam.GetSaftyWidth() + 5f, ref single, ref single1);
		if (zeroY < 0f)
		{
			zeroY = 1000f;
		}
		if (zeroY < single2 * this.m_boatControl.m_characterParam.GetSaftyControl())
		{
			if (single1 < single)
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
		this.EvaluateThrottlePoint(zeroY, fBrakingVisible, single2);
		this.m_fLastControl_LR = this.m_fNowControl_LR;
		this.m_fLastControl_Throttle = this.m_fNowControl_Throttle;
		this.m_fLastControl_Boost = this.m_fNowControl_Boost;
	}

	private void SetThrottleAndBoost(float fThrottle, float fBoost)
	{
		this.m_fNowControl_Throttle = fThrottle;
		this.m_fNowControl_Boost = fBoost;
	}

	private int CalucDiff(int iTarget, int iBase, int iDiff)
	{
		return iBase / iDiff * iDiff + (iTarget - iBase) / iDiff * iDiff;
	}

	private float NearestBoat()
	{
		float single = 10000f;
		float single1 = 1000f;
		for (int i = 0; i < (int)MasterControl.g_MasterControl.m_arrayBoatController.Length; i++)
		{
			if (i != this.m_boatControl.m_iBoatID)
			{
				single1 = Vector3.Distance(this.m_boatControl.m_currentBody.transform.position, MasterControl.g_MasterControl.m_arrayBoatController[i].m_currentBody.transform.position);
				if (single1 < single)
				{
					single = single1;
				}
			}
		}
		return single / 0.0714f;
	}

	private void EvaluateThrottlePoint(float fFrontDistance, float fBrakingPointVisibleDistance, float fBrakingPointDistance)
	{
		if (this.m_boatControl.m_fBoostTimer > 0f)
		{
			this.SetThrottleAndBoost(1f, 1f);
			return;
		}
		float single = Vector3.Distance(this.m_boatControl.m_currentBody.transform.position, this.m_evaluateCourse[this.m_iEvaluateCurrentIndex].m_vecSelectPosition);
		float single1 = this.NearestBoat();
		if (single1 < this.m_boatControl.m_characterParam.m_fType_Force * 50f)
		{
			this.m_fCheckPointThrottlePoint += single * (single1 * 0.075f * this.m_boatControl.m_characterParam.m_fType_Force);
		}
		if (fFrontDistance * this.m_fCheckPointThrottlePoint > fBrakingPointDistance * this.m_boatControl.m_characterParam.GetSaftyBoostRange() - this.m_boatControl.m_characterParam.GetSaftyBoostRange() * 0.2f * this.m_boatControl.m_characterParam.GetSaftyControl() && fFrontDistance * this.m_fCheckPointThrottlePoint > 90f * this.m_boatControl.m_characterParam.GetSaftyControl())
		{
			if (this.m_boatControl.m_characterParam.GetBoostTurnAngle() * (1f + this.m_boatControl.m_characterParam.m_fType_Force * 0.2f) * (this.m_fCheckPointThrottlePoint * 0.95f + this.m_boatControl.m_boosterPanel.m_fNowRate * 0.05f * this.m_fCheckPointThrottlePoint + this.m_boatControl.m_characterParam.GetRandomControl() * this.m_fCheckPointThrottlePoint * 0.15f) > BaseControl.GetDiffAngle(this.m_boatControl.m_currentBody.transform.forward, this.m_evaluateCourse[this.m_iEvaluateCurrentIndex].m_vecSelectPosition - this.m_boatControl.m_currentBody.transform.position))
			{
				this.SetThrottleAndBoost(1f, 1f);
			}
			else
			{
				this.SetThrottleAndBoost(1f, 0f);
			}
			if (this.m_boatControl.GetSafeSpeed() < this.m_boatControl.m_characterParam.m_fControl * 0.25f && fFrontDistance > 50f + 75f * (1f - this.m_boatControl.m_characterParam.m_fControl))
			{
				this.SetThrottleAndBoost(1f, 1f);
			}
			if (MasterControl.g_MasterControl.m_raceMode == 0 && MasterControl.g_MasterControl.m_arrayLastLap[this.m_boatControl.m_iBoatID] == 2 && this.m_boatControl.m_iLastPassCheckPoint > this.m_evaluateCourse[this.m_iEvaluateCurrentIndex].m_iCheckPointNo && fFrontDistance > MasterControl.g_MasterControl.m_checkPointManage.GetDistance(0, this.m_boatControl.m_currentBody.transform.position))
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
			this.m_fTimer_Control -= 0.5f;
		}
		else
		{
			this.SetThrottleAndBoost(1f, 0f);
		}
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

	public void Update_AI()
	{
		this.m_fTimer_Recheck += Time.deltaTime;
		this.CalucBaseParam();
		if (this.fLockTime > 0f)
		{
			this.fLockTime -= Time.deltaTime;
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
			if (!this.m_bCautation && this.m_fNowControl_LR != 0f && Mathf.Abs(BaseControl.GetDiffAngle(this.GetMargedFoward(), this.m_vecNextTargetPosition - this.m_boatControl.m_currentBody.transform.position)) <= this.m_boatControl.m_characterParam.GetControlAngle() + (1f - this.m_boatControl.m_characterParam.m_fControl) * this.m_boatControl.m_characterParam.GetControlAngle() * 0.5f)
			{
				this.m_fNowControl_LR = 0f;
			}
			if (this.m_fLockTime > 5f)
			{
				this.fLockTime = 3f;
				this.m_fNowControl_Throttle = -1f;
				this.m_boatControl.m_currentBody.transform.position -= BaseControl.GetMulVector3(this.m_boatControl.m_currentBody.transform.forward, 5f, 0f, 5f);
				float single = BaseControl.CastRayforHitEarth(this.m_boatControl.m_currentBody.transform.position, BaseControl.Roate_AxisY(30f, this.m_boatControl.m_currentBody.transform.forward), 500f);
				float single1 = BaseControl.CastRayforHitEarth(this.m_boatControl.m_currentBody.transform.position, BaseControl.Roate_AxisY(-30f, this.m_boatControl.m_currentBody.transform.forward), 500f);
				if (single1 > single)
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

	public enum ControlMode
	{
		FullMode,
		Tuning
	}

	public enum FindNextPointType
	{
		Normal,
		CheckPoint,
		Crash
	}
}
