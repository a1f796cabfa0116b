/*
 * Draws a three-axis rating graph in OnGUI: a center point, three spokes, and a colored triangle
 * whose corners sit along the spokes at the m_fTurn, m_fEngine and m_fBoost fractions, plus Turn,
 * Power and Boost labels near the spoke ends. Awake allocates the point arrays, sets up the labels
 * and computes the positions. OnGUI recomputes the geometry from the transform on every call, so
 * moving the object moves the graph. Show toggles the labels and m_bEnable, which gates all
 * drawing.
 */
using UnityEngine;

public class TriangleGraph : DestroyerIt
{
    /// <summary>
    /// Each value is the fraction of its spoke measured from the center: 0 draws that corner at the
    /// center and 1 at the spoke end.
    /// </summary>
    public float m_fTurn = 0f; // 0.0f - 1.0f
    public float m_fBoost = 0f; // 0.0f - 1.0f
    public float m_fEngine = 0f; // 0.0f - 1.0f
    /// <summary>
    /// Half-width of the graph's box in world units; the half-height is this value times
    /// BaseControl.ScreenWH().
    /// </summary>
    public float m_fWidth;

    public Color m_colorDataCenterLine;
    public Color m_colorTriangle_Turn;
    public Color m_colorTriangle_Boost;
    public Color m_colorTriangle_Power;
    public Color m_colorTriangleEdge;

    public NWText m_nwText_1;
    public NWText m_nwText_2;
    public NWText m_nwText_3;
    public bool m_bEnable;

    /// <summary>
    /// Corners of the drawn triangle: 0 is turn, 1 is boost and 2 is engine.
    /// </summary>
    protected Vector3[] vecNowTrianglePoint;
    /// <summary>
    /// Indices 0 to 2 are the spoke ends and index 3 is the center.
    /// </summary>
    protected Vector3[] vecWorkTrianglePoint;
    /// <summary>
    /// Box corners in the order left-bottom, right-bottom, right-top, left-top.
    /// </summary>
    protected Vector3[] vecWorkEdgePoint;
    protected Vector3 m_vecLastPosition;

    public override void DestroyIt()
    {
        vecNowTrianglePoint = null;
        vecWorkTrianglePoint = null;
        vecWorkEdgePoint = null;
        m_nwText_1.DestroyIt();
        m_nwText_1 = null;
        m_nwText_2.DestroyIt();
        m_nwText_2 = null;
        m_nwText_3.DestroyIt();
        m_nwText_3 = null;
        RemoveIt();
    }

    // Show
    public void Show(bool bShow)
    {
        m_nwText_1.m_bEnable = bShow;
        m_nwText_2.m_bEnable = bShow;
        m_nwText_3.m_bEnable = bShow;
        m_bEnable = bShow;
    }

    // Initial
    void Awake() {
        vecWorkTrianglePoint = new Vector3[4];
        vecWorkEdgePoint = new Vector3[4];
        vecNowTrianglePoint = new Vector3[3];

        for (int i = 0; i < vecWorkEdgePoint.Length; ++i){
            vecWorkEdgePoint[i] = new Vector3();
        }

        for (int i = 0; i < vecWorkTrianglePoint.Length; ++i){
            vecWorkTrianglePoint[i] = new Vector3();
        }

        for (int i = 0; i < vecNowTrianglePoint.Length; ++i) {
            vecNowTrianglePoint[i] = new Vector3();
        }
        // The labels must be set up first because ReCheckPosition reads their text length and
        // height.
        SetDefaultText();        
        m_vecLastPosition.Set(-100f, -100f, -100f);
        ReCheckPosition();
    }

    // SetDefaultText
    private void SetDefaultText(){
        NWTextData nwTextData_Work = new NWTextData();

        // Turn gets its own data object; a single work object is filled and passed to SetData for
        // Power, then refilled for Boost.
        m_nwText_1.m_nwTextData = new NWTextData();
        m_nwText_1.m_nwTextData.SetText("Turn", 3, 0f, 12f, 16f, 0, 0f, 7f);
        m_nwText_1.m_nwTextData.SetColor_F(0.35f, 0.5f, 1f, 1f);
        m_nwText_1.m_nwTextData.SetColor_B(0.2f, 0.25f, 0.75f, 0.5f);

        nwTextData_Work.SetColor_F(1f, 0.9f, 0.25f, 1f);
        nwTextData_Work.SetColor_B(0.75f, 0.7f, 0.15f, 0.5f);
        nwTextData_Work.SetText("Power", 3, 0f, 12f, 16f, 0, 0f, 7f);
        m_nwText_2.SetData(ref nwTextData_Work);
        
        nwTextData_Work.SetColor_F(1f, 0.3f, 0.3f, 1f);
        nwTextData_Work.SetColor_B(0.75f, 0.15f, 0.15f, 0.5f);
        nwTextData_Work.SetText("Boost", 3, 0f, 12f, 16f, 0, 0f, 7f);
        m_nwText_3.SetData(ref nwTextData_Work);
    }

    // Recheck xy position
    void ReCheckPosition()
    {
        Vector3 vecLeftBottom;
        Vector3 vecRightTop;

        // The box extends m_fWidth to the left and right of the transform, and m_fWidth times
        // ScreenWH up and down.
        vecLeftBottom = new Vector3(transform.position.x - m_fWidth, transform.position.y - (m_fWidth * BaseControl.ScreenWH()), transform.position.z);
        vecRightTop = new Vector3(transform.position.x + m_fWidth, transform.position.y + (m_fWidth * BaseControl.ScreenWH()), transform.position.z);

        // Edge
        vecWorkEdgePoint[0] = vecLeftBottom;
        vecWorkEdgePoint[1].Set(vecRightTop.x, vecLeftBottom.y, vecLeftBottom.z);
        vecWorkEdgePoint[2] = vecRightTop;
        vecWorkEdgePoint[3].Set(vecLeftBottom.x, vecRightTop.y, vecLeftBottom.z);

        // Triangle
        vecWorkTrianglePoint[3] = (vecLeftBottom + vecRightTop) / 2f;
        // Spoke 0 lies straight above or below the center at 0.55 of the box's half-height: the
        // left-bottom offset is minus the half-height, multiplied by -0.55.
        vecWorkTrianglePoint[0].Set(((vecLeftBottom.x + vecRightTop.x) / 2f), (((vecLeftBottom.y - vecWorkTrianglePoint[3].y) * -0.55f) + vecWorkTrianglePoint[3].y), vecLeftBottom.z);
        // Spokes 1 and 2 come from the spoke 0 offset passed through Roate_AxisZ with 120 and 240;
        // they stay relative to the center until the center is added back below.
        vecWorkTrianglePoint[1] = BaseControl.Roate_AxisZ(120f, vecWorkTrianglePoint[0] - vecWorkTrianglePoint[3]);
        vecWorkTrianglePoint[2] = BaseControl.Roate_AxisZ(240f, vecWorkTrianglePoint[0] - vecWorkTrianglePoint[3]);

        // Resize for WH Ratio
        vecWorkTrianglePoint[1].y *= BaseControl.ScreenWH();
        vecWorkTrianglePoint[2].y *= BaseControl.ScreenWH();

        // TrianglePoint
        vecWorkTrianglePoint[1] += vecWorkTrianglePoint[3];
        vecWorkTrianglePoint[2] += vecWorkTrianglePoint[3];

        // Update last position
        m_vecLastPosition = transform.position;

        // Label Text Position
        m_nwText_1.m_nwTextData.m_fX = -(m_nwText_1.m_nwTextData.m_fOffsetX * m_nwText_1.m_nwTextData.m_strText.Length * 0.75f) / BaseControl.ScreenSizeRate_W();
        m_nwText_2.m_nwTextData.m_fX = -(m_nwText_2.m_nwTextData.m_fOffsetX * m_nwText_2.m_nwTextData.m_strText.Length * 0.55f) / BaseControl.ScreenSizeRate_W();
        m_nwText_3.m_nwTextData.m_fX = -(m_nwText_3.m_nwTextData.m_fOffsetX * m_nwText_3.m_nwTextData.m_strText.Length * 0.75f) / BaseControl.ScreenSizeRate_W();
        m_nwText_1.m_nwTextData.m_fY = -m_nwText_1.m_nwTextData.m_fHeight / BaseControl.ScreenSizeRate_W();
        m_nwText_2.m_nwTextData.m_fY = -m_nwText_2.m_nwTextData.m_fHeight / BaseControl.ScreenSizeRate_W();
        m_nwText_3.m_nwTextData.m_fY = -m_nwText_3.m_nwTextData.m_fHeight / BaseControl.ScreenSizeRate_W();

        m_nwText_1.m_nwTextData.m_fX += BaseControl.ScreenX(vecWorkTrianglePoint[0].x);
        m_nwText_2.m_nwTextData.m_fX += BaseControl.ScreenX(vecWorkTrianglePoint[1].x);
        m_nwText_3.m_nwTextData.m_fX += BaseControl.ScreenX(vecWorkTrianglePoint[2].x);

        // Turn takes its y from spoke 2, while the other two labels take theirs from spoke 0.
        m_nwText_1.m_nwTextData.m_fY += BaseControl.ScreenY(vecWorkTrianglePoint[2].y);
        m_nwText_2.m_nwTextData.m_fY += BaseControl.ScreenY(vecWorkTrianglePoint[0].y);
        m_nwText_3.m_nwTextData.m_fY += BaseControl.ScreenY(vecWorkTrianglePoint[0].y);

    }

    // GetVecPoint
    Vector3 GetVecPoint(int iTrianglePosition, float fPercent){
        // Interpolates from the center toward a spoke end as center + (end - center) * fPercent,
        // with z set to 0 before the center is added back; e.g. 0.5 gives the spoke's midpoint.
        Vector3 vecResult = new Vector3(vecWorkTrianglePoint[iTrianglePosition].x - vecWorkTrianglePoint[3].x,
                                        vecWorkTrianglePoint[iTrianglePosition].y - vecWorkTrianglePoint[3].y,
                                        0);
        vecResult.x = vecResult.x * fPercent;
        vecResult.y = vecResult.y * fPercent;
        vecResult = vecResult + vecWorkTrianglePoint[3];
        return vecResult;
    }

    // OnGUI
    void OnGUI() {
        if (m_bEnable != true) { return; }

        // The geometry is recomputed on each call, so a moved transform is followed.
        ReCheckPosition();

        BaseControl.DrawLineW(vecWorkTrianglePoint[0], vecWorkTrianglePoint[3], m_colorDataCenterLine);
        BaseControl.DrawLineW(vecWorkTrianglePoint[1], vecWorkTrianglePoint[3], m_colorDataCenterLine);
        BaseControl.DrawLineW(vecWorkTrianglePoint[2], vecWorkTrianglePoint[3], m_colorDataCenterLine);

        vecNowTrianglePoint[0] = GetVecPoint(0, m_fTurn);
        // Engine uses spoke 1 and boost uses spoke 2, matching the Power and Boost label
        // positions.
        vecNowTrianglePoint[2] = GetVecPoint(1, m_fEngine);
        vecNowTrianglePoint[1] = GetVecPoint(2, m_fBoost);

        // The corners are passed in turn, boost, engine order, with the colors in the matching
        // order.
        BaseControl.DrawTriangle(vecNowTrianglePoint[0], vecNowTrianglePoint[1], vecNowTrianglePoint[2], m_colorTriangle_Turn, m_colorTriangle_Boost, m_colorTriangle_Power);

        BaseControl.DrawLine(vecNowTrianglePoint[0], vecNowTrianglePoint[1], m_colorTriangleEdge);
        BaseControl.DrawLine(vecNowTrianglePoint[1], vecNowTrianglePoint[2], m_colorTriangleEdge);
        BaseControl.DrawLine(vecNowTrianglePoint[2], vecNowTrianglePoint[0], m_colorTriangleEdge);
    }    
}
