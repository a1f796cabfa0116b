/*
 * Builds the race's objects in code: each Prefab-tagged maker returns a new root GameObject,
 * whether the race boat with its body, engine sound, hull and splash emitters, the HUD pieces that
 * ObjectManage's fields load, or the countdown, goal, pause, training-result and new-item screens.
 * The makers use Parts for nodes, pictures, texts and controls, and two private helpers here for
 * splash points and particle emitters. Screens made with Parts.Gui get their controls through
 * Parts.Control, so each control's ID is its place in the order the maker adds it.
 */
using UnityEngine;

//<summary>
//Prefab makers of the race: the race boats,
//the HUD, lap time, booster gauge, face button, last-lap label and turn mark (ObjectManage's
//inspector prefabs), the countdown, the goal label, the pause overlay (with the speed meter),
//the training result and the new-item screen.
//</summary>
public static class RacePrefabs
{
	/// <summary>
	/// Counts the face buttons made so far, across all calls. FaceButton takes it modulo 5 to pick
	/// the face picture, so the first five calls use Face0 to Face4 and the sixth wraps back to
	/// Face0. Nothing shown resets it.
	/// </summary>
	static int s_iFaceButton;		//face buttons come 5 in a row (MasterControl.CreateFaceButton)

	//======== boats ========
	[Prefab("Model/RaceBoat/Base_A_C")]
	[Prefab("Model/RaceBoat/Base_B_C")]
	[Prefab("Model/RaceBoat/Base_C_C")]
	[Prefab("Model/RaceBoat/Base_D_C")]
	[Prefab("Model/RaceBoat/Base_E_C")]
	[Prefab("Model/RaceBoat/Base_A_L")]
	[Prefab("Model/RaceBoat/Base_B_L")]
	[Prefab("Model/RaceBoat/Base_C_L")]
	[Prefab("Model/RaceBoat/Base_D_L")]
	[Prefab("Model/RaceBoat/Base_E_L")]
	static GameObject Boat()
	{
		// All ten Prefab paths above share this one maker, so every path, whatever letter it
		// carries, yields the same object named RaceBoat with the same parts.
		GameObject go = new GameObject("RaceBoat");
		BoatController boat = go.AddComponent<BoatController>();
		// The Rigidbody is stored on the controller and later handed to the splash as m_rgBase, so
		// both work on the one body.
		boat.m_currentBody = go.AddComponent<Rigidbody>();
		boat.m_audioClip = go.AddComponent<AudioSource>();
		// The clip is loaded with an as-cast, so it is null when nothing of AudioClip type loads
		// at that path. With playOnAwake off, the source stays silent until something plays it.
		boat.m_audioClip.clip = Resources.Load("Sound/se_Engine", typeof(AudioClip)) as AudioClip;
		boat.m_audioClip.playOnAwake = false;

		//hull parts: upper, lower, deck
		boat.m_modelControl = Parts.Hull(Parts.Node(go, "Model"), "Hull_Upper", "Hull_Lower", "Hull_Deck");

		//splashes: waterline points either side (front, rear) and the emitters
		Splash_LR splash = Parts.Node(go, "Splash").AddComponent<Splash_LR>();
		// Boat and splash reference each other: the controller holds the splash, and the splash
		// holds the controller and its body.
		boat.m_splashLR = splash;
		splash.m_boatController = boat;
		splash.m_rgBase = boat.m_currentBody;
		// The waterline points are children of the boat root, not of the Splash node, so their
		// offsets are in the root's space. Left and right mirror on x (-2 and 2). Index 0 is front
		// and high (y 1, z 5) and index 1 is rear and low (y -1, z -5).
		splash.m_arrayUpperPoint_L = new GameObject[] { Point(go, "UpperPoint_L0", -2f, 1f, 5f), Point(go, "UpperPoint_L1", -2f, -1f, -5f) };
		splash.m_arrayUpperPoint_R = new GameObject[] { Point(go, "UpperPoint_R0", 2f, 1f, 5f), Point(go, "UpperPoint_R1", 2f, -1f, -5f) };
		GameObject goSplash = splash.gameObject;
		// Each emitter is a child of the Splash node, and its three particle components go
		// straight into the splash's fields through the out arguments. The returned node is stored
		// only where the splash has a GameObject field for it.
		splash.m_goCenter = Emitter(goSplash, "Splash_C", out splash.m_particleEmitter_C, out splash.m_particleAnimator_C, out splash.m_particleRender_C);
		splash.m_goCenter_E = Emitter(goSplash, "Splash_CE", out splash.m_particleEmitter_CE, out splash.m_particleAnimator_CE, out splash.m_particleRender_CE);
		// The MC, MCE, MSLE and MSRE emitters are reached only through their components; the
		// GameObjects returned for them are dropped.
		Emitter(goSplash, "Splash_MC", out splash.m_particleEmitter_MC, out splash.m_particleAnimator_MC, out splash.m_particleRender_MC);
		Emitter(goSplash, "Splash_MCE", out splash.m_particleEmitter_MCE, out splash.m_particleAnimator_MCE, out splash.m_particleRender_MCE);
		splash.m_goLeft_Ex = Emitter(goSplash, "Splash_MSL", out splash.m_particleEmitter_MSL, out splash.m_particleAnimator_MSL, out splash.m_particleRender_MSL);
		Emitter(goSplash, "Splash_MSLE", out splash.m_particleEmitter_MSLE, out splash.m_particleAnimator_MSLE, out splash.m_particleRender_MSLE);
		splash.m_goRight_Ex = Emitter(goSplash, "Splash_MSR", out splash.m_particleEmitter_MSR, out splash.m_particleAnimator_MSR, out splash.m_particleRender_MSR);
		Emitter(goSplash, "Splash_MSRE", out splash.m_particleEmitter_MSRE, out splash.m_particleAnimator_MSRE, out splash.m_particleRender_MSRE);
		splash.m_goLeft_M = Emitter(goSplash, "Splash_ML", out splash.m_particleEmitter_ML, out splash.m_particleAnimator_ML, out splash.m_particleRender_ML);
		splash.m_goLeft_S = Emitter(goSplash, "Splash_SL", out splash.m_particleEmitter_SL, out splash.m_particleAnimator_SL, out splash.m_particleRender_SL);
		splash.m_goRight_M = Emitter(goSplash, "Splash_MR", out splash.m_particleEmitter_MR, out splash.m_particleAnimator_MR, out splash.m_particleRender_MR);
		splash.m_goRight_S = Emitter(goSplash, "Splash_SR", out splash.m_particleEmitter_SR, out splash.m_particleAnimator_SR, out splash.m_particleRender_SR);
		return go;
	}

	static GameObject Point(GameObject goParent, string strName, float fX, float fY, float fZ)
	{
		GameObject go = Parts.Node(goParent, strName);
		// localPosition is set after Node has parented the object, so the offsets are relative to
		// the parent, not to the world.
		go.transform.localPosition = new Vector3(fX, fY, fZ);
		return go;
	}

	/// <summary>
	/// Adds emitter, animator and renderer to a new child node and hands each back through an out
	/// argument, so a caller can write them into another object's fields in one call.
	/// </summary>
	static GameObject Emitter(GameObject goParent, string strName, out ParticleEmitter emitter, out ParticleAnimator animator, out ParticleRenderer render)
	{
		GameObject go = Parts.Node(goParent, strName);
		emitter = go.AddComponent<ParticleEmitter>();
		animator = go.AddComponent<ParticleAnimator>();
		render = go.AddComponent<ParticleRenderer>();
		return go;
	}

	//======== ObjectManage inspector prefabs ========
	//marker over another boat: face, distance bar, name and "Position n  d m"
	[Prefab("ObjectManage/m_Hud")]
	static GameObject Hud()
	{
		// The pixel inset (-32,-32,64,64) centres the 64-px marker on its transform position. The
		// face, bar, name and data texts all become children of this node.
		GUITexture gt = Parts.Picture(null, "HUD", new Rect(-32f, -32f, 64f, 64f));
		HUD_Data hud = gt.gameObject.AddComponent<HUD_Data>();
		hud.m_guiFace = Parts.Picture(gt.gameObject, "HUD_Face", new Rect(0f, 0f, 40f, 40f));
		hud.m_HUD_Bar = Parts.Picture(gt.gameObject, "HUD_Bar", new Rect(0f, 0f, 64f, 8f));
		// These two textures load as GUI/HUD_Bar0 and GUI/HUD_Bar1, apart from the GUI/HUD_Bar
		// texture that Picture gave the bar picture.
		hud.m_textureBar = Parts.Texs("GUI/HUD_Bar", 2);
		// Name adds six NWTexts, HUD_Name0 to HUD_Name5, under an NWTextName child.
		hud.m_nwTextName = Parts.Name(gt.gameObject, "HUD_Name");
		hud.m_txtData = Parts.Text(gt.gameObject, "HUD_Data", 0f, 0f);
		hud.m_fFaceSize = 1f;
		hud.m_fTextSize = 0.6f;
		return gt.gameObject;
	}

	//"Lap n  Time total[lap]" under the racer's name
	[Prefab("ObjectManage/m_preDipslayLapTime")]
	static GameObject LapTime()
	{
		GameObject go = new GameObject("LapTime");
		DispLapTime lapTime = go.AddComponent<DispLapTime>();
		// Six texts, LapTime_Name0 to LapTime_Name5, hold the name. The four texts after them hold
		// the lap and time labels and values, all at the node's origin.
		lapTime.m_arrayName = Parts.Texts(go, "LapTime_Name", 6);
		lapTime.m_Label_Laps = Parts.Text(go, "LapTime_LabelLaps", 0f, 0f);
		lapTime.m_Data_LapCount = Parts.Text(go, "LapTime_Laps", 0f, 0f);
		lapTime.m_Label_Time = Parts.Text(go, "LapTime_LabelTime", 0f, 0f);
		lapTime.m_Data_Time = Parts.Text(go, "LapTime_Time", 0f, 0f);
		lapTime.m_strLabel_Laps = "Lap";
		lapTime.m_strLabel_Time = "Time";
		// All four texts share one style: type value 3, width 14, height 18, offset 12, white
		// front colour and a dark back colour with alpha 0.7.
		lapTime.m_iType_Label_Laps = 3;
		lapTime.m_iType_Data_Laps = 3;
		lapTime.m_iType_Label_Time = 3;
		lapTime.m_iType_Data_Time = 3;
		lapTime.m_fWidth_Label_Laps = lapTime.m_fWidth_Data_Laps = lapTime.m_fWidth_Label_Time = lapTime.m_fWidth_Data_Time = 14f;
		lapTime.m_fHeight_Label_Laps = lapTime.m_fHeight_Data_Laps = lapTime.m_fHeight_Label_Time = lapTime.m_fHeight_DataTime = 18f;
		lapTime.m_fOffset_Label_Laps = lapTime.m_fOffset_Data_Laps = lapTime.m_fOffset_Label_Time = lapTime.m_fOffset_Data_Time = 12f;
		lapTime.m_colorLabel_Laps_F = lapTime.m_colorData_Laps_F = lapTime.m_colorLabel_Time_F = lapTime.m_colorData_Time_F = Color.white;
		lapTime.m_colorLabel_Laps_B = lapTime.m_colorData_Laps_B = lapTime.m_colorLabel_Time_B = lapTime.m_colorData_Time_B = new Color(0.2f, 0.2f, 0.2f, 0.7f);
		//slides in during its first 2 s, fades out over the last
		lapTime.m_animationCurveStartX = AnimationCurve.Linear(1f, 0f, 2f, 1f);
		// Key values: X goes from 0 to 1 between times 1 and 2, Y stays 0 over that span, alpha
		// goes from 0 to 1 in the first half second, and the colour curve holds 1 from 0 to 2.
		lapTime.m_animationCurveStartY = AnimationCurve.Linear(1f, 0f, 2f, 0f);
		lapTime.m_animationCurveAlpha = AnimationCurve.Linear(0f, 0f, 0.5f, 1f);
		lapTime.m_animationCurveColor = AnimationCurve.Linear(0f, 1f, 2f, 1f);
		// 3.5 lies past the last key of every curve above, the latest of which is at 2.
		lapTime.m_fSoundTime = 3.5f;
		return go;
	}

	//booster gauge (drawn in OnGUI at its viewport position) with the accel meter below
	[Prefab("ObjectManage/m_preBoosterMeter")]
	static GameObject BoosterMeter()
	{
		// Only the accel-colour curve and the 96 by 48 size are set; no child pictures or textures
		// are added here.
		BoosterPanel panel = new GameObject("BoosterMeter").AddComponent<BoosterPanel>();
		panel.m_curveAccelColor = Parts.Curve();
		panel.m_fWidth = 96f;
		panel.m_fHeigjt = 48f;
		return panel.gameObject;
	}

	//a racer's face: tapping it puts the camera on that boat (spectating)
	[Prefab("ObjectManage/m_preFaceButton")]
	static GameObject FaceButton()
	{
		// Button gives the 56-px button its _Press texture. The face inside is inset 4 px on each
		// side (4 + 48 + 4 = 56), so it fills the button with an even border.
		UIControl_FaceButton button = Parts.Button<UIControl_FaceButton>(null, "FaceButton", new Rect(0f, 0f, 56f, 56f));
		button.m_guiTextureFace = Parts.Picture(button.gameObject, "Face" + (s_iFaceButton++ % 5).ToString(), new Rect(4f, 4f, 48f, 48f));
		return button.gameObject;
	}

	//"Final lap" label, gone after its loop
	[Prefab("ObjectManage/m_preFinalLaps")]
	static GameObject FinalLaps()
	{
		// The 256 by 64 inset is centred on the transform position. Only the size curve is set,
		// and it runs once over a 3-second loop.
		AnimatedGUITexture label = Parts.Picture(null, "FinalLap", new Rect(-128f, -32f, 256f, 64f)).gameObject.AddComponent<AnimatedGUITexture>();
		label.m_curveAnimation_Size = Parts.Curve();
		label.m_fLoopTime = 3f;
		label.m_iLoopCount_Animation_Size = 1;
		label.m_bRemoveIt = true;
		return label.gameObject;
	}

	//turn mark over the water, gone after a while
	[Prefab("ObjectManage/m_preMark_LeftTurn")]
	static GameObject LeftTurn()
	{
		GameObject go = new GameObject("Mark_LeftTurn");
		ParticleTimer timer = go.AddComponent<ParticleTimer>();
		timer.m_particleEmitter = go.AddComponent<ParticleEmitter>();
		timer.m_particleAnimator = go.AddComponent<ParticleAnimator>();
		timer.m_particleRender = go.AddComponent<ParticleRenderer>();
		// The timer is given its own node's emitter, animator and renderer, along with a time
		// value of 2.
		timer.m_fTimer = 2f;
		return go;
	}

	//======== race flow ========
	//countdown "3, 2, 1, GO": at GO it starts the race
	[Prefab("GUI/OtherItem/pre_showLabel_Start")]
	static GameObject ShowStart()
	{
		GUITexture gt = Parts.Picture(null, "Countdown", new Rect(-128f, -64f, 256f, 128f));
		// Picture first loads GUI/Countdown; replacing it with Count_3 shows the first digit from
		// creation. The panel's array then holds only the three that follow, in order 2, 1, Go.
		gt.texture = Parts.Tex("GUI/Count_3");
		Start_Panel panel = gt.gameObject.AddComponent<Start_Panel>();
		panel.m_arrayTexture = new Texture[] { Parts.Tex("GUI/Count_2"), Parts.Tex("GUI/Count_1"), Parts.Tex("GUI/Count_Go") };
		panel.m_curveColor_Normal = Parts.Curve();
		// Key values over one time unit: the normal colour goes from 0 to 1 and the normal size
		// from 1.5 to 1; the finish colour goes from 1 to 0 and the finish size from 1 to 2.
		panel.m_curveSize_Normal = AnimationCurve.Linear(0f, 1.5f, 1f, 1f);
		panel.m_curveColor_Finish = AnimationCurve.Linear(0f, 1f, 1f, 0f);
		panel.m_curveSize_Finish = AnimationCurve.Linear(0f, 1f, 1f, 2f);
		return gt.gameObject;
	}

	//"Goal" label when the watched boat finishes; then the race result
	[Prefab("Stage/pre_Goal_Fisnish")]
	static GameObject GoalFinish()
	{
		GUITexture gt = Parts.Picture(null, "Goal", new Rect(100f, 140f, 600f, 200f));
		showFinish finish = gt.gameObject.AddComponent<showFinish>();
		finish.m_fTimerLimit = 3f;
		finish.m_curvePosition = Parts.Curve();
		finish.m_curveColor = Parts.Curve();
		finish.m_curveSize = Parts.Curve();
		// m_rectBase repeats the picture's starting inset. Base and target both centre on
		// (400,240), the middle of an 800 by 480 area: 100 + 600/2 = 400 and 140 + 200/2 = 240,
		// then 200 + 400/2 = 400 and 190 + 100/2 = 240. Moving from one to the other therefore
		// shrinks the label about a fixed point.
		finish.m_rectBase = new Rect(100f, 140f, 600f, 200f);
		finish.m_rectTarget = new Rect(200f, 190f, 400f, 100f);
		finish.m_colorBase = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		// Only alpha differs between the two colours, 0.5 against 0.2.
		finish.m_colorTarget = new Color(0.5f, 0.5f, 0.5f, 0.2f);
		return gt.gameObject;
	}

	//pause button; while paused: exit, pad/tilt, BGM/SE sliders, HUD off/on; and the speed meter
	[Prefab("GUI/__GUI_Pause_InRace")]
	static GameObject PauseInRace()
	{
		GUI_OptionInRace gui = Parts.Gui<GUI_OptionInRace>("__GUI_Pause_InRace");
		GameObject go = gui.gameObject;
		// IDs follow the order of adding: Pause 0, Exit 1, Pad 2, Tilt 3, BGM 4, Sound 5, HUD_OFF
		// 6, HUD_ON 7. Only Pause and Exit are exit targets, so inserting or moving a control
		// shifts every ID after it.
		Parts.Control(gui, "Buttonl_Pause", new Rect(728f, 416f, 64f, 56f), true).m_bDoubleState = true;
		Parts.Control(gui, "Buttonl_Exit", new Rect(300f, 60f, 200f, 50f), true);
		Parts.Control(gui, "Index_Control_Pad", new Rect(250f, 330f, 140f, 50f), false).m_bDoubleState = true;
		Parts.Control(gui, "Index_Control_Tilt", new Rect(410f, 330f, 140f, 50f), false).m_bDoubleState = true;
		//slider knobs dragged along a 300-px bar from x 0.3, laid out as the Options screen's:
		//placed at value * 300 - 12 and read back from the drag area's x, so the area starts at -12
		Parts.Knob(gui, "Index_Control_BGM", new Rect(-12f, -12f, 24f, 24f), 0.3f, 0.55f, new Rect(-12f, -12f, 300f, 0f));
		Parts.Knob(gui, "Index_Control_Sound", new Rect(-12f, -12f, 24f, 24f), 0.3f, 0.45f, new Rect(-12f, -12f, 300f, 0f));
		Parts.Control(gui, "Index_Control_HUD_OFF", new Rect(250f, 130f, 140f, 50f), false).m_bDoubleState = true;
		Parts.Control(gui, "Index_Control_HUD_ON", new Rect(410f, 130f, 140f, 50f), false).m_bDoubleState = true;
		//panels behind the exit, pad/tilt, sliders and HUD rows (shown while paused)
		gui.m_arrayGUITexture = new GUITexture[]
		{
			Parts.Picture(go, "Panel_Exit", new Rect(220f, 45f, 360f, 80f)),
			Parts.Picture(go, "Panel_Control", new Rect(220f, 320f, 360f, 70f)),
			Parts.Picture(go, "Panel_Sound", new Rect(220f, 206f, 360f, 92f)),
			Parts.Picture(go, "Panel_HUD", new Rect(220f, 120f, 360f, 70f)),
		};
		// Each bar sits at its knob's x and 12/480 = 0.025 higher in viewport y. That is 12 px on
		// a 480-px-high screen, the knob's half height.
		gui.m_drawBar_BGM = Parts.Bar(go, "Bar_BGM", 0.3f, 0.55f + 12f / 480f);
		gui.m_drawBar_Sound = Parts.Bar(go, "Bar_Sound", 0.3f, 0.45f + 12f / 480f);

		return go;
	}

	//the five racers with the exp and levels they gained; OK
	[Prefab("GUI/__GUI_Result_Traning")]
	static GameObject ResultTraning()
	{
		GUI_TraningResult gui = Parts.Gui<GUI_TraningResult>("__GUI_Result_Traning");
		// OK is control 0 and the screen's only exit target.
		Parts.Control(gui, "OK", new Rect(340f, 20f, 120f, 50f), true);
		gui.m_arrayTraningData = new TraningDataResultGroup[5];
		for (int i = 0; i < 5; i++)
		{
			GUITexture gt = Parts.Picture(gui.gameObject, "Racer" + i.ToString(), new Rect(0f, 0f, 64f, 64f));
			// Rows stack downward from 0.84 in steps of 0.15, giving 0.84, 0.69, 0.54, 0.39 and
			// 0.24 of the viewport height, all at x 0.1.
			gt.transform.position = new Vector3(0.1f, 0.84f - i * 0.15f, 0f);
			TraningDataResultGroup group = gt.gameObject.AddComponent<TraningDataResultGroup>();
			// Each row's texts are children of that row's picture: Racer{i}_Name0 to
			// Racer{i}_Name5 under an NWTextName, plus Racer{i}_Data.
			group.m_nwTxtName = Parts.Name(gt.gameObject, "Racer" + i.ToString() + "_Name");
			group.m_nwData = Parts.Text(gt.gameObject, "Racer" + i.ToString() + "_Data", 0f, 0f);
			gui.m_arrayTraningData[i] = group;
		}
		return gui.gameObject;
	}

	//an item the player earned; OK
	[Prefab("GUI/pre_NewItems")]
	static GameObject NewItems()
	{
		GUIGetanewItem gui = Parts.Gui<GUIGetanewItem>("pre_NewItems");
		// OK is control 0 and the exit target. The back inset (400 by 240 from -200,-120) and the
		// item inset (192 by 192 from -96,-96) are both centred on the node's position.
		Parts.Control(gui, "OK", new Rect(-60f, -170f, 120f, 50f), true);
		gui.m_arrayGUITexture = new GUITexture[] { Parts.Picture(gui.gameObject, "Item_Back", new Rect(-200f, -120f, 400f, 240f)) };
		// The item's AnimatedGUITexture gets only a size curve and a one-second loop; the screen
		// keeps its own separate curve in m_animationCurve.
		gui.m_animationTextureItem = Parts.Picture(gui.gameObject, "Item", new Rect(-96f, -96f, 192f, 192f)).gameObject.AddComponent<AnimatedGUITexture>();
		gui.m_animationTextureItem.m_curveAnimation_Size = Parts.Curve();
		gui.m_animationTextureItem.m_fLoopTime = 1f;
		gui.m_animationCurve = Parts.Curve();
		return gui.gameObject;
	}
}
