/*
 * Builds the two information screens, character details and course ranking, as GameObjects, each
 * maker tagged with the Prefab path it stands for. Character creates the GUI_CharacterInformation
 * and fills its parallel arrays through Picture and Label. Each of those calls adds one entry per
 * array, so the order of the calls fixes every index the screen reads. Course builds RankCount
 * ranking rows in two columns and gives every row the same text style. Positions given in pixels
 * are divided by 800 and 480 to become screen fractions.
 */
using UnityEngine;

//<summary>
//Prefab makers of the information screens: character details and course ranking.
//</summary>
public static class InformationPrefabs
{
	const int RankCount = 5;

	[Prefab("GUI/__GUI_Information_Character")]
	static GameObject Character()
	{
		GUI_CharacterInformation gui = Parts.Gui<GUI_CharacterInformation>("__GUI_Information_Character");
		GameObject go = gui.gameObject;
		//buttons in index order (Button_*)
		Parts.Control(gui, "Button_Back", new Rect(10f, 430f, 80f, 40f), true);
		Parts.Control(gui, "Button_Prev", new Rect(10f, 250f, 50f, 50f), false);
		Parts.Control(gui, "Button_Next", new Rect(370f, 250f, 50f, 50f), false);
		Parts.Control(gui, "Button_NextStage", new Rect(690f, 330f, 100f, 40f), false);
		Parts.Control(gui, "Button_Color", new Rect(190f, 370f, 100f, 36f), false);
		Parts.Control(gui, "Button_Input", new Rect(300f, 370f, 100f, 36f), false);

		//textures in index order (GUITexture_*)
		Picture(gui, "Panel", new Rect(436f, 10f, 356f, 460f));
		Picture(gui, "Face", new Rect(100f, 370f, 80f, 80f));
		Picture(gui, "StageMap", new Rect(670f, 240f, 110f, 80f));
		// The four Toro pictures stack upward from y 180 in 30-pixel steps: 180, 150, 120, 90.
		for (int i = 0; i < 4; i++)
		{
			Picture(gui, "Toro" + (i + 1).ToString(), new Rect(106f, 180f - i * 30f, 20f, 20f));
		}
		Picture(gui, "TuningLevel", new Rect(20f, 60f, 40f, 40f));
		// Boat_1 to Boat_5 sit in a row 45 pixels apart (x 70, 115, 160, 205, 250, each 40 wide),
		// and the Stage_ row below repeats those columns at y 15.
		for (int i = 0; i < 5; i++)
		{
			Picture(gui, "Boat_" + (i + 1).ToString(), new Rect(70f + i * 45f, 60f, 40f, 40f));
		}
		for (int i = 0; i < 5; i++)
		{
			Picture(gui, "Stage_" + (i + 1).ToString(), new Rect(70f + i * 45f, 15f, 40f, 40f));
		}
		// The two item colours differ only in alpha, 0.5 against 0.15, so disabled items show
		// fainter over the same grey.
		gui.m_colorItemsEnable = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		gui.m_colorItemsDisable = new Color(0.5f, 0.5f, 0.5f, 0.15f);

		// Name takes the pixel position (190, 430), right of the face, and converts it itself,
		// while Parts.Bar below is handed fractions already divided.
		gui.m_nwTextName = Name(go, "CharacterName", 190f, 430f);
		gui.m_modelDisp = Parts.ModelDisp(go, "ModelDisp", new Vector3(0.27f, 0.58f, 10f), 30f);
		// Each bar sits at x 130 and at the y of its label (Force 200, Tuning 170, Control 140,
		// Course 110, as the Label calls below), so 200/480 ≈ 0.417 here.
		gui.m_barForce = Parts.Bar(go, "Bar_Force", 130f / 800f, 200f / 480f);
		gui.m_barTuning = Parts.Bar(go, "Bar_Tuning", 130f / 800f, 170f / 480f);
		gui.m_barControl = Parts.Bar(go, "Bar_Control", 130f / 800f, 140f / 480f);
		gui.m_barCourse = Parts.Bar(go, "Bar_Course", 130f / 800f, 110f / 480f);

		//labels in index order (Label_*); data labels are filled by the screen
		Label(gui, "Label_Level", "Level", 440f, 440f);
		Label(gui, "Label_Level_Data", "", 580f, 440f);
		Label(gui, "Label_TotalExp", "Total Exp", 440f, 410f);
		Label(gui, "Label_TotalExp_Data", "", 580f, 410f);
		Label(gui, "Label_Force", "Force", 20f, 200f);
		Label(gui, "Label_Tuning", "Tuning", 20f, 170f);
		Label(gui, "Label_Control", "Control", 20f, 140f);
		Label(gui, "Label_Course", "Course", 20f, 110f);
		Label(gui, "Label_CorseRecord", "Course Record", 440f, 340f);
		Label(gui, "Label_CourseName", "", 440f, 310f);
		Label(gui, "Label_CourseExp", "Course Exp", 440f, 280f);
		Label(gui, "Label_CourseExpData", "", 580f, 280f);
		Label(gui, "Label_Winrate", "Win Rate", 440f, 250f);
		Label(gui, "Label_WinrateData", "", 580f, 250f);
		Label(gui, "Label_BestLap3", "Best 3 Laps", 440f, 215f);
		// The three best-lap slots of a row are 110 pixels apart, at x 440, 550 and 660.
		for (int i = 0; i < 3; i++)
		{
			Label(gui, "Label_BestLap3_" + (i + 1).ToString(), "", 440f + i * 110f, 190f);
		}
		Label(gui, "Label_BestLap1", "Best Lap", 440f, 155f);
		for (int i = 0; i < 3; i++)
		{
			Label(gui, "Label_BestLap1_" + (i + 1).ToString(), "", 440f + i * 110f, 130f);
		}
		// The four league-result slots share one row at y 380, 60 pixels apart.
		Label(gui, "Label_LeagueResult_1", "", 440f, 380f);
		Label(gui, "Label_LeagueResult_2", "", 500f, 380f);
		Label(gui, "Label_LeagueResult_3", "", 560f, 380f);
		Label(gui, "Label_LeagueResult_45", "", 620f, 380f);
		Label(gui, "Label_UserData1", "", 440f, 60f);
		Label(gui, "Label_UserData1_Data", "", 580f, 60f);
		Label(gui, "Label_UserData2", "", 440f, 30f);
		Label(gui, "Label_UserData2_Data", "", 580f, 30f);
		return go;
	}

	[Prefab("GUI/__GUI_Information_Course")]
	static GameObject Course()
	{
		GUI_RankingInformation gui = Parts.Gui<GUI_RankingInformation>("__GUI_Information_Course");
		GameObject go = gui.gameObject;
		Parts.Control(gui, "Button_Back", new Rect(10f, 430f, 80f, 40f), true);
		Parts.Control(gui, "Button_Next", new Rect(700f, 430f, 90f, 40f), false);
		Picture(gui, "Panel", new Rect(10f, 10f, 780f, 400f));
		Picture(gui, "CourseMap", new Rect(560f, 380f, 120f, 90f));
		// 300/800 = 0.375 across and 460/480 ≈ 0.958 up puts the course name near the top.
		gui.m_nwTextCourseName = Parts.Text(go, "CourseName", 300f / 800f, 460f / 480f);

		//5 rows of three-lap totals (left) and single laps (right)
		gui.m_arrayDispRank_Lap3 = new DispRank[RankCount];
		gui.m_arrayDispRank_Lap1 = new DispRank[RankCount];
		gui.m_arrayText_Text_Rank = new string[RankCount];
		// Row i of both columns is at y 340 − 65i: 340, 275, 210, 145, 80 pixels, so the fifth row
		// is at 80/480 ≈ 0.167. The rank text of row i is its number counted from 1.
		for (int i = 0; i < RankCount; i++)
		{
			gui.m_arrayDispRank_Lap3[i] = Rank(go, "Lap3_" + (i + 1).ToString(), 80f, 340f - i * 65f);
			gui.m_arrayDispRank_Lap1[i] = Rank(go, "Lap1_" + (i + 1).ToString(), 480f, 340f - i * 65f);
			gui.m_arrayText_Text_Rank[i] = (i + 1).ToString();
		}
		//the same style on every row
		gui.m_arrayNamaSize = Parts.Fill(RankCount, 0.5f);
		gui.m_arrayText_X_Rank = Parts.Fill(RankCount, -60f);
		gui.m_arrayText_Y_Rank = Parts.Fill(RankCount, -8f);
		gui.m_arrayText_Width_Rank = Parts.Fill(RankCount, 16f);
		gui.m_arrayText_Height_Rank = Parts.Fill(RankCount, 20f);
		gui.m_arrayText_Offset_Rank = Parts.Fill(RankCount, 16f);
		gui.m_arrayTextColorF_Rank = Parts.Fill(RankCount, Color.white);
		gui.m_arrayTextColorB_Rank = Parts.Fill(RankCount, Color.black);
		// Time texts start empty. The rank and time styles differ only in x offset (−60 against
		// 180) and glyph size (16×20 against 12×16); both are white on black.
		gui.m_arrayText_Text_Time = Parts.Fill(RankCount, "");
		gui.m_arrayText_X_Time = Parts.Fill(RankCount, 180f);
		gui.m_arrayText_Y_Time = Parts.Fill(RankCount, -8f);
		gui.m_arrayText_Width_Time = Parts.Fill(RankCount, 12f);
		gui.m_arrayText_Height_Time = Parts.Fill(RankCount, 16f);
		gui.m_arrayText_Offset_Time = Parts.Fill(RankCount, 12f);
		gui.m_arrayTextColorF_Time = Parts.Fill(RankCount, Color.white);
		gui.m_arrayTextColorB_Time = Parts.Fill(RankCount, Color.black);
		return go;
	}

	//a GUITexture as the next entry of the screen's m_arrayGUITexture
	static void Picture(GUI_Base gui, string strName, Rect rect)
	{
		// The result is stored back into the field, so the next call adds after this entry.
		gui.m_arrayGUITexture = Parts.Add(gui.m_arrayGUITexture, Parts.Picture(gui.gameObject, strName, rect));
	}

	//an NWText label with its text and style as the next entry of the screen's label arrays; (fX,fY) in pixels
	static void Label(GUI_CharacterInformation gui, string strName, string strText, float fX, float fY)
	{
		// All nine arrays get one entry per call, keeping index i the same label in each. Every
		// label uses type 3, 12×16 glyphs with offset 12, no rotation, white on black. For
		// example, (440, 440) becomes (0.55, 0.917).
		gui.m_arrayNwText = Parts.Add(gui.m_arrayNwText, Parts.Text(gui.gameObject, strName, fX / 800f, fY / 480f));
		gui.m_arrayNwText_Text = Parts.Add(gui.m_arrayNwText_Text, strText);
		gui.m_arrayNwText_Type = Parts.Add(gui.m_arrayNwText_Type, 3);
		gui.m_arrayNwText_Width = Parts.Add(gui.m_arrayNwText_Width, 12f);
		gui.m_arrayNwText_Height = Parts.Add(gui.m_arrayNwText_Height, 16f);
		gui.m_arrayNwText_Offset = Parts.Add(gui.m_arrayNwText_Offset, 12f);
		gui.m_arrayNwText_Rotate = Parts.Add(gui.m_arrayNwText_Rotate, 0f);
		gui.m_arrayNwText_ColorF = Parts.Add(gui.m_arrayNwText_ColorF, Color.white);
		gui.m_arrayNwText_ColorB = Parts.Add(gui.m_arrayNwText_ColorB, Color.black);
	}

	//a name of 6 NWTexts; (fX,fY) in pixels
	static NWTextName Name(GameObject goParent, string strName, float fX, float fY)
	{
		GameObject go = Parts.Node(goParent, strName);
		// The pixel position is kept as fractions on the node's transform; (190, 430) gives
		// (0.2375, 0.896).
		go.transform.position = new Vector3(fX / 800f, fY / 480f, 0f);
		NWTextName name = go.AddComponent<NWTextName>();
		name.m_arrayNWText = Parts.Texts(go, strName, 6);
		return name;
	}

	//a ranking row: the face (GUITexture) with rank, name and time; (fX,fY) in pixels
	static DispRank Rank(GameObject goParent, string strName, float fX, float fY)
	{
		// The inset (−20, −20, 40, 40) centres a 40-pixel face on the row's anchor. The rank and
		// time texts get that same anchor as fractions.
		GUITexture gt = Parts.Picture(goParent, strName, new Rect(-20f, -20f, 40f, 40f));
		gt.transform.position = new Vector3(fX / 800f, fY / 480f, 0f);
		DispRank rank = gt.gameObject.AddComponent<DispRank>();
		rank.m_nwRank = Parts.Text(gt.gameObject, strName + "_Rank", fX / 800f, fY / 480f);
		rank.m_nwTime = Parts.Text(gt.gameObject, strName + "_Time", fX / 800f, fY / 480f);
		// Name takes the pixel values and divides them itself, unlike the texts above.
		rank.m_nwName = Name(gt.gameObject, strName + "_Name", fX, fY);
		return rank;
	}
}
