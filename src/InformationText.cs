/*
 * Stores the most recently woken instance in a static field for global access.
 */
using UnityEngine;

public class InformationText : MonoBehaviour
{
    public GUIText[] m_guiText;
    public static InformationText g_InformationText;

    void Awake()
    {
        g_InformationText = this;
    }
}
