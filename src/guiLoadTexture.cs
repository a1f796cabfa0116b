/*
 * On click, loads the texture at strPath from Resources into m_target and logs the path.
 */
using UnityEngine;

public class guiLoadTexture : UIControl 
{
    public string strPath;
    public GUITexture m_target;

    public override void OnClick()
    {
        Debug.Log("Onclix[" + strPath);
        m_target.texture = (Texture)Resources.Load(strPath,typeof(Texture));
        base.OnClick();
    }

}
