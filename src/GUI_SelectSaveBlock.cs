/*
 * Fills three six-text name blocks, one per rival character ID 0, 1 and 2, once the screen's open
 * effect finishes. If a rival's m_iFaceTextureID is zero or more, each of the six texts in its
 * block is placed at its object's screen position and given that rival's m_arrayName entry of the
 * same index. Otherwise SetDummy spreads the letters of "Block1", "Block2" or "Block3" across the
 * block. DestroyIt tears down every text in the three blocks before the base teardown.
 */
using UnityEngine;

public class GUI_SelectSaveBlock : GUI_Base
{
	//==============================================================================
	//	ôèãüÜçÉçÅ[ÉJÉãíËêî.
	//==============================================================================
	//----------------------------------------------------------------------------
	//	ÉãÅ[Év
	//----------------------------------------------------------------------------
	private const int Button_Back	= 0;

	private const int Button_Edit1	= 1;
	private const int Button_Edit2	= 2;
	private const int Button_Edit3	= 3;

	//==============================================================================
	//	ïœêîêÈåæ.
	//==============================================================================
	//----------------------------------------------------------------------------
	//	îzóÒ.
	//----------------------------------------------------------------------------
	public NWText[]		m_arrayBlock1;
	/// <summary>
	/// m_arrayBlock1 serves RivalCharcterID_0, this block RivalCharcterID_1 and m_arrayBlock3
	/// RivalCharcterID_2; each needs at least six entries because indexes 0 to 5 are used directly.
	/// </summary>
	public NWText[]		m_arrayBlock2;
	public NWText[]		m_arrayBlock3;

	//==============================================================================
	//	ä÷êîíËã`.
	//==============================================================================
	//----------------------------------------------------------------------------
	//	è¡â≈èàóù.
	//----------------------------------------------------------------------------
	public override void DestroyIt()
	{
		// Each text is destroyed through its own DestroyIt before its slot is cleared; the arrays
		// are then set to null, so neither this nor FinishOpenEffect may run again without new
		// arrays.
		for(int ii = 0;ii < m_arrayBlock1.Length;ii++)
		{
			m_arrayBlock1[ii].DestroyIt();
			m_arrayBlock1[ii]	= null;
		}
		m_arrayBlock1	= null;
		for(int ii = 0;ii < m_arrayBlock2.Length;ii++)
		{
			m_arrayBlock2[ii].DestroyIt();
			m_arrayBlock2[ii]	= null;
		}
		m_arrayBlock2	= null;
		for(int ii = 0;ii < m_arrayBlock3.Length;ii++)
		{
			m_arrayBlock3[ii].DestroyIt();
			m_arrayBlock3[ii]	= null;
		}
		m_arrayBlock3	= null;
		// The base teardown runs last, after every owned text is gone.
		base.DestroyIt();
	}

	//----------------------------------------------------------------------------
	//	äJï˙èàóù.
	//----------------------------------------------------------------------------
	public override void FinishOpenEffect()
	{
		// A face texture ID of zero or more selects the rival's real name; a negative one selects
		// the placeholder.
		if(MasterControl.g_MasterControl.m_arrayCharacterParam[MasterControl.RivalCharcterID_0].m_iFaceTextureID >= 0){
			// Each offset comes from the object's world position: x goes through
			// BaseControl.ScreenX, and y is Screen.height minus BaseControl.ScreenY, counted down
			// from the top as GUI rectangles are.
			m_arrayBlock1[0].m_fCurrentOffsetX = BaseControl.ScreenX(m_arrayBlock1[0].gameObject.transform.position.x);
			m_arrayBlock1[0].m_fCurrentOffsetY = Screen.height - BaseControl.ScreenY(m_arrayBlock1[0].gameObject.transform.position.y);
			m_arrayBlock1[1].m_fCurrentOffsetX = BaseControl.ScreenX(m_arrayBlock1[1].gameObject.transform.position.x);
			m_arrayBlock1[1].m_fCurrentOffsetY = Screen.height - BaseControl.ScreenY(m_arrayBlock1[1].gameObject.transform.position.y);
			m_arrayBlock1[2].m_fCurrentOffsetX = BaseControl.ScreenX(m_arrayBlock1[2].gameObject.transform.position.x);
			m_arrayBlock1[2].m_fCurrentOffsetY = Screen.height - BaseControl.ScreenY(m_arrayBlock1[2].gameObject.transform.position.y);
			m_arrayBlock1[3].m_fCurrentOffsetX = BaseControl.ScreenX(m_arrayBlock1[3].gameObject.transform.position.x);
			m_arrayBlock1[3].m_fCurrentOffsetY = Screen.height - BaseControl.ScreenY(m_arrayBlock1[3].gameObject.transform.position.y);
			m_arrayBlock1[4].m_fCurrentOffsetX = BaseControl.ScreenX(m_arrayBlock1[4].gameObject.transform.position.x);
			m_arrayBlock1[4].m_fCurrentOffsetY = Screen.height - BaseControl.ScreenY(m_arrayBlock1[4].gameObject.transform.position.y);
			m_arrayBlock1[5].m_fCurrentOffsetX = BaseControl.ScreenX(m_arrayBlock1[5].gameObject.transform.position.x);
			m_arrayBlock1[5].m_fCurrentOffsetY = Screen.height - BaseControl.ScreenY(m_arrayBlock1[5].gameObject.transform.position.y);
			// Name entry k goes to text k, passed by ref; the rival's m_arrayName must hold at
			// least six entries.
			m_arrayBlock1[0].SetData(ref MasterControl.g_MasterControl.m_arrayCharacterParam[MasterControl.RivalCharcterID_0].m_arrayName[0]);
			m_arrayBlock1[1].SetData(ref MasterControl.g_MasterControl.m_arrayCharacterParam[MasterControl.RivalCharcterID_0].m_arrayName[1]);
			m_arrayBlock1[2].SetData(ref MasterControl.g_MasterControl.m_arrayCharacterParam[MasterControl.RivalCharcterID_0].m_arrayName[2]);
			m_arrayBlock1[3].SetData(ref MasterControl.g_MasterControl.m_arrayCharacterParam[MasterControl.RivalCharcterID_0].m_arrayName[3]);
			m_arrayBlock1[4].SetData(ref MasterControl.g_MasterControl.m_arrayCharacterParam[MasterControl.RivalCharcterID_0].m_arrayName[4]);
			m_arrayBlock1[5].SetData(ref MasterControl.g_MasterControl.m_arrayCharacterParam[MasterControl.RivalCharcterID_0].m_arrayName[5]);
		}
		else{
			// Placeholder path: the letters of "Block1" are laid across the block.
			SetDummy(ref m_arrayBlock1,"Block1");
		}

		// Same steps for the second rival and m_arrayBlock2.
		if(MasterControl.g_MasterControl.m_arrayCharacterParam[MasterControl.RivalCharcterID_1].m_iFaceTextureID >= 0){
			m_arrayBlock2[0].m_fCurrentOffsetX = BaseControl.ScreenX(m_arrayBlock2[0].gameObject.transform.position.x);
			m_arrayBlock2[0].m_fCurrentOffsetY = Screen.height - BaseControl.ScreenY(m_arrayBlock2[0].gameObject.transform.position.y);
			m_arrayBlock2[1].m_fCurrentOffsetX = BaseControl.ScreenX(m_arrayBlock2[1].gameObject.transform.position.x);
			m_arrayBlock2[1].m_fCurrentOffsetY = Screen.height - BaseControl.ScreenY(m_arrayBlock2[1].gameObject.transform.position.y);
			m_arrayBlock2[2].m_fCurrentOffsetX = BaseControl.ScreenX(m_arrayBlock2[2].gameObject.transform.position.x);
			m_arrayBlock2[2].m_fCurrentOffsetY = Screen.height - BaseControl.ScreenY(m_arrayBlock2[2].gameObject.transform.position.y);
			m_arrayBlock2[3].m_fCurrentOffsetX = BaseControl.ScreenX(m_arrayBlock2[3].gameObject.transform.position.x);
			m_arrayBlock2[3].m_fCurrentOffsetY = Screen.height - BaseControl.ScreenY(m_arrayBlock2[3].gameObject.transform.position.y);
			m_arrayBlock2[4].m_fCurrentOffsetX = BaseControl.ScreenX(m_arrayBlock2[4].gameObject.transform.position.x);
			m_arrayBlock2[4].m_fCurrentOffsetY = Screen.height - BaseControl.ScreenY(m_arrayBlock2[4].gameObject.transform.position.y);
			m_arrayBlock2[5].m_fCurrentOffsetX = BaseControl.ScreenX(m_arrayBlock2[5].gameObject.transform.position.x);
			m_arrayBlock2[5].m_fCurrentOffsetY = Screen.height - BaseControl.ScreenY(m_arrayBlock2[5].gameObject.transform.position.y);
			m_arrayBlock2[0].SetData(ref MasterControl.g_MasterControl.m_arrayCharacterParam[MasterControl.RivalCharcterID_1].m_arrayName[0]);
			m_arrayBlock2[1].SetData(ref MasterControl.g_MasterControl.m_arrayCharacterParam[MasterControl.RivalCharcterID_1].m_arrayName[1]);
			m_arrayBlock2[2].SetData(ref MasterControl.g_MasterControl.m_arrayCharacterParam[MasterControl.RivalCharcterID_1].m_arrayName[2]);
			m_arrayBlock2[3].SetData(ref MasterControl.g_MasterControl.m_arrayCharacterParam[MasterControl.RivalCharcterID_1].m_arrayName[3]);
			m_arrayBlock2[4].SetData(ref MasterControl.g_MasterControl.m_arrayCharacterParam[MasterControl.RivalCharcterID_1].m_arrayName[4]);
			m_arrayBlock2[5].SetData(ref MasterControl.g_MasterControl.m_arrayCharacterParam[MasterControl.RivalCharcterID_1].m_arrayName[5]);
		}
		else{
			// Placeholder "Block2" for the second block.
			SetDummy(ref m_arrayBlock2,"Block2");
		}

		// Same steps for the third rival and m_arrayBlock3.
		if(MasterControl.g_MasterControl.m_arrayCharacterParam[MasterControl.RivalCharcterID_2].m_iFaceTextureID >= 0){
			m_arrayBlock3[0].m_fCurrentOffsetX = BaseControl.ScreenX(m_arrayBlock3[0].gameObject.transform.position.x);
			m_arrayBlock3[0].m_fCurrentOffsetY = Screen.height - BaseControl.ScreenY(m_arrayBlock3[0].gameObject.transform.position.y);
			m_arrayBlock3[1].m_fCurrentOffsetX = BaseControl.ScreenX(m_arrayBlock3[1].gameObject.transform.position.x);
			m_arrayBlock3[1].m_fCurrentOffsetY = Screen.height - BaseControl.ScreenY(m_arrayBlock3[1].gameObject.transform.position.y);
			m_arrayBlock3[2].m_fCurrentOffsetX = BaseControl.ScreenX(m_arrayBlock3[2].gameObject.transform.position.x);
			m_arrayBlock3[2].m_fCurrentOffsetY = Screen.height - BaseControl.ScreenY(m_arrayBlock3[2].gameObject.transform.position.y);
			m_arrayBlock3[3].m_fCurrentOffsetX = BaseControl.ScreenX(m_arrayBlock3[3].gameObject.transform.position.x);
			m_arrayBlock3[3].m_fCurrentOffsetY = Screen.height - BaseControl.ScreenY(m_arrayBlock3[3].gameObject.transform.position.y);
			m_arrayBlock3[4].m_fCurrentOffsetX = BaseControl.ScreenX(m_arrayBlock3[4].gameObject.transform.position.x);
			m_arrayBlock3[4].m_fCurrentOffsetY = Screen.height - BaseControl.ScreenY(m_arrayBlock3[4].gameObject.transform.position.y);
			m_arrayBlock3[5].m_fCurrentOffsetX = BaseControl.ScreenX(m_arrayBlock3[5].gameObject.transform.position.x);
			m_arrayBlock3[5].m_fCurrentOffsetY = Screen.height - BaseControl.ScreenY(m_arrayBlock3[5].gameObject.transform.position.y);
			m_arrayBlock3[0].SetData(ref MasterControl.g_MasterControl.m_arrayCharacterParam[MasterControl.RivalCharcterID_2].m_arrayName[0]);
			m_arrayBlock3[1].SetData(ref MasterControl.g_MasterControl.m_arrayCharacterParam[MasterControl.RivalCharcterID_2].m_arrayName[1]);
			m_arrayBlock3[2].SetData(ref MasterControl.g_MasterControl.m_arrayCharacterParam[MasterControl.RivalCharcterID_2].m_arrayName[2]);
			m_arrayBlock3[3].SetData(ref MasterControl.g_MasterControl.m_arrayCharacterParam[MasterControl.RivalCharcterID_2].m_arrayName[3]);
			m_arrayBlock3[4].SetData(ref MasterControl.g_MasterControl.m_arrayCharacterParam[MasterControl.RivalCharcterID_2].m_arrayName[4]);
			m_arrayBlock3[5].SetData(ref MasterControl.g_MasterControl.m_arrayCharacterParam[MasterControl.RivalCharcterID_2].m_arrayName[5]);
		}
		else{
			// Placeholder "Block3" for the third block.
			SetDummy(ref m_arrayBlock3,"Block3");
		}
	}
	
	/// <summary>
	/// Writes one character of strText to each of the first six texts with type 3 and the values
	/// 38, 38 and 12; strText needs at least six characters and textTarget at least six entries, or
	/// Substring or the indexing throws.
	/// </summary>
	private void SetDummy(ref NWText[] textTarget,string strText)
	{
		// One NWTextData, with SetColor_F set to white and SetColor_B to dark grey, is reused for
		// all six calls; only the character and position change.
		NWTextData dataWork = new NWTextData();
		dataWork.SetColor_F(1.0f,1.0f,1.0f,1.0f);
		dataWork.SetColor_B(0.2f,0.2f,0.2f,1.0f);
		// fDist adds 64 per character on top of each text's own screen x, so the fourth letter
		// sits 192 to the right of its object.
		float fDist	= 0.0f;
		// Unlike the real-name path, the position goes into SetText rather than into
		// m_fCurrentOffsetX and m_fCurrentOffsetY.
		dataWork.SetText(strText.Substring(0,1),3, 0, 38, 38,fDist + BaseControl.ScreenX(textTarget[0].transform.position.x),Screen.height - BaseControl.ScreenY(textTarget[0].transform.position.y), 12);
		textTarget[0].SetData(ref dataWork);
		fDist += 64.0f;
		// With "Block2", text 1 gets "l" at 64 plus its own screen x.
		dataWork.SetText(strText.Substring(1,1),3, 0, 38, 38,fDist + BaseControl.ScreenX(textTarget[1].transform.position.x),Screen.height - BaseControl.ScreenY(textTarget[1].transform.position.y), 12);
		textTarget[1].SetData(ref dataWork);
		fDist += 64.0f;
		dataWork.SetText(strText.Substring(2,1),3, 0, 38, 38,fDist + BaseControl.ScreenX(textTarget[2].transform.position.x),Screen.height - BaseControl.ScreenY(textTarget[2].transform.position.y), 12);
		textTarget[2].SetData(ref dataWork);
		fDist += 64.0f;
		dataWork.SetText(strText.Substring(3,1),3, 0, 38, 38,fDist + BaseControl.ScreenX(textTarget[3].transform.position.x),Screen.height - BaseControl.ScreenY(textTarget[3].transform.position.y), 12);
		textTarget[3].SetData(ref dataWork);
		fDist += 64.0f;
		dataWork.SetText(strText.Substring(4,1),3, 0, 38, 38,fDist + BaseControl.ScreenX(textTarget[4].transform.position.x),Screen.height - BaseControl.ScreenY(textTarget[4].transform.position.y), 12);
		textTarget[4].SetData(ref dataWork);
		fDist += 64.0f;
		// Last character, index 5: with "Block3" this is "3", at 320 plus the sixth text's screen
		// x.
		dataWork.SetText(strText.Substring(5,1),3, 0, 38, 38,fDist + BaseControl.ScreenX(textTarget[5].transform.position.x),Screen.height - BaseControl.ScreenY(textTarget[5].transform.position.y), 12);
		textTarget[5].SetData(ref dataWork);
	}

	//----------------------------------------------------------------------------
	//	ÉÅÉCÉìèàóù.
	//----------------------------------------------------------------------------
	public override void DoStart()
	{
	}
}
