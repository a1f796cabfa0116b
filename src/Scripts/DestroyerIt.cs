/*
 * Serves as the base class for scene parts, tearing down a GameObject together with the components
 * under it. RemoveIt does this for its own object and RemoveChild does it for a given object: each
 * walks the components from GetComponentsInChildren, skips Transforms, passes GUITextures to
 * ReleaseGUITexture, destroys the other components and then destroys the GameObject. Subclasses
 * override DestroyIt to free their own parts before reaching RemoveIt, and Update calls
 * UpdateObject only while BaseControl.IsEndGame is false.
 */
using UnityEngine;

//<summary>
//削除用親クラス
//これを親にすると、部品と親を削除して初めて親も削除される
//</summary>
public class DestroyerIt : MonoBehaviour 
{
	//<summary>
	//シーンを削除する際に利用する　親と子を削除するクラスです。
	//多くの部品で利用します、
	//</summary>
    public void RemoveIt()
    {
        if (this.gameObject == null)
        {
            return;
        }

		//子供情報を全て取得する
        Component[] components = this.gameObject.GetComponentsInChildren(typeof(Component));
        // The default GetComponentsInChildren skips inactive children, so their components are
        // left to go with the GameObject at the end.
        for (int i = 0; i < components.Length; i++)
        {
			//有効な情報か？
            if (components[i] == null)
            {
                continue;
            }

				//トランスフォームは削除できないので削除を行わない。
            if (components[i].GetType() == typeof(Transform))
            {
				// A Transform cannot be destroyed on its own; it goes away with its GameObject.
				components[i] = null;
            }
				//ＧＵＩテクスチャーは専用の破棄メソッドを利用する
            else if (components[i].GetType() == typeof(GUITexture))
            {
                ReleaseGUITexture((GUITexture)components[i]);
				components[i] = null;
            }
            else
            {
				//デストロイで削除し領域を削除する
                try
                {
                    if (components[i] != null)
                    {
                        // Object.Destroy is deferred to the end of the frame, so destroying this
                        // very component inside the list does not stop the loop.
                        Object.Destroy(components[i]);
                    }
                }
                catch (UnityException e)
                {
                    // The exception is swallowed so that one failed Destroy does not stop the rest
                    // of the teardown.
                    if (e != null)
                    {
                        e = null;
                    }
                }
				components[i] = null;
            }
        }
        components = null;

		//親を削除する
        if (this.gameObject != null)
        {
            // Destroying the GameObject also takes its child objects and whatever components were
            // skipped above.
            Object.Destroy(this.gameObject);
        }


    }

	//<summary>
	//指定したゲームオブジェクトの子供情報を全て削除する。
	//</summary>
	//<remarks>
	//無名のゲームオブジェクトや経路決定オブジェクトなど削除する。
	//</remarks>
	public void RemoveChild( GameObject goTarget )
	{
        if (goTarget == null)
        {
            return;
        }

		int i;
		//子供情報をすべて取得する。
		Component[] components = goTarget.GetComponentsInChildren(typeof(Component));

		//削除処理開始
		for (i = 0; i < components.Length; i++)
		{

			//取得した子供情報が有効でなければこのループからはじく
            if (components[i] == null)
            {
                continue;
            }

				//トランスフォーム情報は削除できないので削除せず、はじく
            if (components[i].GetType() == typeof(Transform))
            {
				components[i] = null;
            }
				//テクスチャは専用の削除ルーチンで削除を行い　そのオブジェクトははじく
            else if (components[i].GetType() == typeof(GUITexture))
            {
                ReleaseGUITexture((GUITexture)components[i]);
				components[i] = null;
            }
            else
            {
				//対象を削除する。
                try
                {
                    if (components[i] != null)
                    {
						//カメラは削除できないので取得しない。
                        if( components[i].GetType() != typeof(Camera) )
                        {
                            // Camera components are left by this loop; they go when goTarget
                            // itself is destroyed below.
                            Object.Destroy(components[i]);
                        }
						//はじいて終わり。
                    	components[i] = null;
                    }
                }
                catch (UnityException e)
                {
                    if (e != null)
                    {
                        e = null;
                    }
                }
            }
			
		}
		components = null;

		//親を削除する
        if (goTarget != null)
        {
            try
            {
                // This catch keeps a failure on the final Destroy from reaching the caller.
                Object.Destroy(goTarget);
            }
            catch (UnityException e)
            {
                if (e != null)
                {
                    e = null;
                }
            }
 
        }
		
	}



	//<summary>
	//GUITextureを専用ではく削除する
	//</summary>
	public void ReleaseGUITexture( GUITexture gt )
	{
        if (gt == null)
        {
            return;
        }

		Object.Destroy( gt );
		gt = null;
	}

	//<summary>
	//指定したパーティクル情報をを専用ではなく部品を削除する
	//</summary>
	public void ReleaseParticleEmmitor(ParticleEmitter pt)
	{
		Object.Destroy( pt );
	}

	//<summary>
	//指定したパーティクル情報を専用ではなく部品を削除する
	//</summary>
    public void ReleaseParticleAnimator(ParticleAnimator pt)
    {
        Object.Destroy(pt);
    }

	//<summary>
	//指定したパーティクル情報を専用ではなく部品を削除する
	//</summary>
    public void ReleaseParticleRenderer(ParticleRenderer pt)
    {
        Object.Destroy(pt);
    }

	//<summary>
	//部品を削除するためのメソッド
	//</summary>
	virtual public void DestroyIt()
	{
		//デストラクタ　自分と子供を削除する。
		RemoveIt();
	}
	
	//<summary>
	//仮想関数
	//</summary>
	virtual public void UpdateObject()
	{

	}

	//<summary>
	//このクラスを有効化したシーンが読みこまれるたびに毎回呼び出される。
	//</summary>
	void Update()
	{
        // UpdateObject is the hook that subclasses override; it stops running once the game has
        // ended.
        if (BaseControl.IsEndGame == false)
        {
			//全体動作が可能
            UpdateObject();
        }

	}
}
