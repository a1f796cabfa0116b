/*
 * Holds a 256 by 256 grid of random heights and samples it as a wave surface. Init_Data must run
 * before GetPointHeight. It fills the grid with values between 0 and 0.4, then smooths part of it
 * twice with box averages. GetPointHeight maps world X and Z plus a time offset onto grid
 * coordinates and blends the four surrounding cells, and GetIndex and GetIndexHeight drop any
 * cells outside the grid.
 */
using UnityEngine;
/// <summary>
/// 波データクラス
/// </summary>
public class WaveControl
{
	public float[] m_arrayWave;	// 波テーブル
	public int iLimit;		// テーブルの一辺の大きさ
	public int iInterval;	// 平滑化する範囲の間隔

	/// <summary>
	/// 初期化処理
	/// </summary>
	public void Init_Data()
	{
		iLimit = 256;
		iInterval = 2;

		m_arrayWave = new float[iLimit * iLimit];
		
		int iCountX;
		int iCountY;

		int iMaxX = (iLimit / iInterval);
		iMaxX = iMaxX *iMaxX;
		// ランダムな配列にする
		for(iCountX = 0; iCountX < iLimit * iLimit; iCountX++)
		{
			m_arrayWave[iCountX] = Random.Range(0.0f, 0.4f);
		}
		
		// 平均値にしていき、滑らかにする
		iMaxX = iLimit / iInterval;

		for(iCountX = 0; iCountX < iMaxX; iCountX ++)			// x
		{
			for(iCountY = 0; iCountY < iMaxX; iCountY ++)		// y
			{
				m_arrayWave[iCountY * iLimit + iCountX] = GetAverage(iCountX, iCountY, 2);
			}
		}
		
		// 平均値にしていき、滑らかにする
		for(iCountX = 0; iCountX < iMaxX; iCountX ++)			// x
		{
			for(iCountY = 0; iCountY < iMaxX; iCountY ++)		// y
			{
				// The second pass widens the window to radius 4, which is a 9 by 9 block away from
				// the edges.
				m_arrayWave[iCountY * iLimit + iCountX] = GetAverage(iCountX, iCountY, 4);
			}
		}
	}

	/// <summary>
	/// ポイントの高さを取ってかえす
	/// </summary>
	public float GetPointHeight(float fX, float fZ, float fInnerTime)
	{
		// World position is shifted by 2000 and divided by 800. So x = 0 at time 0 lands at grid
		// coordinate 2.5, between cells 2 and 3 with a weight of 0.5 each.
		fX += 2000.0f;
		fZ += 2000.0f;
		
		fX /= 800.0f;
		fZ /= 800.0f;

		fX += fInnerTime;
		fZ += fInnerTime;

		int iNowX = (int)fX;
		int iNextX = iNowX + 1;
		int iNowZ = (int)fZ;
		int iNextZ = iNowZ + 1;

		// fCount starts at 5, and the four in-range weights add up to 1. Inside the grid, the
		// weighted sum is therefore divided by 6.
		float fCount = 5.0f;
		float fTotal = 0.0f;

		GetIndexHeight(iNowX, iNowZ, (1.0f - (fX - iNowX)) * (1.0f - (fZ - iNowZ)), ref fTotal, ref fCount);
		
		GetIndexHeight(iNowX, iNextZ, (1.0f - (fX - iNowX)) * (fZ - iNowZ), ref fTotal, ref fCount);
		
		GetIndexHeight(iNextX, iNowZ, (fX - iNowX) * (1.0f - (fZ - iNowZ)), ref fTotal, ref fCount);
		
		GetIndexHeight(iNextX, iNextZ, (fX - iNowX) * (fZ - iNowZ), ref fTotal, ref fCount);

		// 高さの平均を返す
		return fTotal / fCount;
	}

	/// <summary>
	/// インデックスの番号の高さを取ってくる
	/// </summary>
	private void GetIndexHeight(int iX, int iY, float fWeight, ref float fTotal, ref float fCount)
	{
		int iIndex = GetIndex(iX, iY);
		if(iIndex >= 0)
		{
			fTotal += m_arrayWave[iIndex] * fWeight;
			// Out-of-range cells add neither height nor weight, so near the grid edge the divisor
			// drops toward 5.
			fCount += fWeight;
		}
	}

	/// <summary>
	/// インデックスを求める
	/// </summary>
	private int GetIndex(int iX, int iY)
	{
		// 範囲外
		if(iX < 0 || iX >= iLimit)
		{
			return -1;
		}
		if(iY < 0 || iY >= iLimit)
		{
			return -1;
		}

		// 数値計算
		return iY * iLimit + iX;
	}

	/// <summary>
	/// 指定のインデックスの周辺の平均を求める
	/// </summary>
	public float GetAverage(int iX, int iY, int iCount)
	{
		float fCount = 0.0f;
		float fHeight = 0.0f;
		int iWork;
		int iWorkX;
		int iWorkY;
		int iLeft = iX - iCount;
		int iRight = iX + iCount;
		int iTop = iY - iCount;
		int iBottom = iY + iCount;

		// The window is clamped to the grid, so at (0,0) with radius 2 only a 3 by 3 block of 9
		// cells is averaged.
		if(iLeft < 0)
		{
			iLeft = 0;
		}
		if(iRight >= iLimit)
		{
			iRight = iLimit - 1;
		}
		if(iTop < 0)
		{
			iTop = 0;
		}
		if(iBottom >= iLimit)
		{
			iBottom = iLimit - 1;
		}
		
		for(iWorkY = iTop; iWorkY <= iBottom; iWorkY ++)
		{
			for(iWorkX = iLeft; iWorkX <= iRight; iWorkX ++)
			{
				iWork = iWorkY * iLimit + iWorkX;
				fHeight += m_arrayWave[iWork];
				fCount ++;
			}
		}

		return fHeight / fCount;
	}
}
