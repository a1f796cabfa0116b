/*
 * Shows a help page with three tab buttons (Operation, League, Rival) that swap the image in one
 * display control. When the open effect finishes, the Operation tab is selected and its normal and
 * pressed help textures are loaded. After that, each GUI pass polls the tabs. The first clicked
 * tab loads its textures and becomes the only selected tab. Index 0 (BTN_OK) is never touched
 * here.
 */
using UnityEngine;

public class GUI_Helps : GUI_Base
{
    private const int BTN_OK = 0;
    private const int BTN_Operation = 1;
    private const int BTN_League = 2;
    private const int BTN_Rival = 3;

    public UIControl m_currentDisp;

    public override void DoStart()
    {
	}

	/// <summary>
	/// Runs once the open effect has finished and sets the starting state: the Operation tab gets
	/// true as its second SetState argument and the other two get false.
	/// </summary>
	public override void FinishOpenEffect()
    {
        // Loops from BTN_Operation to BTN_Rival inclusive, so the bounds depend on those three
        // constants staying consecutive.
        for (int i = BTN_Operation; i <= BTN_Rival; i++)
        {
            if (i == BTN_Operation)
            {
                m_arrayControl[i].SetState(false, true);
                m_currentDisp.guiTexture.texture = ObjectManage.g_ObjectManage.LoadHelp(ObjectManage.Helps.help_Operation, false);
                m_currentDisp.m_texNormal = ObjectManage.g_ObjectManage.LoadHelp(ObjectManage.Helps.help_Operation, false);
                m_currentDisp.m_texPress = ObjectManage.g_ObjectManage.LoadHelp(ObjectManage.Helps.help_Operation, true);
            }
            else
            {
                m_arrayControl[i].SetState(false, false);
            }
        }
    }

    /// <summary>
    /// Checks tabs in index order and handles only the first one clicked in a pass, because of the
    /// return at the end of the branch.
    /// </summary>
    private void CheckButtons()
    {
        for (int i = BTN_Operation; i <= BTN_Rival; i++)
        {
            if (m_arrayControl[i].IsClick())
            {
                switch (i)
                {
                    case BTN_League: 
                        m_currentDisp.guiTexture.texture = ObjectManage.g_ObjectManage.LoadHelp(ObjectManage.Helps.help_League, false);
                        m_currentDisp.m_texNormal = ObjectManage.g_ObjectManage.LoadHelp(ObjectManage.Helps.help_League, false);
                        m_currentDisp.m_texPress = ObjectManage.g_ObjectManage.LoadHelp(ObjectManage.Helps.help_League, true);
                        break;
                    case BTN_Operation:
                        m_currentDisp.guiTexture.texture = ObjectManage.g_ObjectManage.LoadHelp(ObjectManage.Helps.help_Operation, false);
                        m_currentDisp.m_texNormal = ObjectManage.g_ObjectManage.LoadHelp(ObjectManage.Helps.help_Operation, false);
                        m_currentDisp.m_texPress = ObjectManage.g_ObjectManage.LoadHelp(ObjectManage.Helps.help_Operation, true);
                        break;
                    // The Rival tab sets only the displayed texture, not m_texNormal or
                    // m_texPress, and it also opens a web page through Application.OpenURL.
                    case BTN_Rival:
                        m_currentDisp.guiTexture.texture = ObjectManage.g_ObjectManage.LoadHelp(ObjectManage.Helps.help_Rival, false);
                        Application.OpenURL("http://www.game-help.example/Splashx_Helps.htm");
                        break;
                    default:
                        break;
                }

                // Redraws the tab states: the clicked tab gets true as the second SetState
                // argument and every other tab gets false.
                for (int j = BTN_Operation; j <= BTN_Rival; j++)
                {
                    if (i == j)
                    {
                        m_arrayControl[j].SetState(false, true);
                    }
                    else
                    {
                        m_arrayControl[j].SetState(false, false);
                    }
                }
                return;
            }
        }
    }

    /// <summary>
    /// Called on each GUI pass, so tabs are polled continuously while this screen is active.
    /// </summary>
    public override void DoGUI()
    {
        CheckButtons();
	}
}
