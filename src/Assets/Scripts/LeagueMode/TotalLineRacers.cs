/*
 * Shows a scrollable league standings list. CheckList ranks every league entry by total or current
 * period points and stores the ranked order and rank labels; UpdateView fills a fixed set of row
 * objects starting from a clamped head index; Update turns the slider knob's vertical position
 * into that head index while the knob is pressed. Start sizes the arrays from the league character
 * ID list, scales the textures for the screen and ranks by total points. m_bLastModeTotal
 * remembers which points CheckList last used so UpdateView shows the same kind.
 */
using UnityEngine;
using System.Collections;

public class totalLineRacers : DestroyerIt
{
    private const int DispLayCount = 6;

    public totalLineData[] m_arrayTotalLineData;            //表示ライン情報
    public UIControl m_btnSlider;                           //スライダー
    public GUITexture m_labelSliderArea;                    //表示線

    public int m_iDispLine_Head;                            //表示ライン先頭
    /// <summary>
    /// Highest allowed head; UpdateView reads m_arrayDataList[head + row] for every row, so this
    /// must not exceed list length minus row count.
    /// </summary>
    public int m_iDispLine_Limit;                           //表示ライン上限値

    /// <summary>
    /// League index of each entry in ranked order.
    /// </summary>
    public int[] m_arrayDataList;                           //データの順番一覧
    /// <summary>
    /// Rank label for each ranked slot; an entry tied with the one before it gets "-".
    /// </summary>
    public string[] m_arrayDataList_Position;               //順位表示一覧

    public bool m_bEnding;                                  //終盤
    public bool m_bLastModeTotal;                           //今表示している合計モード

	void Awake() 
    {
        m_bLastModeTotal = true;
	}

    //表示制御
    public void Show(bool bShow)
    {
        if (m_labelSliderArea.enabled != bShow)
        {
            m_labelSliderArea.enabled = bShow;
        }
        m_btnSlider.Show(bShow);
        for (int i = 0; i < m_arrayTotalLineData.Length; i++)
        {
            m_arrayTotalLineData[i].ShowControl(bShow);
        }
    }

    //順位表を計算・再評価
    public void CheckList(bool bTotal)
    {
        // Each league index is paired with its points and sorted in descending order by
        // CharacterParamCompare after Desc.
        System.Collections.ArrayList arrayList = new System.Collections.ArrayList();

        m_bLastModeTotal = bTotal;

        for (int i = 0; i < m_arrayDataList.Length; i++)
        {
            CharacterParamSmall characterParamTemp = new CharacterParamSmall();
            characterParamTemp.m_iID = i;
            if (bTotal)
            {
                characterParamTemp.m_fParam = MasterControl.g_MasterControl.m_raceManage.GetTotalPointByIndex(i);
            }
            else
            {
                characterParamTemp.m_fParam = MasterControl.g_MasterControl.m_raceManage.GetCurrentPeriodPointByIndex(i);
            }
            arrayList.Add(characterParamTemp);
        }
        CharacterParamCompare characterParamCompare = new CharacterParamCompare();

        characterParamCompare.Desc();
        arrayList.Sort(characterParamCompare);

        System.Int32 iPosition = 1;
        float fPointTemp = 0;
        // The first slot gets 1; a later slot whose points differ from the last distinct value
        // gets its 1-based position, an equal one gets "-", e.g. points 30, 30, 20 give "1", "-",
        // "3".
        for (int i = 0; i < m_arrayDataList.Length; i++)
        {
            CharacterParamSmall characterParamTemp = (CharacterParamSmall)arrayList[i];
            m_arrayDataList[i] = characterParamTemp.m_iID;

            if (i > 0)
            {
                if (fPointTemp != characterParamTemp.m_fParam)
                {
                    iPosition = i + 1;
                    m_arrayDataList_Position[i] = iPosition.ToString();
                    fPointTemp = characterParamTemp.m_fParam;
                }
                else
                {
                    m_arrayDataList_Position[i] = "-";
                }
            }
            else
            {
                m_arrayDataList_Position[i] = iPosition.ToString();
                fPointTemp = characterParamTemp.m_fParam;
            }
        }
        arrayList = null;
    }

    void Start()
    {
        // Arrays match the league size, while the number of rows comes from m_arrayTotalLineData.
        m_arrayDataList = new int[MasterControl.g_MasterControl.m_raceManage.m_arrayLeagueCharacterID.Length];
        m_arrayDataList_Position = new string[MasterControl.g_MasterControl.m_raceManage.m_arrayLeagueCharacterID.Length];

        guiTexture.pixelInset = BaseControl.ScreenSize(guiTexture.pixelInset);
        m_labelSliderArea.pixelInset = BaseControl.ScreenSize(m_labelSliderArea.pixelInset);

        CheckList(true);
    }

    //指定行から表示
    public void UpdateView(int iHead)
    {
        m_iDispLine_Head = iHead;

        if (m_iDispLine_Head > m_iDispLine_Limit)
        {
            m_iDispLine_Head = m_iDispLine_Limit;
        }
        if (m_iDispLine_Head < 0)
        {
            m_iDispLine_Head = 0;
        }

        for (int i = 0; i < m_arrayTotalLineData.Length; i++)
        {
            // iPositionValue - 1 equals head + row, the same ranked slot used for the ID lookup.
            int iPositionValue = m_iDispLine_Head + i + 1;
            // Ranked slot to league index to character ID, which keys the character parameters and
            // points below.
            int iID = MasterControl.g_MasterControl.m_raceManage.m_arrayLeagueCharacterID[m_arrayDataList[m_iDispLine_Head + i]];

            //線行の登録データを更新
            if (m_bLastModeTotal)
            {
                // Total mode shows total points by character ID; the other mode shows current
                // period points.
                m_arrayTotalLineData[i].SetData(m_arrayDataList_Position[iPositionValue - 1].ToString(), ref MasterControl.g_MasterControl.m_arrayCharacterParam[iID].m_arrayName,
                MasterControl.g_MasterControl.m_arrayCharacterParam[iID].m_iFaceTextureID, MasterControl.g_MasterControl.m_raceManage.GetTotalPoint(iID).ToString());
            }
            else
            {
                m_arrayTotalLineData[i].SetData(m_arrayDataList_Position[iPositionValue - 1].ToString(), ref MasterControl.g_MasterControl.m_arrayCharacterParam[iID].m_arrayName,
                MasterControl.g_MasterControl.m_arrayCharacterParam[iID].m_iFaceTextureID, MasterControl.g_MasterControl.m_raceManage.GetCurrentPeriodPointByCharacterID(iID).ToString());
            }
        }
    }

    void Update()
    {
        //ボタン事項確認
        if (m_btnSlider.IsPress())
        {
            float fPositionX = 0;
            float fPositionY = 0;
            m_btnSlider.GetPosition(ref fPositionX, ref fPositionY);

            // The knob's fraction of the area, times the limit and truncated, is subtracted from
            // the limit, e.g. limit 4 and fraction 0.5 give head 2, fraction 1 gives head 0;
            // UpdateView clamps results that go out of range.
            float fPercent = (int) ( m_iDispLine_Limit * ((fPositionY - m_btnSlider.m_rectDraggableArea.y) / (m_btnSlider.m_rectDraggableArea.height - m_btnSlider.m_rectDraggableArea.y)));
            UpdateView(m_iDispLine_Limit - (int)(fPercent));
        }
    }

    //削除
    public override void DestroyIt()
    {
        // Destroys each row and the slider, releases the slider label texture and drops the order
        // list before the base cleanup.
        for (int i = 0; i < m_arrayTotalLineData.Length; i++)
        {
            m_arrayTotalLineData[i].DestroyIt();
            m_arrayTotalLineData[i] = null;
        }

        m_btnSlider.DestroyIt();
        m_btnSlider = null;

        ReleaseGUITexture(m_labelSliderArea);
        m_labelSliderArea = null;

        m_arrayDataList = null;

        base.DestroyIt();
    }
}
