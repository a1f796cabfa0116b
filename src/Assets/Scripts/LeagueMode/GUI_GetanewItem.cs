/*
 * Presents a newly obtained item. While the screen is open, DoGUI pulses the first GUITexture's
 * colour along a curve that repeats every 2.5 seconds. The item texture stays fully transparent
 * until the opening effect finishes; FinishOpenEffect then plays the item-get sound, shows the
 * first control and loads m_attachItem's graphic at half grey.
 */
using UnityEngine;

public class GUIGetanewItem : GUI_Base
{
    public AnimatedGUITexture m_animationTextureItem;       //アイテム
    public ObjectManage.NewItems m_attachItem;              //付属アイテムID
    public AnimationCurve m_animationCurve;                 //カーブ
    public float m_fTime;                                   //エフェクト時間
    public Color m_colorAnim;                               //演出色

    public void SetItemID(ObjectManage.NewItems itemID) 
    {
        m_animationTextureItem.guiTexture.texture = ObjectManage.g_ObjectManage.LoadItemGraphic(itemID);
        m_animationTextureItem.SetAnimationCount(0, 1, 0);
        m_animationTextureItem.guiTexture.color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
	}

    //削除
    public override void DestroyIt(){
        m_animationTextureItem.DestroyIt();
        base.DestroyIt();
    }

    public override void DoAwake()
    {
        m_fTime = 0.0f;
    }

	// Use this for initialization
    public override void DoStart() 
    {
        // Fully transparent until SetItemID runs from FinishOpenEffect.
        m_animationTextureItem.guiTexture.color = new Color(0.0f, 0.0f, 0.0f, 0.0f);
        m_arrayControl[0].Show(false);
	}
	
	// Update is called once per frame
    public override void DoGUI() 
    {
        m_fTime += Time.deltaTime;
        // The time wraps at 2.5 seconds and times 0.4 maps it onto curve time 0 to 1, e.g. 1.25
        // seconds samples 0.5.
        if (m_fTime > 2.5f) m_fTime -= 2.5f;
        float ffValue = m_animationCurve.Evaluate(m_fTime * 0.4f);
        m_colorAnim.r = ffValue;
        m_colorAnim.g = ffValue;
        m_colorAnim.b = ffValue;
        // Alpha falls as brightness rises, e.g. a curve value of 1 gives white at alpha 0.75.
        m_colorAnim.a = 1.0f - (ffValue * 0.25f);

        m_arrayGUITexture[0].color = m_colorAnim;
	}

    //演出終了後
    public override void FinishOpenEffect()
    {
        SoundManage.CallButtonSound(SoundManage.GUISound.ItemGet, new Vector3(0.5f, 0.5f, 0.5f));
        m_arrayControl[0].Show(true);
        SetItemID(m_attachItem);
    }
}
