using UnityEngine;

//<summary>
//A racing boat (on the boat prefab's root): inputs, motion, gates, AI, sound.
//Frozen from creation until the countdown (MasterControl.StartRace) unlocks it.
//Every boat has an AI_Control: CPU boats are driven by it, the player's by InputControllerData;
//the AI of every boat is told of the gates, since it scores the laps (exp, levels).
//Motion is integrated here from the boat type's values in BoatInformation (no physics engine).
//</summary>
public class BoatController : DestroyerIt
{
	const float TopSpeed = 400f;			//|velocity| where GetSafeSpeed reaches 1
	const float SpeedToKmh = 0.5f;			//velocity -> the speed shown (km/h)
	const float BoostRecoverTime = 8f;		//seconds to refill an empty booster gauge

	public int m_iCharacterID;
	public bool m_bPlayer;
	public CharacterParam m_characterParam;

	public Rigidbody m_currentBody;
	public AudioSource m_audioClip;
	public ModelControl m_modelControl;
	public Splash_LR m_splashLR;
	public BoosterPanel m_boosterPanel;
	public AI_Control m_aiControl;

	public Vector3 m_vecAngle;
	public float m_fSpeed;
	public float m_fThrottle;
	public float m_fBoost;
	public float m_fBoostTimer;
	public float m_fSaftyMotorPower;
	public float m_fSaftyBoostPower;

	public int m_iLastPassCheckPoint;
	public int m_iLastPassCourse;

	//the boat's slot in the race and its type, as its copy of the character holds them
	public int m_iBoatID { get { return m_characterParam.m_iBoatID; } }
	public int m_iBoatType { get { return m_characterParam.m_iBoatType; } }

	protected bool m_bFreeze = true;
	protected float m_fTurn;
	protected float m_fBoostInput;
	protected float m_fWeightX;
	protected float m_fRegistAve;
	protected float m_fBaseY;

	public void InitCharacterParam(ref CharacterParam characterParam, int iCharacterID)
	{
		m_iCharacterID = iCharacterID;
		m_characterParam = new CharacterParam();
		m_characterParam.CopyData(ref characterParam);
		gameObject.layer = Layer_Type.Layer_Boat1 + m_iBoatID;

		m_modelControl.SetColor(0, characterParam.m_colorUpper);
		m_modelControl.SetColor(1, characterParam.m_colorLower);
		m_modelControl.SetColor(m_modelControl.m_arrayChildModel.Length - 1, characterParam.m_colorLower);
		m_modelControl.SetTexture(0, characterParam.m_iTextureID);

		m_boosterPanel = ObjectManage.g_ObjectManage.CreateBoosterMeter(0.76f, 0.55f, 0f);
		m_boosterPanel.Init_Data(m_iBoatID, BoostRecoverTime, m_bPlayer);
	}

	//the stage exists and has placed the boat (CheckPointManage.Awake)
	void Start()
	{
		m_aiControl = new AI_Control();
		m_aiControl.m_boatControl = this;
		m_aiControl.m_iCharacterID = m_iCharacterID;
		m_aiControl.Init_AI();
	}

	public override void DestroyIt()
	{
		m_boosterPanel.DestroyIt();
		m_boosterPanel = null;
		m_aiControl.DestroyIt();
		m_aiControl = null;
		base.DestroyIt();
	}

	//======== inputs (ignored while frozen) ========
	public void Control_Throttle(float fThrottle)
	{
		if (!m_bFreeze) m_fThrottle = fThrottle;
	}

	public void Control_Turn(float fTurn)
	{
		if (!m_bFreeze) m_fTurn = fTurn;
	}

	public void Control_Boost(float fBoost)
	{
		if (!m_bFreeze) m_fBoostInput = fBoost;
	}

	//weight shift: x -1 left / +1 right adds to the turn; y (fore/aft trim) does not change the motion
	public void Control_WeightPosition(float fX, float fY)
	{
		if (!m_bFreeze) m_fWeightX = fX;
	}

	//======== freeze ========
	public void LockFreeze()
	{
		m_bFreeze = true;
	}

	public void UnlockFreeze()
	{
		m_bFreeze = false;
		m_aiControl.StartBoatTiming();
	}

	public bool IsCheckFreeze()
	{
		return m_bFreeze;
	}

	//heading from m_vecAngle.y, standing still
	public void LookForward()
	{
		transform.rotation = Quaternion.Euler(0f, m_vecAngle.y, 0f);
		m_currentBody.velocity = Vector3.zero;
		m_fBaseY = transform.position.y;
	}

	//======== sound ========
	public void SoundOn()
	{
		m_audioClip.loop = true;
		m_audioClip.Play();
	}

	//engine pitch by speed and boost
	public void UpdateSound()
	{
		m_audioClip.pitch = 0.6f + GetSafeSpeed() * 0.8f + m_fBoost * 0.2f;
	}

	//======== every frame ========
	public override void UpdateObject()
	{
		if (m_bFreeze)
		{
			m_currentBody.velocity = Vector3.zero;
			m_fSpeed = 0f;
			m_fThrottle = 0f;
			m_fBoost = 0f;
		}
		else
		{
			if (!m_bPlayer)
			{
				m_aiControl.Update_AI();
			}
			Vector3 vecFrom = transform.position;
			Move();
			CheckGate(vecFrom, transform.position);
		}
		MasterControl.g_MasterControl.m_boatView.SetPosition(m_iBoatID, transform.position, m_bPlayer);
		if (m_bPlayer)
		{
			GuidArrow.g_guidArrow.UpdateData(m_iLastPassCheckPoint, transform.position, transform.forward);
		}
		m_boosterPanel.Accel(m_fThrottle);
		UpdateSound();
	}

	//thrust, boost, turn, water resistance and keel grip, then the new position on the waves
	void Move()
	{
		BoatInformation info = BoatInformation.g_boatInformation;
		float fDelta = Time.deltaTime;
		float fSafeSpeed = GetSafeSpeed();
		Vector3 vecVelocity = m_currentBody.velocity;

		//boost while the gauge lasts; a new burst needs a quarter of the gauge
		if (m_fBoostInput > 0f && m_boosterPanel.IsBoostable() && (m_fBoost > 0f || m_boosterPanel.m_fNowRate > 0.25f))
		{
			m_fBoost = m_fBoostInput;
			m_boosterPanel.Boost(info.GetBoostRemoveTime(m_iBoatType, m_characterParam.m_fTuning) * fDelta * 30f);
		}
		else
		{
			m_fBoost = 0f;
			m_boosterPanel.BoostOff();
		}

		//the rudder bites with the water speed; a weight shift adds to the turn
		m_vecAngle.y += (m_fTurn + m_fWeightX * info.m_arrayType_TurnLimit[m_iBoatType]) * info.m_arrayType_Turn[m_iBoatType] * info.GetTurnSpeed(fSafeSpeed) * fDelta;
		m_vecAngle.z = -m_fTurn * 8f * fSafeSpeed;
		Quaternion rotationHeading = Quaternion.Euler(0f, m_vecAngle.y, 0f);
		Vector3 vecForward = rotationHeading * Vector3.forward;
		Vector3 vecRight = rotationHeading * Vector3.right;

		float fMotor = m_fThrottle * info.GetPropPower(m_iBoatType, 1f, 1f, 1f, fSafeSpeed, m_fRegistAve);
		float fBoost = m_fBoost * info.GetBoostPower(m_iBoatType, m_characterParam.m_fTuning);
		m_fSaftyMotorPower = Mathf.Clamp01(Mathf.Abs(fMotor) / info.m_arrayType_Power[m_iBoatType]);
		m_fSaftyBoostPower = Mathf.Clamp01(fBoost / info.m_arrayType_Boost[m_iBoatType]);
		vecVelocity += vecForward * (fMotor + fBoost) * fDelta;

		//resistance grows with the slip angle; the keel takes out the sideways slide (heavier boats slide more)
		float fRegist = info.GetEvaluateRegist(m_iBoatType, vecForward, vecVelocity);
		m_fRegistAve += (fRegist - m_fRegistAve) * 0.1f;
		vecVelocity -= vecVelocity * Mathf.Min(1f, info.m_arrayType_RegistType[m_iBoatType] * (1f + fRegist * 2f) * fDelta);
		vecVelocity -= vecRight * Vector3.Dot(vecVelocity, vecRight) * Mathf.Min(1f, 4f / info.m_arrayType_Weight[m_iBoatType] * fDelta);
		vecVelocity.y = 0f;

		Vector3 vecPosition = transform.position + vecVelocity * fDelta;
		vecPosition.y = m_fBaseY + info.m_waveControl.GetPointHeight(vecPosition.x, vecPosition.z, Time.time * 0.1f);
		transform.position = vecPosition;
		transform.rotation = Quaternion.Euler(m_vecAngle);
		m_currentBody.velocity = vecVelocity;
		m_fSpeed = vecVelocity.magnitude * SpeedToKmh;
	}

	//this frame's move crossing the next gate (or one of the two after it: a cut corner keeps the lap)
	//is reported; a finished lap's time is the step of MasterControl's lap clock for this boat
	void CheckGate(Vector3 vecFrom, Vector3 vecTo)
	{
		MasterControl master = MasterControl.g_MasterControl;
		if (!master.IsInRace())
		{
			return;
		}
		CheckPointManage checkPointManage = master.m_checkPointManage;
		int iNext = m_iLastPassCheckPoint;
		int iCourse = 0;
		Vector3 vecCross = Vector3.zero;
		for (int i = 0; i < 3; i++)
		{
			checkPointManage.NextIndex(ref iNext);
			if (checkPointManage.m_arrayChekPoint[iNext].GetCrossPoint(vecFrom, vecTo, ref iCourse, ref vecCross))
			{
				m_iLastPassCheckPoint = iNext;
				m_iLastPassCourse = iCourse;
				float fLapStart = master.m_arrayLastLapTime[m_iBoatID];
				float fLapTime = master.PassCheckPoint(m_iBoatID, iNext) > 0f ? master.m_arrayLastLapTime[m_iBoatID] - fLapStart : 0f;
				m_aiControl.PassChekPoint(iNext, 0, fLapTime);
				return;
			}
		}
	}

	//======== state ========
	public float GetSafeSpeed()
	{
		return Mathf.Clamp01(m_currentBody.velocity.magnitude / TopSpeed);
	}

	//slip angle between heading and velocity (degrees, > 0 when the velocity points left of the heading)
	public float GetVelocityDirection()
	{
		if (m_currentBody.velocity.magnitude == 0f)
		{
			return 0f;
		}
		return BaseControl.GetDiffAngle(transform.forward, m_currentBody.velocity);
	}

	//velocity in the boat's own axes, scaled per axis
	public Vector3 GetLocalVector(float fX, float fY, float fZ)
	{
		return BaseControl.GetMulVector3(Quaternion.Inverse(transform.rotation) * m_currentBody.velocity, fX, fY, fZ);
	}

	public Vector3 GetSurfeceFoward()
	{
		return BaseControl.GetZeroY(transform.forward).normalized;
	}

	public float GetNowFrontRegistAve()
	{
		return m_fRegistAve;
	}

	//the hull always sits in the water here
	public bool GetWaterBoundary(ref Vector3 vecPoint)
	{
		vecPoint = transform.position;
		return true;
	}

	//fTime plus the time the water resistance needs to settle the speed
	public float Stabilized_Regist(float fTime)
	{
		return fTime + 0.5f / (BoatInformation.g_boatInformation.m_arrayType_RegistType[m_iBoatType] * (1f + m_fRegistAve));
	}
}
