/*
 * Builds in code the object trees for the editor screens and the name input, each method under a
 * [Prefab] path and returning the new root. Each screen method makes its GUI component with
 * Parts.Gui, adds named controls and knobs at pixel rects, and then fills that component's fields:
 * the picture array, the name texts, the model view, colour selectors, texture tiles, graph
 * textures and bars. ColorSelect and Tiles build the parts the screens share; the caller passes
 * only a vertical pixel position, and both helpers work out the rest of the layout themselves.
 * Edit Player and Edit Rival use the same rects for OK, Cancel, Input, NextModel and the name
 * texts, so the two screens line up.
 */
using UnityEngine;

//<summary>
//Prefab makers of the editor screens (Edit Player, rival slots, Edit Rival) and of
//the name input (ObjectManage.m_preTextInput). Buttons are named after the screens' constants.
//</summary>
public static class EditPrefabs
{
	[Prefab("GUI/__GUI_Edit_Player")]
	static GameObject EditPlayer()
	{
		// OK at x 680 with width 100 ends at 780, 20 pixels inside the 800-wide Panel, which
		// matches its y of 20.
		GUI_EditPlayer gui = Parts.Gui<GUI_EditPlayer>("__GUI_Edit_Player");
		Parts.Control(gui, "Button_OK", new Rect(680f, 20f, 100f, 50f), true);
		Parts.Control(gui, "Button_Cancel", new Rect(560f, 20f, 100f, 50f), true);
		Parts.Control(gui, "Button_NextModel", new Rect(680f, 415f, 100f, 45f), false);
		Parts.Control(gui, "Button_NextTexture", new Rect(270f, 200f, 80f, 40f), false);
		Parts.Control(gui, "Button_Input", new Rect(180f, 415f, 100f, 45f), false);
		//the tuning knobs are placed by the code in pixels at y -48
		Parts.Knob(gui, "Button_Tuning", new Rect(0f, -48f, 24f, 40f), 0f, 0.2875f, new Rect(0f, -60f, 800f, 24f));
		gui.m_arrayGUITexture = new GUITexture[] {
			Parts.Picture(gui.gameObject, "Panel", new Rect(0f, 0f, 800f, 480f)),
			Parts.Picture(gui.gameObject, "Graph", new Rect(450f, 60f, 200f, 120f)),
			Parts.Picture(gui.gameObject, "Label_Tuning", new Rect(40f, 130f, 100f, 24f)),
			Parts.Picture(gui.gameObject, "Label_Duration", new Rect(40f, 60f, 80f, 24f)),
			Parts.Picture(gui.gameObject, "Label_Power", new Rect(260f, 60f, 80f, 24f))
		};
		// Six name texts, the same count as the six Name_ boxes that TextInput builds.
		gui.m_arrayNWText = Parts.Texts(gui.gameObject, "NameText_", 6, 0.05f, 0.05f);
		gui.m_modelDisp = Parts.ModelDisp(gui.gameObject, "Model", new Vector3(0.75f, 0.6f, 10f), 30f);
		gui.m_colorSelect_F = ColorSelect(gui.gameObject, "Color_F", 330f);
		gui.m_colorSelect_B = ColorSelect(gui.gameObject, "Color_B", 270f);
		// Tiles puts tile i at x 10 + 62i, so the four tiles end at 196 + 56 = 252, which is left
		// of Button_NextTexture at x 270.
		gui.m_arrayTextureSelect = Tiles(gui.gameObject, "Texture_", 4, 190f);
		// Five graph textures, the same count as the five Type_Base boat models in ModelPrefabs.
		gui.m_arrayGraphTexture = Parts.Texs("GUI/Graph_Boat", 5);
		gui.m_drawBar_Tuning = Parts.Bar(gui.gameObject, "Bar_Tuning", 0.05f, 0.2583f);
		return gui.gameObject;
	}

	[Prefab("GUI/__GUI_EditRivalSelect")]
	static GameObject EditRivalSelect()
	{
		// The rival slot screen reuses GUI_SelectSaveBlock: three Edit buttons, each with its own
		// row of six name texts.
		GUI_SelectSaveBlock gui = Parts.Gui<GUI_SelectSaveBlock>("__GUI_EditRivalSelect");
		Parts.Control(gui, "Button_Back", new Rect(20f, 20f, 120f, 50f), true);
		Parts.Control(gui, "Button_Edit1", new Rect(200f, 330f, 400f, 70f), true);
		Parts.Control(gui, "Button_Edit2", new Rect(200f, 230f, 400f, 70f), true);
		Parts.Control(gui, "Button_Edit3", new Rect(200f, 130f, 400f, 70f), true);
		//6 NWTexts at one place each (the letters carry their own offsets)
		gui.m_arrayBlock1 = Parts.Texts(gui.gameObject, "Block1_", 6, 0.3f, 0.8125f);
		gui.m_arrayBlock2 = Parts.Texts(gui.gameObject, "Block2_", 6, 0.3f, 0.6042f);
		gui.m_arrayBlock3 = Parts.Texts(gui.gameObject, "Block3_", 6, 0.3f, 0.3958f);
		return gui.gameObject;
	}

	[Prefab("GUI/__GUI_Edit_Rival")]
	static GameObject EditRival()
	{
		GUI_EditRival gui = Parts.Gui<GUI_EditRival>("__GUI_Edit_Rival");
		Parts.Control(gui, "Button_OK", new Rect(680f, 20f, 100f, 50f), true);
		Parts.Control(gui, "Button_Cancel", new Rect(560f, 20f, 100f, 50f), true);
		Parts.Control(gui, "Button_Input", new Rect(180f, 415f, 100f, 45f), false);
		Parts.Control(gui, "Button_NextModel", new Rect(680f, 415f, 100f, 45f), false);
		Parts.Control(gui, "Button_NextTexture", new Rect(270f, 160f, 80f, 40f), false);
		Parts.Control(gui, "Button_NextTexture_Face", new Rect(450f, 340f, 80f, 40f), false);
		Parts.Knob(gui, "Button_ForceSelect", new Rect(0f, 0f, 24f, 40f), 0.05f, 0.2083f, new Rect(0f, -10f, 300f, 20f));
		Parts.Knob(gui, "Button_AbilitySelect", new Rect(0f, 0f, 24f, 40f), 0.05f, 0.125f, new Rect(0f, -10f, 300f, 20f));
		// This uses the same knob and track rects as Edit Player's tuning knob; only the last
		// fraction differs (0.1417 here, 0.2875 there).
		Parts.Knob(gui, "Button_Tuning", new Rect(0f, -48f, 24f, 40f), 0f, 0.1417f, new Rect(0f, -60f, 800f, 24f));
		gui.m_arrayGUITexture = new GUITexture[] {
			Parts.Picture(gui.gameObject, "Panel", new Rect(0f, 0f, 800f, 480f)),
			Parts.Picture(gui.gameObject, "Face", new Rect(300f, 400f, 64f, 64f)),
			Parts.Picture(gui.gameObject, "Label_Force", new Rect(350f, 100f, 80f, 24f)),
			Parts.Picture(gui.gameObject, "Label_Ability", new Rect(350f, 60f, 80f, 24f)),
			Parts.Picture(gui.gameObject, "Label_Tuning", new Rect(350f, 20f, 80f, 24f)),
			Parts.Picture(gui.gameObject, "Label_Control", new Rect(0f, 60f, 40f, 24f)),
			Parts.Picture(gui.gameObject, "Label_Course", new Rect(440f, 60f, 40f, 24f)),
			Parts.Picture(gui.gameObject, "Label_Duration", new Rect(0f, 20f, 40f, 24f)),
			Parts.Picture(gui.gameObject, "Label_Power", new Rect(440f, 20f, 40f, 24f)),
			Parts.Picture(gui.gameObject, "Graph", new Rect(560f, 100f, 200f, 120f))
		};
		gui.m_arrayNWText = Parts.Texts(gui.gameObject, "NameText_", 6, 0.05f, 0.05f);
		gui.m_modelDisp = Parts.ModelDisp(gui.gameObject, "Model", new Vector3(0.75f, 0.6f, 10f), 30f);
		gui.m_colorSelect_F = ColorSelect(gui.gameObject, "Color_F", 270f);
		gui.m_colorSelect_B = ColorSelect(gui.gameObject, "Color_B", 220f);
		gui.m_arrayTextureSelect = Tiles(gui.gameObject, "Texture_", 4, 150f);
		// Seven face tiles reach x 10 + 62·6 + 56 = 438, which stays left of
		// Button_NextTexture_Face at x 450.
		gui.m_arrayTextureSelect_Face = Tiles(gui.gameObject, "Face_", 7, 330f);
		gui.m_arrayGraphTexture = Parts.Texs("GUI/Graph_Boat", 5);
		// The bars are stacked in the same order as Label_Force, Label_Ability and Label_Tuning (y
		// 100, 60, 20). Their step of 0.0833 is 40 of 480 pixels, the labels' own step.
		gui.m_drawBar_Force = Parts.Bar(gui.gameObject, "Bar_Force", 0.05f, 0.2583f);
		gui.m_drawBar_Ability = Parts.Bar(gui.gameObject, "Bar_Ability", 0.05f, 0.175f);
		gui.m_drawBar_Tuning = Parts.Bar(gui.gameObject, "Bar_Tuning", 0.05f, 0.0917f);
		return gui.gameObject;
	}

	//the name input: 6 name boxes (Name_0..5), the letter grid (drawn by InputAlphaNum),
	//type switches named after DisplayAlphaType, size/rotation handles and letter colours
	[Prefab("ObjectManage/m_preTextInput")]
	static GameObject TextInput()
	{
		GameObject go = new GameObject("m_preTextInput");
		UIControl_Grouped[] arrayBox = new UIControl_Grouped[6];
		for (int i = 0; i < arrayBox.Length; i++)
		{
			// Every box shares one transform position. The rect moves box i right by 18·i pixels,
			// so the six boxes run from 0 to 108.
			GUITexture gt = Parts.Picture(go, "Name_" + i.ToString(), new Rect(18f * i, 0f, 18f, 36f));
			gt.transform.position = new Vector3(0f, 0.85f, 0f);
			arrayBox[i] = gt.gameObject.AddComponent<UIControl_Grouped>();
			// m_iID holds the box's index (0..5) within the name row.
			arrayBox[i].m_iID = i;
		}
		UIControl[] arrayType = new UIControl[3];
		// The names are used as written. Index 0..2 of m_SelectType follows this order, and the
		// switches sit at y 0.7, 0.6 and 0.5.
		string[] arrayTypeName = { "Alapha_L", "Alapha_S", "Number" };
		for (int i = 0; i < arrayType.Length; i++)
		{
			arrayType[i] = Parts.Button(go, arrayTypeName[i], new Rect(100f, 0f, 80f, 40f));
			arrayType[i].m_bDoubleState = true;
			arrayType[i].transform.position = new Vector3(0f, 0.7f - 0.1f * i, 0f);
		}
		// The width knob (24 wide at x 36) is centred at 48, which is the middle of its 96-pixel
		// horizontal track. The height slider turns the same shapes on end for a vertical track.
		UIControl sizeW = Parts.Slider(go, "Size_W", new Rect(36f, 0f, 24f, 40f), new Rect(0f, -10f, 96f, 20f));
		sizeW.transform.position = new Vector3(0.7f, 0.55f, 0f);
		UIControl sizeH = Parts.Slider(go, "Size_H", new Rect(0f, 12f, 40f, 24f), new Rect(-10f, 0f, 20f, 96f));
		sizeH.transform.position = new Vector3(0.8f, 0.45f, 0f);
		GUITexture gtRotate = Parts.Picture(go, "Size_R", new Rect(0f, 0f, 32f, 32f));
		gtRotate.transform.position = new Vector3(0.9f, 0.45f, 0f);
		// The -50 offsets centre the 100×100 rect on its transform position.
		GUITexture gtSize = Parts.Picture(go, "Size", new Rect(-50f, -50f, 100f, 100f));
		gtSize.transform.position = new Vector3(0.85f, 0.8f, 0f);

		InputAlphaNum input = go.AddComponent<InputAlphaNum>();
		input.m_OK = Parts.Button(go, "OK", new Rect(680f, 20f, 100f, 50f));
		input.m_Cancel = Parts.Button(go, "Cancel", new Rect(560f, 20f, 100f, 50f));
		input.m_controlClear = Parts.Button(go, "Clear", new Rect(560f, 100f, 100f, 40f));
		input.m_nameBox = arrayBox;
		input.m_SelectType = arrayType;
		input.m_Size_W = sizeW;
		input.m_Size_H = sizeH;
		input.m_Size_R = gtRotate.gameObject.AddComponent<UIControl_Rotate>();
		input.m_guiTextureSize = gtSize;
		input.m_color_F = ColorSelect(go, "TextColor_F", 100f);
		input.m_color_B = ColorSelect(go, "TextColor_B", 50f);
		input.m_textureSelect = Parts.Tex("GUI/TextSelect");
		input.m_iCurrentType = 3;
		return go;
	}

	//colour select: the toggle strName opens 6 swatches strName_0..5 and the palette pager strName_Next to its right
	static ColorSelectControl ColorSelect(GameObject goParent, string strName, float fY)
	{
		ColorSelectControl color = Parts.Node(goParent, "Select_" + strName).AddComponent<ColorSelectControl>();
		color.m_currentControl = Parts.Button(color.gameObject, strName, new Rect(0f, fY, 44f, 44f));
		color.m_currentControl.m_bDoubleState = true;
		color.m_currentSelect = Parts.Picture(color.gameObject, strName + "_Current", new Rect(8f, fY + 8f, 28f, 28f));
		// Seven buttons but six colours: the last button is the _Next pager, so it gets no slot in
		// m_arrayColor, and the i < 6 checks below keep the two arrays aligned.
		color.m_arrayColorButton = new UIControl[7];
		color.m_arrayColor = new GUITexture[6];
		for (int i = 0; i < color.m_arrayColorButton.Length; i++)
		{
			// Every swatch and the pager start on the toggle's own rect at fY; nothing here moves
			// them apart, and m_fOffset is only stored.
			color.m_arrayColorButton[i] = Parts.Button(color.gameObject, strName + (i < 6 ? "_" + i.ToString() : "_Next"), new Rect(0f, fY, 44f, 44f));
			if (i < 6)
			{
				color.m_arrayColor[i] = color.m_arrayColorButton[i].guiTexture;
			}
		}
		color.m_fOffset = 50f;
		color.m_selectedColor = Color.white;
		color.transform.position = new Vector3(0.0125f, 0f, 0f);
		return color;
	}

	//texture tiles strName0..: a button with the picture on a child
	static UIControl_TextureSelect[] Tiles(GameObject goParent, string strName, int iCount, float fY)
	{
		UIControl_TextureSelect[] arrayTile = new UIControl_TextureSelect[iCount];
		for (int i = 0; i < iCount; i++)
		{
			// For example, tile 2 gets x 10 + 62·2 = 134, which leaves a 6-pixel gap after the
			// 56-pixel tile before it.
			Rect rect = new Rect(10f + 62f * i, fY, 56f, 56f);
			arrayTile[i] = Parts.Button<UIControl_TextureSelect>(goParent, strName + i.ToString(), rect);
			arrayTile[i].m_bDoubleState = true;
			// The image is a child of the tile and uses the tile's rect, so it covers the button
			// exactly.
			arrayTile[i].m_guiTexture = Parts.Picture(arrayTile[i].gameObject, strName + i.ToString() + "_Image", rect);
		}
		return arrayTile;
	}
}
