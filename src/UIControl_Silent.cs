/*
 * A UIControl whose click only toggles m_bCurrentState and raises m_bClick, with no other action.
 */
using UnityEngine;
//***********************************************************************
//<FileName>UIControl_Silent.cs</FileName>
//<Description>无声的控制</Description>
//***********************************************************************
/// <summary>
/// 无声的控制系统 
/// </summary>
public class UIControl_Silent : UIControl
{
    /// <summary>
    /// 点击事件的触发
    /// </summary>
    public override void OnClick()
    {
        if (!m_bCurrentState)
        {
            m_bCurrentState = true;
        }
        else
        {
            m_bCurrentState = false;
        }
        // m_bClick is raised on every click, whichever way the state flipped.
        m_bClick = true;
    }
}
