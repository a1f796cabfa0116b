/*
 * Holds the state of a league of racers split into periods of four stages (three days, then a
 * final), plus the unlock flags and the training roster, and saves it to and loads it from a
 * comma-separated text file. Init_AllGame either loads that file through ReadData or builds a new
 * game, and Init_League fills the roster and the groups for the first period. Each racer is
 * addressed by its league index, a slot in m_arrayLeagueCharacterID, and the points, times and
 * three five-racer groups of each stage in m_arrayStageResult all use that index. NextStage moves
 * to the next stage and rebuilds the groups at each period start and each final. The sort helpers
 * hand their order to the group builders through the shared m_tempArray.
 */
using UnityEngine;
using System.Collections;


public class RaceManage
{

    /// <summary>
    /// Values of m_iCurrentLeagueStage % 4. For example, stage 6 gives 6 % 4 = 2, which is
    /// League_Day3 of the second period.
    /// </summary>
    public const int  League_Day1 = 0;
    public const int League_Day2 = 1;
    public const int League_Day3 = 2;
    public const int League_Final = 3;
    public const int League_Stage = 4;
    public const int League_RaceGroup = 5;

    // Training ---------------------------

    public int m_iTraingStage;
    /// <summary>
    /// Five character IDs for training, set to 0..4 for a new game and kept in the first line of
    /// the save file.
    /// </summary>
    public int[] m_arrayTraingCharacterID;

    // League ------------------------------

    public int m_iCurrentLeagueStage;

    /// <summary>
    /// One result per stage, m_arrayStageName.Length * 4 in all, holding each stage's points, times
    /// and groups; every array inside a result is indexed by league index, not by character ID.
    /// </summary>
    public LeagueStageResult[] m_arrayStageResult;
    /// <summary>
    /// Maps league index to character ID; GetIndexfromCharacterID does the reverse lookup.
    /// </summary>
    public int[] m_arrayLeagueCharacterID;


    /// <summary>
    /// Saved and loaded with the rest of the data; a new game sets it to true after Init_League has
    /// set it to false.
    /// </summary>
    public bool m_bFinishRace;

    public int m_iAdvanceTuningLevel;
    /// <summary>
    /// Five unlock flags each, where a value above zero counts as enabled; a new game enables only
    /// entry 0 of each.
    /// </summary>
    public int[] m_iEnableBoat;
    public int[] m_iEnableTraningStage;

    /// <summary>
    /// Scratch output of the three sort helpers, holding league indices from first to last in
    /// sorted order; callers must read it right after the sort that filled it.
    /// </summary>
    public int[] m_tempArray;

    /// <summary>
    /// Counts entries above zero, so any positive value counts as one enabled boat.
    /// </summary>
    public int GetEnableBoatCount()
    {
        int iCount = 0;
        for (int i = 0; i < m_iEnableBoat.Length; i++)
        {
            if (m_iEnableBoat[i] > 0)
                iCount++;
        }
        return iCount;
    }
    /// <summary>
    /// Steps forward from the given index, wrapping at the end, and returns the first enabled
    /// entry. With five entries and only 0 and 2 enabled, a start of 2 visits 3 and 4 and then
    /// returns 0.
    /// </summary>
    public int GetNextBoat(int iBoatTypeID)
    {
        int iTypeID = iBoatTypeID;
        int iLoop;

        // Length steps reach every entry and end back on the start, so an enabled start is
        // returned only if no other entry is enabled, and the start comes back unchanged if
        // nothing is enabled.
        for (iLoop = 0; iLoop < m_iEnableBoat.Length; iLoop++)
        {
            iBoatTypeID = NextBoatIndex(iBoatTypeID);

            if(m_iEnableBoat[iBoatTypeID] > 0)
                return iBoatTypeID;
        }

        return iTypeID;

    }

    /// <summary>
    /// Advances by one, wrapping past the last boat index back to 0.
    /// </summary>
    int NextBoatIndex(int iBoatTypeID)
    {
        iBoatTypeID++;

        if (iBoatTypeID >= m_iEnableBoat.Length)
            iBoatTypeID = 0;

        return iBoatTypeID;
    }

    /// <summary>
    /// Picks a boat index that is not yet enabled.
    /// </summary>
    public int GetNewBoatType()
    {
        int iEnableBoatCount = GetEnableBoatCount();

        // With four or more enabled, it returns the lowest disabled index, or 0 if every entry is
        // enabled.
        if (iEnableBoatCount >= 4)
        {
            for (int i = 0; i < m_iEnableBoat.Length; i++)
            {
                if (m_iEnableBoat[i] == 0)
                    return i;
            }
            return 0;
        }

        // Otherwise it scans indices 1 and up, never 0, and gives each disabled index a random
        // chance.
        for (int i = 1; i < m_iEnableBoat.Length; i++)
        {
            if (m_iEnableBoat[i] == 0)
            {
                // The integer Random.Range excludes its upper bound, so the draw is 1..99 and 19
                // of those 99 values pick this index.
                if (Random.Range(1,100) < 20)
                {
                    return i;
                }
            }

            // Resetting to 0 lets the loop's increment restart the scan at 1, so it cycles until a
            // draw succeeds. With fewer than four of five enabled, at least one index from 1 up is
            // disabled, so a pick always exists.
            if (i == m_iEnableBoat.Length - 1)
            {
                i = 0;
            }

        }

        return 0;
    }

    /// <summary>
    /// arrayIndex holds league indices in finishing order and needs at least five entries; entries
    /// past the fifth earn nothing. Points add to the current stage, so a stage with several races
    /// accumulates them.
    /// </summary>
    public void SetPointfromArray(int[] arrayIndex)
    {
        // 경주의 진행 결과를 전체 리그의 인원에 대하여 계산한다 

        // 기수 당 배정 점수
        // 1 : 5 , 2 : 4 , 3 : 3 , 4 : 2 , 5 : 1


        m_arrayStageResult[m_iCurrentLeagueStage].m_arrayResultPoint[arrayIndex[0]] += 5;
        m_arrayStageResult[m_iCurrentLeagueStage].m_arrayResultPoint[arrayIndex[1]] += 4;
        m_arrayStageResult[m_iCurrentLeagueStage].m_arrayResultPoint[arrayIndex[2]] += 3;
        m_arrayStageResult[m_iCurrentLeagueStage].m_arrayResultPoint[arrayIndex[3]] += 2;
        m_arrayStageResult[m_iCurrentLeagueStage].m_arrayResultPoint[arrayIndex[4]] ++;

    }

    /// <summary>
    /// Writes the whole state as text lines. ReadData reads the same fields in the same order and
    /// with the same counts, so both methods must change together.
    /// </summary>
    public void WriteData()
    {
        FileIO fileIO = new FileIO();
        fileIO.Open("LeagueData.txt");

        fileIO.WriteOpen();

         // Every value is followed by a comma, so splitting a line leaves an empty last field. The
         // reader ignores it because it reads fixed counts.
         string strData = m_bFinishRace.ToString() + ",";
        strData = strData + m_iTraingStage.ToString() + ",";

        for (int i = 0; i < m_arrayTraingCharacterID.Length; i++)
        {
            strData = strData + m_arrayTraingCharacterID[i].ToString() + ",";
        }

        fileIO.WriteLine(strData);

        strData = m_iCurrentLeagueStage.ToString() + ",";
        for (int i = 0; i < m_arrayLeagueCharacterID.Length; i++)
        {
            strData = strData + m_arrayLeagueCharacterID[i].ToString() + ",";
        }

        fileIO.WriteLine(strData);


        // One line per stage result, in stage order.
        for (int i = 0; i < m_arrayStageResult.Length; i++)
        {
            fileIO.WriteLine(m_arrayStageResult[i].ToText());
        }

        // The last line joins the tuning level, the boat flags and the training-stage flags; the
        // reader splits it back using the fixed length of five for each array.
        strData = m_iAdvanceTuningLevel.ToString() + ",";

        for (int i = 0; i < m_iEnableBoat.Length; i++)
        {
            strData = strData + m_iEnableBoat[i].ToString() + ",";
        }

        for (int i = 0; i < m_iEnableTraningStage.Length; i++)
        {
            strData = strData + m_iEnableTraningStage[i].ToString() + ",";
        }


        fileIO.WriteLine(strData);

        fileIO.WriteClose();
    }

    /// <summary>
    /// Rebuilds every array before parsing, so the counts come from the current settings rather
    /// than the file. If the stage-name count or racer count differs from when the file was
    /// written, the parse falls out of step. Malformed text makes bool.Parse or int.Parse throw.
    /// </summary>
    public void ReadData()
    {
        FileIO fileIO = new FileIO();
        int iDataIndex = 0;

        fileIO.Open("LeagueData.txt");
        fileIO.OpenRead();

        // Must match the number of stage lines that WriteData wrote, which was the array length at
        // save time.
        m_arrayStageResult = new LeagueStageResult[MasterControl.g_MasterControl.m_arrayStageName.Length * 4];
        m_arrayLeagueCharacterID = new int[MasterControl.LeagueRacerCount];
        m_arrayTraingCharacterID = new int[5];

        m_iEnableBoat = new int[5];
        m_iEnableTraningStage = new int[5];

        // Finish ---------------

        string[] strStage = fileIO.ReadLine().Split(',');


        // bool.Parse accepts the "True"/"False" text that bool.ToString wrote.
        iDataIndex = 0;
        m_bFinishRace = bool.Parse(strStage[iDataIndex]); iDataIndex++;

        m_iTraingStage = int.Parse(strStage[iDataIndex]); iDataIndex++;
        for (int i = 0; i < m_arrayTraingCharacterID.Length; i++)
        {
            m_arrayTraingCharacterID[i] = int.Parse(strStage[iDataIndex]);
            iDataIndex++;
        }



        // current Stage -------------
        string[] strGroup1 = fileIO.ReadLine().Split(',');



        iDataIndex = 0;
        m_iCurrentLeagueStage = int.Parse(strGroup1[iDataIndex]);
        iDataIndex++;


        for (int i = 0; i < m_arrayLeagueCharacterID.Length; i++)
        {
            m_arrayLeagueCharacterID[i] = int.Parse(strGroup1[iDataIndex]);
            iDataIndex++;
        }


        for (int i = 0; i < m_arrayStageResult.Length; i++)
        {
            m_arrayStageResult[i] = new LeagueStageResult();
            m_arrayStageResult[i].FromText(fileIO.ReadLine());
        }

        // The stage lines are consumed one per result just above, so this read lands on the final
        // upgrade line.
        string[] strUpgrade = fileIO.ReadLine().Split(',');

        iDataIndex = 0;
        m_iAdvanceTuningLevel = int.Parse(strUpgrade[iDataIndex]); iDataIndex++;
        for (int i = 0; i < m_iEnableBoat.Length; i++)
        {
            m_iEnableBoat[i] = int.Parse(strUpgrade[iDataIndex]);
            iDataIndex++;
        }
        for (int i = 0; i < m_iEnableTraningStage.Length; i++)
        {
            m_iEnableTraningStage[i] = int.Parse(strUpgrade[iDataIndex]);
            iDataIndex++;
        }

        fileIO.CloseRead();
    }

    /// <summary>
    /// Loads the save file if it exists; otherwise it sets up defaults in memory only, because
    /// nothing here calls WriteData.
    /// </summary>
    public void Init_AllGame()
    {
        FileIO fileIO = new FileIO();
        if (fileIO.IsFind("LeagueData.txt") == false)
        {
            Debug.Log("New Game");

            m_iAdvanceTuningLevel = 0;
            m_iEnableBoat = new int[5];
            m_iEnableTraningStage = new int[5];

            // A new game starts with only the first boat and the first training stage enabled.
            m_iEnableBoat[0] = 1;
            m_iEnableTraningStage[0] = 1;

            Init_League();

            m_iTraingStage = 0;
            m_arrayTraingCharacterID = new int[5];
            m_arrayTraingCharacterID[0] = 0;
            m_arrayTraingCharacterID[1] = 1;
            m_arrayTraingCharacterID[2] = 2;
            m_arrayTraingCharacterID[3] = 3;
            m_arrayTraingCharacterID[4] = 4;


            // Set after Init_League, which sets the flag to false, so a new game ends with it
            // true.
            m_bFinishRace = true;
        }
        else
        {
            Debug.Log("ReadData() ");

            ReadData();
        }
    }

    /// <summary>
    /// Rebuilds all stage results, the roster and the first period's groups, and discards every
    /// earlier point and time.
    /// </summary>
    public void Init_League()
    {
        // 초기화 ( 오프닝 or Clear시 )

        
        m_bFinishRace = false;

        m_arrayStageResult = new LeagueStageResult[MasterControl.g_MasterControl.m_arrayStageName.Length * 4]; 
        m_arrayLeagueCharacterID = new int[MasterControl.LeagueRacerCount];

        for (int i = 0; i < m_arrayStageResult.Length; i++)
        {
            m_arrayStageResult[i] = new LeagueStageResult();
            m_arrayStageResult[i].Init_League(MasterControl.LeagueRacerCount);
        }

        // 경기 초기화

        m_iCurrentLeagueStage = 0;

		// With any rival present, the roster comes from a level sort with rivals placed at the
		// end. Without rivals, slot i simply holds character i.
		if ( GetRivalCount() > 0 ) 
		{
			Debug.Log ("Rival A");
            InitLeagueCharacterID();
		}
		else 
		{
			Debug.Log ("Rival N");
            for (int i = 0; i < m_arrayLeagueCharacterID.Length; i++)
            {
                m_arrayLeagueCharacterID[i] = i;
            }
		}

         // Stage is 0 here, so this uses the level sort and also fills the random groups for
         // stages 1 and 2.
         MakeRaceGroup();

    }

    /// <summary>
    /// Reads the stage of the shared MasterControl instance, not this object's own field. Integer
    /// division rounds down to the period start, so stage 6 gives 6 / 4 * 4 = 4.
    /// </summary>
    public int GetCurrentPeriodStart()
    {
        return MasterControl.g_MasterControl.m_raceManage.m_iCurrentLeagueStage / 4 * 4;
    }

    /// <summary>
    /// Ends at the current stage itself, so period totals cover only the stages played so far,
    /// including the current one.
    /// </summary>
    public int GetCurrentPeriodEnd()
    {
        return MasterControl.g_MasterControl.m_raceManage.m_iCurrentLeagueStage;
    }


    /// <summary>
    /// A rival counts as present when its face texture ID is zero or more.
    /// </summary>
    int GetRivalCount()
    {
        int iCount = 0;

        if (MasterControl.g_MasterControl.m_arrayCharacterParam[MasterControl.RivalCharcterID_0].m_iFaceTextureID >= 0)
            iCount++;
        if (MasterControl.g_MasterControl.m_arrayCharacterParam[MasterControl.RivalCharcterID_1].m_iFaceTextureID >= 0)
            iCount++;
        if (MasterControl.g_MasterControl.m_arrayCharacterParam[MasterControl.RivalCharcterID_2].m_iFaceTextureID >= 0)
            iCount++;

        return iCount;
    }

    /// <summary>
    /// Builds the roster from characters 0..Length-1 sorted by level, then overwrites the lowest
    /// slots with the present rivals, first rival 2, then 1, then 0.
    /// </summary>
    void InitLeagueCharacterID()
    {
        // 고유 배정

        int iNumber=1;

        for (int i = 0; i < m_arrayLeagueCharacterID.Length; i++)
        {
            m_arrayLeagueCharacterID[i] = i;
        }

        // 1. sort

        
        MakeSortByLevel();

        // The roster was the identity just above, so the league indices from the sort equal
        // character IDs and can be copied directly.
        for (int i = 0; i < m_arrayLeagueCharacterID.Length; i++)
        {
            m_arrayLeagueCharacterID[i] = m_tempArray[i];
        }


        // iNumber counts back from the end of the roster. A slot that holds the user character is
        // stepped over once, so with 15 slots and the user in slot 14, rival 2 goes to slot 13 and
        // the next rival to slot 12.
        if (MasterControl.g_MasterControl.m_arrayCharacterParam[MasterControl.RivalCharcterID_2].m_iFaceTextureID >= 0)
        {
            if (m_arrayLeagueCharacterID[m_arrayLeagueCharacterID.Length - iNumber] == MasterControl.UserCharacterID)
            {
                iNumber++;
            }

            m_arrayLeagueCharacterID[m_arrayLeagueCharacterID.Length - iNumber] = MasterControl.RivalCharcterID_2;
            iNumber++;
            
        }
        if (MasterControl.g_MasterControl.m_arrayCharacterParam[MasterControl.RivalCharcterID_1].m_iFaceTextureID >= 0)
        {
            if (m_arrayLeagueCharacterID[m_arrayLeagueCharacterID.Length - iNumber] == MasterControl.UserCharacterID)
            {
                iNumber++;
            }

            m_arrayLeagueCharacterID[m_arrayLeagueCharacterID.Length - iNumber] = MasterControl.RivalCharcterID_1;
            iNumber++;
        }
        if (MasterControl.g_MasterControl.m_arrayCharacterParam[MasterControl.RivalCharcterID_0].m_iFaceTextureID >= 0)
        {
            if (m_arrayLeagueCharacterID[m_arrayLeagueCharacterID.Length - iNumber] == MasterControl.UserCharacterID)
            {
                iNumber++;
            }

            m_arrayLeagueCharacterID[m_arrayLeagueCharacterID.Length - iNumber] = MasterControl.RivalCharcterID_0;
            iNumber++;
        }
    }

    /// <summary>
    /// Linear search from character ID to league index. On a miss it logs the whole roster and
    /// returns -1.
    /// </summary>
    public int GetIndexfromCharacterID(int iCharacterID)
    {
        for (int i = 0; i < m_arrayLeagueCharacterID.Length; i++)
        {
            if (m_arrayLeagueCharacterID[i] == iCharacterID)
                return i;
        }

        // Builds the roster text for the failure log only.
        string strList = string.Empty;
        for (int i = 0; i < m_arrayLeagueCharacterID.Length; i++)
        {
            {
                strList = strList + m_arrayLeagueCharacterID[i].ToString() + ",";
            }
        }


        Debug.Log("Failed " + iCharacterID.ToString() + "::" + strList);
        return -1;
    }

    // Point -----------------------------------------------------------------------------------------

    public int GetTotalPoint(int iCharacterID)
    {
        int iCharacterIndex = GetIndexfromCharacterID(iCharacterID);

        if (iCharacterIndex < 0)
            return -1;

        return GetTotalPointByIndex(iCharacterIndex);
    }

    /// <summary>
    /// Sums one racer's points over every stage of the league, including stages not yet played.
    /// </summary>
    public int GetTotalPointByIndex(int iIndex)
    {
        int iTotalPoint = 0;

        for (int iLoop = 0; iLoop < m_arrayStageResult.Length; iLoop++)
        {
            iTotalPoint += m_arrayStageResult[iLoop].m_arrayResultPoint[iIndex];
        }

        return iTotalPoint;

    }

    /// <summary>
    /// Period total for a league index, summed from the period start through the current stage.
    /// </summary>
    public int GetCurrentPeriodPointByIndex(int iIndex)
    {
        int iTotalPoint = 0;

        for (int iLoop = GetCurrentPeriodStart(); iLoop <= GetCurrentPeriodEnd(); iLoop++)
        {
            iTotalPoint += m_arrayStageResult[iLoop].m_arrayResultPoint[iIndex];
        }

        return iTotalPoint;
    }

    /// <summary>
    /// Same as GetCurrentPeriodPointByIndex, but it takes a character ID and returns -1 when that
    /// ID is not in the roster.
    /// </summary>
    public int GetCurrentPeriodPointByCharacterID(int iCharacterID)
    {
        int iTotalPoint = 0;
        int iCharacterIndex = GetIndexfromCharacterID(iCharacterID);

        if (iCharacterIndex < 0)
            return -1;

        for (int iLoop = GetCurrentPeriodStart(); iLoop <= GetCurrentPeriodEnd(); iLoop++)
        {
            iTotalPoint += m_arrayStageResult[iLoop].m_arrayResultPoint[iCharacterIndex];
        }

        return iTotalPoint;
    }

    /// <summary>
    /// Ranks the racer on points within the current period so far; -1 if the character is not in
    /// the roster.
    /// </summary>
    public int GetCurrentPeriodRankByCharacterID(int iCharacterID)
    {
        int iCharacterIndex = GetIndexfromCharacterID(iCharacterID);
        if (iCharacterIndex < 0)
            return -1;
        return GetTotalRankingByIndex(iCharacterIndex,GetCurrentPeriodStart(),GetCurrentPeriodEnd());
    }

    /// <summary>
    /// Rank is 1 plus the number of racers with strictly more points over the stage range, so ties
    /// share a rank. With points 12, 10, 10, both racers on 10 rank 2 and none ranks 3.
    /// </summary>
    public int GetTotalRankingByIndex(int iIndex , int iTargetRaceStart, int iTargetRaceEnd)
    {
        int[] arrayTotalPoint = new int[ m_arrayLeagueCharacterID.Length ];
        int iRanking=1;

        for (int iLoop = 0; iLoop < m_arrayLeagueCharacterID.Length; iLoop++)
        {
            arrayTotalPoint[iLoop] = GetTotalPointByIndex_Period(iLoop,iTargetRaceStart,iTargetRaceEnd);
        }

        // Compares against every racer, including itself, which never counts because its points
        // are not greater than its own.
        for (int iLoop = 0; iLoop < m_arrayLeagueCharacterID.Length; iLoop++)
        {
            if (arrayTotalPoint[iLoop] > arrayTotalPoint[iIndex])
                iRanking++;
        }

        return iRanking;
    }


    public int GetTotalPointByIndex_Period(int iIndex,int iTargetRaceStart, int iTargetRaceEnd)
    {
        int iTotalPoint = 0;

        for (int iLoop = iTargetRaceStart; iLoop <= iTargetRaceEnd; iLoop++)
        {
            iTotalPoint += m_arrayStageResult[iLoop].m_arrayResultPoint[iIndex];
        }

        return iTotalPoint;

    }


    // time -----------------------------------------------------------------------------------------
    public void GetBestLap_Period(int iTargetRaceStart, int iTargetRaceEnd, ref int[] iCharacterIndex , ref float[] fTime)
    {
        // Tracks the three lowest times over all stages in the range. Each index is the position
        // in the time array, so the same racer can fill more than one place when it has good times
        // in several stages.
        int iFirst=0;
        int iSecond=0;
        int iThrid=0;
        int iFirstTime=999999;
        int iSecondTime=999999;
        int iThridTime=999999;

        // 경기 시간은 1,000 -> 10
        for (int iLoop = iTargetRaceStart; iLoop <= iTargetRaceEnd; iLoop++)
        {
            for (int iLoop_2 = 0; iLoop_2 < m_arrayStageResult[iLoop].m_arrayResultTime.Length; iLoop_2++)
            {
                // Negative values and values over 99999 are skipped, so they never reach the top
                // three.
                if (m_arrayStageResult[iLoop].m_arrayResultTime[iLoop_2] < 0 )
                    continue;

                if (m_arrayStageResult[iLoop].m_arrayResultTime[iLoop_2] > 99999)
                    continue;

                // A new best shifts first to second and second to third; a time equal to a held
                // one does not displace it.
                if (iFirstTime > m_arrayStageResult[iLoop].m_arrayResultTime[iLoop_2])
                {
                    iThridTime = iSecondTime;
                    iSecondTime = iFirstTime;

                    iThrid = iSecond;
                    iSecond = iFirst;

                    iFirstTime = m_arrayStageResult[iLoop].m_arrayResultTime[iLoop_2]; iFirst = iLoop_2;
                }
                else if (iSecondTime > m_arrayStageResult[iLoop].m_arrayResultTime[iLoop_2])
                {
                    iThridTime = iSecondTime;
                    iThrid = iSecond;

                    iSecondTime = m_arrayStageResult[iLoop].m_arrayResultTime[iLoop_2]; iSecond = iLoop_2;

                }
                else if (iThridTime > m_arrayStageResult[iLoop].m_arrayResultTime[iLoop_2])
                {
                    iThridTime = m_arrayStageResult[iLoop].m_arrayResultTime[iLoop_2]; iThrid = iLoop_2;
                }

            }
        }

        // Raw times are divided by 100, then passed through GetTimeText and parsed back with the
        // invariant culture. A place with no valid time keeps its 999999 start value and index 0.
        // Both arrays need at least three entries.
        fTime[0] = float.Parse(BaseControl.GetTimeText(iFirstTime/100f), System.Globalization.CultureInfo.InvariantCulture);
        fTime[1] = float.Parse(BaseControl.GetTimeText(iSecondTime/100f), System.Globalization.CultureInfo.InvariantCulture);
        fTime[2] = float.Parse(BaseControl.GetTimeText(iThridTime/100f), System.Globalization.CultureInfo.InvariantCulture);

        // These are league indices from the time arrays, not character IDs.
        iCharacterIndex[0] = iFirst;
        iCharacterIndex[1] = iSecond;
        iCharacterIndex[2] = iThrid;
    }


    /// <summary>
    /// Sorts league indices by the level-based sort value of each slot's character and writes the
    /// order to m_tempArray.
    /// </summary>
    void MakeSortByLevel()
    {
        System.Collections.ArrayList arrayList = new System.Collections.ArrayList();
        m_tempArray = new int[m_arrayLeagueCharacterID.Length];

        for (int iLoop = 0; iLoop < m_arrayLeagueCharacterID.Length; iLoop++)
        {
            CharacterParamSmall cp = new CharacterParamSmall();
            cp.m_iID = iLoop;
            cp.m_fParam = MasterControl.g_MasterControl.m_arrayCharacterParam[m_arrayLeagueCharacterID[iLoop]].MakeSortParamFrom_Level();
            arrayList.Add(cp);

        }


        // Desc is set before sorting; ArrayList.Sort is not stable, so racers with equal values
        // can come out in any order.
        CharacterParamCompare cp_c = new CharacterParamCompare();

        cp_c.Desc();
        arrayList.Sort(cp_c );

        // Keeps only the league indices, in sorted order, so m_tempArray[0] is the first racer in
        // that order.
        for (int iLoop = 0; iLoop < m_arrayLeagueCharacterID.Length; iLoop++)
        {
            m_tempArray[iLoop] = ((CharacterParamSmall)arrayList[iLoop]).m_iID;
        }

        arrayList = null;
    }

    /// <summary>
    /// Same as the level sort, but keyed on each racer's point total over every stage.
    /// </summary>
    void MakeSortByPoint()
    {
        System.Collections.ArrayList arrayList = new System.Collections.ArrayList();
        m_tempArray = new int[m_arrayLeagueCharacterID.Length];

        for (int iLoop = 0; iLoop < m_arrayLeagueCharacterID.Length; iLoop++)
        {
            CharacterParamSmall cp = new CharacterParamSmall();
            cp.m_iID = iLoop;
            // The int total is stored in the float sort field.
            cp.m_fParam = GetTotalPointByIndex(iLoop);
            arrayList.Add(cp);

        }

        CharacterParamCompare cp_c = new CharacterParamCompare();

        cp_c.Desc();
        arrayList.Sort(cp_c );

        for (int iLoop = 0; iLoop < m_arrayLeagueCharacterID.Length; iLoop++)
        {
            m_tempArray[iLoop] = ((CharacterParamSmall)arrayList[iLoop]).m_iID;
        }

        arrayList = null;
    }

    /// <summary>
    /// Same point sort, limited to the inclusive stage range given.
    /// </summary>
    void MakeSortByPoint(int iIndexFirst , int iIndexEnd)
    {
        System.Collections.ArrayList arrayList = new System.Collections.ArrayList();
        m_tempArray = new int[m_arrayLeagueCharacterID.Length];

        for (int iLoop = 0; iLoop < m_arrayLeagueCharacterID.Length; iLoop++)
        {
            CharacterParamSmall cp = new CharacterParamSmall();
            cp.m_iID = iLoop;
            cp.m_fParam = GetTotalPointByIndex_Period(iLoop,iIndexFirst,iIndexEnd );
            arrayList.Add(cp);

        }

        CharacterParamCompare cp_c = new CharacterParamCompare();

        cp_c.Desc();
        arrayList.Sort(cp_c );

        for (int iLoop = 0; iLoop < m_arrayLeagueCharacterID.Length; iLoop++)
        {
            m_tempArray[iLoop] = ((CharacterParamSmall)arrayList[iLoop]).m_iID;
        }

        arrayList = null;
    }

    /// <summary>
    /// True only for stages 3, 7, 11, 15 and 19, the finals of the first five periods; IsLastDay
    /// checks the final of any period.
    /// </summary>
    public bool IsCurrentIsFinal()
    {
        for (int iLoop = 0; iLoop < 5; iLoop++)
        {
            if (m_iCurrentLeagueStage == iLoop * 4 + League_Final)
                return true;
        }
        return false;
    }

    /// <summary>
    /// True when the stage falls on the final of its period, whichever period that is.
    /// </summary>
    public bool IsLastDay()
    {
        switch ( m_iCurrentLeagueStage % 4    )
        {
            case League_Day1 : break;
            case League_Day2 : break;
            case League_Day3: break;
            case League_Final: return true;
        }

        return false;
    }

    //  ----------------------------------------------------

    public bool NextStage()
    {
        // Returns true once the stage passes the last one, which ends the league; no groups are
        // built in that case.
        m_iCurrentLeagueStage ++;

        if ( m_iCurrentLeagueStage >= MasterControl.g_MasterControl.m_arrayStageName.Length * 4 )
            return true;

        // Groups for Day2 and Day3 were already made by MakeRaceGroup at the period start, so only
        // Day1 and the final need new groups here.
        switch (m_iCurrentLeagueStage % 4)
        {
            case RaceManage.League_Day1:
                Debug.Log(" ----------- FirstRace ");

                // Make Group
                MakeRaceGroup();
                break;

            // -------------------------

            case RaceManage.League_Day2: break;

            // -------------------------

            case RaceManage.League_Day3: break;
            // The final groups come from the points of the period's three days, because the final
            // stage has not yet been scored.
            case RaceManage.League_Final:
                Debug.Log(" ----------- Final Race ");
                MakeFinalRaceGroup();
                break;

        }

        return false;
    }

    /// <summary>
    /// Sorts by points over the four stages of the current period and splits the order into blocks
    /// of five: places 1-5 go to group 3, 6-10 to group 2 and 11-15 to group 1. Race 0 uses group
    /// 1, so the leaders race last. This needs at least 15 racers.
    /// </summary>
    public void MakeFinalRaceGroup()
    {
        // Rounds the stage down to its period start, so final stage 7 sums stages 4 through 7.
        int iPeriodStart = (m_iCurrentLeagueStage / 4) * 4;
        MakeSortByPoint(iPeriodStart, iPeriodStart + 3);

        m_arrayStageResult[m_iCurrentLeagueStage].m_arrayGroup3[0] = m_tempArray[0];
        m_arrayStageResult[m_iCurrentLeagueStage].m_arrayGroup3[1] = m_tempArray[1];
        m_arrayStageResult[m_iCurrentLeagueStage].m_arrayGroup3[2] = m_tempArray[2];
        m_arrayStageResult[m_iCurrentLeagueStage].m_arrayGroup3[3] = m_tempArray[3];
        m_arrayStageResult[m_iCurrentLeagueStage].m_arrayGroup3[4] = m_tempArray[4];

        m_arrayStageResult[m_iCurrentLeagueStage].m_arrayGroup2[0] = m_tempArray[5];
        m_arrayStageResult[m_iCurrentLeagueStage].m_arrayGroup2[1] = m_tempArray[6];
        m_arrayStageResult[m_iCurrentLeagueStage].m_arrayGroup2[2] = m_tempArray[7];
        m_arrayStageResult[m_iCurrentLeagueStage].m_arrayGroup2[3] = m_tempArray[8];
        m_arrayStageResult[m_iCurrentLeagueStage].m_arrayGroup2[4] = m_tempArray[9];

        m_arrayStageResult[m_iCurrentLeagueStage].m_arrayGroup1[0] = m_tempArray[10];
        m_arrayStageResult[m_iCurrentLeagueStage].m_arrayGroup1[1] = m_tempArray[11];
        m_arrayStageResult[m_iCurrentLeagueStage].m_arrayGroup1[2] = m_tempArray[12];
        m_arrayStageResult[m_iCurrentLeagueStage].m_arrayGroup1[3] = m_tempArray[13];
        m_arrayStageResult[m_iCurrentLeagueStage].m_arrayGroup1[4] = m_tempArray[14];

    }


    /// <summary>
    /// Stage 0 orders racers by level; later period starts order them by point total over every
    /// stage. The order is dealt round-robin, so places 1, 4, 7, 10 and 13 go to group 1, places 2,
    /// 5, 8, 11 and 14 to group 2, and the rest to group 3.
    /// </summary>
    public void MakeRaceGroup()
    {

        if (m_iCurrentLeagueStage == 0)
            MakeSortByLevel();
        else
            MakeSortByPoint();

        // 같은 캐릭터간의 싸움을 방지
        m_arrayStageResult[m_iCurrentLeagueStage].m_arrayGroup1[0] = m_tempArray[0];
        m_arrayStageResult[m_iCurrentLeagueStage].m_arrayGroup2[0] = m_tempArray[1];
        m_arrayStageResult[m_iCurrentLeagueStage].m_arrayGroup3[0] = m_tempArray[2];
        m_arrayStageResult[m_iCurrentLeagueStage].m_arrayGroup1[1] = m_tempArray[3];
        m_arrayStageResult[m_iCurrentLeagueStage].m_arrayGroup2[1] = m_tempArray[4];
        m_arrayStageResult[m_iCurrentLeagueStage].m_arrayGroup3[1] = m_tempArray[5];
        m_arrayStageResult[m_iCurrentLeagueStage].m_arrayGroup1[2] = m_tempArray[6];
        m_arrayStageResult[m_iCurrentLeagueStage].m_arrayGroup2[2] = m_tempArray[7];
        m_arrayStageResult[m_iCurrentLeagueStage].m_arrayGroup3[2] = m_tempArray[8];
        m_arrayStageResult[m_iCurrentLeagueStage].m_arrayGroup1[3] = m_tempArray[9];
        m_arrayStageResult[m_iCurrentLeagueStage].m_arrayGroup2[3] = m_tempArray[10];
        m_arrayStageResult[m_iCurrentLeagueStage].m_arrayGroup3[3] = m_tempArray[11];
        m_arrayStageResult[m_iCurrentLeagueStage].m_arrayGroup1[4] = m_tempArray[12];
        m_arrayStageResult[m_iCurrentLeagueStage].m_arrayGroup2[4] = m_tempArray[13];
        m_arrayStageResult[m_iCurrentLeagueStage].m_arrayGroup3[4] = m_tempArray[14];

        Debug.Log(m_arrayStageResult[m_iCurrentLeagueStage].ToTextX());

        // Fills the next two stages, the period's Day2 and Day3, with random groups, so this must
        // run only on a Day1 stage that has two more stages after it.
        RandomMake(m_iCurrentLeagueStage + 1);
        Debug.Log(m_arrayStageResult[m_iCurrentLeagueStage + 1].ToTextX());

        RandomMake(m_iCurrentLeagueStage + 2);
        Debug.Log(m_arrayStageResult[m_iCurrentLeagueStage + 2].ToTextX());

    }


    /// <summary>
    /// Copies the five league indices of the current race's group into arrayData, which needs at
    /// least five entries. Race values outside 0..2 leave arrayData unchanged.
    /// </summary>
    public void GetRaceMember_League(ref int[] arrayData)
    {
        // Race 0 uses group 1, race 1 group 2 and race 2 group 3.
        switch (m_arrayStageResult[m_iCurrentLeagueStage].m_iCurrentRace)
        {

            case 0:
                for (int iLoop = 0; iLoop < m_arrayStageResult[m_iCurrentLeagueStage].m_arrayGroup1.Length; iLoop++)
                {
                    arrayData[iLoop] = m_arrayStageResult[m_iCurrentLeagueStage].m_arrayGroup1[iLoop];
                }


                break;

            case 1:
                for (int iLoop = 0; iLoop < m_arrayStageResult[m_iCurrentLeagueStage].m_arrayGroup2.Length; iLoop++)
                {
                    arrayData[iLoop] = m_arrayStageResult[m_iCurrentLeagueStage].m_arrayGroup2[iLoop];
                }

                break;

            case 2:
                for (int iLoop = 0; iLoop < m_arrayStageResult[m_iCurrentLeagueStage].m_arrayGroup3.Length; iLoop++)
                {
                    arrayData[iLoop] = m_arrayStageResult[m_iCurrentLeagueStage].m_arrayGroup3[iLoop];
                }

                break;
        }



    }

    /// <summary>
    /// Fills all 15 group slots of the stage with league indices 0..14, each used once, in random
    /// positions.
    /// </summary>
    void RandomMake(int iStage)
    {
        // Every slot must start at -1, because SetIndex writes only into negative slots.
        SetIndexNull(iStage);

        // The first five values retry random slots until one is empty; with at most four slots
        // taken, a free slot always exists.
        while (!SetIndex(iStage, Random.Range(0, 15), 0))
        {
        }

        while (!SetIndex(iStage, Random.Range(0, 15), 1))
        {
        }

        while (!SetIndex(iStage, Random.Range(0, 15), 2))
        {
        }

        while (!SetIndex(iStage, Random.Range(0, 15), 3))
        {
        }

        while (!SetIndex(iStage, Random.Range(0, 15), 4))
        {
        }

        // The remaining ten values start at a random slot and probe forward to the next empty one,
        // which always succeeds because fewer values than slots have been placed.
        SetIndexPosition(iStage, Random.Range(0, 15), 5);
        SetIndexPosition(iStage, Random.Range(0, 15), 6);
        SetIndexPosition(iStage, Random.Range(0, 15), 7);
        SetIndexPosition(iStage, Random.Range(0, 15), 8);
        SetIndexPosition(iStage, Random.Range(0, 15), 9);
        SetIndexPosition(iStage, Random.Range(0, 15), 10);
        SetIndexPosition(iStage, Random.Range(0, 15), 11);
        SetIndexPosition(iStage, Random.Range(0, 15), 12);
        SetIndexPosition(iStage, Random.Range(0, 15), 13);
        SetIndexPosition(iStage, Random.Range(0, 15), 14);

    }

    /// <summary>
    /// Tries up to roster-length consecutive slots from the start slot, wrapping around, and stops
    /// at the first empty one.
    /// </summary>
    void SetIndexPosition(int iStage, int iFirstTaget, int iData)
    {
        for (int iLoop = 0; iLoop < m_arrayLeagueCharacterID.Length; iLoop++)
        {
            if (SetIndex(iStage, iFirstTaget, iData))
                return;

            iFirstTaget = NextIndexPosition(iFirstTaget);
        }


    }

    /// <summary>
    /// Advances a slot number and wraps at the roster length, which must equal the 15 slots
    /// SetIndex covers for every slot to be reachable.
    /// </summary>
    int NextIndexPosition(int iData)
    {
        iData++;

        if (iData >= m_arrayLeagueCharacterID.Length)
            iData = 0;

        return iData;
    }

    /// <summary>
    /// Marks all 15 group slots of the stage as empty with -1.
    /// </summary>
    void SetIndexNull(int iTargetStage)
    {
        m_arrayStageResult[iTargetStage].m_arrayGroup1[0] = -1;
        m_arrayStageResult[iTargetStage].m_arrayGroup1[1] = -1;
        m_arrayStageResult[iTargetStage].m_arrayGroup1[2] = -1;
        m_arrayStageResult[iTargetStage].m_arrayGroup1[3] = -1;
        m_arrayStageResult[iTargetStage].m_arrayGroup1[4] = -1;

        m_arrayStageResult[iTargetStage].m_arrayGroup2[0] = -1;
        m_arrayStageResult[iTargetStage].m_arrayGroup2[1] = -1;
        m_arrayStageResult[iTargetStage].m_arrayGroup2[2] = -1;
        m_arrayStageResult[iTargetStage].m_arrayGroup2[3] = -1;
        m_arrayStageResult[iTargetStage].m_arrayGroup2[4] = -1;

        m_arrayStageResult[iTargetStage].m_arrayGroup3[0] = -1;
        m_arrayStageResult[iTargetStage].m_arrayGroup3[1] = -1;
        m_arrayStageResult[iTargetStage].m_arrayGroup3[2] = -1;
        m_arrayStageResult[iTargetStage].m_arrayGroup3[3] = -1;
        m_arrayStageResult[iTargetStage].m_arrayGroup3[4] = -1;

    }

    /// <summary>
    /// Maps slot 0-14 onto the three groups, 0-4 to group 1, 5-9 to group 2 and 10-14 to group 3.
    /// It writes iData only into an empty slot and returns false if the slot is taken or out of
    /// range.
    /// </summary>
    bool SetIndex(int iTargetStage, int iIndex, int iData)
    {

        switch (iIndex)
        {
            case 0:
            case 1:
            case 2:
            case 3:
            case 4:
                if (m_arrayStageResult[iTargetStage].m_arrayGroup1[iIndex] < 0)
                {
                    m_arrayStageResult[iTargetStage].m_arrayGroup1[iIndex] = iData;
                    return true;
                }
                break;

            case 5:
            case 6:
            case 7:
            case 8:
            case 9:
                if (m_arrayStageResult[iTargetStage].m_arrayGroup2[iIndex - 5] < 0)
                {
                    m_arrayStageResult[iTargetStage].m_arrayGroup2[iIndex - 5] = iData;
                    return true;
                }
                break;

            case 10:
            case 11:
            case 12:
            case 13:
            case 14:
                if (m_arrayStageResult[iTargetStage].m_arrayGroup3[iIndex - 10] < 0)
                {
                    m_arrayStageResult[iTargetStage].m_arrayGroup3[iIndex - 10] = iData;
                    return true;
                }
                break;
        }

        return false;
    }

    public void Init_Traning()
    {


    }

}
