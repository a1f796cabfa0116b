/*
 * Keeps counters for 16 courses (passes, summed distance in units of 25, and crashes) and turns
 * them into averages. InitData or FromText must run first, because the arrays start null. ToText
 * and FromText round-trip the counters as colon-separated integers.
 */
using System;

public class	StageCourseData
{
	public	int[]	m_CoursePassCount;
	public	int[]	m_DistanceTotal;
	public	int[]	m_CrashCount;

	public	StageCourseData()
	{
	}

	public	void	InitData()
	{
		m_CoursePassCount = new int[16];
		m_DistanceTotal = new int[16];
		m_CrashCount = new int[16];

		for(int	iCount = 0; iCount < 16; iCount++)
		{
			m_CoursePassCount[iCount] = 0;
			m_DistanceTotal[iCount] = 0;
			m_CrashCount[iCount] = 0;
		}
	}

	/// <summary>
	/// Writes 48 numbers in course order as pass:distance:crash:, so the string ends with a
	/// trailing colon.
	/// </summary>
	public	string	ToText()
	{
		string	strData = string.Empty;

		for(int	iCount = 0; iCount < 16; iCount++)
		{
			strData += m_CoursePassCount[iCount].ToString();
			strData += ":";
			strData += m_DistanceTotal[iCount].ToString();
			strData += ":";
			strData += m_CrashCount[iCount].ToString();
			strData += ":";
		}

		return strData;
	}

	public	void	FromText(string strData)
	{
		// The trailing colon yields a 49th empty entry that the loop never reads. Fewer than 48
		// entries throws, and a non-numeric entry makes int.Parse throw.
		string[]	shereData = strData.Split(':');

		int	iNo = 0;

		InitData();

		for(int	iCount = 0; iCount < 16; iCount++)
		{
			m_CoursePassCount[iCount] = int.Parse(shereData[iNo]);
			iNo++;
			m_DistanceTotal[iCount] = int.Parse(shereData[iNo]);
			iNo++;
			m_CrashCount[iCount] = int.Parse(shereData[iNo]);
			iNo++;
		}
	}

	//	総合距離が長い程　＝　１番のスタートに近い所にいる
	public	int		GetDistanceAverage(int iCourse)
	{
		if(m_CoursePassCount[iCourse] == 0)
		{
			return 50 * 50;	//	最初は　出現率が低い
		}
		
		// Integer division truncates: a total of 80 over 3 passes gives 26, and 26 times 25 is
		// 650.
		return (m_DistanceTotal[iCourse]/m_CoursePassCount[iCourse]) * 25;
	}

	//	総合距離が長い程　＝　１番のスタートに近い所にいる
	public	int		GetDistanceAverage()
	{
		int	iTarget;
		int	iPassCount = 0;
		int	iDistance = 0;


		for(iTarget = 0; iTarget < m_DistanceTotal.Length; iTarget++)
		{
			iPassCount += m_CoursePassCount[iTarget];
			iDistance += m_DistanceTotal[iTarget];
		}

		if(iPassCount == 0)
		{
			return 50 * 50;	//	最初は　出現率が低い
		}

		return (iDistance / iPassCount) * 25;
	}

	public	float	GetCrashAverage(int iCourse)
	{
		if(m_CoursePassCount[iCourse] == 0)
		{
			return 0.2f;	//	最初は　出現率が高い
		}
		
		// For example, 1 crash over 4 passes gives 0.25.
		return (float)m_CrashCount[iCourse] / (float)m_CoursePassCount[iCourse];
	}

	public	void	AddCourseDistance(int iCourse, float fDistance)
	{
		m_CoursePassCount[iCourse]++;
		// Stores distance in truncated units of 25: a distance of 1000 adds 40, and a distance of
		// 24 adds 0.
		m_DistanceTotal[iCourse] += (int)(fDistance / 25);
	}

	public	void	Crash(int iCourse)
	{
		m_CrashCount[iCourse]++;
	}
}
