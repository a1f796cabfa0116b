/*
 * A UIControl that carries a second GUITexture, m_guiTexture, which shows a picture chosen by ID,
 * inset inside the control's frame. Show and DestroyIt handle both textures together.
 * SetIDAndTexture loads a boat texture and SetIDAndTextureFace loads a face, and both record the
 * ID in m_iID.
 */
using UnityEngine;
//***********************************************************************
//<FileName>UIControl_TextureSelect</FileName>
//<Description>滑轮体验的操作系统</Description>
//***********************************************************************
/// <summary>
/// 滑轮体验的操作系统
/// </summary>
public class UIControl_TextureSelect : UIControl
{
    /// <summary>
    /// 图片
    /// </summary>
    public GUITexture m_guiTexture;
    /// <summary>
    /// 初始化内部图片的位置
    /// </summary>
    public override void DoStart()
    {
        Rect rectTemp = new Rect();
        rectTemp = guiTexture.pixelInset;
        // Removing 4 from the size and adding 2 to the corner leaves a 2-pixel border on each
        // side. For example, a frame at (10,10,64,64) gives (12,12,60,60).
        rectTemp.width -= 4;
        rectTemp.height -= 4;
        rectTemp.x += 2;
        rectTemp.y += 2;
        m_guiTexture.pixelInset = rectTemp;
    }
    /// <summary>
    /// 显示隐藏 
    /// </summary>
    /// <param name="bShow"></param>
    public override void Show(bool bShow)
    {
        // m_bEnable follows visibility, so a hidden control is also marked disabled. Each enabled
        // flag is written only when it differs from the new value.
        m_bEnable = bShow;
        if (guiTexture.enabled != bShow)
        {
            guiTexture.enabled = bShow;
        }
        if (m_guiTexture.enabled != bShow)
        {
            m_guiTexture.enabled = bShow;
        }
    }
    /// <summary>
    /// 销毁一切
    /// </summary>
    public override void DestroyIt()
    {
        // The inner texture is released and destroyed before the shared fields are cleared and
        // RemoveIt runs.
        ReleaseGUITexture(m_guiTexture);
        Destroy(m_guiTexture);
        m_guiTexture = null;

        m_bClosed = true;
        m_texNormal = null;
        m_texPress = null;

        RemoveIt();
    }
    /// <summary>
    /// 设置ID和图片
    /// </summary>
    /// <param name="iTextureID"></param>
    public void SetIDAndTexture(int iTextureID)
    {
        m_guiTexture.texture = ObjectManage.g_ObjectManage.LoadBoatTexture(iTextureID);
        m_iID = iTextureID;
    }
    /// <summary>
    /// 设置脸谱的表现
    /// </summary>
    /// <param name="iTextureID"></param>
    public void SetIDAndTextureFace(int iTextureID)
    {
        m_guiTexture.texture = ObjectManage.g_ObjectManage.LoadFace(iTextureID);
        m_iID = iTextureID;
    }
}
