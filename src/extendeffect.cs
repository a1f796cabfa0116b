/*
 * Keeps the last 500 positions passed in, each stamped with a time of 2, in a ring buffer. Every
 * 0.5 seconds it brightens a narrow strip of m_currentTexture. AttachEffectedTexture hands the
 * texture to the checkpoint manager as the water texture. AddPositionAndTime relies on the array
 * Start creates, so it must not run before Start.
 */
using UnityEngine;



/// <summary>
/// A position paired with a time value, both zeroed on construction.
/// </summary>
public class VectorAndTime
{
    public Vector3 m_vector;
    public float m_fTime;
    public VectorAndTime()
    {
        m_vector.Set( 0f, 0f, 0f );
        m_fTime = 0f;
    }
};
public class extendeffect : MonoBehaviour
{
    public Texture2D m_currentTexture;
    public float m_fTimer;

    public VectorAndTime[] m_arrayVectorPoints;
    public int m_iPointsLimit;
    public int m_iPointIndex;
    // Use this for initialization
    void Start()
    {
        m_arrayVectorPoints = new VectorAndTime[500];
        m_iPointsLimit = 500;
        m_iPointIndex = 0;

    }
    public void AddPositionAndTime( Vector3 vecPosition )
    {
        // Slots are created the first time they are written and reused after that.
        if (m_arrayVectorPoints[m_iPointIndex] == null)
        {
            m_arrayVectorPoints[m_iPointIndex] = new VectorAndTime();
        }
        m_arrayVectorPoints[m_iPointIndex].m_fTime = 2f;
        m_arrayVectorPoints[m_iPointIndex].m_vector = vecPosition;
        // After slot 499 the index wraps to 0, so the oldest entry is overwritten.
        m_iPointIndex = (m_iPointIndex + 1) % m_iPointsLimit;
    }
    
    public void AttachEffectedTexture()
    {
        MasterControl.g_MasterControl.m_checkPointManage.AttachWaterTexture( m_currentTexture );
    }
    // Update is called once per frame
    void Update()
    {        
        m_fTimer += Time.deltaTime;
        if (m_fTimer < 0.5f)
        {
            return;
        }
	
        // Subtracting keeps the leftover time, so passes average one every 0.5 seconds.
        m_fTimer -= 0.5f;
        {
            int iX;
            for (int iY = 0; iY < m_currentTexture.height; iY++)
            {
                // Covers every row but only columns 0 to width / 100 - 1; a 512-wide texture gets
                // five columns.
                for (iX = 0; iX < m_currentTexture.width / 100; iX++)
                {
                    Color col = m_currentTexture.GetPixel(iX, iY);
                    col.r += 0.1f;
                    col.g += 0.1f;
                    col.b += 0.1f;

                    m_currentTexture.SetPixel(iX, iY, col);
                }
            }
            // SetPixel changes only the CPU-side copy; Apply uploads the edits so they become
            // visible.
            m_currentTexture.Apply();
        }
    }
}
