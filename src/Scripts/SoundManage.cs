/*
 * Keeps one static manager holding the sound-effect and GUI clips. CallSound and CallButtonSound
 * use the enum value as the array index and play the clip at a point, with volume set by the
 * square of OptionSetting.g_Sound: a setting of 0.5 gives 0.25 × 2.3 = 0.575 for effects and 0.3
 * for buttons. g_Soundmanage must be set by Awake before either call.
 */
using UnityEngine;

public class SoundManage : DestroyerIt 
{

	//必要な静的定義
	public static SoundManage g_Soundmanage;

	//===================================== パラメータ
	//効果音の種類
	public enum SoundData
	{
		/// <summary>
		/// The order of the enum values must match the order of clips in m_arrayAudioSource, and
		/// GUISound likewise for m_arrayGUISound.
		/// </summary>
		Crash,
		CrashBtoB
	};

	//音の設定
	public AudioClip[]	m_arrayAudioSource;

	//ボタン音の定義
	public enum GUISound
	{
		ButtonShort,			//ボタン音１
		ButtonLong,				//ボタン音２
		ItemGet,				//アイテム取得
		StageCaller,			//ステージコール
		TimeCall,				//タイムコール
		CountDown,				//カウントダウン
		CountDownGo,			//ゴー
		Finish					//ゴール
	};

	//GUI用効果音
	public AudioClip[]	m_arrayGUISound;

	public static void CallSound( SoundData soundData, Vector3 vecPosition )
	{
		if( OptionSetting.g_Sound == 0.0f )
		{
			return;
		}

			//当りＳＥ
		AudioSource.PlayClipAtPoint(  g_Soundmanage.m_arrayAudioSource[(int)soundData], vecPosition,
			OptionSetting.g_Sound * OptionSetting.g_Sound * 2.3f );
	}

	//ＧＵＩの効果音を呼び出す際に使用するコードです。
	public static void CallButtonSound( GUISound guiSound, Vector3 vecPosition )
	{
		if( OptionSetting.g_Sound == 0.0f )
		{
			return;
		}

			//ボタンＳＥ
		AudioSource.PlayClipAtPoint(  g_Soundmanage.m_arrayGUISound[(int)guiSound], vecPosition,
			OptionSetting.g_Sound * OptionSetting.g_Sound * 1.2f );

	}

	//<summary>
	//起動時に1回のみ呼び出しマネージャーの定義を決定する。
	//</summary>
	void Awake()
	{
		//すでに定義されているマネージャーを削除する。
		if( g_Soundmanage != null )
		{
			for( int i=0; i < g_Soundmanage.m_arrayAudioSource.Length; i++ )
			{
				g_Soundmanage.m_arrayAudioSource[i] = null;
			}
			g_Soundmanage.m_arrayAudioSource = null;

			for( int i=0; i < g_Soundmanage.m_arrayGUISound.Length; i++ )
			{
				g_Soundmanage.m_arrayGUISound[i] = null;
			}
			g_Soundmanage.m_arrayGUISound = null;
			// The previous manager's clip references are dropped, so the static calls use only
			// this instance's clips.
			g_Soundmanage = null;
		}

		//インスタンスを代入する。
		g_Soundmanage = this;
	}
}
