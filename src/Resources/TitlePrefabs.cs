using UnityEngine;

//<summary>
//Prefab makers of the title and its menus.
//</summary>
public static class TitlePrefabs
{
	//a plain GUI_Base menu whose buttons all exit, stacked from the top
	public static GameObject Menu(string strName, params string[] arrayButton)
	{
		GUI_Base gui = Parts.Gui<GUI_Base>(strName);
		for (int i = 0; i < arrayButton.Length; i++)
		{
			// Buttons are placed top to bottom in argument order, 70 apart: y 380, 310, 240, 170,
			// 100 for five; a seventh would start below 0.
			Parts.Control(gui, arrayButton[i], new Rect(250f, 380f - i * 70f, 300f, 60f), true);
		}
		return gui.gameObject;
	}

	[Prefab("GUI/__GUI_Title")]
	static GameObject Title()
	{
		return Menu("__GUI_Title", "Race", "Edit", "Information", "Option", "Help");
	}

	[Prefab("GUI/__GUI_SelectGameMode")]
	static GameObject SelectGameMode()
	{
		return Menu("__GUI_SelectGameMode", "Back", "League", "Training");
	}

	[Prefab("GUI/__GUI_Edit_Title")]
	static GameObject EditTitle()
	{
		return Menu("__GUI_Edit_Title", "Back", "EditPlayer", "EditRival");
	}

	[Prefab("GUI/__GUI_InformationTitle")]
	static GameObject InformationTitle()
	{
		return Menu("__GUI_InformationTitle", "Back", "Character", "Course");
	}

	//options: Back exits; toggles and sliders are read by GUI_Option
	[Prefab("GUI/__GUI_Option")]
	static GameObject Option()
	{
		GUI_Option gui = Parts.Gui<GUI_Option>("__GUI_Option");
		Parts.Control(gui, "Back", new Rect(20f, 400f, 160f, 60f), true);
		Toggle(gui, "Control_Pad", 250f, 330f);
		Toggle(gui, "Control_Tilt", 410f, 330f);
		//slider knobs (24 px): GUI_Option places them at value * 300 - 12 in pixelInset
		//and reads them back from the drag area's x, so the area starts at -12
		Parts.Knob(gui, "Control_BGM", new Rect(-12f, -12f, 24f, 24f), 0.3125f, 0.52f, new Rect(-12f, -12f, 300f, 0f));
		Parts.Knob(gui, "Control_Sound", new Rect(-12f, -12f, 24f, 24f), 0.3125f, 0.37f, new Rect(-12f, -12f, 300f, 0f));
		Toggle(gui, "Control_HUD_OFF", 250f, 80f);
		Toggle(gui, "Control_HUD_ON", 410f, 80f);
		// The bar is raised by 12 px (12/480 = 0.025 of the height), to the knob's top edge.
		gui.m_drawBar_BGM = Parts.Bar(gui.gameObject, "Bar_BGM", 0.3125f, 0.52f + 12f / 480f);
		gui.m_drawBar_Sound = Parts.Bar(gui.gameObject, "Bar_Sound", 0.3125f, 0.37f + 12f / 480f);
		return gui.gameObject;
	}

	static void Toggle(GUI_Base gui, string strName, float fX, float fY)
	{
		// false keeps the toggle from exiting the menu.
		Parts.Control(gui, strName, new Rect(fX, fY, 140f, 60f), false).m_bDoubleState = true;
	}

	//help: OK exits, the tabs switch the page
	[Prefab("GUI/__GUI_Help")]
	static GameObject Help()
	{
		GUI_Helps gui = Parts.Gui<GUI_Helps>("__GUI_Help");
		Parts.Control(gui, "OK", new Rect(20f, 400f, 160f, 60f), true);
		Parts.Control(gui, "Operation", new Rect(220f, 400f, 180f, 60f), false).m_bDoubleState = true;
		Parts.Control(gui, "League", new Rect(410f, 400f, 180f, 60f), false).m_bDoubleState = true;
		Parts.Control(gui, "Rival", new Rect(600f, 400f, 180f, 60f), false).m_bDoubleState = true;
		gui.m_currentDisp = Parts.Button(gui.gameObject, "Page", new Rect(20f, 20f, 760f, 360f));
		//the page only shows what GUI_Helps puts in it (the Rival tab sets the texture alone)
		gui.m_currentDisp.enabled = false;
		return gui.gameObject;
	}
}
