/*
 * Builds the select-member, tuning and stage-animation prefabs that Resources.Load finds through
 * [Prefab]: each attributed method is registered under its path and handed to GameObject.Prefab on
 * the first Load of that path, and the result is cached. SelectMember lays out the stage buttons
 * and the five racer slots, then attaches the character list made by Panel. Panel and SelectMember
 * both build their name texts through Name. The four AnimationStage methods differ only in the
 * stage index they pass to StageAnimation.
 */
using UnityEngine;

//<summary>
//Prefab makers of the training races: the line-up (GUI_SelectMember with its SelectPanel),
//the tuning screen (GUI_Tuning) and the stage pictures (ObjectManage.m_animationStage).
//</summary>
public static class SelectMemberPrefabs
{
	/// <summary>
	/// Length of every per-slot array of GUI_SelectMember; the slot loop steps 66 px down from 436,
	/// so the fifth slot sits at 436 - 4 * 66 = 172 px on the 480-high screen.
	/// </summary>
	const int SlotCount = 5;
	const int EntryCount = 5;

	/// <summary>
	/// Resources names the prefab after the part of the path behind the last '/', which is the same
	/// name given to the GUI here.
	/// </summary>
	[Prefab("GUI/__GUI_SelectMember")]
	static GameObject SelectMember()
	{
		GUI_SelectMember gui = Parts.Gui<GUI_SelectMember>("__GUI_SelectMember");
		Parts.Control(gui, "Button_OK", new Rect(620f, 30f, 160f, 56f), true);
		Parts.Control(gui, "Button_Back", new Rect(440f, 30f, 160f, 56f), true);
		for (int i = 0; i < Scene.StageCount; i++)
		{
			// Stage i sits at x = 20 + 95 * i (stage 4 at 305), leaving 5 px between the 90-wide
			// buttons; these are passed false, unlike OK and Back.
			Parts.Control(gui, "Button_Stage" + (i + 1).ToString(), new Rect(20f + i * 95f, 30f, 90f, 56f), false).m_bDoubleState = true;
		}

		//the five racers: slot button, face, name and type mark at the slot's position
		gui.m_arraySelectButton = new UIControl[SlotCount];
		gui.m_arrayFace = new GUITexture[SlotCount];
		gui.m_arrayName = new NWTextName[SlotCount];
		gui.m_arrayTypeAnimationTexture = new AnimatedGUITexture[SlotCount];
		gui.m_fOffsetName_X = 84f;
		gui.m_fOffsetName_Y = -12f;
		for (int i = 0; i < SlotCount; i++)
		{
			// Y is a screen fraction: slot 0 at 436 / 480 ≈ 0.908, slot 4 at 172 / 480 ≈ 0.358,
			// and the insets' negative y (-29 for a 58-high button) centre each part on that line.
			Vector3 vecSlot = new Vector3(0f, (436f - i * 66f) / 480f, 0f);
			gui.m_arraySelectButton[i] = Parts.Button(gui.gameObject, "Slot" + i.ToString(), new Rect(20f, -29f, 360f, 58f));
			gui.m_arrayFace[i] = Parts.Picture(gui.gameObject, "SlotFace" + i.ToString(), new Rect(26f, -25f, 50f, 50f));
			gui.m_arrayName[i] = Name(gui.gameObject, "SlotName" + i.ToString());
			// The type mark is a picture with an AnimatedGUITexture added to it, cycling its
			// colour curve once a second.
			AnimatedGUITexture type = Parts.Picture(gui.gameObject, "SlotType" + i.ToString(), new Rect(300f, -10f, 70f, 20f)).gameObject.AddComponent<AnimatedGUITexture>();
			type.m_fLoopTime = 1f;
			type.m_curveAnimation_Color = Parts.Curve();
			gui.m_arrayTypeAnimationTexture[i] = type;
			// Button, face and type mark move to the slot's line; the name node is not moved here.
			gui.m_arraySelectButton[i].transform.position = vecSlot;
			gui.m_arrayFace[i].transform.position = vecSlot;
			type.transform.position = vecSlot;
		}
		// Same three type textures as the panel loads for its entries.
		gui.m_arrayTypeTexture = Parts.Texs("GUI/Type", 3);
		gui.m_nwTextStageName = Parts.Text(gui.gameObject, "StageName", 0.52f, 0.55f);
		gui.m_selectPanel = Panel(gui.gameObject);
		return gui.gameObject;
	}

	//the character list that opens from a slot: entries, paging and sort buttons
	static SelectPanel Panel(GameObject goParent)
	{
		GUITexture gtPanel = Parts.Picture(goParent, "SelectPanel", new Rect(0f, 0f, 340f, 440f));
		SelectPanel panel = gtPanel.gameObject.AddComponent<SelectPanel>();
		GameObject go = panel.gameObject;
		panel.m_arrayChildButton = new UIControl[EntryCount];
		panel.m_arrayFace = new GUITexture[EntryCount];
		panel.m_arrayType = new GUITexture[EntryCount];
		panel.m_arrayName = new NWTextName[EntryCount];
		for (int i = 0; i < EntryCount; i++)
		{
			// Entry i is placed at y = 350 - 66 * i, giving 350 for the first and 86 for the
			// fifth.
			panel.m_arrayChildButton[i] = Parts.Button(go, "Entry" + i.ToString(), new Rect(0f, 350f - i * 66f, 0f, 60f));
			panel.m_arrayFace[i] = Parts.Picture(go, "EntryFace" + i.ToString(), new Rect(0f, 0f, 50f, 50f));
			panel.m_arrayType[i] = Parts.Picture(go, "EntryType" + i.ToString(), new Rect(0f, 0f, 50f, 50f));
			panel.m_arrayName[i] = Name(go, "EntryName" + i.ToString());
		}
		// The three sort buttons share y = 410 and sit 110 px apart, starting at x = 10.
		panel.m_SortNormal = Parts.Button(go, "SortNormal", new Rect(10f, 410f, 100f, 26f));
		panel.m_SortLevel = Parts.Button(go, "SortLevel", new Rect(120f, 410f, 100f, 26f));
		panel.m_SortTime = Parts.Button(go, "SortTime", new Rect(230f, 410f, 100f, 26f));
		panel.m_NextButton = Parts.Button(go, "Next", new Rect(230f, 14f, 100f, 60f));
		panel.m_arrayTextureType = Parts.Texs("GUI/Type", 3);
		panel.m_textureDisable = Parts.Tex("GUI/Entry_Disable");
		panel.m_curveMove = Parts.Curve();
		panel.m_curveSize = Parts.Curve();
		panel.m_fOffsetFace_X = 5f;
		panel.m_fOffsetFace_Y = 5f;
		panel.m_fOffsetName_X = 64f;
		panel.m_fOffsetName_Y = -50f;
		return panel;
	}

	//a character's name: 6 NWTexts strName_0..5
	static NWTextName Name(GameObject goParent, string strName)
	{
		NWTextName name = Parts.Node(goParent, strName).AddComponent<NWTextName>();
		name.m_arrayNWText = Parts.Texts(name.gameObject, strName + "_", 6);
		return name;
	}

	[Prefab("GUI/__GUI_Tuning")]
	static GameObject Tuning()
	{
		GUI_Tuning gui = Parts.Gui<GUI_Tuning>("__GUI_Tuning");
		Parts.Control(gui, "Back", new Rect(40f, 30f, 160f, 56f), true);
		Parts.Control(gui, "Start", new Rect(600f, 30f, 160f, 56f), true);
		//slider knob (its area's x and width are set from the bar when the screen has opened)
		Parts.Knob(gui, "Button_Slider", new Rect(206f, -48f, 48f, 48f), 0f, 0.4f, new Rect(0f, -60f, 800f, 24f));
		gui.m_arrayGUITexture = new GUITexture[]
		{
			Parts.Picture(gui.gameObject, "Label_Stage", new Rect(10f, 260f, 190f, 130f)),
			Parts.Picture(gui.gameObject, "Label_Boat", new Rect(440f, 120f, 340f, 300f)),
			Parts.Picture(gui.gameObject, "Label_Tuning", new Rect(60f, 200f, 340f, 40f)),
			Parts.Picture(gui.gameObject, "Label_Graph", new Rect(220f, 260f, 180f, 130f)),
		};
		gui.m_arrayGraphTexture = Parts.Texs("GUI/Graph", 5);
		gui.m_drawBar = Parts.Bar(gui.gameObject, "TuningBar", 0.1f, 0.4f);
		gui.m_modelDisp = Parts.ModelDisp(gui.gameObject, "BoatModel", new Vector3(0.76f, 0.55f, 10f), 45f);
		gui.m_nwTextStageName = Parts.Text(gui.gameObject, "StageName", 0.02f, 0.5f);
		return gui.gameObject;
	}

	//picture of stage iStage, animated through its frames
	static GameObject StageAnimation(int iStage)
	{
		AnimatedGUITexture animation = Parts.Anim(null, "StageAnimation" + iStage.ToString(), 0f, 0f, new Rect(0f, 0f, 256f, 160f));
		// Frames are numbered from 1, so index 0 loads the two textures under
		// "Stage/Animation_Stage1_".
		animation.m_arrayTexture = Parts.Texs("Stage/Animation_Stage" + (iStage + 1).ToString() + "_", 2);
		// Shows the first frame before any animation step runs.
		animation.guiTexture.texture = animation.m_arrayTexture[0];
		return animation.gameObject;
	}

	[Prefab("ObjectManage/m_animationStage0")]
	static GameObject AnimationStage0()
	{
		return StageAnimation(0);
	}

	[Prefab("ObjectManage/m_animationStage1")]
	static GameObject AnimationStage1()
	{
		return StageAnimation(1);
	}

	[Prefab("ObjectManage/m_animationStage2")]
	static GameObject AnimationStage2()
	{
		return StageAnimation(2);
	}

	[Prefab("ObjectManage/m_animationStage3")]
	static GameObject AnimationStage3()
	{
		return StageAnimation(3);
	}
}
