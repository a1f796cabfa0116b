/*
 * Keeps a league's points and times for each racer, plus three five-slot group arrays, and writes
 * them to and from one comma-separated line. Init_League must run first, because it creates the
 * arrays that the other methods index. SetResultPointAndTime fills one racer's entry. ToText and
 * FromText use the same field order: the race counter, then the points, times, group 1, group 2
 * and group 3.
 */
using UnityEngine;

public class LeagueStageResult
{
    /// <summary>
    /// In a final stage this value picks the bonus: race 0 adds 0 points, race 1 adds 5 and race 2
    /// adds 10. With any other value, a final-stage call writes nothing.
    /// </summary>
    public int m_iCurrentRace;
    public int[] m_arrayResultPoint;
    public int[] m_arrayResultTime;
    public int[] m_arrayGroup1;
    public int[] m_arrayGroup2;
    public int[] m_arrayGroup3;

    
	public void Init_League(int iCharacterCount)
	{
        m_iCurrentRace = 0;
		m_arrayResultPoint	= new int[iCharacterCount];
		m_arrayResultTime	= new int[iCharacterCount];

		for(int i=0; i< iCharacterCount; ++i)
        {
            m_arrayResultPoint[i]       = 0;
            m_arrayResultTime[i]        = 0;
		}

        // The group arrays always have five slots, whatever the racer count, so they add 15 fields
        // to the text.
        m_arrayGroup1 = new int[5];
        m_arrayGroup2 = new int[5];
        m_arrayGroup3 = new int[5];

        for (int i = 0; i < 5; ++i)
        {
            m_arrayGroup1[i] = 0;
            m_arrayGroup2[i] = 0;
            m_arrayGroup3[i] = 0;
        }
	}

	public void SetResultPointAndTime(int iCurrentStage, int iIndex, float fTime, int iPoint)
	{
        // The stage number repeats in a cycle of four, so the stage counts as a final whenever its
        // remainder equals RaceManage.League_Final.
        if(iCurrentStage % 4 == RaceManage.League_Final)
        {
            if(m_iCurrentRace == 0)
            {
                m_arrayResultPoint[iIndex]  = iPoint;
                // GetTimeText first rounds the time to two decimals. For example, 83.4719 s
                // becomes "83.47", which is then multiplied by 100 and truncated, giving about
                // 8347 hundredths.
                m_arrayResultTime[iIndex]   = (int)(float.Parse(BaseControl.GetTimeText(fTime), System.Globalization.CultureInfo.InvariantCulture) * 100);
            }
            else if(m_iCurrentRace == 1)
            {
                m_arrayResultPoint[iIndex]  = iPoint + 5;
                m_arrayResultTime[iIndex]   = (int)(float.Parse(BaseControl.GetTimeText(fTime), System.Globalization.CultureInfo.InvariantCulture) * 100);
            }
            else if(m_iCurrentRace == 2)
            {
                m_arrayResultPoint[iIndex]  = iPoint + 10;
                m_arrayResultTime[iIndex]   = (int)(float.Parse(BaseControl.GetTimeText(fTime), System.Globalization.CultureInfo.InvariantCulture) * 100);
            }
        }
        else
        {
            m_arrayResultPoint[iIndex]  = iPoint;
            m_arrayResultTime[iIndex]   = (int)(float.Parse(BaseControl.GetTimeText(fTime), System.Globalization.CultureInfo.InvariantCulture) * 100);            
        }
	}

 	public string ToText()
 	{
		string strResult = string.Empty;
        // Every value is followed by a comma. For n racers this gives 1 + 2n + 15 values and a
        // trailing empty piece after Split, which FromText never reads.
        strResult = strResult + m_iCurrentRace.ToString() + ",";

		for (int i = 0; i<m_arrayResultPoint.Length; ++i)
		{
			strResult = strResult + m_arrayResultPoint[i].ToString() + ",";
		}
		for (int i = 0; i<m_arrayResultTime.Length; ++i)
		{
			strResult = strResult + m_arrayResultTime[i].ToString() + ",";
        }
        for (int i = 0; i < m_arrayGroup1.Length; ++i)
        {
            strResult = strResult + m_arrayGroup1[i].ToString() + ",";
        }
        for (int i = 0; i < m_arrayGroup2.Length; ++i)
        {
            strResult = strResult + m_arrayGroup2[i].ToString() + ",";
        }
        for (int i = 0; i < m_arrayGroup3.Length; ++i)
        {
            strResult = strResult + m_arrayGroup3[i].ToString() + ",";
        }


        return strResult;
	}

    /// <summary>
    /// Writes only the 15 group values. Its output does not follow the layout that FromText
    /// expects.
    /// </summary>
    public string ToTextX()
    {
        string strResult = string.Empty;

        for (int i = 0; i < m_arrayGroup1.Length; ++i)
        {
            strResult = strResult + m_arrayGroup1[i].ToString() + ",";
        }
        for (int i = 0; i < m_arrayGroup2.Length; ++i)
        {
            strResult = strResult + m_arrayGroup2[i].ToString() + ",";
        }
        for (int i = 0; i < m_arrayGroup3.Length; ++i)
        {
            strResult = strResult + m_arrayGroup3[i].ToString() + ",";
        }


        return strResult;
    }

	public void FromText( string strData )
	{
        // The array sizes come from MasterControl.LeagueRacerCount and not from the text. The line
        // must therefore have been written with the same racer count, or the fields shift out of
        // place. int.Parse throws on any field that is not a number.
        Init_League(MasterControl.LeagueRacerCount);
		string[] newSlice = strData.Split(new char[]{','});
        int currentIndex = 0;
        m_iCurrentRace = int.Parse(newSlice[currentIndex]); currentIndex++;

		for (int i = 0; i < m_arrayResultPoint.Length; ++i )
		{
			m_arrayResultPoint[i] = int.Parse(newSlice[currentIndex]); currentIndex++;

		}
		for (int i = 0; i < m_arrayResultTime.Length; ++i )
		{
			m_arrayResultTime[i] = int.Parse(newSlice[currentIndex]); currentIndex++;
        }
        for (int i = 0; i < m_arrayGroup1.Length; ++i)
        {
            m_arrayGroup1[i] = int.Parse(newSlice[currentIndex]); currentIndex++;
        }
        for (int i = 0; i < m_arrayGroup2.Length; ++i)
        {
            m_arrayGroup2[i] = int.Parse(newSlice[currentIndex]); currentIndex++;
        }
        for (int i = 0; i < m_arrayGroup3.Length; ++i)
        {
            m_arrayGroup3[i] = int.Parse(newSlice[currentIndex]); currentIndex++;
        }
	}
}
