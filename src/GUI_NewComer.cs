/*
 * Shows two "drop" characters and two "newcomer" characters, each as a face texture with its name
 * label beside it. SetDorpAndNewComer stores the four character IDs, and FinishOpenEffect later
 * turns them into faces and names by looking each ID up in MasterControl's character table.
 * SetDorpAndNewComer must therefore run before the open effect finishes, and every array is
 * assumed to hold exactly two entries. DestroyIt releases every child and then hands off to the
 * base class.
 */
using UnityEngine;

public class GUI_NewComer : GUI_Base
{
	public AnimatedGUITexture	m_Drop;
	public AnimatedGUITexture	m_NewComer;
	public AnimatedGUITexture	m_Arrow;
	public GUITexture[]			m_arrayDrop;
	public GUITexture[]			m_arrayNewComer;
	public NWTextName[]			m_arrayDrop_Name;
	public NWTextName[]			m_arrayNewComer_Name;
	public int[]				m_arrayDrop_CharacterID;
	public int[]				m_arrayNewComer_CharacterID;

	/// <summary>
	/// Replaces both ID arrays with new two-element arrays on every call. Nothing on screen changes
	/// until UpdateFromCharacterID runs.
	/// </summary>
	public void SetDorpAndNewComer(int iDropCharID1, int iDropCharID2, 
									   int iNewComerCharID1, int iNewComerCharID2)
	{
		m_arrayDrop_CharacterID		= new int[2];
		m_arrayDrop_CharacterID[0]	= iDropCharID1;
		m_arrayDrop_CharacterID[1]	= iDropCharID2;

		m_arrayNewComer_CharacterID		= new int[2];
		m_arrayNewComer_CharacterID[0]	= iNewComerCharID1;
		m_arrayNewComer_CharacterID[1]	= iNewComerCharID2;
	}

	public override void DoAwake()
	{
	}

	public override void DoStart()
	{
	}

	public override void DoGUI()
	{
	}

	public override void FinishOpenEffect()
	{
		// The faces and names are filled only after the opening effect, so the IDs must already be
		// set by this point.
		UpdateFromCharacterID();
	}

	/// <summary>
	/// Each animated texture, face texture and name label is torn down before its reference is
	/// cleared, and the base teardown runs last.
	/// </summary>
	public override void DestroyIt()
	{
		m_Drop.DestroyIt();			m_Drop		= null;	
		m_NewComer.DestroyIt();		m_NewComer	= null;	
		m_Arrow.DestroyIt();		m_Arrow		= null;	
		ReleaseGUITexture(m_arrayDrop[0]);		m_arrayDrop[0]		= null;	
		ReleaseGUITexture(m_arrayDrop[1]);		m_arrayDrop[1]		= null;	
		m_arrayDrop			= null;	
		ReleaseGUITexture(m_arrayNewComer[0]);	m_arrayNewComer[0]	= null;	
		ReleaseGUITexture(m_arrayNewComer[1]);	m_arrayNewComer[1]	= null;	
		m_arrayNewComer  	= null;	
		m_arrayDrop_Name[0].DestroyIt();	m_arrayDrop_Name[0]		= null;	
		m_arrayDrop_Name[1].DestroyIt();	m_arrayDrop_Name[1]		= null;	
		m_arrayDrop_Name	= null;	
		m_arrayNewComer_Name[0].DestroyIt();	m_arrayNewComer_Name[0] = null;	
		m_arrayNewComer_Name[1].DestroyIt();	m_arrayNewComer_Name[1] = null;	
		m_arrayNewComer_Name = null;
		m_arrayDrop_CharacterID		= null;
		m_arrayNewComer_CharacterID	= null;
		base.DestroyIt();
	}

	/// <summary>
	/// Scales the pixel insets of this panel and its seven child textures through
	/// BaseControl.ScreenSize, one call per texture.
	/// </summary>
	void SizeChange()
	{
		guiTexture.pixelInset						= BaseControl.ScreenSize(guiTexture.pixelInset);
		m_Drop.guiTexture.pixelInset				= BaseControl.ScreenSize(m_Drop.guiTexture.pixelInset);
		m_NewComer.guiTexture.pixelInset			= BaseControl.ScreenSize(m_NewComer.guiTexture.pixelInset);
		m_Arrow.guiTexture.pixelInset				= BaseControl.ScreenSize(m_Arrow.guiTexture.pixelInset);
		m_arrayDrop[0].guiTexture.pixelInset		= BaseControl.ScreenSize(m_arrayDrop[0].guiTexture.pixelInset);
		m_arrayDrop[1].guiTexture.pixelInset		= BaseControl.ScreenSize(m_arrayDrop[1].guiTexture.pixelInset);
		m_arrayNewComer[0].guiTexture.pixelInset	= BaseControl.ScreenSize(m_arrayNewComer[0].guiTexture.pixelInset);
		m_arrayNewComer[1].guiTexture.pixelInset	= BaseControl.ScreenSize(m_arrayNewComer[1].guiTexture.pixelInset);
	}

	/// <summary>
	/// Each ID is used as an index into m_arrayCharacterParam, so an out-of-range ID throws here.
	/// The same entry gives both the face texture ID passed to LoadFace and the name data.
	/// </summary>
	void UpdateFromCharacterID()
	{
		m_arrayDrop[0].texture = ObjectManage.g_ObjectManage.LoadFace(MasterControl.g_MasterControl.m_arrayCharacterParam[m_arrayDrop_CharacterID[0]].m_iFaceTextureID);	
		m_arrayDrop[1].texture = ObjectManage.g_ObjectManage.LoadFace(MasterControl.g_MasterControl.m_arrayCharacterParam[m_arrayDrop_CharacterID[1]].m_iFaceTextureID);				
		m_arrayDrop_Name[0].SetDataArray(ref MasterControl.g_MasterControl.m_arrayCharacterParam[m_arrayDrop_CharacterID[0]].m_arrayName);	
		m_arrayDrop_Name[1].SetDataArray(ref MasterControl.g_MasterControl.m_arrayCharacterParam[m_arrayDrop_CharacterID[1]].m_arrayName);		
		// The x coordinate is the face's right edge: its screen x plus inset x plus inset width.
		// The y coordinate uses 1 - position.y and subtracts the inset, which sets the label at
		// the face's vertical middle. For example, with inset y -40 and height 80, y = ScreenY(1 -
		// pos.y) + 40 - 40.
		m_arrayDrop_Name[0].SetRealOffsetXY(BaseControl.ScreenX(m_arrayDrop[0].transform.position.x) + m_arrayDrop[0].pixelInset.x + m_arrayDrop[0].pixelInset.width
												  , BaseControl.ScreenY(1.0f-m_arrayDrop[0].transform.position.y) - m_arrayDrop[0].pixelInset.y - m_arrayDrop[0].pixelInset.height*0.5f);
		m_arrayDrop_Name[1].SetRealOffsetXY(BaseControl.ScreenX(m_arrayDrop[1].transform.position.x) + m_arrayDrop[1].pixelInset.x + m_arrayDrop[1].pixelInset.width
												  , BaseControl.ScreenY(1.0f-m_arrayDrop[1].transform.position.y) - m_arrayDrop[1].pixelInset.y - m_arrayDrop[1].pixelInset.height*0.5f);
		m_arrayDrop_Name[0].Show(true);	
		m_arrayDrop_Name[1].Show(true);

		// Repeats the drop steps for the newcomer slots: load each face, bind its name, place the
		// label beside the face, then show it.
		m_arrayNewComer[0].texture = ObjectManage.g_ObjectManage.LoadFace(MasterControl.g_MasterControl.m_arrayCharacterParam[m_arrayNewComer_CharacterID[0]].m_iFaceTextureID);	
		m_arrayNewComer[1].texture = ObjectManage.g_ObjectManage.LoadFace(MasterControl.g_MasterControl.m_arrayCharacterParam[m_arrayNewComer_CharacterID[1]].m_iFaceTextureID);				
		m_arrayNewComer_Name[0].SetDataArray(ref MasterControl.g_MasterControl.m_arrayCharacterParam[m_arrayNewComer_CharacterID[0]].m_arrayName);	
		m_arrayNewComer_Name[1].SetDataArray(ref MasterControl.g_MasterControl.m_arrayCharacterParam[m_arrayNewComer_CharacterID[1]].m_arrayName);		
		m_arrayNewComer_Name[0].SetRealOffsetXY(BaseControl.ScreenX(m_arrayNewComer[0].transform.position.x) + m_arrayNewComer[0].pixelInset.x + m_arrayNewComer[0].pixelInset.width
												  ,BaseControl.ScreenY(1.0f-m_arrayNewComer[0].transform.position.y) - m_arrayNewComer[0].pixelInset.y - m_arrayNewComer[0].pixelInset.height*0.5f);
		m_arrayNewComer_Name[1].SetRealOffsetXY(BaseControl.ScreenX(m_arrayNewComer[1].transform.position.x) + m_arrayNewComer[1].pixelInset.x + m_arrayNewComer[1].pixelInset.width
												  ,BaseControl.ScreenY(1.0f-m_arrayNewComer[1].transform.position.y) - m_arrayNewComer[1].pixelInset.y - m_arrayNewComer[1].pixelInset.height*0.5f);
		m_arrayNewComer_Name[0].Show(true);	
		m_arrayNewComer_Name[1].Show(true);

		// All four labels are shrunk to 0.65 after they have been placed and shown.
		m_arrayDrop_Name[0].SetSize(0.65f);
		m_arrayDrop_Name[1].SetSize(0.65f);
		m_arrayNewComer_Name[0].SetSize(0.65f);
		m_arrayNewComer_Name[1].SetSize(0.65f);
	}
}
