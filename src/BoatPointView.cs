/*
 * Draws a square map with one marker per boat, placing each marker by scaling the boat's world x/z
 * into the map's pixel area. Awake sizes the map and the markers for the current screen and stacks
 * the markers on the map's corner. Show loads the current stage's map texture and switches every
 * part on or off. SetPosition is called per boat: it hides the whole panel when racer panels are
 * off or the camera has no target, and otherwise picks the marker's chip, moves it, and records
 * the world position. SetPosition never turns the panel back on, so Show(true) has to be called
 * for it to appear again.
 */
using UnityEngine;

public class BoatPointView : DestroyerIt
{
    public GUITexture m_currentTexture;
    public float m_fOffsetX;
    public float m_fOffsetZ;
    public float m_fHeight;
    public float m_fWidth;
    /// <summary>
    /// One marker per boat, indexed by the boat index passed to SetPosition.
    /// </summary>
    public GUITexture[] m_arrayPoint;

    /// <summary>
    /// Last world position given to SetPosition for each boat index.
    /// </summary>
    public Vector3[] m_arrayBoatPosition;
    protected Rect rectWork;

    public Texture[] m_arrayChip;
    // Use this for initialization
    void Awake()
    {
        rectWork = new Rect();
        Vector3 vecWork = new Vector3();

        rectWork = m_currentTexture.pixelInset;
        // Width and height both come from Screen.width, so the map stays square; on a
        // 1280-pixel-wide screen it is 204.8 pixels per side.
        rectWork.width = 0.16f * Screen.width;
        rectWork.height = 0.16f * Screen.width;
        m_currentTexture.pixelInset = rectWork;

        vecWork = m_currentTexture.transform.position;
        // GUITexture positions are in 0..1 screen units, so this puts the map's top edge 5 pixels
        // below the top of the screen and its left edge 5 pixels in.
        vecWork.y = 1f - (rectWork.height + 5f) / Screen.height;
        vecWork.x = 5f / Screen.width;
        m_currentTexture.transform.position = vecWork;

        m_arrayBoatPosition = new Vector3[5];

        for (int iCnt = 0; iCnt < m_arrayPoint.Length; iCnt++)
        {
            Rect rectPoint = m_arrayPoint[iCnt].pixelInset;
            // Marker sizes are authored for a 600-pixel-wide screen; a 12-pixel marker becomes 24
            // pixels at 1200 wide.
            rectPoint.width = rectPoint.width / 600f * Screen.width;
            rectPoint.height = rectPoint.height / 600f * Screen.width;
            m_arrayPoint[iCnt].pixelInset = rectPoint;

            vecWork = m_currentTexture.transform.position;
            // A higher z draws later, so the markers appear over the map while sharing its corner
            // as their origin.
            vecWork.z = 2f;
            m_arrayPoint[iCnt].transform.position = vecWork;



            m_arrayBoatPosition[iCnt] = new Vector3();


        }
    }
    public override void DestroyIt()
    {
        ReleaseGUITexture(m_currentTexture);
        m_arrayChip = null;
        {
            for (int iParts = 0; iParts < m_arrayPoint.Length; iParts++)
            {
                ReleaseGUITexture(m_arrayPoint[iParts]);
            }
        }
        RemoveIt();
    }
    
    public void Show( bool bShow )
    {
        if (bShow)
        {
            // The map texture is looked up again on every Show(true), so a change of stage number
            // shows up the next time it is shown.
            m_currentTexture.texture = MasterControl.g_MasterControl.m_arrayStageTexture[
                MasterControl.g_MasterControl.m_checkPointManage.m_iStageNo];
        }


        for (int iCnt = 0; iCnt < m_arrayPoint.Length; iCnt++)
        {
            if (bShow != m_arrayPoint[iCnt].enabled)
            {
                m_arrayPoint[iCnt].enabled = bShow;
            }
        }

        if (bShow != m_currentTexture.enabled)
        {
            m_currentTexture.enabled = bShow;
        }
    }

    
    public void SetPosition( int iBoatIndex , Vector3 vecPosition ,bool bPlayer = false)
    {
        // Both the panel setting and the camera target are checked on every call.
        if (!MasterControl.g_MasterControl.IsShowRacerPanels() || CameraControl.g_CameraControl.m_bcTarget == null)
        {
            Show( false );
            return;
        }

        

        float fX = vecPosition.x;
        float fZ = vecPosition.z;

        // Example: offset -500, width 1000, map inset 200 pixels; world x 0 gives (0 + 500) / 1000
        // * 200 = 100 pixels.
        fX -= m_fOffsetX;
        fZ -= m_fOffsetZ;

        fX /= m_fWidth;
        fZ /= m_fHeight;

        fX *= m_currentTexture.pixelInset.width;
        fZ *= m_currentTexture.pixelInset.height;



        // The player or the boat the camera follows gets chip 0 and every other boat gets chip 1;
        // comparing native IDs avoids reassigning a texture that is already set.
        if (bPlayer || iBoatIndex == CameraControl.g_CameraControl.m_bcTarget.m_iBoatID)
        {
            if (m_arrayPoint[iBoatIndex].texture.GetNativeTextureID() != m_arrayChip[0].GetNativeTextureID())
            {
                m_arrayPoint[iBoatIndex].texture = m_arrayChip[0];
            }
        }
        else
        {
            if (m_arrayPoint[iBoatIndex].texture.GetNativeTextureID() != m_arrayChip[1].GetNativeTextureID())
            {
                m_arrayPoint[iBoatIndex].texture = m_arrayChip[1];
            }
        }

        rectWork = m_arrayPoint[iBoatIndex].pixelInset;
        // These are offsets from the marker's position, which Awake set to the map's corner.
        rectWork.x = fX;
        rectWork.y = fZ;
        m_arrayPoint[iBoatIndex].pixelInset = rectWork;

        m_arrayBoatPosition[iBoatIndex] = vecPosition;

    }
}
