/*
 * Shows a boat model at a fixed spot on the screen, spinning it about three axes. CreateModel
 * builds a model through ObjectManage, replacing the old one only when the boat type changes, and
 * scales it by m_fScale. Each frame, Update turns m_vecPosition into a world position through the
 * camera and applies the rotation speeds. DestroyIt destroys the model before removing this
 * object.
 */
using UnityEngine;

public class DispModels : DestroyerIt
{
    public float m_fScale;
    /// <summary>
    /// x and y are fractions of the screen size and z is the depth passed to ScreenToWorldPoint.
    /// </summary>
    public Vector3 m_vecPosition;
    public float m_fRotateSpeed_AxisX;
    public float m_fRotateSpeed_AxisY;
    public float m_fRotateSpeed_AxisZ;

    public ModelControl m_modelControl;
    protected Vector3 vecWork;

    /// <summary>
    /// The type of the model currently built; CreateModel compares against it.
    /// </summary>
    public int m_iBoatType ;
    // Use this for initialization
    void Start()
    {
    }
    public override void DestroyIt()
    {
        if (m_modelControl != null)
        {
            m_modelControl.DestroyIt();
        }
        m_modelControl = null;
        RemoveIt();
    }
    public void CreateModel( int iBoatType )
    {
        if (iBoatType == m_iBoatType)
        {
            return;
        }

        if( m_modelControl != null )
        {
            m_modelControl.DestroyIt();
            // The old model is destroyed before its replacement is created, so at most one exists
            // at a time.
            m_modelControl = null;
        }

        m_modelControl = ObjectManage.g_ObjectManage.CreateBoatModel( iBoatType).GetComponent<ModelControl>();

        m_iBoatType = iBoatType;
        // Multiplies the prefab's own scale, so a scale of 2 doubles whatever size the model was
        // created with.
        m_modelControl.gameObject.transform.localScale *= m_fScale;
    }
    void Update()
    {
        if (m_modelControl != null)
        {
            // Example: x 0.5 with a screen width of 1280 gives 640 pixels.
            vecWork.x = m_vecPosition.x * BaseControl.ScreenWidth;
            vecWork.y = m_vecPosition.y * BaseControl.ScreenHeight;
            vecWork.z = m_vecPosition.z;
            m_modelControl.gameObject.transform.position = CameraControl.g_CameraControl.m_cameraObject.ScreenToWorldPoint(vecWork);
            // Rotation is degrees per second times frame time, so the spin speed does not depend
            // on frame rate.
            m_modelControl.gameObject.transform.Rotate(BaseControl.Axis_X, Time.deltaTime * m_fRotateSpeed_AxisX);
            m_modelControl.gameObject.transform.Rotate(BaseControl.Axis_Y, Time.deltaTime * m_fRotateSpeed_AxisY);
            m_modelControl.gameObject.transform.Rotate(BaseControl.Axis_Z, Time.deltaTime * m_fRotateSpeed_AxisZ);
        }
    }
}
