using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using UnityEngine;

//<summary>
//The device and screen stand-in: loads the scene, runs frames and takes the commands
//tap, drag, press/release, input, wait, screen. The tests drive the game through it.
//</summary>
public class Player
{
	public const int DragFrames = 5;
	public const float DragStep = 8f;

	public Player()
	{
		Engine.Reset();
		Engine.Load(Scene.Build);
		Scene.LoadStage();
		Engine.Frame();
	}

	public MasterControl.RunMode RunMode
	{
		get { return MasterControl.g_MasterControl.m_runMode; }
	}

	//runs one command line; returns what it prints
	public string Run(string strLine)
	{
		string[] arrayWord = strLine.Trim().Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if (arrayWord.Length == 0 || arrayWord[0].StartsWith("#"))
		{
			return string.Empty;
		}
		switch (arrayWord[0])
		{
			case "tap":
				if (arrayWord.Length == 3)
				{
					Tap(new Vector3(Number(arrayWord[1]), Number(arrayWord[2]), 0f));
				}
				else
				{
					Tap(arrayWord[1]);
				}
				return string.Empty;
			case "drag":
				Drag(arrayWord[1], Number(arrayWord[2]), Number(arrayWord[3]));
				return string.Empty;
			case "press":
				Input.SetMouse(Center(arrayWord[1]), true);
				Engine.Frame();
				return string.Empty;
			case "release":
				Input.SetMouse(Input.mousePosition, false);
				Engine.Frame();
				return string.Empty;
			case "input":
				Input.SetAxis(arrayWord[1], Number(arrayWord[2]));
				return string.Empty;
			case "wait":
				Wait(arrayWord.Length > 1 ? int.Parse(arrayWord[1]) : 1);
				return string.Empty;
			case "screen":
				return Screen();
		}
		return "unknown command: " + strLine + "\n";
	}

	public void Wait(int iFrames)
	{
		for (int i = 0; i < iFrames; i++)
		{
			Engine.Frame();
		}
	}

	public void Tap(Vector3 vecPoint)
	{
		Input.SetMouse(vecPoint, true);
		Engine.Frame();
		Input.SetMouse(vecPoint, false);
		Engine.Frame();
	}

	public void Tap(string strName)
	{
		Tap(Center(strName));
	}

	public void Drag(string strName, float fX, float fY)
	{
		Vector3 vecFrom = Center(strName);
		Vector3 vecTo = new Vector3(fX, fY, 0f);
		//a finger moves at most DragStep pixels a frame, so a small knob stays under it
		int iFrames = Mathf.Max(DragFrames, Mathf.CeilToInt(Vector3.Distance(vecFrom, vecTo) / DragStep));
		Input.SetMouse(vecFrom, true);
		Engine.Frame();
		for (int i = 1; i <= iFrames; i++)
		{
			Input.SetMouse(vecFrom + (vecTo - vecFrom) * ((float)i / iFrames), true);
			Engine.Frame();
		}
		Input.SetMouse(vecTo, false);
		Engine.Frame();
	}

	//centre of the screen rect of the active object's GUITexture
	public static Vector3 Center(string strName)
	{
		GameObject go = Engine.Find(strName);
		if (go == null || go.GetComponent<GUITexture>() == null)
		{
			throw new ArgumentException("nothing to tap: " + strName);
		}
		Rect rect = go.GetComponent<GUITexture>().GetScreenRect();
		return new Vector3(rect.x + rect.width / 2f, rect.y + rect.height / 2f, 0f);
	}

	//the RunMode and what is visible: GUITextures, GUITexts, the frame's drawn textures (glyphs read back as words)
	public string Screen()
	{
		StringBuilder sb = new StringBuilder();
		sb.Append("RunMode ").Append(RunMode).Append('\n');
		foreach (GameObject go in Engine.Objects)
		{
			if (!go.activeInHierarchy)
			{
				continue;
			}
			GUITexture gt = go.GetComponent<GUITexture>();
			if (gt != null && gt.enabled && gt.color.a > 0f && gt.texture != null)
			{
				sb.Append("texture ").Append(go.name).Append(' ').Append(Format(gt.GetScreenRect())).Append(' ').Append(gt.texture.name).Append('\n');
			}
			GUIText text = go.GetComponent<GUIText>();
			if (text != null && text.enabled)
			{
				sb.Append("text ").Append(go.name).Append(" \"").Append(text.text).Append("\"\n");
			}
		}
		//glyphs next to each other on one line make a word
		StringBuilder sbWord = new StringBuilder();
		Rect rectWord = new Rect();
		Rect rectLast = new Rect();
		foreach (GUI.Draw drawing in GUI.Draws)
		{
			string strTexture = drawing.texture == null ? "-" : drawing.texture.name;
			bool bGlyph = strTexture.Length == 2 && strTexture[0] == '#';
			if (strTexture.Length == 2 && strTexture[0] == '~')
			{
				continue;
			}
			bool bNext = bGlyph && Mathf.Abs(drawing.rect.y - rectLast.y) < rectLast.height * 0.5f
				&& drawing.rect.x >= rectLast.x && drawing.rect.x < rectLast.x + rectLast.width * 2.5f;
			if (sbWord.Length > 0 && !bNext)
			{
				AppendWord(sb, sbWord, rectWord);
			}
			if (!bGlyph)
			{
				sb.Append("draw ").Append(Format(drawing.rect)).Append(' ').Append(strTexture).Append('\n');
				continue;
			}
			if (sbWord.Length == 0)
			{
				rectWord = drawing.rect;
			}
			sbWord.Append(strTexture[1]);
			rectLast = drawing.rect;
		}
		if (sbWord.Length > 0)
		{
			AppendWord(sb, sbWord, rectWord);
		}
		return sb.ToString();
	}

	//the word so far as a line of the screen; starts the next word
	static void AppendWord(StringBuilder sb, StringBuilder sbWord, Rect rectWord)
	{
		sb.Append("word \"").Append(sbWord).Append("\" ").Append(Format(rectWord)).Append('\n');
		sbWord.Length = 0;
	}

	static string Format(Rect rect)
	{
		return string.Format(CultureInfo.InvariantCulture, "({0:0},{1:0},{2:0},{3:0})", rect.x, rect.y, rect.width, rect.height);
	}

	static float Number(string str)
	{
		return float.Parse(str, CultureInfo.InvariantCulture);
	}
}
