using UnityEngine;

//<summary>
//パーティクル表示用
//</summary>
public class ParticleTimer : DestroyerIt 
{

	public ParticleEmitter	m_particleEmitter;	//パーティクルエミッタ
	public ParticleAnimator m_particleAnimator;	//パーティクルアニメ
	public ParticleRenderer m_particleRender;	//パーティクルレンダー

	public float			m_fTimer;	//時間

	//<summary>
	//時間経過アイベント
	//</summary>
	void OnTimeOut()
	{
		//部品を開放
		ReleaseParticleEmmitor( m_particleEmitter );
		ReleaseParticleAnimator( m_particleAnimator );
		ReleaseParticleRenderer( m_particleRender );

		//親情報を削除
		base.RemoveIt();
	}

	//<summary>
	// Update
	//</summary>
	void Update()
	{
		// Only a negative value fires the timeout; exactly zero does not.
		m_fTimer -= Time.deltaTime;
		if( m_fTimer < 0.0f )
		{
			OnTimeOut();
		}
	}

}
