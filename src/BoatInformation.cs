/*
 * Serves as a scene-wide table of boat tuning data and response curves, reached through the static
 * g_boatInformation set in Awake. Physics and display code pass in a boat type index and a speed,
 * angle or tuning value. The getters combine the per-type arrays with AnimationCurve lookups and
 * return powers, drag factors, draft heights and splash sizes. Awake also builds the single
 * WaveControl height table used for wave sampling. DestroyIt clears the held references and then
 * calls RemoveIt.
 */
using UnityEngine;

public class BoatInformation : DestroyerIt
{
	/// <summary>
	/// Used only in the denominator of GetBoostRemoveTime.
	/// </summary>
	private const float BoostTimeBase = 180.0f;										//ブーストゲージの計算時に使うベースの数値

	/// <summary>
	/// Assigned in Awake. With several instances, other classes see whichever one woke last, and
	/// the field is unset before any Awake has run.
	/// </summary>
	public static BoatInformation						g_boatInformation;				//このクラスのインスタンス

	public AnimationCurve								m_curveFloat;					//浮きの評価値返し用アニメーションカーブ
	public AnimationCurve								m_curveThrottleAngle;			//舵とエンジンの角度評価値返し用アニメーションカーブ
	public AnimationCurve								m_curveThrottleToSpeedRegistAngle;//舵とエンジンの角度と高速時の挙動評価値返し用アニメーションカーブ
	public AnimationCurve								m_curveTurnFromWaterSpeed;		//水の流れと船の動きの評価値返し用アニメーションカーブ
	public AnimationCurve								m_curveType_Turn;				//左右旋回率の評価値返し用アニメーションカーブ
	public AnimationCurve								m_curveType_Drag_A;				//前方の抵抗力の評価値返し用アニメーションカーブ
	public AnimationCurve								m_curveType_Drag_B;				//左右の抵抗力の評価値返し用アニメーションカーブ
	public AnimationCurve								m_curveType_Drag_C;				//後方の抵抗力の評価値返し用アニメーションカーブ
	public AnimationCurve								m_curveType_Drag_D;				//横方向の基本抵抗力の評価値返し用アニメーションカーブ
	public AnimationCurve								m_curveSpeed_Base;				//基礎パワーの速度Ｕｐの評価値返し用アニメーションカーブ
	public AnimationCurve								m_curveType_Torque;				//トルクの評価値返し用アニメーションカーブ
	public AnimationCurve								m_curveType_TopSpeed;			//トップスピードの評価値返し用アニメーションカーブ
	public AnimationCurve								m_curveBackCenterSplash_Size;	//着水時の大波しぶきの大きさの評価値返し用アニメーションカーブ
	public AnimationCurve								m_curveBackCenterSplash_Grow;	//着水時の大波しぶきの成長時間の評価値返し用アニメーションカーブ
	public AnimationCurve								m_curveBackCenterSplash_Emition;//着水時の大波しぶきの発生量の評価値返し用アニメーションカーブ
	public float										m_fBackCenterSplash_SizeBase;	//着水時の大波しぶきの大きさの元値
	public float										m_fBackCenterSplash_GrowBase;	//着水時の大波しぶきの成長時間の元値
	public float										m_fBackCenterSplash_EmitionBase;//着水時の大波しぶきの発生量の元値
	public float										m_fSideSplash_EmitionBase;		//サイドのしぶきの発生量の元値
	public float										m_fMotorSplash_EmitionBase;		//エンジン部の大波しぶきの発生量の元値
	public float										m_fSideMotorSplash_EmitionBase;	//エンジンサイドの大波しぶきの発生量の元値
	/// <summary>
	/// The per-type arrays are indexed directly by the boat type passed to the getters, so an index
	/// past an array's length throws.
	/// </summary>
	public float[]										m_arrayType_Power;				//基礎パワー
	public float[]										m_arrayType_Boost;				//ブーストパワー
	public float[]										m_arrayType_Turn;				//左右旋回率
	public float[]										m_arrayType_Weight;				//重さ
	public float[]										m_arrayType_RegistType;			//船自体の水流抵抗力
	public float[]										m_arrayTypeRotateAxisZ;			//左右バランスの中心点
	public float[]										m_arrayTypeThrottleUpper;		//舵の向きの評価値
	public float[]										m_arrayType_Balanse_Z;			//左右のバランス
	public float[]										m_arrayType_Balanse_X;			//前後のバランス
	public float[]										m_arrayType_Draft_Hi;			//「さぶ」軸での喫水の高さ
	public float[]										m_arrayType_Draft_Low;			//「さぶ」軸での喫水の低さ
	public float[]										m_arrayType_TurnLimit;			//バランスによって曲がる角度が変わるようにする値

	public WaveControl									m_waveControl;					//波担当クラスのインスタンス

	/// <summary>
	/// 起動時処理
	/// </summary>
	private void Awake()
	{
		g_boatInformation = this;										//インスタンスをセット

		// The table is filled from Unity's Random, so its contents depend on the random state at
		// the moment this runs.
		m_waveControl = new WaveControl();								//波担当クラスのインスタンスを生成
		m_waveControl.Init_Data();										//波担当クラスの初期化
	}

	/// <summary>
	/// 存在を破壊
	/// </summary>
	public override void DestroyIt()
	{
		// The table reference is cleared while m_waveControl is still set; swapping this line with
		// the next would dereference null.
		m_waveControl.m_arrayWave = null;								// 波簡易値テーブルの参照をはずす
		m_waveControl = null;											//波担当クラスの参照をはずす

		m_curveFloat = null;											//浮きの評価値返し用アニメーションカーブの参照をはずす
		m_curveThrottleAngle = null;									//舵とエンジンの角度評価値返し用アニメーションカーブの参照をはずす
		m_curveThrottleToSpeedRegistAngle = null;						//舵とエンジンの角度と高速時の挙動評価値返し用アニメーションカーブの参照をはずす
		m_curveTurnFromWaterSpeed = null;								//水の流れと船の動きの評価値返し用アニメーションカーブの参照をはずす
		m_curveType_Turn = null;										//左右旋回率の評価値返し用アニメーションカーブの参照をはずす
		m_curveType_Drag_A = null;										//前方の抵抗力の評価値返し用アニメーションカーブの参照をはずす
		m_curveType_Drag_B = null;										//左右の抵抗力の評価値返し用アニメーションカーブの参照をはずす
		m_curveType_Drag_C = null;										//後方の抵抗力の評価値返し用アニメーションカーブの参照をはずす
		m_curveSpeed_Base = null;										//基礎パワーの速度Ｕｐの評価値返し用アニメーションカーブの参照をはずす
		m_curveType_Torque = null;										//トルクの評価値返し用アニメーションカーブの参照をはずす
		m_curveType_TopSpeed = null;									//トップスピードの評価値返し用アニメーションカーブの参照をはずす
		m_curveBackCenterSplash_Size = null;							//着水時の大波しぶきの大きさの評価値返し用アニメーションカーブの参照をはずす
		m_curveBackCenterSplash_Grow = null;							//着水時の大波しぶきの成長時間の評価値返し用アニメーションカーブの参照をはずす
		m_curveBackCenterSplash_Emition = null;							//着水時の大波しぶきの発生量の評価値返し用アニメーションカーブの参照をはずす

		m_arrayType_Power = null;										//基礎パワーの参照をはずす
		m_arrayType_Boost = null;										//ブーストパワーの参照をはずす
		m_arrayType_Turn = null;										//左右旋回率の参照をはずす
		m_arrayType_Balanse_Z = null;									//左右のバランスの参照をはずす
		m_arrayType_Balanse_X = null;									//前後のバランスの参照をはずす
		m_arrayType_Draft_Hi = null;									//「さぶ」軸での喫水の高さの参照をはずす
		m_arrayType_Draft_Low = null;									//「さぶ」軸での喫水の低さの参照をはずす
		m_arrayType_TurnLimit = null;									//バランスによって曲がる角度が変わるようにする値の参照をはずす
		
		RemoveIt();														//自分自身の参照をはずす
	}

	/// <summary>
	/// ブーストパワーを取得
	/// </summary>
	public float GetBoostPower(int iType, float fTuning)
	{
		// The tuning value maps into a blend between the full boost and a reduced one. With boost
		// 10, fTuning 0 gives (10 + 10) / 2 = 10, and fTuning 1 gives (10 + 10 × 0.05) / 2 = 5.25.
		fTuning = 1.0f - fTuning * 0.95f;
		return (m_arrayType_Boost[iType] + m_arrayType_Boost[iType] * fTuning) * 0.5f;
	}

	/// <summary>
	/// ブースト時間
	/// </summary>
	public float GetBoostRemoveTime(int iType, float fTuning)
	{
		// Because GetBoostPower is proportional to the same boost entry, that entry cancels out,
		// and the result depends only on fTuning. It works out to 0.75 × 1.35 × (2 − 0.95 ×
		// fTuning) / 360, so 0 gives 0.005625 and 1 gives about 0.00295.
		return 0.75f / ((m_arrayType_Boost[iType] * BoostTimeBase / (GetBoostPower(iType, fTuning) * 1.35f)));
	}

	/// <summary>
	/// 着水時の大波しぶきのデフォルトの大きさ
	/// </summary>
	public float GetSplashSize_BackCenter(float fSpeed)
	{
		// The added 3 keeps the size at 3 or more whenever the base and the curve value are
		// non-negative.
		return m_fBackCenterSplash_SizeBase * m_curveBackCenterSplash_Size.Evaluate(fSpeed) + 3.0f;
	}

	/// <summary>
	/// 着水時の大波しぶきのデフォルトの広がり速度
	/// </summary>
	public float GetSplashGrow_BackCenter(float fSpeed)
	{
		return m_fBackCenterSplash_GrowBase * m_curveBackCenterSplash_Grow.Evaluate(fSpeed);
	}

	/// <summary>
	/// 着水時の大波しぶきのデフォルトの発生量取得
	/// </summary>
	public int GetSplashEmition_BackCenter(float fSpeed)
	{
		// The cast truncates toward zero, so a product of 12.9 gives 12.
		return (int)((m_fBackCenterSplash_EmitionBase * m_curveBackCenterSplash_Emition.Evaluate(fSpeed)));
	}
	
	/// <summary>
	/// 回転速度取得
	/// </summary>
	public float GetTurnSpeed(float fWaterSpeed)
	{
		// A speed of exactly zero returns without evaluating the curve. Values above 1 are
		// clamped, while negative values reach the curve unchanged.
		if(fWaterSpeed == 0.0f)
		{
			return 0.0f;
		}
		if(fWaterSpeed > 1.0f)
		{
			fWaterSpeed = 1.0f;
		}

		return m_curveTurnFromWaterSpeed.Evaluate(fWaterSpeed);
	}

	/// <summary>
	/// 基礎パワーを取得
	/// </summary>
	public Vector3 GetMotorPower(int iType, Vector3 vecFoward)
	{
		return vecFoward * m_arrayType_Power[iType];
	}

	/// <summary>
	/// 指定角度からアニメーションカーブの評価値を取ってかえす
	/// </summary>
	public float AngleToEvaluatePoint(float fAngle)
	{
		// Maps −90..90 degrees linearly onto −1..1 and clamps outside that range. For example, 45
		// gives 0.5 and 120 gives 1.
		if(fAngle < -90.0f)
		{
			return -1.0f;
		}
		if(fAngle > 90.0f)
		{
			return 1.0f;
		}

		return fAngle / 90.0f;
	}

	/// <summary>
	/// ちょっとだけ船を沈ませるため
	/// 喫水値を求める
	/// </summary>
	public float GetLowPosition(int iType, float fSpeed)
	{
		// Scales the type's low draft by the float curve at this speed; GetLowLimit returns the
		// same entry unscaled.
		return m_arrayType_Draft_Low[iType] * m_curveFloat.Evaluate(fSpeed);
	}

	/// <summary>
	/// はいっていない場合の基礎の高さを得る
	/// </summary>
	public float GetFloatPosition(int iType, float fSpeed)
	{
		// Returns the float curve value at this speed as is, without clamping.
		return m_curveFloat.Evaluate(fSpeed);
	}

	public float GetLowLimit(int iType)
	{
		return m_arrayType_Draft_Low[iType];
	}

	/// <summary>
	/// 角度差分を求める
	/// </summary>
	public float GetDiffAngle(Vector3 vecForward, Vector3 vecVector)
	{
		return BaseControl.GetDiffAngle(vecForward, vecVector);
	}

	/// <summary>
	/// 水の抵抗力取得
	/// </summary>
	public float GetPlaningAngle(float fSpeed)
	{
		// Uses the same float curve as GetFloatPosition, but clamps the speed to 1 first.
		if(fSpeed > 1.0f)
		{
			fSpeed = 1.0f;
		}
		return m_curveFloat.Evaluate(fSpeed);
	}

	/// <summary>
	/// 強さを求める
	/// </summary>
	public float GetPropPower(int iBoatType, float fTorq, float fSpeed, float fBase, float fNowSpeed, float fFrontRegist)
	{
		// Gives a weighted average of three curves read at the current speed, with fTorq, fSpeed
		// and fBase as weights, scaled by the type's base power. For example, weights 1, 1 and 2
		// with curve values 0.5, 1 and 0.25 give (0.5 + 1 + 0.5) / 4 = 0.5 × power.
		return (m_curveType_Torque.Evaluate		(fNowSpeed) * fTorq + 
				m_curveType_TopSpeed.Evaluate	(fNowSpeed) * fSpeed + 
				m_curveSpeed_Base.Evaluate		(fNowSpeed) * fBase
				) / (fTorq + fBase + fSpeed) * m_arrayType_Power[iBoatType];
	}
 
	/// <summary>
	/// 水中抵抗力を求める
	/// </summary>
	public float GetVelocityPower(Vector3 vecVerocity)
	{
		// Sums the absolute horizontal components and ignores y, so (3, 5, −4) gives 7.
		return (Mathf.Abs(vecVerocity.x) + Mathf.Abs(vecVerocity.z));
	}

	/// <summary>
	/// 速度と移動方向によって水中抵抗力を補正
	/// </summary>
	public float GetEvaluateRegist(int iType, Vector3 vecForward, Vector3 vecVector)
	{
		// Dividing by 180 turns the angle difference into a curve input, so 90 degrees is read at
		// 0.5. The absolute value below makes left and right deviations equal.
		float fAngle = GetDiffAngle(vecForward, vecVector) / 180.0f;
		switch(iType)
		{
		// Type 0, and any type other than 1 to 3, uses curve A.
		case 0:
		default:
			fAngle = m_curveType_Drag_A.Evaluate(Mathf.Abs(fAngle));
			break;
		case 1:
			fAngle = m_curveType_Drag_B.Evaluate(Mathf.Abs(fAngle));
			break;
		case 2:
			fAngle = m_curveType_Drag_C.Evaluate(Mathf.Abs(fAngle));
			break;
		case 3:
			fAngle = m_curveType_Drag_D.Evaluate(Mathf.Abs(fAngle));
			break;
		}

		return fAngle;
	}

	/// <summary>
	/// 実際の値を取得する
	/// </summary>
	public float GetEvaluateRegistReal(int iType, float fParam)
	{
		// Takes the curve input directly instead of deriving it from two vectors.
		// DispboatInformation samples it at evenly spaced inputs to draw a curve as a graph.
		float fAngle = fParam;
		switch(iType)
		{
		case 0:
		default:
			fAngle = m_curveType_Drag_A.Evaluate(Mathf.Abs(fAngle));
			break;
		case 1:
			fAngle = m_curveType_Drag_B.Evaluate(Mathf.Abs(fAngle));
			break;
		case 2:
			fAngle = m_curveType_Drag_C.Evaluate(Mathf.Abs(fAngle));
			break;
		case 3:
			fAngle = m_curveType_Drag_D.Evaluate(Mathf.Abs(fAngle));
			break;
		}

		return fAngle;
	}
}
