/*
 * Sets up the game's running objects in code. Build registers text makers for 51 character files,
 * then creates MasterControl with the objects its fields point at, the speed meter, the place
 * display, ObjectManage with its prefabs, the camera, the touch pads and other singletons;
 * LoadStage puts one stage into the world. ObjectManage's fields are filled through Prefab, which
 * loads ObjectManage/<field>, so those names must match the paths RacePrefabs tags. The character
 * makers work through MasterControl.g_MasterControl, so they can only succeed once that and its
 * character manager are set.
 */
using UnityEngine;

//<summary>
//The game's scene, rebuilt in code (the Unity scene asset is missing):
//the singletons read through g_*, the objects MasterControl's inspector fields point at,
//then Stage/_Stage1 as the title background. The start loads it before the first frame.
//</summary>
public static class Scene
{
	/// <summary>
	/// Sets the size of the stage textures and of ObjectManage's stage array, matching the four
	/// stage names written below.
	/// </summary>
	public const int StageCount = 4;

	public static void Build()
	{
		//Character/CharacterA1..51: made by the game's own code
		for (int i = 1; i <= 51; i++)
		{
			// Copies the counter into a local for each pass. A C# for loop keeps one variable for
			// all passes, so lambdas that captured i would all read 52 after the loop.
			int iFaceID = i;
			// Registers, for each of CharacterA1 to CharacterA51, a function that builds a
			// TextAsset from MakeCharacter's text for that face.
			Resources.Register("Character/CharacterA" + iFaceID.ToString(), () => new TextAsset(MakeCharacter(iFaceID)));
		}

		//master control and what its inspector points at
		MasterControl master = new GameObject("MasterControl").AddComponent<MasterControl>();
		// The 512 by 57 inset starting at -256,-28.5 is centred on the transform, and position
		// 0.5,0.5 puts it in the middle of the screen.
		master.m_guiInitializeGame = Parts.Picture(null, "InitializeGame", new Rect(-256f, -28.5f, 512f, 57f)).gameObject.AddComponent<AnimatedGUITexture>();
		master.m_guiInitializeGame.transform.position = new Vector3(0.5f, 0.5f, 0f);
		master.m_guiInitializeGame.m_fLoopTime = 1f;
		master.m_boatView = MakeBoatView();
		master.m_arrayStageName = new string[] { "Lake", "River", "Harbor", "Ocean" };
		master.m_arrayStageTexture = Parts.Texs("Stage/Map_Stage", StageCount);
		master.m_arrayFaceButtonSub = Parts.Texs("GUI/FaceButtonSub", 2);
		// Both arrays start as null slots, four HUD entries and five lap-time entries, for other
		// code to fill.
		master.m_arrayHUDData = new HUD_Data[4];
		master.m_arrayDisplayTime = new DispLapTime[5];

		//speed of the watched boat: 3 digits and the unit
		SpeedMeter meter = new GameObject("SpeedMeter").AddComponent<SpeedMeter>();
		string[] arrayDigit = { "Speed_100", "Speed_10", "Speed_1", "Speed_Unit" };
		for (int i = 0; i < arrayDigit.Length; i++)
		{
			// Parts.Add copies into a new array one element longer on each pass, so the field must
			// start as a non-null array. Afterwards it holds Speed_100, Speed_10, Speed_1 and
			// Speed_Unit, in that order.
			meter.m_arrayGuiTexture = Parts.Add(meter.m_arrayGuiTexture, Parts.Picture(meter.gameObject, arrayDigit[i], new Rect(0f, 0f, 32f, 32f)));
		}
		// The number textures load as GUI/SpeedNum0 to GUI/SpeedNum10.
		meter.m_arrayNum = Parts.Texs("GUI/SpeedNum", 11);
		meter.m_fLargeSize = 48f;
		meter.m_fSmallSize = 32f;
		meter.m_fLargeOffset = 44f;
		meter.m_fSmallOffset = 30f;
		meter.transform.position = new Vector3(0.72f, 0.04f, 0f);
		master.m_speedMeter = meter;

		//place of the watched boat (PositionSet shows it in races, hides it on menus)
		PositionSet position = Parts.Picture(null, "Position", new Rect(-48f, -24f, 96f, 48f)).gameObject.AddComponent<PositionSet>();
		position.m_arrayPosition = Parts.Texs("GUI/Position", 5);
		position.transform.position = new Vector3(0.5f, 0.92f, 0f);

		//object manage and its prefabs (inspector fields; makers registered under ObjectManage/<field>)
		ObjectManage objectManage = new GameObject("ObjectManage").AddComponent<ObjectManage>();
		// Each load goes to ObjectManage/<name>, matching tagged paths such as ObjectManage/m_Hud;
		// a field stays null when nothing loads there.
		objectManage.m_Hud = Prefab("m_Hud");
		objectManage.m_preFinalLaps = Prefab("m_preFinalLaps");
		objectManage.m_preDipslayLapTime = Prefab("m_preDipslayLapTime");
		objectManage.m_preMark_LeftTurn = Prefab("m_preMark_LeftTurn");
		objectManage.m_preTextInput = Prefab("m_preTextInput");
		objectManage.m_preBoosterMeter = Prefab("m_preBoosterMeter");
		objectManage.m_preFaceButton = Prefab("m_preFaceButton");
		objectManage.m_animationStage = new GameObject[StageCount];
		for (int i = 0; i < StageCount; i++)
		{
			// The stage animations load from ObjectManage/m_animationStage0 to m_animationStage3.
			objectManage.m_animationStage[i] = Prefab("m_animationStage" + i.ToString());
		}
		objectManage.m_arrayAccelButton = Parts.Texs("GUI/AccelButton", 2);
		objectManage.m_arrayTextureBoost = Parts.Texs("GUI/Boost", 4);
		objectManage.m_arrayAccel = Parts.Texs("GUI/Accel", 4);

		//camera with its skybox and BGM source
		GameObject goCamera = new GameObject("Main Camera");
		CameraControl cameraControl = goCamera.AddComponent<CameraControl>();
		cameraControl.m_goCamera = goCamera;
		cameraControl.m_cameraObject = goCamera.AddComponent<Camera>();
		cameraControl.m_skyBox = goCamera.AddComponent<Skybox>();
		cameraControl.m_audioSource = goCamera.AddComponent<AudioSource>();
		// Over one time unit, position and target y run from 1 to 0 and the view area from 1 to
		// 0.5.
		cameraControl.m_curvePosition = AnimationCurve.Linear(0f, 1f, 1f, 0f);
		cameraControl.m_curveTargetY = AnimationCurve.Linear(0f, 1f, 1f, 0f);
		cameraControl.m_curveViewArea = AnimationCurve.Linear(0f, 1f, 1f, 0.5f);

		//touch pads
		InputControllerData input = new GameObject("InputControllerData").AddComponent<InputControllerData>();
		input.m_bController = true;
		// The left and right pads are 80-px squares at x 10 and x 100, leaving 10 px between them.
		input.m_ucLeft = Parts.Button(input.gameObject, "Control_Left", new Rect(10f, 10f, 80f, 80f));
		input.m_ucRight = Parts.Button(input.gameObject, "Control_Right", new Rect(100f, 10f, 80f, 80f));
		// The accel knob starts at 700..780 by 40..120, inside a drag area of 700..780 by 0..120,
		// so it begins at the top with 40 px of area below it.
		input.m_ucAccel = Parts.Slider(input.gameObject, "Control_Accel", new Rect(700f, 40f, 80f, 80f), new Rect(700f, 0f, 80f, 120f));

		FPS_Check fpsCheck = new GameObject("FPS_Check").AddComponent<FPS_Check>();
		fpsCheck.m_txtTarget = fpsCheck.gameObject.AddComponent<GUIText>();
		fpsCheck.m_txtTarget.font = new Font();
		fpsCheck.m_txtTarget.font.material = new Material();

		GuidArrow guidArrow = new GameObject("GuidArrow").AddComponent<GuidArrow>();
		guidArrow.m_Goal = Parts.Node(guidArrow.gameObject, "Goal");
		guidArrow.m_targetGameObject = Parts.Node(guidArrow.gameObject, "Arrow");
		guidArrow.m_goalCurve = Parts.Curve();

		BoatInformation boatInformation = new GameObject("BoatInformation").AddComponent<BoatInformation>();
		FillBoatInformation(boatInformation);

		SoundManage soundManage = new GameObject("SoundManage").AddComponent<SoundManage>();
		// The clips load as Sound/GUI0 to Sound/GUI7 and Sound/SE0 to Sound/SE1; any clip that
		// fails to load stays null.
		soundManage.m_arrayGUISound = Clips("Sound/GUI", 8);
		soundManage.m_arrayAudioSource = Clips("Sound/SE", 2);

		AlphaNum alphaNum = new GameObject("AlphaNum").AddComponent<AlphaNum>();
		// Set A uses mark # and set B mark ~, both over the same characters: 26 capitals, 26 small
		// letters, 10 digits and 11 other signs. Each texture is named mark plus character, such
		// as #A or ~0.
		alphaNum.m_arrayAlpha_LA = Glyphs("#", "ABCDEFGHIJKLMNOPQRSTUVWXYZ");
		alphaNum.m_arrayAlpha_SA = Glyphs("#", "abcdefghijklmnopqrstuvwxyz");
		alphaNum.m_arrayNumber_A = Glyphs("#", "0123456789");
		alphaNum.m_arrayOther_A = Glyphs("#", ".!-/+_[]()%");
		alphaNum.m_arrayAlpha_LB = Glyphs("~", "ABCDEFGHIJKLMNOPQRSTUVWXYZ");
		alphaNum.m_arrayAlpha_SB = Glyphs("~", "abcdefghijklmnopqrstuvwxyz");
		alphaNum.m_arrayNumber_B = Glyphs("~", "0123456789");
		alphaNum.m_arrayOther_B = Glyphs("~", ".!-/+_[]()%");

		// This object is only added; nothing on it is configured here.
		new GameObject("GoogleGamesSampleGUI").AddComponent<GoogleGamesSampleGUI>();
	}

	//the title background: one stage, as the original scene held
	public static void LoadStage()
	{
		// Loads the stage as a GameObject. If nothing loads, nothing is placed and no error is
		// raised.
		Object stage = Resources.Load("Stage/_Stage1", typeof(GameObject));
		if (stage != null)
		{
			// The copy is placed at 5000, -0.4, 5000 with no rotation.
			Object.Instantiate(stage, new Vector3(5000f, -0.4f, 5000f), Quaternion.identity);
		}
	}

	//text of Character/CharacterA{n}: WriteData of the character the game makes for face n
	static string MakeCharacter(int iFaceID)
	{
		MasterControl master = MasterControl.g_MasterControl;
		// Saves the game's character array so the steps below can borrow slot 0 of a fresh
		// one-element array; the saved array is put back after WriteData.
		CharacterParam[] arrayKeep = master.m_arrayCharacterParam;
		master.m_arrayCharacterParam = new CharacterParam[] { new CharacterParam() };
		master.m_arrayCharacterParam[0].InitData(0);
		// Builds the borrowed character from the face id, with a name such as CPU-7--- for face 7.
		master.m_characterManage.MakeCharacterFromFaceID(iFaceID, 0, "CPU-" + iFaceID.ToString() + "---", 1.2f, 0.03f);
		master.m_arrayCharacterParam[0].WriteData("CharacterA" + iFaceID.ToString());
		master.m_arrayCharacterParam = arrayKeep;
		// WriteData is given CharacterA{n}, and the text is then read from
		// persistentDataPath/CharacterA{n}.txt, so this relies on WriteData saving to exactly that
		// file. The whole file is returned.
		return System.IO.File.ReadAllText(Application.persistentDataPath + "/CharacterA" + iFaceID.ToString() + ".txt");
	}

	//per boat type values (index = boat type 0-4, A-E) and curves; BoatController moves with them:
	//thrust = throttle * Power * speed curves (about 340 units/s at full throttle), + Boost by tuning,
	//Turn degrees/s at full speed, RegistType water resistance, Weight slides more, TurnLimit weight-shift turn
	static void FillBoatInformation(BoatInformation info)
	{
		info.m_curveFloat = Parts.Curve();
		info.m_curveThrottleAngle = Parts.Curve();
		info.m_curveThrottleToSpeedRegistAngle = Parts.Curve();
		// The water-speed turn curve rises from 0.5 to 1; later, base speed falls from 1 to 0.8,
		// torque from 1 to 0.2, and top speed rises from 0.6 to 1 over inputs 0 to 1.
		info.m_curveTurnFromWaterSpeed = AnimationCurve.Linear(0f, 0.5f, 1f, 1f);
		info.m_curveType_Turn = Parts.Curve();
		// The drag curves all start at 0 and end at 1 for A, 0.9 for B, 1.1 for C and 0.8 for D.
		info.m_curveType_Drag_A = Parts.Curve();
		info.m_curveType_Drag_B = AnimationCurve.Linear(0f, 0f, 1f, 0.9f);
		info.m_curveType_Drag_C = AnimationCurve.Linear(0f, 0f, 1f, 1.1f);
		info.m_curveType_Drag_D = AnimationCurve.Linear(0f, 0f, 1f, 0.8f);
		info.m_curveSpeed_Base = AnimationCurve.Linear(0f, 1f, 1f, 0.8f);
		info.m_curveType_Torque = AnimationCurve.Linear(0f, 1f, 1f, 0.2f);
		info.m_curveType_TopSpeed = AnimationCurve.Linear(0f, 0.6f, 1f, 1f);
		info.m_curveBackCenterSplash_Size = Parts.Curve();
		info.m_curveBackCenterSplash_Grow = Parts.Curve();
		info.m_curveBackCenterSplash_Emition = Parts.Curve();
		// Each per-type array needs five values. Reading one index across the arrays gives one
		// boat; type C (index 2) has power 185, boost 130, turn 125, weight 0.9, resistance 0.38
		// and turn limit 0.3.
		info.m_arrayType_Power = new float[] { 195f, 210f, 185f, 200f, 220f };
		info.m_arrayType_Boost = new float[] { 110f, 95f, 130f, 120f, 100f };
		info.m_arrayType_Turn = new float[] { 110f, 100f, 125f, 105f, 95f };
		info.m_arrayType_Weight = new float[] { 1.0f, 1.2f, 0.9f, 1.1f, 1.3f };
		info.m_arrayType_RegistType = new float[] { 0.40f, 0.42f, 0.38f, 0.41f, 0.44f };
		info.m_arrayTypeRotateAxisZ = new float[] { 0.0f, 0.1f, -0.1f, 0.05f, 0.0f };
		info.m_arrayTypeThrottleUpper = new float[] { 1.0f, 0.95f, 1.05f, 1.0f, 0.9f };
		info.m_arrayType_Balanse_Z = new float[] { 0.5f, 0.45f, 0.55f, 0.5f, 0.4f };
		info.m_arrayType_Balanse_X = new float[] { 0.5f, 0.55f, 0.45f, 0.5f, 0.6f };
		info.m_arrayType_Draft_Hi = new float[] { 0.3f, 0.35f, 0.25f, 0.3f, 0.4f };
		info.m_arrayType_Draft_Low = new float[] { 0.2f, 0.25f, 0.15f, 0.2f, 0.3f };
		info.m_arrayType_TurnLimit = new float[] { 0.25f, 0.2f, 0.3f, 0.25f, 0.15f };
	}

	static GameObject Prefab(string strField)
	{
		// The as-cast returns null when nothing of GameObject type loads at the path.
		return Resources.Load("ObjectManage/" + strField, typeof(GameObject)) as GameObject;
	}

	static BoatPointView MakeBoatView()
	{
		GameObject go = new GameObject("BoatPointView");
		BoatPointView view = go.AddComponent<BoatPointView>();
		// Makes a 128-px map picture, five 12-px point pictures (MiniMap_Point0 to MiniMap_Point4)
		// and two chip textures.
		view.m_currentTexture = Parts.Picture(go, "MiniMap", new Rect(0f, 0f, 128f, 128f));
		view.m_arrayPoint = new GUITexture[5];
		for (int i = 0; i < 5; i++)
		{
			view.m_arrayPoint[i] = Parts.Picture(go, "MiniMap_Point" + i.ToString(), new Rect(0f, 0f, 12f, 12f));
		}
		view.m_arrayChip = Parts.Texs("GUI/MiniMap_Chip", 2);
		view.m_fOffsetX = 0f;
		view.m_fOffsetZ = 0f;
		// Offsets are 0 and the size is 10000 on both axes, twice the 5000 x and z at which
		// LoadStage places the stage.
		view.m_fWidth = 10000f;
		view.m_fHeight = 10000f;
		return view;
	}

	static AudioClip[] Clips(string strPath, int iCount)
	{
		AudioClip[] arrayClip = new AudioClip[iCount];
		for (int i = 0; i < iCount; i++)
		{
			// Loads strPath0 onward; an entry stays null when nothing of AudioClip type loads
			// there.
			arrayClip[i] = Resources.Load(strPath + i.ToString(), typeof(AudioClip)) as AudioClip;
		}
		return arrayClip;
	}

	//glyph placeholders named by layer mark and character, so the screen reads them back
	static Texture[] Glyphs(string strMark, string strCharacters)
	{
		// One texture per character, so index i of the result matches character i of the string.
		Texture[] arrayTexture = new Texture[strCharacters.Length];
		for (int i = 0; i < strCharacters.Length; i++)
		{
			arrayTexture[i] = Parts.Tex(strMark + strCharacters[i]);
		}
		return arrayTexture;
	}
}
