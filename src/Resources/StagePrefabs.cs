using UnityEngine;

//<summary>
//Prefab makers of the four stages:
//a closed course of gates on open water over a flat lake bed, placed relative to
//the stage root (instantiated at (5000,-0.4,5000)).
//</summary>
public static class StagePrefabs
{
	//per stage: course half sizes, shape (2 ellipse, 4 rounded rectangle), gate count
	static readonly float[] s_arrayHalfX = { 1500f, 2000f, 1200f, 2400f };
	/// <summary>
	/// Each array has one entry per stage, indexed by stage number minus one, four to match
	/// Scene.StageCount.
	/// </summary>
	static readonly float[] s_arrayHalfZ = { 1000f, 900f, 1200f, 1500f };
	static readonly float[] s_arrayShape = { 2f, 4f, 2f, 4f };
	static readonly int[] s_arrayGateCount = { 16, 20, 12, 24 };

	const float GateHalfWidth = 200f;
	const float LakeSize = 6000f;

	[Prefab("Stage/_Stage1")]
	static GameObject Stage1() { return Stage(1); }

	[Prefab("Stage/_Stage2")]
	static GameObject Stage2() { return Stage(2); }

	[Prefab("Stage/_Stage3")]
	static GameObject Stage3() { return Stage(3); }

	[Prefab("Stage/_Stage4")]
	static GameObject Stage4() { return Stage(4); }

	//the stage _StageN: gates counter-clockwise seen from above, gate 0 on +x heading +z
	static GameObject Stage(int iStage)
	{
		int iNo = iStage - 1;
		GameObject go = new GameObject("_Stage" + iStage.ToString());
		CheckPointManage manage = go.AddComponent<CheckPointManage>();
		manage.m_iStageNo = iNo;

		//water surface: its material lends boats the reflection
		MeshRenderer water = go.AddComponent<MeshRenderer>();
		water.material = Resources.Load("Stage/mat_Water_Stage" + iStage.ToString(), typeof(Material)) as Material;
		water.material.SetTexture("_Reflection", Parts.Tex("Stage/Reflection_Stage" + iStage.ToString()));

		//lake bed below the water (earth layer), centred on the course
		GameObject goTerrain = Parts.Node(go, "Terrain");
		goTerrain.layer = Layer_Type.Layer_Earth;
		// A terrain grows from its corner, so it is shifted by half its size to span -3000..3000,
		// around the widest course (±2400).
		goTerrain.transform.position = new Vector3(-LakeSize / 2f, -50f, -LakeSize / 2f);
		manage.m_terrain = goTerrain.AddComponent<Terrain>();
		manage.m_terrain.terrainData = new TerrainData();
		manage.m_terrain.terrainData.size = new Vector3(LakeSize, 100f, LakeSize);
		goTerrain.AddComponent<TerrainCollider>();
		manage.m_arrayRemoveTarget = new GameObject[] { goTerrain };

		manage.m_currentLight = Parts.Node(go, "Light").AddComponent<Light>();

		//gates: In toward the centre, Out away from it
		int iCount = s_arrayGateCount[iNo];
		manage.m_arrayChekPoint = new CheckPoint[iCount];
		for (int i = 0; i < iCount; i++)
		{
			float fAngle = 2f * Mathf.PI * i / iCount;
			// Shape 2 gives power 1, a plain ellipse; shape 4 gives 0.5, a squarer course: at 45°
			// cos 0.707 becomes 0.841.
			float fPower = 2f / s_arrayShape[iNo];
			Vector3 vecPoint = new Vector3(s_arrayHalfX[iNo] * SignedPow(Mathf.Cos(fAngle), fPower), 0f, s_arrayHalfZ[iNo] * SignedPow(Mathf.Sin(fAngle), fPower));
			// The offset points along the line from the root to the gate point, so In and Out lie
			// 400 apart on that line.
			Vector3 vecOut = vecPoint.normalized * GateHalfWidth;
			GameObject goGate = Parts.Node(go, "CheckPoint" + i.ToString());
			CheckPoint checkPoint = goGate.AddComponent<CheckPoint>();
			checkPoint.m_iCheckPointIndex = i;
			checkPoint.m_goCourse_In = Parts.Node(goGate, "Course_In");
			checkPoint.m_goCourse_In.transform.position = vecPoint - vecOut;
			checkPoint.m_goCourse_Out = Parts.Node(goGate, "Course_Out");
			checkPoint.m_goCourse_Out.transform.position = vecPoint + vecOut;
			manage.m_arrayChekPoint[i] = checkPoint;
		}

		//five start places behind gate 0, across the gate, facing +z (yaw 0)
		manage.m_arrayStartPosition = new GameObject[5];
		for (int i = 0; i < 5; i++)
		{
			GameObject goStart = Parts.Node(go, "StartPosition" + i.ToString());
			// Gate 0 sits at (HalfX, 0, 0); starts spread ±140 around its x, inside the gate's
			// ±200, in rows at z -150 and -210.
			goStart.transform.position = new Vector3(s_arrayHalfX[iNo] + (i - 2) * 70f, 0f, -150f - (i % 2) * 60f);
			manage.m_arrayStartPosition[i] = goStart;
		}
		return go;
	}

	//signed |f|^fPower (superellipse point)
	static float SignedPow(float f, float fPower)
	{
		// The sign is split off because Pow of a negative base with a fractional power gives NaN.
		return Mathf.Sign(f) * Mathf.Pow(Mathf.Abs(f), fPower);
	}
}
