using UnityEngine;

//<summary>
//Shared static helpers of the game (screen scaling, time text, "EX" codes,
//vectors and angles, rays, pause). Written from the callers.
//Angles: Roate_AxisY(+a) turns counter-clockwise seen from above (+Z toward -X, i.e. left),
//and GetDiffAngle(a, b) is the angle that Roate_AxisY turns a by to reach b's direction
//(> 0 when b is to the left of a). GetAngle is the Unity yaw (for Transform.Rotate).
//</summary>
public static class BaseControl
{
	//base-62 digits of the "EX" codes (no ',' : the save lines are comma-separated)
	const string g_strEX = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz";
	const float g_fRad = 57.29578f;

	public static bool bPause;
	public static bool IsAndroid;
	public static bool IsEndGame;		//nothing in the game ends it

	public static readonly Vector3 Axis_X = new Vector3(1f, 0f, 0f);
	public static readonly Vector3 Axis_Y = new Vector3(0f, 1f, 0f);
	public static readonly Vector3 Axis_Z = new Vector3(0f, 0f, 1f);

	public static void InitData()
	{
		Pause(false);
	}

	public static void Pause(bool bSet)
	{
		bPause = bSet;
		Time.timeScale = bSet ? 0f : 1f;
	}

	//======== screen (layout is in 800-px reference units, scaled by width) ========
	public static float ScreenWidth { get { return Screen.width; } }
	public static float ScreenHeight { get { return Screen.height; } }

	public static float ScreenSizeRate_W()
	{
		return Screen.width / 800f;
	}

	//width / height (turns a viewport width into the same pixel height)
	public static float ScreenWH()
	{
		return (float)Screen.width / Screen.height;
	}

	//viewport fraction -> pixels (Y from the bottom, as GUITexture positions)
	public static float ScreenX(float fX)
	{
		return fX * Screen.width;
	}

	public static float ScreenY(float fY)
	{
		return fY * Screen.height;
	}

	//pixels -> viewport fraction
	public static Vector3 ScreenToInPoint(Vector3 vecScreen)
	{
		return new Vector3(vecScreen.x / Screen.width, vecScreen.y / Screen.height, vecScreen.z);
	}

	public static Rect ScreenSize(Rect rect)
	{
		return GetMulRect(rect, ScreenSizeRate_W());
	}

	public static Rect GetMulRect(Rect rect, float fMul)
	{
		return new Rect(rect.x * fMul, rect.y * fMul, rect.width * fMul, rect.height * fMul);
	}

	//======== text ========
	//seconds with 2 decimals, e.g. "83.47" (callers float.Parse it)
	public static string GetTimeText(float fTime)
	{
		return fTime.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture);
	}

	//int -> base-62 digits; callers pad with '0' and cut to a fixed width
	public static string InttoEx(int iData)
	{
		if (iData <= 0)
		{
			return "0";
		}
		string strResult = "";
		while (iData > 0)
		{
			strResult = g_strEX[iData % 62] + strResult;
			iData /= 62;
		}
		return strResult;
	}

	public static int EXtoInt(string strData)
	{
		int iResult = 0;
		for (int i = 0; i < strData.Length; i++)
		{
			int iDigit = g_strEX.IndexOf(strData[i]);
			iResult = iResult * 62 + (iDigit < 0 ? 0 : iDigit);
		}
		return iResult;
	}

	//one base-62 digit per channel (r, g, b, a), 62 levels
	public static string ColorToExText4(Color color)
	{
		float[] arrayData = { color.r, color.g, color.b, color.a };
		string strResult = "";
		for (int i = 0; i < 4; i++)
		{
			float f = arrayData[i];
			LimitCheck(ref f, 0f, 1f);
			strResult += g_strEX[(int)(f * 61f + 0.5f)];
		}
		return strResult;
	}

	public static Color ExTextToColor4(string strData)
	{
		float[] arrayData = new float[4];
		for (int i = 0; i < 4 && i < strData.Length; i++)
		{
			arrayData[i] = EXtoInt(strData.Substring(i, 1)) / 61f;
		}
		return new Color(arrayData[0], arrayData[1], arrayData[2], arrayData[3]);
	}

	//======== colour ========
	public static Color ChangeAlpha(Color color, float fAlpha)
	{
		return new Color(color.r, color.g, color.b, fAlpha);
	}

	//blend: fRate 0 -> colorA, 1 -> colorB
	public static Color MargeColor(Color colorA, Color colorB, float fRate)
	{
		return colorA * (1f - fRate) + colorB * fRate;
	}

	//======== limits ========
	public static void LimitCheck(ref float fData, float fMin, float fMax)
	{
		if (fData < fMin) fData = fMin;
		if (fData > fMax) fData = fMax;
	}

	public static void LimitCheck_1to1(ref float fData)
	{
		LimitCheck(ref fData, -1f, 1f);
	}

	//======== vectors and angles ========
	public static Vector3 GetVector3(float fX, float fY, float fZ)
	{
		return new Vector3(fX, fY, fZ);
	}

	public static Vector3 GetAddVector3(Vector3 vec, float fX, float fY, float fZ)
	{
		return new Vector3(vec.x + fX, vec.y + fY, vec.z + fZ);
	}

	public static Vector3 GetMulVector3(Vector3 vec, float fX, float fY, float fZ)
	{
		return new Vector3(vec.x * fX, vec.y * fY, vec.z * fZ);
	}

	public static Vector3 GetZeroY(Vector3 vec)
	{
		return new Vector3(vec.x, 0f, vec.z);
	}

	//Unity yaw of a direction (degrees, clockwise from +Z seen from above)
	public static float GetAngle(Vector3 vec)
	{
		return Mathf.Atan2(vec.x, vec.z) * g_fRad;
	}

	//into (-180, 180]
	public static float FormatAngle(float fAngle)
	{
		fAngle %= 360f;
		if (fAngle > 180f) fAngle -= 360f;
		else if (fAngle <= -180f) fAngle += 360f;
		return fAngle;
	}

	//signed XZ angle from vecFrom to vecTo: Roate_AxisY(GetDiffAngle(a, b), a) points as b
	public static float GetDiffAngle(Vector3 vecFrom, Vector3 vecTo)
	{
		return FormatAngle((Mathf.Atan2(vecTo.z, vecTo.x) - Mathf.Atan2(vecFrom.z, vecFrom.x)) * g_fRad);
	}

	//turn about Y, counter-clockwise seen from above (+X toward +Z)
	public static Vector3 Roate_AxisY(float fAngle, Vector3 vec)
	{
		float fC = (float)System.Math.Cos(fAngle / g_fRad);
		float fS = (float)System.Math.Sin(fAngle / g_fRad);
		return new Vector3(vec.x * fC - vec.z * fS, vec.y, vec.x * fS + vec.z * fC);
	}

	//turn about Z, +X toward +Y (as Quaternion.Euler(0, 0, angle))
	public static Vector3 Roate_AxisZ(float fAngle, Vector3 vec)
	{
		float fC = (float)System.Math.Cos(fAngle / g_fRad);
		float fS = (float)System.Math.Sin(fAngle / g_fRad);
		return new Vector3(vec.x * fC - vec.y * fS, vec.x * fS + vec.y * fC, vec.z);
	}

	//segments A0-A1 and B0-B1 crossing in the XZ plane; vecCross on B (its height)
	public static bool CrossPoint_SurfaceZX(Vector3 vecA0, Vector3 vecA1, Vector3 vecB0, Vector3 vecB1, ref Vector3 vecCross)
	{
		float fAX = vecA1.x - vecA0.x, fAZ = vecA1.z - vecA0.z;
		float fBX = vecB1.x - vecB0.x, fBZ = vecB1.z - vecB0.z;
		float fDen = fAX * fBZ - fAZ * fBX;
		if (fDen == 0f)
		{
			return false;
		}
		float fEX = vecB0.x - vecA0.x, fEZ = vecB0.z - vecA0.z;
		float fA = (fEX * fBZ - fEZ * fBX) / fDen;
		float fB = (fEX * fAZ - fEZ * fAX) / fDen;
		if (fA < 0f || fA > 1f || fB < 0f || fB > 1f)
		{
			return false;
		}
		vecCross = vecB0 + (vecB1 - vecB0) * fB;
		return true;
	}

	//======== rays (Earth for the ground, Earth + Edge for sight) ========
	//distance to the ground along vecDirection, fDistance when nothing is hit
	public static float CastRayforHitEarth(Vector3 vecStart, Vector3 vecDirection, float fDistance)
	{
		RaycastHit hit;
		if (Physics.Raycast(new Ray(vecStart, vecDirection), out hit, fDistance, Layer_Type.LayerMask_Earth))
		{
			return hit.distance;
		}
		return fDistance;
	}

	//ground between two points: the distance and vecCross at the hit, -1 when nothing is hit
	public static float CastRayforHitEarth_WithCrossPoint(Vector3 vecStart, Vector3 vecEnd, ref Vector3 vecCross)
	{
		RaycastHit hit;
		Vector3 vecDiff = vecEnd - vecStart;
		float fDistance = vecDiff.magnitude;
		if (fDistance > 0f && Physics.Raycast(new Ray(vecStart, vecDiff), out hit, fDistance, Layer_Type.LayerMask_Earth))
		{
			vecCross = vecStart + vecDiff * (hit.distance / fDistance);
			return hit.distance;
		}
		vecCross = vecEnd;
		return -1f;
	}

	//true when something stands between the two points
	public static bool CastRayforIsVisible(Vector3 vecFrom, Vector3 vecTo)
	{
		RaycastHit hit;
		Vector3 vecDiff = vecTo - vecFrom;
		return Physics.Raycast(new Ray(vecFrom, vecDiff), out hit, vecDiff.magnitude, Layer_Type.LayerMask_Earth | Layer_Type.LayerMask_Edge);
	}

	//free distance ahead over a lane fWidth wide (rays at the centre and both edges);
	//fLeft / fRight: free distance of the left / right edge. fDistance when nothing is hit
	public static float GetVisibleDistance(Vector3 vecCenter, Vector3 vecDirection, float fDistance, float fWidth, ref float fLeft, ref float fRight)
	{
		RaycastHit hit;
		Vector3 vecDir = vecDirection.normalized;
		Vector3 vecSide = Roate_AxisY(90f, vecDir) * (fWidth * 0.5f);
		float fResult = fDistance;
		fLeft = fDistance;
		fRight = fDistance;
		for (int i = -1; i <= 1; i++)
		{
			if (Physics.Raycast(new Ray(vecCenter + vecSide * i, vecDir), out hit, fDistance, Layer_Type.LayerMask_Earth | Layer_Type.LayerMask_Edge))
			{
				if (i > 0) fLeft = hit.distance;
				if (i < 0) fRight = hit.distance;
				if (hit.distance < fResult) fResult = hit.distance;
			}
		}
		return fResult;
	}

	//true when the lane from vecFrom to vecTo, raised by fHeight, is free
	public static bool IsVisibleTarget(Vector3 vecFrom, Vector3 vecTo, float fHeight, float fWidth)
	{
		float fLeft = 0f, fRight = 0f;
		float fDistance = Vector3.Distance(vecFrom, vecTo);
		return GetVisibleDistance(GetAddVector3(vecFrom, 0f, fHeight, 0f), vecTo - vecFrom, fDistance, fWidth, ref fLeft, ref fRight) >= fDistance;
	}

	//======== debug drawing (lines in the editor only): nothing to draw headless ========
	public static void DrawLine(Vector3 vecStart, Vector3 vecEnd, Color color)
	{
	}

	public static void DrawLineW(Vector3 vecStart, Vector3 vecEnd, Color color)
	{
	}

	public static void DrawTriangle(Vector3 vec0, Vector3 vec1, Vector3 vec2, Color color0, Color color1, Color color2)
	{
	}
}
