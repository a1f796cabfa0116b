/*
 * Holds a racer's saved profile and per-checkpoint steering tables, and converts both to and from
 * comma-separated text. CharacterParam keeps costume colours, skill floats, race and league
 * tallies, a six-slot name and per-stage StageParam records. InitData or CopyData must allocate
 * its arrays before anything indexes them, and WriteData and ReadData must keep the same field
 * order. Experience summed over the stages drives LevelUpCheck, and most of the lower getters
 * forward to the StageParam chosen by the global MasterControl checkpoint manager's stage number.
 * CheckPointToTarget stores checkpoint targets and six steering parameters as scaled integers so
 * its text form holds no decimals.
 */
using System.Globalization;

/// <summary>
/// All fields are public and the arrays start null, so InitData, ReadData or CopyData has to run
/// before any method that indexes m_arrayStageParam, m_arrayName or m_arrayResultLeague.
/// </summary>
public class CharacterParam
{
    /// <summary>
    /// One character per slot; SetNameText, WriteData and ReadData each use exactly slots 0 to 5,
    /// so the array needs at least six entries.
    /// </summary>
    public NWTextData[] m_arrayName;
    public UnityEngine.Color m_colorUpper;

    public UnityEngine.Color m_colorLower;

    public int m_iTextureID;//どの衣装がきているか
    public int m_iFaceTextureID;//どのフェイスがきているか
    public int m_iBoatType;//乗っているボートの種類
    /// <summary>
    /// Copied by CopyData, but WriteData and ReadData neither write nor read it.
    /// </summary>
    public int m_iBoatID;
    /// <summary>
    /// InitData sizes this to 5, and ReadData parses as many values as the array holds, so its
    /// length must match what WriteData wrote.
    /// </summary>
    public int[] m_arrayResultLeague;//節順位
    public int m_iLevel;//レベル

    /// <summary>
    /// Kept within 0..1 by DoLevelUp's cap and Formalize; GetRandomControl narrows its random
    /// spread as this grows.
    /// </summary>
    public float m_fControl;//操縦性
    public float m_fCourseAnalysis;//コース分析

    public float m_fType_Force;//カッ飛ばし度合い

    public float m_fTuning;//チューニング

    public int m_iWin;//1位になったレース数
    public int m_iWinPoint;//1ｐｔ以上の決着をつけた数
    public int m_iRaceCount;//総レース数

    /// <summary>
    /// InitData creates five entries indexed by stage number; experience summed over them decides
    /// levelling and the level sort key.
    /// </summary>
    public StageParam[] m_arrayStageParam;

    public int m_iLeague_PointTotal;//リーグ　累積ポインｔ
    public int m_iLeague_PointMax;//リーグ　最大ポイント

    public int m_iLeagueRanking_1;//リーグ順位　1位の数
    public int m_iLeagueRanking_2;//リーグ順位　2位の数
    public int m_iLeagueRanking_3;//リーグ順位　3位の数
    public int m_iLeagueRanking_4;//リーグ順位　4位の数
    public int m_iLeagueRanking_5;//リーグ順位　5位の数

    public void SetLeagueResult_InRace(int iStage, int iRank, int iLaps)
    {
        // iStage indexes the array directly, so after InitData it must lie in 0..4.
        m_arrayStageParam[iStage].SetLeagueResult_InRace(iRank, iLaps);
    }


    public float GetRandomControl()
    {
        // Returns a value centred on zero: with width w = 1.01 - m_fControl, Range gives 0..w and
        // subtracting w/2 shifts it to -w/2..w/2. Example: m_fControl 0.81 gives w 0.2, so the
        // result lies between -0.1 and 0.1; even at 1.0 a spread of 0.01 remains.
        return UnityEngine.Random.Range(0.0f, (1.01f - m_fControl)) - (((1.01f - m_fControl)) * 0.5f);
    }
    public void SetLeauePoint(int iPoint)
    {
        // Keeps the highest single point value seen; equal or lower values leave the maximum
        // unchanged.
        if (m_iLeague_PointMax < iPoint)
        {
            m_iLeague_PointMax = iPoint;
        }
    }
    public void SetPointResult(int iPoint, int iRanking)
    {
        // Updates the maximum and running total first; afterwards exactly one of the five tallies
        // is incremented for ranks 1 to 5, while any other ranking adds points but counts no
        // placing.
        SetLeauePoint(iPoint);
        m_iLeague_PointTotal += iPoint;

        if (iRanking == 1)
        {
            m_iLeagueRanking_1++;
        }
        if (iRanking == 2)
        {
            m_iLeagueRanking_2++;
        }
        if (iRanking == 3)
        {
            m_iLeagueRanking_3++;
        }
        if (iRanking == 4)
        {
            m_iLeagueRanking_4++;
        }
        if (iRanking == 5)
        {
            m_iLeagueRanking_5++;
        }
    }
    public void CopyData(ref CharacterParam tagetParam)
    {
        // Every array is newly allocated and filled, so the copy shares no array with tagetParam;
        // names go through a ToText/FromText round trip to build new NWTextData objects.
        m_arrayName = new NWTextData[tagetParam.m_arrayName.Length];
        for (int i = 0; i < tagetParam.m_arrayName.Length; i++)
        {
            m_arrayName[i] = new NWTextData();
            m_arrayName[i].FromText(tagetParam.m_arrayName[i].ToText());            
        }

        //こすちゅーむの配色
        m_colorUpper = tagetParam.m_colorUpper;
        m_colorLower = tagetParam.m_colorLower;

        //どの衣装がきているか
        m_iTextureID = tagetParam.m_iTextureID;
        m_iFaceTextureID = tagetParam.m_iFaceTextureID;

        //乗っているボートK
        m_iBoatType = tagetParam.m_iBoatType;
        m_iBoatID = tagetParam.m_iBoatID;

        //節順位
        m_arrayResultLeague = new int[tagetParam.m_arrayResultLeague.Length];
        for (int i = 0; i < tagetParam.m_arrayResultLeague.Length; i++)
        {
            m_arrayResultLeague[i] = tagetParam.m_arrayResultLeague[i];
        }
        //レベル
        m_iLevel = tagetParam.m_iLevel;

        //操縦性
        m_fControl = tagetParam.m_fControl;

        //コース分析
        m_fCourseAnalysis = tagetParam.m_fCourseAnalysis;

        //カッ飛ばし度合い
        m_fType_Force = tagetParam.m_fType_Force;

        //チューニング
        m_fTuning = tagetParam.m_fTuning;



        //１位になったレースの数
        m_iWin = tagetParam.m_iWin;
        //１ｐｔでけりをつけた数
        m_iWinPoint = tagetParam.m_iWinPoint;
        //総レースの数
        m_iRaceCount = tagetParam.m_iRaceCount;

        //ステージ毎のデータ
        m_arrayStageParam = new StageParam[tagetParam.m_arrayStageParam.Length];
        // Each stage gets a new StageParam filled by its Copydata rather than a reference to the
        // source stage.
        for (int i = 0; i < tagetParam.m_arrayStageParam.Length; i++)
        {
            m_arrayStageParam[i] = new StageParam();
            m_arrayStageParam[i].Copydata(ref tagetParam.m_arrayStageParam[i]);
        }

        //リーグ　累積ポインｔ
        m_iLeague_PointTotal = tagetParam.m_iLeague_PointTotal;
        //リーグの最大ポイント
        m_iLeague_PointMax = tagetParam.m_iLeague_PointMax;

        //リーグのの順位
        m_iLeagueRanking_1 = tagetParam.m_iLeagueRanking_1;
        m_iLeagueRanking_2 = tagetParam.m_iLeagueRanking_2;
        m_iLeagueRanking_3 = tagetParam.m_iLeagueRanking_3;
        m_iLeagueRanking_4 = tagetParam.m_iLeagueRanking_4;
        m_iLeagueRanking_5 = tagetParam.m_iLeagueRanking_5;
    }

    /// <summary>
    /// Sort key equal to the total experience over all stages, the same sum GetTotalExp returns,
    /// not m_iLevel.
    /// </summary>
    public float MakeSortParamFrom_Level()
    {
        float fValue = 0.0f;

        for (int i = 0; i < m_arrayStageParam.Length; i++)
        {
            fValue += m_arrayStageParam[i].m_iExp;
        }

        return fValue;
    }

    public float MakeSortParamFrom_Time(int iStage)
    {

        // Delegates to the chosen stage's GetBestTime; iStage must index an existing stage.
        return m_arrayStageParam[iStage].GetBestTime();
    }


    /// <summary>
    /// Writes strFileName plus ".txt" in this order: one comma line of colours, IDs, level, skills,
    /// race tallies and league results; six name lines; whatever each StageParam.ToFile writes;
    /// then a league line. ReadData consumes the same sequence, so any change here must be mirrored
    /// there.
    /// </summary>
    public void WriteData(string strFileName)
    {
        UnityEngine.Debug.Log("Write " + strFileName);

        FileIO fileIO = new FileIO();

        string strText = string.Empty;

        //こすちゅーむの配色
        strText += m_colorUpper.a.ToString(CultureInfo.InvariantCulture) + ",";
        strText += m_colorUpper.r.ToString(CultureInfo.InvariantCulture) + ",";
        strText += m_colorUpper.g.ToString(CultureInfo.InvariantCulture) + ",";
        strText += m_colorUpper.b.ToString(CultureInfo.InvariantCulture) + ",";

        strText += m_colorLower.a.ToString(CultureInfo.InvariantCulture) + ",";
        strText += m_colorLower.r.ToString(CultureInfo.InvariantCulture) + ",";
        strText += m_colorLower.g.ToString(CultureInfo.InvariantCulture) + ",";
        strText += m_colorLower.b.ToString(CultureInfo.InvariantCulture) + ",";

        //どの衣装がきているか
        strText += m_iTextureID.ToString() + ",";
        strText += m_iFaceTextureID.ToString() + ",";

        //乗っているボート
        strText += m_iBoatType.ToString() + ",";

        //レベル
        strText += m_iLevel.ToString() + ",";


        //操縦性
        strText += m_fControl.ToString(CultureInfo.InvariantCulture) + ",";

        //コース分析
        strText += m_fCourseAnalysis.ToString(CultureInfo.InvariantCulture) + ",";

        //カッ飛ばし度合い
        strText += m_fType_Force.ToString(CultureInfo.InvariantCulture) + ",";

        //チューニング
        strText += m_fTuning.ToString(CultureInfo.InvariantCulture) + ",";

        //１位になったレースの数
        strText += m_iWin.ToString() + ",";
        //１ｐｔでけりをつけた数
        strText += m_iWinPoint.ToString() + ",";
        //総レースの数
        strText += m_iRaceCount.ToString() + ",";

        //リーグの順位
        for (int i = 0; i < m_arrayResultLeague.Length; i++)
        {
            // Every value, the last included, is followed by a comma, so splitting the line yields
            // one trailing empty element that ReadData never reads.
            strText += m_arrayResultLeague[i].ToString() + ",";
        }

        fileIO.Open(strFileName + ".txt");
        fileIO.WriteOpen();

        fileIO.WriteLine(strText);

        // Exactly six name lines are written, matching the six ReadLine calls in ReadData.
        fileIO.WriteLine(m_arrayName[0].ToText());
        fileIO.WriteLine(m_arrayName[1].ToText());
        fileIO.WriteLine(m_arrayName[2].ToText());
        fileIO.WriteLine(m_arrayName[3].ToText());
        fileIO.WriteLine(m_arrayName[4].ToText());
        fileIO.WriteLine(m_arrayName[5].ToText());

        for (int i = 0; i < m_arrayStageParam.Length; i++)
        {
            m_arrayStageParam[i].ToFile(ref fileIO);
        }
        //リーグ
        strText = m_iLeague_PointTotal.ToString() + ",";
        strText += m_iLeague_PointMax.ToString() + ",";

        strText += m_iLeagueRanking_1.ToString() + ",";
        strText += m_iLeagueRanking_2.ToString() + ",";
        strText += m_iLeagueRanking_3.ToString() + ",";
        strText += m_iLeagueRanking_4.ToString() + ",";
        strText += m_iLeagueRanking_5.ToString() + ",";

        fileIO.WriteLine(strText);

        fileIO.WriteClose();
    }

    /// <summary>
    /// Starts from InitData(0), which builds stages with boat type 0 before each stage reads its
    /// own part of the file. A missing or malformed field on the first line makes Parse or the
    /// index throw, whereas the league line may be absent or short.
    /// </summary>
    public void ReadData(string strFileName)
    {
        UnityEngine.Debug.Log("Read " + strFileName);

        FileIO fileIO = new FileIO();

        // Must precede parsing: it allocates the five stages, six name slots and five league
        // results filled below, and zeroes league totals so absent fields stay 0.
        InitData(0);
        fileIO.Open(strFileName + ".txt");

        fileIO.OpenRead();





        // iSplitID advances by one per value, so the order below must match WriteData field for
        // field.
        string[] aSplit = fileIO.ReadLine().Split(',');
        int iSplitID = 0;
        //こすちゅーむの配色
        m_colorUpper.a = float.Parse(aSplit[iSplitID], CultureInfo.InvariantCulture); iSplitID++;
        m_colorUpper.r = float.Parse(aSplit[iSplitID], CultureInfo.InvariantCulture); iSplitID++;
        m_colorUpper.g = float.Parse(aSplit[iSplitID], CultureInfo.InvariantCulture); iSplitID++;
        m_colorUpper.b = float.Parse(aSplit[iSplitID], CultureInfo.InvariantCulture); iSplitID++;

        m_colorLower.a = float.Parse(aSplit[iSplitID], CultureInfo.InvariantCulture); iSplitID++;
        m_colorLower.r = float.Parse(aSplit[iSplitID], CultureInfo.InvariantCulture); iSplitID++;
        m_colorLower.g = float.Parse(aSplit[iSplitID], CultureInfo.InvariantCulture); iSplitID++;
        m_colorLower.b = float.Parse(aSplit[iSplitID], CultureInfo.InvariantCulture); iSplitID++;

        //どの衣装がきているか
        m_iTextureID = int.Parse(aSplit[iSplitID]); iSplitID++;
        m_iFaceTextureID = int.Parse(aSplit[iSplitID]); iSplitID++;

        m_iBoatType = int.Parse(aSplit[iSplitID]); iSplitID++;

        //レベル
        m_iLevel = int.Parse(aSplit[iSplitID]); iSplitID++;

        //操縦性
        m_fControl = float.Parse(aSplit[iSplitID], CultureInfo.InvariantCulture); iSplitID++;

        //コース分析
        m_fCourseAnalysis = float.Parse(aSplit[iSplitID], CultureInfo.InvariantCulture); iSplitID++;


        //カッ飛ばし度合い
        m_fType_Force = float.Parse(aSplit[iSplitID], CultureInfo.InvariantCulture); iSplitID++;

        //チューニング
        m_fTuning = float.Parse(aSplit[iSplitID], CultureInfo.InvariantCulture); iSplitID++;

        //１位になったレースの数
        m_iWin = int.Parse(aSplit[iSplitID]); iSplitID++;
        //１ｐｔでけりをつけた数
        m_iWinPoint = int.Parse(aSplit[iSplitID]); iSplitID++;
        //総レースの数
        m_iRaceCount = int.Parse(aSplit[iSplitID]); iSplitID++;

        // Reads as many results as InitData allocated, five.
        for (int i = 0; i < m_arrayResultLeague.Length; i++)
        {
            m_arrayResultLeague[i] = int.Parse(aSplit[iSplitID]); iSplitID++;
        }

        m_arrayName[0].FromText(fileIO.ReadLine());
        m_arrayName[1].FromText(fileIO.ReadLine());
        m_arrayName[2].FromText(fileIO.ReadLine());
        m_arrayName[3].FromText(fileIO.ReadLine());
        m_arrayName[4].FromText(fileIO.ReadLine());
        m_arrayName[5].FromText(fileIO.ReadLine());

        for (int i = 0; i < m_arrayStageParam.Length; i++)
        {
            m_arrayStageParam[i].FromFile(ref fileIO);
        }
        //リーグ
        string strReadText = fileIO.ReadLine();
        // A null line is treated as no league data; each length check lets a shorter line leave
        // later counters at InitData's zeros. A full line written by WriteData splits into eight
        // parts because of its trailing comma, and the eighth is ignored.
        if (strReadText != null)
        {
            string[] arraynum = strReadText.Split(',');
            if (arraynum.Length > 0)
            {
                m_iLeague_PointTotal = int.Parse(arraynum[0]);
            }
            if (arraynum.Length > 1)
            {
                m_iLeague_PointMax = int.Parse(arraynum[1]);
            }
            if (arraynum.Length > 2)
            {
                m_iLeagueRanking_1 = int.Parse(arraynum[2]);
            }
            if (arraynum.Length > 3)
            {
                m_iLeagueRanking_2 = int.Parse(arraynum[3]);
            }
            if (arraynum.Length > 4)
            {
                m_iLeagueRanking_3 = int.Parse(arraynum[4]);
            }
            if (arraynum.Length > 5)
            {
                m_iLeagueRanking_4 = int.Parse(arraynum[5]);
            }
            if (arraynum.Length > 6)
            {
                m_iLeagueRanking_5 = int.Parse(arraynum[6]);
            }
        }
        fileIO.CloseRead();
    }

    /// <summary>
    /// Same sum as MakeSortParamFrom_Level, returned as an int.
    /// </summary>
    public int GetTotalExp()
    {
        int iValue = 0;
        for (int i = 0; i < m_arrayStageParam.Length; i++)
        {
            iValue += m_arrayStageParam[i].m_iExp;
        }
        return iValue;
    }
    /// <summary>
    /// Calls DoLevelUp while CanLevelUp holds and returns the number of levels gained, 0 if
    /// experience is below the next threshold. Each step raises m_iLevel and with it the threshold,
    /// so the loop ends once experience falls short.
    /// </summary>
    public int LevelUpCheck()
    {
        bool bLevelUpFlag = true;
        int iLevelUpCount = 0;

        while (bLevelUpFlag)
        {
            bLevelUpFlag = CanLevelUp();

            if (bLevelUpFlag == false)
            {
                break;
            }
            DoLevelUp();
            iLevelUpCount++;
        }

        return iLevelUpCount;
    }

    void DoLevelUp()
    {
        // The skill that is already higher gets an extra 0.002 to 0.004; on a tie the extra goes
        // to course analysis.
        if (m_fControl > m_fCourseAnalysis)
        {

            m_fControl += UnityEngine.Random.Range(0.5f, 1.0f) * 0.004f;
        }
        else
        {

            m_fCourseAnalysis += UnityEngine.Random.Range(0.5f, 1.0f) * 0.004f;
        }

        // Both skills then gain 0.00075 times 2..8, that is 0.0015 to 0.006 each, and are capped
        // at 1.0.
        m_fControl += 0.00075f * UnityEngine.Random.Range(2.0f, 8.0f);
        m_fCourseAnalysis += 0.00075f * UnityEngine.Random.Range(2.0f, 8.0f);
        if (m_fControl >= 1.0f)
        {
            m_fControl = 1.0f;
        }
        if (m_fCourseAnalysis >= 1.0f)
        {
            m_fCourseAnalysis = 1.0f;
        }

        // Raising the level raises the threshold CanLevelUp tests on the next pass.
        m_iLevel++;
    }

    bool CanLevelUp()
    {

        int iExp = 0;

        for (int i = 0; i < m_arrayStageParam.Length; i++)
        {
            iExp += m_arrayStageParam[i].m_iExp;
        }


        float fNextLevelExp;
        float fLevel = (float)(m_iLevel + 1);
        // Threshold for reaching level L = m_iLevel + 1 is L*(L-1)*1.75 + (L-1)*25, truncated to
        // int. Example: m_iLevel 1 gives L 2, so 3.5 + 25 = 28.5, truncated to 28; m_iLevel 4
        // gives 35 + 100 = 135; m_iLevel 0 gives 0, so any positive experience reaches level 1.
        fNextLevelExp = fLevel * ((fLevel - 1) * 1.75f) + (fLevel - 1) * 25.0f;

        // Strictly greater: experience equal to the truncated threshold does not level up.
        if (iExp > (int)fNextLevelExp)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Clamps the three skill floats into 0..1 through BaseControl.LimitCheck; m_fTuning is left
    /// untouched.
    /// </summary>
    public void Formalize()
    {
        BaseControl.LimitCheck(ref  m_fControl, 0.0f, 1.0f);
        BaseControl.LimitCheck(ref  m_fCourseAnalysis, 0.0f, 1.0f);
        BaseControl.LimitCheck(ref  m_fType_Force, 0.0f, 1.0f);
    }

    /// <summary>
    /// Clears only the win and race counters; league tallies and stage data are kept.
    /// </summary>
    public void ResetRaceData()
    {
        m_iWin = 0;
        m_iWinPoint = 0;
        m_iRaceCount = 0;
    }

    public void SetNameText(string strName)
    {
        // Eight underscores of padding keep Substring within bounds for names shorter than six
        // characters, and characters past the sixth are dropped. Example: "Kai" becomes
        // "Kai________", giving slots K, a, i, _, _, _; a null name concatenates to six
        // underscores.
        strName = strName + "________";
        m_arrayName[0].m_strText = strName.Substring(0, 1);
        m_arrayName[1].m_strText = strName.Substring(1, 1);
        m_arrayName[2].m_strText = strName.Substring(2, 1);
        m_arrayName[3].m_strText = strName.Substring(3, 1);
        m_arrayName[4].m_strText = strName.Substring(4, 1);
        m_arrayName[5].m_strText = strName.Substring(5, 1);
    }

    /// <summary>
    /// Rebuilds every array with new objects: five stages set up for iBoatType, six empty name
    /// slots and five zeroed league results, plus black upper and white lower colours and zeroed
    /// league totals. Skills, level, IDs and race counts are not touched.
    /// </summary>
    public void InitData(int iBoatType)
    {
        m_arrayStageParam = new StageParam[5];
        for (int i = 0; i < 5; i++)
        {
            m_arrayStageParam[i] = new StageParam();
            m_arrayStageParam[i].Init_BaseParam(i, iBoatType);
        }

        // These defaults are replaced below by opaque black and opaque white.
        m_colorUpper = default(UnityEngine.Color);
        m_colorLower = default(UnityEngine.Color);
        m_arrayName = new NWTextData[6];
        for (int i = 0; i < m_arrayName.Length; i++)
        {
            m_arrayName[i] = new NWTextData();
        }

        m_arrayResultLeague = new int[5];
        for (int i = 0; i < m_arrayResultLeague.Length; i++)
        {
            m_arrayResultLeague[i] = 0;
        }
        m_colorUpper = new UnityEngine.Color(0.0f, 0.0f, 0.0f, 1.0f);
        m_colorLower = new UnityEngine.Color(1.0f, 1.0f, 1.0f, 1.0f);

        m_iLeague_PointTotal = 0;
        m_iLeague_PointMax = 0;

        m_iLeagueRanking_1 = 0;
        m_iLeagueRanking_2 = 0;
        m_iLeagueRanking_3 = 0;
        m_iLeagueRanking_4 = 0;
        m_iLeagueRanking_5 = 0;
    }
    /// <summary>
    /// This and the forwarders below choose the stage from MasterControl.g_MasterControl's
    /// checkpoint manager, so that object must exist and its m_iStageNo must index one of the
    /// stages.
    /// </summary>
    public void StartNewRace()
    {
        m_arrayStageParam[MasterControl.g_MasterControl.m_checkPointManage.m_iStageNo].StartNewRace();
    }
    public bool EvaluateLaps(float fTime, int iCrash)
    {
        return m_arrayStageParam[MasterControl.g_MasterControl.m_checkPointManage.m_iStageNo].EvaluateLaps(fTime, iCrash);
    }

    public float GetNonCrashBestTime()
    {
        // Returns element 0 of the current stage's non-crash best-time array; GetCrashBestTime
        // reads element 0 of the crashed array the same way.
        return m_arrayStageParam[MasterControl.g_MasterControl.m_checkPointManage.m_iStageNo].m_arrayNonCrashBestTime[0];
    }
    public float GetCrashBestTime()
    {
        return m_arrayStageParam[MasterControl.g_MasterControl.m_checkPointManage.m_iStageNo].m_arrayCrashedBestTime[0];
    }
    //チェックポイントまでの加速の比率
    public float GetMaregedParam()
    {
        return m_arrayStageParam[MasterControl.g_MasterControl.m_checkPointManage.m_iStageNo].GetMaregedParam();
    }
    //ブーストする角度範囲
    public float GetSaftyBoostRange()
    {
        return m_arrayStageParam[MasterControl.g_MasterControl.m_checkPointManage.m_iStageNo].GetSaftyBoostRange();
    }

    /// <summary>
    //強引にまがる有効範囲
    /// </summary>
    /// <returns></returns>
    public float GetSaftyControl()
    {
        return m_arrayStageParam[MasterControl.g_MasterControl.m_checkPointManage.m_iStageNo].GetSaftyControl();
    }
    /// <summary>
    //センターラインからの強引にまがる幅
    /// </summary>
    /// <returns></returns>
    public float GetSaftyWidth()
    {
        return m_arrayStageParam[MasterControl.g_MasterControl.m_checkPointManage.m_iStageNo].GetSaftyWidth();
    }
    /// <summary>
    //ブーストする際ターンする強さ
    /// </summary>
    /// <returns></returns>
    public float GetBoostTurnAngle()
    {
        return m_arrayStageParam[MasterControl.g_MasterControl.m_checkPointManage.m_iStageNo].GetBoostTurnAngle();
    }
    /// <summary>
    //強引に周り始める角度
    /// </summary>
    /// <returns></returns>
    public float GetControlAngle()
    {
        return m_arrayStageParam[MasterControl.g_MasterControl.m_checkPointManage.m_iStageNo].GetControlAngle();
    }


    public bool IsCheckPointData(int iIndex, int iLastCheckPoint, int iLastCourse)
    {
        return m_arrayStageParam[MasterControl.g_MasterControl.m_checkPointManage.m_iStageNo].IsCheckPointData(iIndex, iLastCheckPoint, iLastCourse);
    }

    public void GetCheckPointData(int iIndex, int iLastCheckPoint, ref int iTargetCheckPoint, ref float fTargetCheckPointposition)
    {
        m_arrayStageParam[MasterControl.g_MasterControl.m_checkPointManage.m_iStageNo].GetCheckPointData(iIndex, iLastCheckPoint, ref iTargetCheckPoint, ref fTargetCheckPointposition);
    }
    public void SetLastCheckPointData(int iCheckPoint, int iCourse, int iTargetCheckPoint, float fTargetPoint, float fCheckPointDistance)
    {
        m_arrayStageParam[MasterControl.g_MasterControl.m_checkPointManage.m_iStageNo].SetLastCheckPointData(iCheckPoint, iCourse, iTargetCheckPoint, fTargetPoint, fCheckPointDistance);
    }

    public void SetFinishTime(float fTime)
    {
        m_arrayStageParam[MasterControl.g_MasterControl.m_checkPointManage.m_iStageNo].SetFinishTime(fTime);
    }
}
/// <summary>
/// Holds parallel arrays indexed by the last checkpoint passed, plus six steering parameters stored
/// times 10000; Init_Data must size the arrays before any other member indexes them.
/// </summary>
public class CheckPointToTarget
{
    public int[] m_arrayTargetCheckPoint;
    public int[] m_arrayCheckPointCourse;
    /// <summary>
    /// Positions are kept in thousandths; SetCheckPointData scales them in and
    /// GetCheckPointPosition scales them back.
    /// </summary>
    public int[] m_arrayCheckPointPosition;

    public int m_iMargedParam;
    public int m_iSaftyBoostRange;
    public int m_iSaftyControl;
    public int m_iSaftyWidth;
    public int m_iBoostTurnAngle;
    public int m_iControlAngle;

    /// <summary>
    /// Course numbers concatenated by FixParam; IsData treats fewer than five characters as no
    /// data.
    /// </summary>
    public string m_strTypeText;

    /// <summary>
    /// Layout: entry count, the six scaled parameters, then all targets, all courses and all
    /// positions, each value followed by a comma. Example: two entries with zeroed parameters gives
    /// "2,0,0,0,0,0,0,t0,t1,c0,c1,p0,p1,". The count comes from the position array, so the three
    /// arrays must share its length.
    /// </summary>
    public string ToText()
    {
        string strText = string.Empty;

        strText = this.m_arrayCheckPointPosition.Length.ToString() + ",";
        strText += m_iMargedParam.ToString();
        strText += ",";
        strText += m_iSaftyBoostRange.ToString();
        strText += ",";
        strText += m_iSaftyControl.ToString();
        strText += ",";
        strText += m_iSaftyWidth.ToString();
        strText += ",";
        strText += m_iBoostTurnAngle.ToString();
        strText += ",";
        strText += m_iControlAngle.ToString();
        strText += ",";

        for (int j = 0; j < this.m_arrayCheckPointPosition.Length; j++)
        {
            strText += (this.m_arrayTargetCheckPoint[j]).ToString() + ",";
        }
        for (int j = 0; j < this.m_arrayCheckPointPosition.Length; j++)
        {
            strText += (this.m_arrayCheckPointCourse[j]).ToString() + ",";
        }
        for (int j = 0; j < this.m_arrayCheckPointPosition.Length; j++)
        {
            strText += (this.m_arrayCheckPointPosition[j]).ToString() + ",";
        }
        return strText;
    }
    public void FromText(string strTarget)
    {
        // Init_Data reallocates and resets the arrays to the count in field 0; the three blocks
        // then start at index 7, 7+n and 7+2n. A string shorter than 7+3n fields throws when
        // indexed.
        string[] aSplit = strTarget.Split(',');
        this.Init_Data(int.Parse(aSplit[0]));

        m_iMargedParam = int.Parse(aSplit[1]);
        m_iSaftyBoostRange = int.Parse(aSplit[2]);
        m_iSaftyControl = int.Parse(aSplit[3]);
        m_iSaftyWidth = int.Parse(aSplit[4]);
        m_iBoostTurnAngle = int.Parse(aSplit[5]);
        m_iControlAngle = int.Parse(aSplit[6]);

        int iIndex = 7;
        for (int j = 0; j < m_arrayTargetCheckPoint.Length; j++)
        {
            this.m_arrayTargetCheckPoint[j] = int.Parse(aSplit[j + iIndex]);
        }
        iIndex += m_arrayTargetCheckPoint.Length;

        for (int j = 0; j < this.m_arrayTargetCheckPoint.Length; j++)
        {
            this.m_arrayCheckPointCourse[j] = int.Parse(aSplit[j + iIndex]);
        }
        iIndex += m_arrayTargetCheckPoint.Length;
        for (int j = 0; j < this.m_arrayTargetCheckPoint.Length; j++)
        {
            this.m_arrayCheckPointPosition[j] = int.Parse(aSplit[j + iIndex]);
        }
        iIndex += m_arrayTargetCheckPoint.Length;
        // Init_Data cleared the type text, so it is rebuilt here from the parsed courses.
        FixParam();
    }

    /// <summary>
    /// Also empties m_strTypeText and, through Reset, marks every target and course unset.
    /// </summary>
    public void Init_Data(int iCount)
    {
        m_arrayTargetCheckPoint = new int[iCount];
        m_arrayCheckPointCourse = new int[iCount];
        m_arrayCheckPointPosition = new int[iCount];
        m_strTypeText = string.Empty;

        Reset();
    }
    public void SetBaseParam(float fMargedParam, float fSaftyBoostRange, float fSaftyControl, float fSaftyWidth, float fBoostTurnAngle, float fControlAngle)
    {
        // Each float is multiplied by 10000 and truncated toward zero, so digits past the fourth
        // decimal are lost: 0.12345 is stored as 1234 and read back as 0.1234.
        m_iMargedParam = (int)(fMargedParam * 10000.0f);
        m_iSaftyBoostRange = (int)(fSaftyBoostRange * 10000.0f);
        m_iSaftyControl = (int)(fSaftyControl * 10000.0f);
        m_iSaftyWidth = (int)(fSaftyWidth * 10000.0f);
        m_iBoostTurnAngle = (int)(fBoostTurnAngle * 10000.0f);
        m_iControlAngle = (int)(fControlAngle * 10000.0f);
    }

    //チェックポイントまでの加速の比率
    public float GetMargedParam()
    {
        // This getter and the five after it divide by 10000 to undo SetBaseParam's scaling.
        return m_iMargedParam / 10000.0f;
    }
    //ブーストする角度範囲
    public float GetSaftyBoostRange()
    {
        return m_iSaftyBoostRange / 10000.0f;
    }

    /// <summary>
    //強引にまがる有効範囲
    /// </summary>
    /// <returns></returns>
    public float GetSaftyControl()
    {
        return m_iSaftyControl / 10000.0f;
    }
    /// <summary>
    //センターラインからの強引にまがる幅
    /// </summary>
    /// <returns></returns>
    public float GetSaftyWidth()
    {
        return m_iSaftyWidth / 10000.0f;
    }
    /// <summary>
    //ブーストする際ターンする強さ
    /// </summary>
    /// <returns></returns>
    public float GetBoostTurnAngle()
    {
        return m_iBoostTurnAngle / 10000.0f;
    }
    /// <summary>
    //強引に周り始める角度
    /// </summary>
    /// <returns></returns>
    public float GetControlAngle()
    {
        return m_iControlAngle / 10000.0f;
    }


    public bool IsData()
    {
        // The length counts characters of concatenated course numbers, not checkpoints. Because
        // FixParam empties the text when any course is negative, an incomplete table also fails
        // here.
        if (m_strTypeText.Length < 5)
        {
            return false;
        }

        return true;
    }
    public void Reset()
    {
        // -1 marks an unset target and course; FixParam relies on a negative course to reject the
        // table.
        for (int i = 0; i < m_arrayTargetCheckPoint.Length; i++)
        {
            m_arrayTargetCheckPoint[i] = -1;
            m_arrayCheckPointCourse[i] = -1;
            m_arrayCheckPointPosition[i] = 0;
        }
    }

    /// <summary>
    /// Copies into this object's existing arrays, so both objects must already be sized; target
    /// needs at least as many entries as this one, and extra target entries are ignored.
    /// </summary>
    public void Copy(ref CheckPointToTarget target)
    {

        for (int i = 0; i < m_arrayTargetCheckPoint.Length; i++)
        {
            this.m_arrayTargetCheckPoint[i] = target.m_arrayTargetCheckPoint[i];
            this.m_arrayCheckPointCourse[i] = target.m_arrayCheckPointCourse[i];
            this.m_arrayCheckPointPosition[i] = target.m_arrayCheckPointPosition[i];
        }

        m_iMargedParam = target.m_iMargedParam;
        m_iSaftyBoostRange = target.m_iSaftyBoostRange;
        m_iSaftyControl = target.m_iSaftyControl;
        m_iSaftyWidth = target.m_iSaftyWidth;
        m_iBoostTurnAngle = target.m_iBoostTurnAngle;
        m_iControlAngle = target.m_iControlAngle;
        this.m_strTypeText = target.m_strTypeText;
    }

    public void FixParam()
    {
        // Appends each course number in index order; the first negative course empties the text
        // and returns. Example: courses 0,1,2,1,0 give "01210", which passes IsData, while 0,-1,2
        // give an empty string.
        m_strTypeText = string.Empty;

        for (int i = 0; i < m_arrayTargetCheckPoint.Length; i++)
        {

            if (m_arrayCheckPointCourse[i] < 0)
            {
                this.m_strTypeText = string.Empty;
                return;
            }
            this.m_strTypeText += m_arrayCheckPointCourse[i].ToString();
        }

    }


    public float GetCheckPointPosition(int iCheckPoint)
    {
        // Stored 1500 returns 1.5.
        return this.m_arrayCheckPointPosition[iCheckPoint] / 1000.0f;
    }

    public void SetCheckPointData(int iLastCheckPoint, int iCourse, int iCheckPoint, float fCheckPointPosition)
    {
        // The entry for the checkpoint last passed records the target checkpoint, the course taken
        // and a position truncated to thousandths: 2.3456 is stored as 2345.
        m_arrayTargetCheckPoint[iLastCheckPoint] = iCheckPoint;
        m_arrayCheckPointCourse[iLastCheckPoint] = iCourse;
        m_arrayCheckPointPosition[iLastCheckPoint] = (int)(fCheckPointPosition * 1000.0f);
    }
}
public class CourseParam
{
    public float m_fParam1;

    public void FromText(string strParam)
    {
    }
    public string ToText()
    {
        return "aa";
    }
}
