/*
 * Central factory and asset loader for the game. A single scene instance registers itself in the
 * static g_ObjectManage during Awake, and other scripts then call it to build screens, HUD pieces,
 * stage objects and boats. Most methods turn an enum or an integer into a path under the Resources
 * folder constants declared here, load that asset, instantiate it and return the component the
 * caller needs. A few clone prefabs assigned in the Inspector instead. LoadBGM is the one stateful
 * method: it remembers the last track path and drives the audio source held by
 * CameraControl.g_CameraControl.
 */
using UnityEngine;

public class ObjectManage : MonoBehaviour
{
	/// <summary>
	/// Help topics. LoadHelp maps each one to a texture base name before adding a language suffix.
	/// </summary>
	public enum Helps
	{
		help_Operation,
		help_League,
		help_Rival,
	}
	public Material m_materialA;
    /// <summary>
    /// These Inspector-assigned prefabs are cloned directly by the Create methods below rather than
    /// loaded from Resources.
    /// </summary>
    public GameObject m_preFinalLaps = null;
    public GameObject m_preDipslayLapTime = null;
    public GameObject m_preMark_LeftTurn;
    public GameObject m_preMark_RightTurn;
    public GameObject m_preMark_Edge;
    public GameObject m_preTextInput;
    public GameObject m_preBoosterMeter;
    public GameObject m_preFaceButton;

    /// <summary>
    /// Unlockable items. LoadItemGraphic maps each one to its own texture under ItemsPath.
    /// </summary>
    public enum NewItems
    {
        item_TuningWidth0,
        item_TuningWidth1,
        item_TuningWidth2,
        item_TuningWidth3,
        item_TuningWidth4,
        item_Boat1,
        item_Boat2,
        item_Boat3,
        item_Boat4,
        item_traningArea2,
        item_traningArea3,
        item_traningArea4,
    };

    /// <summary>
    /// Clones m_preFinalLaps at (0.5, 0.5, 1), the same point used by CreateGUI_GetItem and
    /// CreateGUI_NewComer, and does not return the clone.
    /// </summary>
    public void CreateLastLaps()
    {
        Instantiate(m_preFinalLaps, new Vector3(0.5f, 0.5f, 1), Quaternion.identity);
    }
    /// <summary>
    /// Set by Awake to the most recently awoken instance, so callers can reach the factory without
    /// searching the scene. It is null until an ObjectManage has run Awake.
    /// </summary>
    public static ObjectManage g_ObjectManage;
    public GameObject m_Hud;
    /// <summary>
    /// Indexed directly by stage number in CreateStageAnimation, starting at 0.
    /// </summary>
    public GameObject[] m_animationStage;


    /// <summary>
    /// Music tracks. LoadBGM maps the stage and screen entries to clips under "_Sounds/", and maps
    /// bgm_None to the "Silent" resource.
    /// </summary>
    public enum BGMS
    {
        bgm_Stage1,
        bgm_Stage2,
        bgm_Stage3,
        bgm_Stage4,
        bgm_Select,
        bgm_Result,
        bgm_Edit,
        bgm_Information,
        bgm_Helps,
        bgm_Option,
        bgm_None,
    };


    /// <summary>
    /// Matches the five boat types, 0 to 4, handled by CreateReceBoat, CreateReceBoat_Low and
    /// CreateBoatModel.
    /// </summary>
    public const int BoatCount = 5;
    /// <summary>
    /// These folder prefixes are relative to Resources and are concatenated directly with asset
    /// names, which is why each one ends in '/'. StageSkyBoxPath builds on StagePath, giving
    /// "Stage/SkyBox/".
    /// </summary>
    public const string CoreModelPath = "Model/Core/";
    public const string RaceModelPath = "Model/RaceBoat/";
    public const int BoatTextureCount = 28;
    public const string BoatTexturePath = "Texture/User/";
    public const string GUIPath = "GUI/";
    public const string StagePath = "Stage/";
    public const string StageSkyBoxPath = StagePath + "SkyBox/";
    public const string FacePath = "Texture/__Face/";
    public const int FaceCount = 52;
    public const string ItemsPath = "Items/";
    public const string ItemsInformationPath = "Items/Information/";
    /// <summary>
    /// This is a full name prefix, not a folder. LoadStageCaller appends the stage number straight
    /// after it, so stage 3 gives "Stage/StageTitle/label_stage_3".
    /// </summary>
    public const string stageCaller = "Stage/StageTitle/label_stage_";
    public const string helpPath = "Texture/Help/";

    public Texture[] m_arrayAccelButton;
    public Texture[] m_arrayTextureBoost;
    public Texture[] m_arrayAccel;

    /// <summary>
    /// Holds the path of the last track requested from LoadBGM. It starts empty, which matches no
    /// track path, so the first call always loads and plays a clip.
    /// </summary>
    string strLastLoadBGM = "";
    /// <summary>
    /// Builds the help texture path from the topic's base name plus a language suffix: "_J" when
    /// the system language is Japanese and "_E" otherwise, with bAltnate swapping the two. For
    /// example, help_Rival on a Japanese system gives "Texture/Help/_info_Rival_J", or
    /// "_info_Rival_E" when bAltnate is true. Returns null if no Texture exists at that path.
    /// </summary>
    public Texture LoadHelp(Helps helps, bool bAltnate)
    {
        string strResourcePath = string.Empty;

        switch (helps)
        {
            case Helps.help_League:
                strResourcePath = "_info_Leaguegame";
                break;
            case Helps.help_Operation:
                strResourcePath = "_info_Operation";
                break;
            case Helps.help_Rival:
                strResourcePath = "_info_Rival";
                break;
        }

        if (!bAltnate)
        {
            if (Application.systemLanguage.ToString() == "Japanese")
            {
                strResourcePath += "_J";
            }
            else
            {
                strResourcePath += "_E";
            }
        }
        else
        {
            if (Application.systemLanguage.ToString() == "Japanese")
            {
                strResourcePath += "_E";
            }
            else
            {
                strResourcePath += "_J";
            }
        }

        return Resources.Load(helpPath + strResourcePath, typeof(Texture)) as Texture;

    }


    /// <summary>
    /// Loads and plays a track on the camera's audio source only when its path differs from the
    /// last one requested. Asking again for the current track therefore leaves it playing rather
    /// than restarting it. Any enum value without a case, like bgm_None, resolves to "Silent". The
    /// path is recorded even when nothing changes.
    /// </summary>
    public void LoadBGM(BGMS bgms)
    {
        string strResorcePath = "Silent";
        switch (bgms)
        {
            case BGMS.bgm_None: strResorcePath = "Silent"; break;
            case BGMS.bgm_Result: strResorcePath = "_Sounds/BGM_Result"; break;
            case BGMS.bgm_Select: strResorcePath = "_Sounds/BGM_Select"; break;
            case BGMS.bgm_Edit: strResorcePath = "_Sounds/BGM_Edit"; break;
            case BGMS.bgm_Information: strResorcePath = "_Sounds/BGM_Information"; break;
            case BGMS.bgm_Helps: strResorcePath = "_Sounds/BGM_Helps"; break;
            case BGMS.bgm_Option: strResorcePath = "_Sounds/BGM_Option"; break;

            case BGMS.bgm_Stage1: strResorcePath = "_Sounds/BGM_st1"; break;
            case BGMS.bgm_Stage2: strResorcePath = "_Sounds/BGM_st2"; break;
            case BGMS.bgm_Stage3: strResorcePath = "_Sounds/BGM_st3"; break;
            case BGMS.bgm_Stage4: strResorcePath = "_Sounds/BGM_st4"; break;
        }
        if (strLastLoadBGM != strResorcePath)
        {
            // Stops the current clip before swapping it, then calls Play so the newly loaded clip
            // starts.
            CameraControl.g_CameraControl.m_audioSource.Stop();
            CameraControl.g_CameraControl.m_audioSource.clip = null;
            CameraControl.g_CameraControl.m_audioSource.clip = Resources.Load(strResorcePath, typeof(AudioClip)) as AudioClip;
            CameraControl.g_CameraControl.m_audioSource.Play();
        }
        strLastLoadBGM = strResorcePath;
    }


    /// <summary>
    /// Uses iStage exactly as given, unlike CreateCheckPointManage and LoadSkyBoxMaterial, which
    /// add one to it.
    /// </summary>
    public Texture LoadStageCaller(int iStage)
    {
        return Resources.Load(stageCaller + iStage.ToString(), typeof(Texture)) as Texture;
    }
    /// <summary>
    /// Plays the stage-caller GUI sound at the origin, spawns the caller prefab from Resources and
    /// hands the stage number to its titleCaller.SetTexture.
    /// </summary>
    public void CallStage(int iStage)
    {
        SoundManage.CallButtonSound(SoundManage.GUISound.StageCaller,new Vector3(0, 0, 0));
        GameObject CallGo = Instantiate(Resources.Load("Stage/pre_stage_Caller", typeof(GameObject)), new Vector3(0.5f, 0.5f, 1), Quaternion.identity) as GameObject;
        titleCaller tc = CallGo.GetComponent<titleCaller>();
        tc.SetTexture(iStage);
    }
    /// <summary>
    /// Each enum value has its own texture name. A value outside the switch falls through to the
    /// "tuning0" texture, the same one item_TuningWidth0 uses.
    /// </summary>
    public Texture LoadItemGraphic(NewItems newItem)
    {
        switch (newItem)
        {
            case NewItems.item_TuningWidth0: return Resources.Load(ItemsPath + "tuning0", typeof(Texture)) as Texture;
            case NewItems.item_TuningWidth1: return Resources.Load(ItemsPath + "tuning1", typeof(Texture)) as Texture;
            case NewItems.item_TuningWidth2: return Resources.Load(ItemsPath + "tuning2", typeof(Texture)) as Texture;
            case NewItems.item_TuningWidth3: return Resources.Load(ItemsPath + "tuning3", typeof(Texture)) as Texture;
            case NewItems.item_TuningWidth4: return Resources.Load(ItemsPath + "tuning4", typeof(Texture)) as Texture;

            case NewItems.item_Boat1: return Resources.Load(ItemsPath + "newboat1", typeof(Texture)) as Texture;
            case NewItems.item_Boat2: return Resources.Load(ItemsPath + "newboat2", typeof(Texture)) as Texture;
            case NewItems.item_Boat3: return Resources.Load(ItemsPath + "newboat3", typeof(Texture)) as Texture;
            case NewItems.item_Boat4: return Resources.Load(ItemsPath + "newboat4", typeof(Texture)) as Texture;
            case NewItems.item_traningArea2: return Resources.Load(ItemsPath + "traningstage2", typeof(Texture)) as Texture;
            case NewItems.item_traningArea3: return Resources.Load(ItemsPath + "traningstage3", typeof(Texture)) as Texture;
            case NewItems.item_traningArea4: return Resources.Load(ItemsPath + "traningstage4", typeof(Texture)) as Texture;
        }
        return Resources.Load(ItemsPath + "tuning0", typeof(Texture)) as Texture;    
    }

    /// <summary>
    /// Both loaders append the id directly: face 7 gives "Texture/__Face/7", and boat texture 3
    /// gives "Texture/User/tx3".
    /// </summary>
    public Texture LoadFace(int iID) { return Resources.Load(FacePath + iID.ToString(), typeof(Texture)) as Texture; }
    public Texture LoadBoatTexture(int iID) { return Resources.Load(BoatTexturePath + "tx" + iID.ToString(), typeof(Texture)) as Texture; }
    /// <summary>
    /// Level 0 returns null without loading anything, so callers must handle a missing image. Any
    /// other level maps to "Items/Information/tuning_" plus the level, so level 2 gives "tuning_2".
    /// </summary>
    public Texture LoadInformationItemTuning(int iLevel)
    {
        if (iLevel == 0)
        {
            return null;
        }
        return Resources.Load(ItemsInformationPath+"tuning_"+iLevel.ToString(),typeof(Texture))as Texture;
    }

	/// <summary>
	/// Unity does not fix the Awake order between objects, so a script that reads g_ObjectManage in
	/// its own Awake may see null; reading it from Start is after every scene object's Awake.
	/// </summary>
	void Awake ()
	{
        g_ObjectManage = this;
	}


	/// <summary>
	/// Each CreateGUI_ method follows one pattern: load the named prefab from GUIPath, instantiate
	/// it at the origin with no rotation, and return the component of the stated type from the new
	/// root object, or null if the root has none. The caller owns the new object; nothing here
	/// keeps a reference to it or destroys it.
	/// </summary>
	public GUI_Helps CreateGUI_Helps()
	{
		GameObject generateObj = Instantiate(Resources.Load(GUIPath + "__GUI_Help", typeof(GameObject)), Vector3.zero, Quaternion.identity) as GameObject;
		return generateObj.GetComponent<GUI_Helps>();
	}

	public GUI_Base CreateGUI_Title ()
	{
		GameObject generateObj = Instantiate(Resources.Load(GUIPath + "__GUI_Title", typeof(GameObject)), Vector3.zero, Quaternion.identity) as GameObject;
		return generateObj.GetComponent<GUI_Base>();
	}
	public GUI_Base CreateGUI_Option ()
	{
		GameObject generateObj = Instantiate(Resources.Load(GUIPath + "__GUI_Option", typeof(GameObject)), Vector3.zero, Quaternion.identity) as GameObject;
		return generateObj.GetComponent<GUI_Base>();
	}
	public GUI_Base CreateGUI_EditTitle ()
	{
		GameObject generateObj = Instantiate(Resources.Load(GUIPath + "__GUI_Edit_Title", typeof(GameObject)), Vector3.zero, Quaternion.identity) as GameObject;
		return generateObj.GetComponent<GUI_Base>();
	}
	public GUI_EditPlayer CreateGUI_EditPlayer ()
	{
		GameObject generateObj = Instantiate(Resources.Load(GUIPath + "__GUI_Edit_Player", typeof(GameObject)), Vector3.zero, Quaternion.identity) as GameObject;
		return generateObj.GetComponent<GUI_EditPlayer>();
	}
    public GUI_EditRival CreateGUI_EditRival()
    {

        GameObject generateObj = Instantiate(Resources.Load(GUIPath + "__GUI_Edit_Rival", typeof(GameObject)), Vector3.zero, Quaternion.identity) as GameObject;
        return generateObj.GetComponent<GUI_EditRival>();
    }

    public GUI_SelectSaveBlock CreateGUI_EditRival_SelectBlock()
    {
        GameObject generateObj = Instantiate(Resources.Load(GUIPath + "__GUI_EditRivalSelect", typeof(GameObject)), Vector3.zero, Quaternion.identity) as GameObject;
        return generateObj.GetComponent<GUI_SelectSaveBlock>();
    }

	public GUI_Base CreateGUI_InformationTitle ()
	{
		GameObject generateObj = Instantiate(Resources.Load(GUIPath + "__GUI_InformationTitle", typeof(GameObject)), Vector3.zero, Quaternion.identity) as GameObject;
		return generateObj.GetComponent<GUI_Base>();
	}

	public GUI_CharacterInformation CreateGUI_Information_Character ()
	{
		GameObject generateObj = Instantiate(Resources.Load(GUIPath + "__GUI_Information_Character", typeof(GameObject)), Vector3.zero, Quaternion.identity) as GameObject;
		return generateObj.GetComponent<GUI_CharacterInformation>();
	}
	public GUI_RankingInformation CreateGUI_Information_Course ()
	{
		GameObject generateObj = Instantiate(Resources.Load(GUIPath + "__GUI_Information_Course", typeof(GameObject)), Vector3.zero, Quaternion.identity) as GameObject;
		return generateObj.GetComponent<GUI_RankingInformation>();
	}

	public GUI_Base CreateGUI_SelectMode ()
	{
		GameObject generateObj = Instantiate(Resources.Load(GUIPath + "__GUI_SelectGameMode", typeof(GameObject)), Vector3.zero, Quaternion.identity) as GameObject;
		return generateObj.GetComponent<GUI_Base>();
	}
	public GUI_Base CreateGUI_LeagueNewGame()
	{
		GameObject generateObj = Instantiate(Resources.Load(GUIPath + "__GUI_LeagueNewGame", typeof(GameObject)), Vector3.zero, Quaternion.identity) as GameObject;
		return generateObj.GetComponent<GUI_Base>();
	}
    public GUI_SelectMember CreateGUI_SelectMember()
	{
		GameObject generateObj = Instantiate(Resources.Load(GUIPath + "__GUI_SelectMember", typeof(GameObject)), Vector3.zero, Quaternion.identity) as GameObject;
		return generateObj.GetComponent<GUI_SelectMember>();
	}
    public GUI_OptionInRace CreateGUI_OptionInRace()
    {
        GameObject generateObj = Instantiate(Resources.Load(GUIPath + "__GUI_Pause_InRace", typeof(GameObject)), Vector3.zero, Quaternion.identity) as GameObject;
        return generateObj.GetComponent<GUI_OptionInRace>();
    }
    public GUI_TraningResult CreateGUI_TraningResult()
	{
		GameObject generateObj = Instantiate(Resources.Load(GUIPath + "__GUI_Result_Traning", typeof(GameObject)), Vector3.zero, Quaternion.identity) as GameObject;
		return generateObj.GetComponent<GUI_TraningResult>();
	}
    public GUI_Tuning CreateGUI_Tuning()
	{
		GameObject generateObj = Instantiate(Resources.Load(GUIPath + "__GUI_Tuning", typeof(GameObject)), Vector3.zero, Quaternion.identity) as GameObject;
		return generateObj.GetComponent<GUI_Tuning>();
	}
    public GUI_LeagueTitle CreateGUI_LeagueTitle()
    {
        GameObject generateObj = Instantiate(Resources.Load(GUIPath + "__GUI_LeagueTitle", typeof(GameObject)), Vector3.zero, Quaternion.identity) as GameObject;
        return generateObj.GetComponent<GUI_LeagueTitle>();
    }
    public GUI_LeagueTitle_ADay CreateGUI_LeagueADayTitle()
    {
        GameObject generateObj = Instantiate(Resources.Load(GUIPath + "__GUI_LeagueTitle_Race", typeof(GameObject)), Vector3.zero, Quaternion.identity) as GameObject;
        return generateObj.GetComponent<GUI_LeagueTitle_ADay>();
    }


    public GUI_LeagueRace_Result CreateGUI_LeagueRace_Result()
    {
        GameObject generateObj = Instantiate(Resources.Load(GUIPath + "__GUI_League_Result", typeof(GameObject)), Vector3.zero, Quaternion.identity) as GameObject;
        return generateObj.GetComponent<GUI_LeagueRace_Result>();
    }
    public GUI_LeagueStage_Result CreateGUI_League_StageResult()
    {
        GameObject generateObj = Instantiate(Resources.Load(GUIPath + "__GUI_League_StageResult", typeof(GameObject)), Vector3.zero, Quaternion.identity) as GameObject;
        return generateObj.GetComponent<GUI_LeagueStage_Result>();
    }

    public GUI_LeagueResultTotal CreateGUI_LeagueResultTotal()
    {
        GameObject generateObj = Instantiate(Resources.Load(GUIPath + "__GUI_LeagueResult_Total", typeof(GameObject)), Vector3.zero, Quaternion.identity) as GameObject;
        return generateObj.GetComponent<GUI_LeagueResultTotal>();
    }


    /// <summary>
    /// Unlike the screen prefabs above, this one and CreateGUI_NewComer spawn at (0.5, 0.5, 1)
    /// instead of the origin.
    /// </summary>
    public GUIGetanewItem CreateGUI_GetItem()
	{
		GameObject GetGo = Instantiate(Resources.Load(GUIPath + "pre_NewItems", typeof(GameObject)), new Vector3(0.5f, 0.5f, 1), Quaternion.identity) as GameObject;
        return GetGo.GetComponent<GUIGetanewItem>();
    }

    public GUI_NewComer CreateGUI_NewComer()
    {
        GameObject GetGo = Instantiate(Resources.Load(GUIPath + "Pre_Newcommer", typeof(GameObject)), new Vector3(0.5f, 0.5f, 1), Quaternion.identity) as GameObject;
        return GetGo.GetComponent<GUI_NewComer>();
    }
    /// <summary>
    /// Builds the spawn point with BaseControl.GetVector3 and neither returns nor tracks the label.
    /// </summary>
    public void CreateShowStart ()
	{
		Instantiate(Resources.Load(GUIPath +"OtherItem/pre_showLabel_Start", typeof(GameObject)), BaseControl.GetVector3(0.5f, 0.5f, 0.5f), Quaternion.identity);
	}

    /// <summary>
    /// Clones the Inspector-assigned m_Hud rather than loading a prefab from Resources.
    /// </summary>
    public HUD_Data CreateHUD()
    {
        GameObject generateObj = Instantiate(m_Hud, Vector3.zero, Quaternion.identity) as GameObject;
        return generateObj.GetComponent<HUD_Data>();
    }
    /// <summary>
    /// iStage must be a valid index into m_animationStage. The clone is placed at vecPosition, and
    /// its AnimatedGUITexture is returned so the caller can control its loops.
    /// </summary>
    public AnimatedGUITexture CreateStageAnimation(int iStage,Vector3 vecPosition)
    {
        GameObject GetGo = Instantiate(m_animationStage[iStage], vecPosition, Quaternion.identity) as GameObject;
        return GetGo.GetComponent<AnimatedGUITexture>();
    }
    public void CreateFinish()
    {
        Instantiate(Resources.Load(StagePath+"pre_Goal_Fisnish", typeof(GameObject)), Vector3.zero, Quaternion.identity);
    }
    /// <summary>
    /// iStage is zero-based while the prefab names start at 1, so stage 0 loads "Stage/_Stage1" and
    /// places it at vecPosition.
    /// </summary>
    public CheckPointManage CreateCheckPointManage(Vector3 vecPosition, int iStage)
    {
        GameObject generateObj = Instantiate(Resources.Load(StagePath + "_Stage" + (1 + iStage).ToString(), typeof(GameObject)), vecPosition, Quaternion.identity) as GameObject;
        return generateObj.GetComponent<CheckPointManage>();
    }
    /// <summary>
    /// Applies the same zero-based offset, so stage 0 loads "Stage/SkyBox/mat_Sky_Stage1".
    /// </summary>
    public Material LoadSkyBoxMaterial(int iStage)
    {
        return Resources.Load(StageSkyBoxPath + "mat_Sky_Stage" + (1 + iStage).ToString(), typeof(Material)) as Material;
    }
    /// <summary>
    /// Picks between two model sets. Non-user boats, and every boat when
    /// FPS_Check.g_fpsCheck.IsSmall() is true, go through CreateReceBoat_Low for the "_L" prefab;
    /// only a user boat with IsSmall false gets the "_C" prefab. Types 0 to 4 map to letters A to
    /// E, and other values append no model name. For example, type 2 for the user gives
    /// "Model/RaceBoat/Base_C_C".
    /// </summary>
    public BoatController CreateReceBoat(int iBoatType,bool bUser)
    {
        if (FPS_Check.g_fpsCheck.IsSmall() || !bUser)
        {
            return CreateReceBoat_Low(iBoatType);
        }
        string strResorce = RaceModelPath;
        switch (iBoatType)
        {
            case 0: strResorce += "Base_A_C"; break;
            case 1: strResorce += "Base_B_C"; break;
            case 2: strResorce += "Base_C_C"; break;
            case 3: strResorce += "Base_D_C"; break;
            case 4: strResorce += "Base_E_C"; break;
        }

        GameObject generateObj = Instantiate(Resources.Load(strResorce, typeof(GameObject)), Vector3.zero, Quaternion.identity) as GameObject;
        return generateObj.GetComponent<BoatController>();

    }
    /// <summary>
    /// Uses the same type-to-letter mapping with "_L" names. It is called directly or as
    /// CreateReceBoat's fallback.
    /// </summary>
    public BoatController CreateReceBoat_Low(int iBoatType)
    {
        string strResorce = RaceModelPath;
        switch (iBoatType)
        {
            case 0: strResorce += "Base_A_L"; break;
            case 1: strResorce += "Base_B_L"; break;
            case 2: strResorce += "Base_C_L"; break;
            case 3: strResorce += "Base_D_L"; break;
            case 4: strResorce += "Base_E_L"; break;
        }

        GameObject generateObj = Instantiate(Resources.Load(strResorce, typeof(GameObject)), Vector3.zero, Quaternion.identity) as GameObject;
        return generateObj.GetComponent<BoatController>();

    }
    /// <summary>
    /// Loads a core model and returns the GameObject itself, with no BoatController lookup; type 0
    /// gives "Model/Core/Type_Base_A00_C".
    /// </summary>
    public GameObject CreateBoatModel(int iBoatType)
    {
        string strResorce = CoreModelPath;
        switch (iBoatType)
        {
            case 0: strResorce += "Type_Base_A00_C"; break;
            case 1: strResorce += "Type_Base_B00_C"; break;
            case 2: strResorce += "Type_Base_C00_C"; break;
            case 3: strResorce += "Type_Base_D00_C"; break;
            case 4: strResorce += "Type_Base_E00_C"; break;
        }
        return Instantiate(Resources.Load(strResorce, typeof(GameObject)), Vector3.zero, Quaternion.identity) as GameObject;
    }
    /// <summary>
    /// Builds the position from the three floats through BaseControl.GetVector3 and returns the
    /// BoosterPanel on the clone.
    /// </summary>
    public BoosterPanel CreateBoosterMeter(float fX, float fY, float fZ)
    {
        GameObject GetGo = Instantiate(m_preBoosterMeter, BaseControl.GetVector3(fX, fY, fZ), Quaternion.identity) as GameObject;
        return GetGo.GetComponent<BoosterPanel>();
    }
    public GameObject CreateInputText(Vector3 vecPosition)
    {
        return Instantiate(m_preTextInput, vecPosition, Quaternion.identity) as GameObject;
    }
    /// <summary>
    /// Turns the clone to face vecDirection with world up as its up axis. Vector3 is a struct
    /// passed by value, so Normalize here leaves the caller's vector unchanged.
    /// </summary>
    public GameObject CreateDipslayLapTime(Vector3 vecPosition, Vector3 vecDirection)
    {
        vecDirection.Normalize();
        return Instantiate(m_preDipslayLapTime, vecPosition, Quaternion.LookRotation(vecDirection,Vector3.up)) as GameObject;
    }

    public UIControl_FaceButton CreateFaceButton(Vector3 vecPosition)
    {
        GameObject GetGo = Instantiate(m_preFaceButton, vecPosition, Quaternion.identity) as GameObject;
        return GetGo.GetComponent<UIControl_FaceButton>();
    }

    /// <summary>
    /// Turn marks spawn without rotation and are not returned.
    /// </summary>
    public void CreateLeftTurn(Vector3 vecPosition)	{ Instantiate(m_preMark_LeftTurn, vecPosition, Quaternion.identity); }
    public void CreateRightTurn(Vector3 vecPosition)	{ Instantiate(m_preMark_RightTurn, vecPosition, Quaternion.identity); }
}
