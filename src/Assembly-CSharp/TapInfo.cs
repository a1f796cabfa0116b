/*
 * Tracks one pointer's position and press state and turns a press followed by a release into a
 * click flag that stays set for ClickHoldTime seconds. SetPress is meant to be called every frame
 * with the current press state.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

public class TapInfo
{
    public static float ClickHoldTime;

    public Vector3 m_vec3Position;

    public Vector3 m_vec3Position_Back;

    public bool m_bPress;

    public bool m_bClick;

    public float m_fClickHoldTimer;

    public TapInfo()
    {
        this.m_vec3Position.Set(0f, 0f, 0f);
        this.m_vec3Position_Back.Set(0f, 0f, 0f);
        // Every constructor call resets this shared hold time to 0.2 seconds for all instances.
        TapInfo.ClickHoldTime = 0.2f;
        this.m_bPress = false;
        this.m_bClick = false;
    }

    public float GetDistance(Vector3 vecPosition)
    {
        return Vector3.Distance(vecPosition, this.m_vec3Position);
    }

    public void SetPosition(Vector3 vecPosition)
    {
        this.m_vec3Position = vecPosition;
    }

    /// <summary>
    /// On release the click is set and the 0.2 s timer starts; later calls count it down and clear
    /// the click at or below zero. A fresh press clears it at once.
    /// </summary>
    public void SetPress(bool bPress)
    {
        if (this.m_bPress && !bPress)
        {
            this.m_bPress = bPress;
            this.m_bClick = true;
            this.m_fClickHoldTimer = TapInfo.ClickHoldTime;
        }
        else
        {
            if (this.m_fClickHoldTimer > 0f)
            {
                this.m_fClickHoldTimer -= Time.deltaTime;
                if (this.m_fClickHoldTimer <= 0f)
                {
                    this.m_bClick = false;
                }
            }
            if (!this.m_bPress)
            {
                if (bPress)
                {
                    this.m_bClick = false;
                }
            }
            this.m_bPress = bPress;
        }
    }

    public string ToText()
    {
        return this.m_vec3Position.ToString() + "[" + this.m_bPress.ToString() + ":" + this.m_bClick.ToString() + "]";
    }
}
