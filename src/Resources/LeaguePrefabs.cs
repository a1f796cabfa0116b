/*
 * Builds the league screens as GameObjects, each maker tagged with its Prefab path, and sets up
 * each screen component's buttons, pictures, NWText rows and colours. Shared helpers make the
 * recurring parts: TitleRows for the six text rows of the two title screens, Maps for the panel
 * and the stage maps, and Line for one ranking line. List and Racers build the scrolled racer
 * list. Unlike the information screens, Line, Face and the animations take positions directly as
 * screen fractions rather than pixels.
 */
using UnityEngine;

//<summary>
//Prefab makers of the league screens:
//new/continue, stage caller, league title, a-day title, race result, stage result,
//league total and newcomers. Texts are NWText rows (x, y from the top, glyph width, height).
//</summary>
public static class LeaguePrefabs
{
	/// <summary>
	/// The text colours of every screen here: white glyphs on half-transparent black.
	/// </summary>
	static readonly Color g_colorFront = new Color(1f, 1f, 1f, 1f);
	static readonly Color g_colorBack = new Color(0f, 0f, 0f, 0.5f);

	[Prefab("GUI/__GUI_LeagueNewGame")]
	static GameObject NewGame()
	{
		GUI_LeagueNewGame gui = Parts.Gui<GUI_LeagueNewGame>("__GUI_LeagueNewGame");
		Parts.Control(gui, "Back", new Rect(20f, 20f, 160f, 60f), true);
		// Continue sits above New Game (y 300 against 200); both are 300 wide and centred on x
		// 400.
		Parts.Control(gui, "ButtonContinue", new Rect(250f, 300f, 300f, 60f), true);
		Parts.Control(gui, "ButtonNewGame", new Rect(250f, 200f, 300f, 60f), true);
		return gui.gameObject;
	}

	//stage label over a dimmed screen; placed at the screen centre
	[Prefab("Stage/pre_stage_Caller")]
	static GameObject StageCaller()
	{
		// The caller is a picture with no parent, and its inset (−200, −50, 400, 100) centres it
		// on its position. The back inset (−400, −240, 800, 480) spans 800×480 around that same
		// point.
		titleCaller caller = Parts.Picture(null, "pre_stage_Caller", new Rect(-200f, -50f, 400f, 100f)).gameObject.AddComponent<titleCaller>();
		caller.m_guiTexture_Back = Parts.Picture(caller.gameObject, "StageCaller_Back", new Rect(-400f, -240f, 800f, 480f));
		caller.m_curveAnimationFront_Height = Parts.Curve();
		caller.m_curveAnimationFront_Color = Parts.Curve();
		caller.m_curveAnimationBack_Color = Parts.Curve();
		// Front and back each fade between alpha 0.5 and 0 under a timer limit of 1.5; the front
		// is grey, the back black.
		caller.m_fTimerLimit = 1.5f;
		caller.m_colorFront_Max = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		caller.m_colorFront_Low = new Color(0.5f, 0.5f, 0.5f, 0f);
		caller.m_colorBack_Max = new Color(0f, 0f, 0f, 0.5f);
		caller.m_colorBack_Low = new Color(0f, 0f, 0f, 0f);
		return caller.gameObject;
	}

	[Prefab("GUI/__GUI_LeagueTitle")]
	static GameObject Title()
	{
		GUI_LeagueTitle gui = Parts.Gui<GUI_LeagueTitle>("__GUI_LeagueTitle");
		Parts.Control(gui, "Back", new Rect(20f, 20f, 160f, 60f), true);
		Parts.Control(gui, "Next", new Rect(620f, 20f, 160f, 60f), true);
		// The Stage and Total buttons share the top row (x 420 and 600, y 420), and both are set
		// to two states.
		Parts.Control(gui, "Button_Stage", new Rect(420f, 420f, 160f, 50f), false).m_bDoubleState = true;
		Parts.Control(gui, "Button_Total", new Rect(600f, 420f, 160f, 50f), false).m_bDoubleState = true;
		// The maps here step 90 pixels to the right from (20, 120), so the first three are at x
		// 20, 110 and 200 on one row.
		gui.m_arrayGUITexture = Maps(gui.gameObject, 20f, 120f, 90f, 0f);
		gui.m_colorMapCurrent = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		gui.m_colorMapOther = new Color(0.25f, 0.25f, 0.25f, 0.5f);
		gui.m_arrayNwText = Parts.Texts(gui.gameObject, "Text", 11);
		gui.m_arrayText_Rect = TitleRows();
		gui.m_arrayText_Type = new int[6];
		gui.m_arrayText_ColorF = Parts.Fill(6, g_colorFront);
		gui.m_arrayText_ColorB = Parts.Fill(6, g_colorBack);
		// The racer list comes from Racers, the same way as on the total result screen.
		gui.m_totalLineRacers = Racers(gui.gameObject);
		return gui.gameObject;
	}

	[Prefab("GUI/__GUI_LeagueTitle_Race")]
	static GameObject ADayTitle()
	{
		GUI_LeagueTitle_ADay gui = Parts.Gui<GUI_LeagueTitle_ADay>("__GUI_LeagueTitle_Race");
		Parts.Control(gui, "Button_Back", new Rect(20f, 20f, 160f, 60f), true);
		Parts.Control(gui, "Button_Next", new Rect(220f, 20f, 160f, 60f), false);
		Parts.Control(gui, "Button_Play", new Rect(420f, 20f, 160f, 60f), true);
		Parts.Control(gui, "Button_Watch", new Rect(620f, 20f, 160f, 60f), true);
		// There are five racer rows from y 0.72 down in steps of 0.12 (0.72, 0.60, 0.48, 0.36,
		// 0.24). Each row's type animation shares its anchor, with an inset from −60 to −10 that
		// places it left of the line.
		gui.m_arrayTotalLineData = new totalLineData[5];
		gui.m_arrayTypeAnimationTexture = new AnimatedGUITexture[5];
		for (int i = 0; i < 5; i++)
		{
			gui.m_arrayTotalLineData[i] = Line(gui.gameObject, "Racer" + i.ToString(), 0.45f, 0.72f - i * 0.12f);
			gui.m_arrayTypeAnimationTexture[i] = Parts.Anim(gui.gameObject, "Racer" + i.ToString() + "_Type", 0.45f, 0.72f - i * 0.12f, new Rect(-60f, 10f, 50f, 40f));
		}
		// The type textures in index order: player, rival, CPU.
		gui.m_arrayTypeTexture = new Texture[] { Parts.Tex("GUI/Type_Player"), Parts.Tex("GUI/Type_Rival"), Parts.Tex("GUI/Type_CPU") };
		gui.m_arrayNwText = Parts.Texts(gui.gameObject, "Text", 11);
		gui.m_arrayText_Rect = TitleRows();
		gui.m_arrayText_Type = new int[6];
		gui.m_arrayText_ColorF = Parts.Fill(6, g_colorFront);
		gui.m_arrayText_ColorB = Parts.Fill(6, g_colorBack);
		return gui.gameObject;
	}

	[Prefab("GUI/__GUI_League_Result")]
	static GameObject RaceResult()
	{
		GUI_LeagueRace_Result gui = Parts.Gui<GUI_LeagueRace_Result>("__GUI_League_Result");
		Parts.Control(gui, "OK", new Rect(620f, 20f, 160f, 60f), true);
		// The rows run from y 0.78 down by 0.13 (0.78 to 0.26), and m_arrayHeader gives row i its
		// place, 1st to 5th.
		gui.m_arrayLineData = new totalLineData[5];
		for (int i = 0; i < 5; i++)
		{
			gui.m_arrayLineData[i] = Line(gui.gameObject, "Rank" + i.ToString(), 0.2f, 0.78f - i * 0.13f);
		}
		gui.m_arrayHeader = new string[] { "1st", "2nd", "3rd", "4th", "5th" };
		return gui.gameObject;
	}

	[Prefab("GUI/__GUI_League_StageResult")]
	static GameObject StageResult()
	{
		GUI_LeagueStage_Result gui = Parts.Gui<GUI_LeagueStage_Result>("__GUI_League_StageResult");
		Parts.Control(gui, "OK", new Rect(620f, 20f, 160f, 60f), true);
		gui.m_arrayGUITexture = new GUITexture[] { Parts.Picture(gui.gameObject, "Panel", new Rect(0f, 0f, 380f, 480f)), Parts.Picture(gui.gameObject, "Map", new Rect(20f, 330f, 120f, 120f)) };
		gui.m_arrayNwText = Parts.Texts(gui.gameObject, "Text", 7);
		gui.m_arrayNwName = new NWTextName[3];
		for (int i = 0; i < 3; i++)
		{
			gui.m_arrayNwName[i] = Parts.Name(gui.gameObject, "BestLap" + i.ToString() + "_Name");
		}
		// The text rects follow the order of the seven NWTexts; the second and third share the
		// rect at (20, 190).
		gui.m_arrayText_Rect = new Rect[] { new Rect(160f, 40f, 50f, 40f), new Rect(20f, 190f, 40f, 36f), new Rect(20f, 190f, 40f, 36f), new Rect(20f, 250f, 60f, 36f), new Rect(20f, 310f, 40f, 30f), new Rect(20f, 360f, 40f, 30f), new Rect(20f, 410f, 40f, 30f) };
		gui.m_arrayText_Type = new int[7];
		gui.m_arrayText_ColorF = Parts.Fill(7, g_colorFront);
		gui.m_arrayText_ColorB = Parts.Fill(7, g_colorBack);
		totalLineData[] arrayLine;
		UIControl slider;
		GUITexture area;
		// The list is built as in Racers but gets a totalLineRacers_StageResult component, so the
		// lines, slider and area are wired here by hand.
		totalLineRacers_StageResult racers = List(gui.gameObject, out arrayLine, out slider, out area).AddComponent<totalLineRacers_StageResult>();
		racers.m_arrayTotalLineData = arrayLine;
		racers.m_btnSlider = slider;
		racers.m_labelSliderArea = area;
		// The limit is the racer count minus the six lines shown; for example, a racer count of 15
		// gives 9.
		racers.m_iDispLine_Limit = MasterControl.LeagueRacerCount - arrayLine.Length;
		gui.m_totalLineRacers = racers;
		return gui.gameObject;
	}

	[Prefab("GUI/__GUI_LeagueResult_Total")]
	static GameObject ResultTotal()
	{
		GUI_LeagueResultTotal gui = Parts.Gui<GUI_LeagueResultTotal>("__GUI_LeagueResult_Total");
		Parts.Control(gui, "OK", new Rect(620f, 20f, 160f, 60f), true);
		// Here the maps step 90 pixels down from (20, 300), making a column at y 300, 210, 120 and
		// so on.
		gui.m_arrayGUITexture = Maps(gui.gameObject, 20f, 300f, 0f, -90f);
		gui.m_arrayNwText = Parts.Texts(gui.gameObject, "Text", 14);
		gui.m_arrayNwName = new NWTextName[12];
		for (int i = 0; i < 12; i++)
		{
			gui.m_arrayNwName[i] = Parts.Name(gui.gameObject, "BestLap" + i.ToString() + "_Name");
		}
		gui.m_arrayText_Rect = new Rect[] { new Rect(20f, 20f, 40f, 36f), new Rect(20f, 20f, 40f, 36f), new Rect(110f, 80f, 30f, 24f), new Rect(110f, 105f, 30f, 24f), new Rect(110f, 130f, 30f, 24f) };
		gui.m_arrayText_Type = new int[3];
		gui.m_arrayText_ColorF = Parts.Fill(3, g_colorFront);
		gui.m_arrayText_ColorB = Parts.Fill(3, g_colorBack);
		gui.m_totalLineRacers = Racers(gui.gameObject);
		return gui.gameObject;
	}

	//placed at the screen centre: the two dropped racers, an arrow, the two newcomers
	[Prefab("GUI/Pre_Newcommer")]
	static GameObject NewComer()
	{
		GUI_NewComer gui = Parts.Gui<GUI_NewComer>("Pre_Newcommer");
		// The OK inset (−80, −230, 160, 60) is centred horizontally on the anchor and lies below
		// it.
		Parts.Control(gui, "OK", new Rect(-80f, -230f, 160f, 60f), true);
		gui.m_Drop = Parts.Anim(gui.gameObject, "Drop", -0.25f, 0.3f, new Rect(-100f, -20f, 200f, 40f));
		gui.m_NewComer = Parts.Anim(gui.gameObject, "NewComer", 0.25f, 0.3f, new Rect(-100f, -20f, 200f, 40f));
		gui.m_Arrow = Parts.Anim(gui.gameObject, "Arrow", 0f, 0f, new Rect(-30f, -30f, 60f, 60f));
		gui.m_arrayDrop = new GUITexture[2];
		gui.m_arrayNewComer = new GUITexture[2];
		gui.m_arrayDrop_Name = new NWTextName[2];
		gui.m_arrayNewComer_Name = new NWTextName[2];
		// Dropped racers take the left column (x −0.45) and newcomers the right (x 0.05), in two
		// rows at y 0.1 and −0.15. The Drop and NewComer animations sit at x −0.25 and 0.25, with
		// the arrow at 0 between them.
		for (int i = 0; i < 2; i++)
		{
			gui.m_arrayDrop[i] = Face(gui.gameObject, "Drop" + i.ToString(), -0.45f, 0.1f - i * 0.25f);
			gui.m_arrayNewComer[i] = Face(gui.gameObject, "NewComer" + i.ToString(), 0.05f, 0.1f - i * 0.25f);
			gui.m_arrayDrop_Name[i] = Parts.Name(gui.gameObject, "Drop" + i.ToString() + "_Name");
			gui.m_arrayNewComer_Name[i] = Parts.Name(gui.gameObject, "NewComer" + i.ToString() + "_Name");
		}
		return gui.gameObject;
	}

	//----------------------------------------------------------------------------
	//	parts
	//----------------------------------------------------------------------------
	//stage name, day, point, ranking, total point, total ranking (the data follow on their rows)
	static Rect[] TitleRows()
	{
		return new Rect[] { new Rect(20f, 20f, 50f, 40f), new Rect(20f, 70f, 40f, 36f), new Rect(20f, 120f, 40f, 36f), new Rect(20f, 165f, 40f, 36f), new Rect(20f, 220f, 40f, 36f), new Rect(20f, 265f, 40f, 36f) };
	}

	//face picture at (fX, fY)
	static GUITexture Face(GameObject goParent, string strName, float fX, float fY)
	{
		// Every face is 64×64 from its position; Line shrinks its own afterwards.
		GUITexture gt = Parts.Picture(goParent, strName, new Rect(0f, 0f, 64f, 64f));
		gt.transform.position = new Vector3(fX, fY, 0f);
		return gt;
	}

	//[0] panel, [1..4] the stage maps, each (fStepX, fStepY) from the last
	static GUITexture[] Maps(GameObject goParent, float fX, float fY, float fStepX, float fStepY)
	{
		// The array has one slot more than Scene.StageCount, because slot 0 holds the panel.
		GUITexture[] arrayTexture = new GUITexture[Scene.StageCount + 1];
		arrayTexture[0] = Parts.Picture(goParent, "Panel", new Rect(0f, 0f, 380f, 480f));
		for (int i = 0; i < Scene.StageCount; i++)
		{
			arrayTexture[i + 1] = Parts.Picture(goParent, "Map" + (i + 1).ToString(), new Rect(fX + i * fStepX, fY + i * fStepY, 80f, 80f));
			// Map i+1 takes the texture Map_Stage i, since the object names count from 1 and the
			// texture paths from 0.
			arrayTexture[i + 1].texture = Parts.Tex("Stage/Map_Stage" + i.ToString());
		}
		return arrayTexture;
	}

	//a ranking line at (fX, fY): rank, face, name and data
	static totalLineData Line(GameObject goParent, string strName, float fX, float fY)
	{
		// The node and every part of the line share the (fX, fY) anchor.
		GameObject go = Parts.Node(goParent, strName);
		go.transform.position = new Vector3(fX, fY, 0f);
		totalLineData line = go.AddComponent<totalLineData>();
		line.m_nwText_Line = Parts.Text(go, strName + "_Rank", fX, fY);
		line.m_nwText_Data = Parts.Text(go, strName + "_Data", fX, fY);
		line.m_nwName = Parts.Name(go, strName + "_Name");
		line.m_guiTextrue_Face = Face(go, strName + "_Face", fX, fY);
		// This inset replaces the 64×64 one that Face set, making the face 48×48 and raised 5
		// pixels.
		line.m_guiTextrue_Face.pixelInset = new Rect(0f, 5f, 48f, 48f);
		line.m_txtColor_F = g_colorFront;
		line.m_txtColor_B = g_colorBack;
		line.m_fSize = 1f;
		return line;
	}

	//the scrolled list of the 15 racers: six lines and a slider
	static GameObject List(GameObject goParent, out totalLineData[] arrayLine, out UIControl slider, out GUITexture area)
	{
		// The list hangs under a Ranking picture at (390, 60), 400×380, on the right half.
		GameObject go = Parts.Picture(goParent, "Ranking", new Rect(390f, 60f, 400f, 380f)).gameObject;
		// The six lines run from y 0.75 down by 0.12: 0.75, 0.63, 0.51, 0.39, 0.27, 0.15.
		arrayLine = new totalLineData[6];
		for (int i = 0; i < arrayLine.Length; i++)
		{
			arrayLine[i] = Line(go, "Line" + i.ToString(), 0.5f, 0.75f - i * 0.12f);
		}
		area = Parts.Picture(go, "SliderArea", new Rect(770f, 80f, 10f, 340f));
		// The slider's first rect ends where the track of the second ends (380 + 40 = 420 = 80 +
		// 340). The 10-wide SliderArea at x 770 lies inside that 760 to 790 track.
		slider = Parts.Slider(go, "Slider", new Rect(760f, 380f, 30f, 40f), new Rect(760f, 80f, 30f, 340f));
		return go;
	}

	/// <summary>
	/// Wraps List with a totalLineRacers. m_iDispLine_Limit = LeagueRacerCount − 6 is how many
	/// racers lie beyond the six visible lines.
	/// </summary>
	static totalLineRacers Racers(GameObject goParent)
	{
		totalLineData[] arrayLine;
		UIControl slider;
		GUITexture area;
		totalLineRacers racers = List(goParent, out arrayLine, out slider, out area).AddComponent<totalLineRacers>();
		racers.m_arrayTotalLineData = arrayLine;
		racers.m_btnSlider = slider;
		racers.m_labelSliderArea = area;
		racers.m_iDispLine_Limit = MasterControl.LeagueRacerCount - arrayLine.Length;
		return racers;
	}
}
