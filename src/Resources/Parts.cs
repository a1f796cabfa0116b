using UnityEngine;

//<summary>
//Shared helpers of the prefab makers (src/Resources): the game's prefabs,
//rebuilt in code because the engine assets are missing.
//Rectangles are in the game's 800-px reference units, origin bottom-left.
//</summary>
public static class Parts
{
	//blank placeholder texture (missing art), named after its path
	public static Texture Tex(string strPath)
	{
		// Resources.Load gives null when no asset is at strPath, so callers can end up holding a
		// null texture.
		return Resources.Load(strPath, typeof(Texture)) as Texture;
	}

	public static Texture[] Texs(string strPath, int iCount)
	{
		Texture[] arrayTexture = new Texture[iCount];
		for (int i = 0; i < iCount; i++)
		{
			// Paths get the index appended: ("GUI/Bar_Mark", 2) loads GUI/Bar_Mark0 and
			// GUI/Bar_Mark1.
			arrayTexture[i] = Tex(strPath + i.ToString());
		}
		return arrayTexture;
	}

	//a curve from 0 to 1 over one second
	public static AnimationCurve Curve()
	{
		return AnimationCurve.Linear(0f, 0f, 1f, 1f);
	}

	//child GameObject
	public static GameObject Node(GameObject goParent, string strName)
	{
		GameObject go = new GameObject(strName);
		// A null parent leaves the object at the scene root, as for the prefab roots.
		if (goParent != null)
		{
			go.transform.parent = goParent.transform;
		}
		return go;
	}

	//GameObject with a GUITexture at rect
	public static GUITexture Picture(GameObject goParent, string strName, Rect rect)
	{
		GUITexture gt = Node(goParent, strName).AddComponent<GUITexture>();
		gt.pixelInset = rect;
		// The texture path comes from the object name, so renaming an object changes which texture
		// loads.
		gt.texture = Tex("GUI/" + strName);
		gt.color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		return gt;
	}

	//button: a GUITexture and a UIControl (or subclass)
	public static T Button<T>(GameObject goParent, string strName, Rect rect) where T : UIControl
	{
		GUITexture gt = Picture(goParent, strName, rect);
		T control = gt.gameObject.AddComponent<T>();
		// The normal state reuses the picture's texture; the pressed one is loaded from
		// strName_Press.
		control.m_texNormal = gt.texture;
		control.m_texPress = Tex("GUI/" + strName + "_Press");
		return control;
	}

	public static UIControl Button(GameObject goParent, string strName, Rect rect)
	{
		return Button<UIControl>(goParent, strName, rect);
	}

	//slider knob dragged within area
	public static UIControl Slider(GameObject goParent, string strName, Rect rect, Rect rectArea)
	{
		UIControl control = Button(goParent, strName, rect);
		control.m_bEnableDrag = true;
		control.m_rectDraggableArea = rectArea;
		return control;
	}

	//root of a screen with its GUI_Base (sub)class; buttons are added with Control
	public static T Gui<T>(string strName) where T : GUI_Base
	{
		T gui = new GameObject(strName).AddComponent<T>();
		gui.m_fEffectTime = 0.3f;
		gui.m_fBaseSize = 1f;
		gui.m_colorBase = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		return gui;
	}

	//adds a button as the next control of the screen; bExit makes it end the screen
	public static T Control<T>(GUI_Base gui, string strName, Rect rect, bool bExit) where T : UIControl
	{
		T control = Button<T>(gui.gameObject, strName, rect);
		// The ID is the count before appending, so controls are numbered 0, 1, 2... in call order.
		// m_arrayControl must already exist.
		control.m_iID = gui.m_arrayControl.Length;
		gui.m_arrayControl = Add(gui.m_arrayControl, control);
		if (bExit)
		{
			// Exit targets hold control IDs, not the controls.
			gui.m_arrayExitTarget = Add(gui.m_arrayExitTarget, control.m_iID);
		}
		return control;
	}

	public static UIControl Control(GUI_Base gui, string strName, Rect rect, bool bExit)
	{
		return Control<UIControl>(gui, strName, rect, bExit);
	}

	//draggable control of the screen at (fX,fY) in viewport fractions, dragged within rectArea
	public static UIControl Knob(GUI_Base gui, string strName, Rect rect, float fX, float fY, Rect rectArea)
	{
		UIControl knob = Control(gui, strName, rect, false);
		knob.m_bEnableDrag = true;
		knob.m_rectDraggableArea = rectArea;
		// Position is set after Control, so rect acts as an inset around this point.
		knob.transform.position = new Vector3(fX, fY, 0f);
		return knob;
	}

	//text drawn glyph by glyph (its data comes from the screen's code); (fX,fY) in viewport fractions
	public static NWText Text(GameObject goParent, string strName, float fX, float fY)
	{
		GameObject go = Node(goParent, strName);
		go.transform.position = new Vector3(fX, fY, 0f);
		NWText text = go.AddComponent<NWText>();
		text.m_bEnable = true;
		return text;
	}

	//NWTexts strName0.. at (fX,fY) in viewport fractions; the screens place and fill them
	public static NWText[] Texts(GameObject goParent, string strName, int iCount, float fX, float fY)
	{
		NWText[] arrayText = new NWText[iCount];
		for (int i = 0; i < iCount; i++)
		{
			arrayText[i] = Text(goParent, strName + i.ToString(), fX, fY);
		}
		return arrayText;
	}

	public static NWText[] Texts(GameObject goParent, string strName, int iCount)
	{
		return Texts(goParent, strName, iCount, 0f, 0f);
	}

	//a racer's name: one NWText per name part, strName0..5 (the screens place it)
	public static NWTextName Name(GameObject goParent, string strName)
	{
		NWTextName name = Node(goParent, strName).AddComponent<NWTextName>();
		// Six texts, strName0..strName5, parented to the name node.
		name.m_arrayNWText = Texts(name.gameObject, strName, 6);
		return name;
	}

	//GUITexture at (fX,fY) in viewport fractions, animated by curves from 0 to 1 over a one-second loop
	public static AnimatedGUITexture Anim(GameObject goParent, string strName, float fX, float fY, Rect rect)
	{
		GUITexture gt = Picture(goParent, strName, rect);
		gt.transform.position = new Vector3(fX, fY, 0f);
		AnimatedGUITexture anim = gt.gameObject.AddComponent<AnimatedGUITexture>();
		anim.m_curveAnimation_Timing = Curve();
		anim.m_curveAnimation_Size = Curve();
		anim.m_curveAnimation_Color = Curve();
		// Only one frame: the picture's own texture.
		anim.m_arrayTexture = new Texture[] { gt.texture };
		anim.m_fLoopTime = 1f;
		return anim;
	}

	//boat model shown on a screen at vecPosition (viewport fractions, depth), turning about y
	public static DispModels ModelDisp(GameObject goParent, string strName, Vector3 vecPosition, float fRotateSpeed)
	{
		DispModels disp = Node(goParent, strName).AddComponent<DispModels>();
		disp.m_fScale = 1f;
		disp.m_vecPosition = vecPosition;
		disp.m_fRotateSpeed_AxisY = fRotateSpeed;
		return disp;
	}

	//a ModelControl on go with its hull parts as children, each with a renderer
	public static ModelControl Hull(GameObject go, params string[] arrayPart)
	{
		ModelControl model = go.AddComponent<ModelControl>();
		model.m_arrayChildModel = new GameObject[arrayPart.Length];
		model.m_arrayChildMeshRender = new MeshRenderer[arrayPart.Length];
		for (int i = 0; i < arrayPart.Length; i++)
		{
			model.m_arrayChildModel[i] = Node(go, arrayPart[i]);
			model.m_arrayChildMeshRender[i] = model.m_arrayChildModel[i].AddComponent<MeshRenderer>();
		}
		return model;
	}

	//bar with its select mark; (fX,fY) in viewport fractions
	public static DrawBar Bar(GameObject goParent, string strName, float fX, float fY)
	{
		GameObject go = Node(goParent, strName);
		go.transform.position = new Vector3(fX, fY, 0f);
		DrawBar bar = go.AddComponent<DrawBar>();
		bar.m_textureBar = Tex("GUI/Bar");
		bar.m_textureBar_R = Tex("GUI/Bar_R");
		bar.m_textureBar_L = Tex("GUI/Bar_L");
		bar.m_textureBack = Tex("GUI/Bar_Back");
		bar.m_textureBackF = Tex("GUI/Bar_BackF");
		bar.m_textureCutOff = Tex("GUI/Bar_CutOff");
		bar.m_selectMark = Texs("GUI/Bar_Mark", 2);
		bar.m_rectBase = new Rect(0f, 0f, 300f, 24f);
		bar.m_rectBar = new Rect(0f, 0f, 300f, 24f);
		bar.m_rectSelectMark = new Rect(0f, 0f, 24f, 24f);
		bar.m_fBarSizeX = 0.9f;
		bar.m_fBarSizeY = 0.6f;
		bar.m_fBackFieldSizeY = 0.8f;
		bar.m_bShow = true;
		return bar;
	}

	public static T[] Fill<T>(int iCount, T value)
	{
		// A count of 0 gives an empty array. Every slot holds the same value.
		T[] array = new T[iCount];
		for (int i = 0; i < iCount; i++)
		{
			array[i] = value;
		}
		return array;
	}

	/// <summary>
	/// Builds a new array one longer on every call, so repeated appends copy all earlier entries.
	/// array must not be null, since its Length is read.
	/// </summary>
	public static T[] Add<T>(T[] array, T item)
	{
		T[] arrayNew = new T[array.Length + 1];
		array.CopyTo(arrayNew, 0);
		arrayNew[array.Length] = item;
		return arrayNew;
	}
}
