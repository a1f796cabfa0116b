/*
 * Fills one row of a training result screen: the racer's face on this object's GUITexture, the
 * name beside it, and a line of experience and level gains. SetData does all the setup in one
 * call. It positions both texts from the face's screen position and inset size.
 */
using UnityEngine;

public class TraningDataResultGroup : DestroyerIt
{
	public NWTextName		m_nwTxtName;
	public NWText			m_nwData;	// 内容テキスト

	/// <summary>
	/// 自分自身を破壊する
	/// </summary>
	public override void DestroyIt()
	{
		m_nwTxtName.DestroyIt();
		m_nwData.DestroyIt();

		ReleaseGUITexture(this.guiTexture);

		base.DestroyIt();
	}

	public void SetData(int iCharacterID, int iFace, int iTakeExp, int iTakeLevel, int iBaseLevel)
	{
		guiTexture.texture = ObjectManage.g_ObjectManage.LoadFace(iFace);

		// テキスト部
		NWTextData data = new NWTextData();
		string strWork;
		// If both gains are zero, both fields show dashes. If only the level gain is zero, the
		// base level is shown with dashes. Otherwise the gain is added, so exp 120, level gain 1
		// and base 5 give "Exp  +120   Level  5(+1)".
		if(iTakeExp == 0 && iTakeLevel == 0)
		{
			strWork = "Exp  ---   Level --- ";
		}
		else if(iTakeLevel == 0)
		{
			strWork = "Exp  +" + iTakeExp.ToString() + "   Level  " + iBaseLevel.ToString() + "---";
		}
		else
		{
			strWork = "Exp  +" + iTakeExp.ToString() + "   Level  " + iBaseLevel.ToString() + "(+" + iTakeLevel.ToString() + ")";
		}
		data.SetText(strWork,
					3,
					0.0f,
					24,
					24,
					0.0f,
					0.0f,
					10);
		data.SetColor_F(1.0f, 1.0f, 1.0f, 0.9f);
		data.SetColor_B(0.2f, 0.2f, 0.2f, 0.7f);

		m_nwData.SetData(ref data);
		m_nwData.Enable();

		m_nwTxtName.InitData();
		m_nwTxtName.SetDataArray(ref MasterControl.g_MasterControl.m_arrayCharacterParam[iCharacterID].m_arrayName);
		m_nwTxtName.Show(true);
		// The name sits at the face's right edge and top, and the data line sits half a face
		// height lower.
		m_nwTxtName.SetRealOffsetXY(BaseControl.ScreenX(this.gameObject.transform.position.x) + guiTexture.pixelInset.width,
									Screen.height - BaseControl.ScreenY(this.gameObject.transform.position.y) - guiTexture.pixelInset.height);
		m_nwData.m_fCurrentOffsetX = BaseControl.ScreenX(this.gameObject.transform.position.x) + guiTexture.pixelInset.width;
		m_nwData.m_fCurrentOffsetY = Screen.height - BaseControl.ScreenY(this.gameObject.transform.position.y) - guiTexture.pixelInset.height * 0.5f;
	}
}
