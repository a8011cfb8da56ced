/*
 * Scene component whose ActivateScene wraps the GameObject toggle in virtual hooks. It runs init
 * before activation, exit before deactivation and afterInit after activation, each only when
 * is_call is true.
 */
using UnityEngine;
using Http;

public class SceneBase : MonoBehaviour {

	public void ActivateScene(bool active, bool is_call = false)
	{
		if (active)
		{
			if (is_call)
			{
				this.init();
			}
		}
		else
		{
			if (is_call)
			{
				this.exit();
			}
		}

		this.SetActive(active);

		if (active && is_call)
		{
			this.afterInit();
		}
	}

	public bool InitWaitProc()
	{
		return this.waitInit();
	}
	
	public bool IsActiveScene()
	{
		return this.gameObject.activeSelf;
	}

	public void DestroyScene()
	{
		this.terminate();
		Destroy(this.gameObject);
	}

	#region サブクラスでオーバーライド前提
	virtual protected void init()
	{
	}

	virtual protected void afterInit()
	{
		// The global button layer is unlocked here, so an override keeps this only by calling
		// base.
		ButtonExclusiveControl.GetInstance().Unlock(ButtonExclusiveControl.Layer.Global);
	}

	virtual protected bool waitInit()
	{
		return (true);
	}

	virtual protected void exit()
	{
	}

	virtual protected void terminate()
	{
	}

	virtual public void SetActive( bool active )
	{
		this.gameObject.SetActive( active );
	}
	#endregion
}
