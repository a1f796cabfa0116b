/*
 * A UIControl that carries a second face texture. Show fades the face together with the button,
 * and a click that switches the toggle on makes the camera follow the boat controller indexed by
 * m_iID; it plays no sound. SetFaceIDAndBoat fills m_iID and the face texture.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

public class UIControl_FaceButton : UIControl
{
    public GUITexture m_guiTextureFace;

    public override void DoStart()
    {
        // The face inset goes through ScreenSize here, while the base Start has already scaled the
        // button's own inset.
        this.m_guiTextureFace.pixelInset = BaseControl.ScreenSize(this.m_guiTextureFace.pixelInset);
    }

    public void SetFaceIDAndBoat(int iBoatID, int iFaceID)
    {
        // m_iID is used as an index into the master controller's boat array in OnClick.
        this.m_iID = iBoatID;
        this.m_guiTextureFace.texture = ObjectManage.g_ObjectManage.LoadFace(iFaceID);
    }

    public override void DestroyIt()
    {
        this.ReleaseGUITexture(this.m_guiTextureFace);
        this.m_guiTextureFace = null;
        base.DestroyIt();
    }

    public override void Show(bool bShow)
    {
        if (this.m_bEnable != bShow)
        {
            this.m_bEnable = bShow;
            if (bShow)
            {
                base.guiTexture.color = this.m_colorNormal;
                this.m_guiTextureFace.color = this.m_colorNormal;
            }
            else
            {
                base.guiTexture.color = this.m_colorDisable;
                this.m_guiTextureFace.color = this.m_colorDisable;
            }
        }
    }

    /// <summary>
    /// Only switching on retargets the camera; switching off leaves it on the same boat, and no
    /// button sound plays.
    /// </summary>
    public override void OnClick()
    {
        if (!this.m_bCurrentState)
        {
            this.m_bCurrentState = true;
            CameraControl.g_CameraControl.m_iAttachedCharacterID = MasterControl.g_MasterControl.m_arrayBoatController[this.m_iID].m_iBoatID;
            CameraControl.g_CameraControl.m_bcTarget = MasterControl.g_MasterControl.m_arrayBoatController[this.m_iID];
        }
        else
        {
            this.m_bCurrentState = false;
        }
        this.m_bClick = true;
    }

    public override void OnPress()
    {
    }

    public override void OnPressMove()
    {
    }
}
