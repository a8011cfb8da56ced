/*
 * Unity scene for exchanging tickets. It registers itself with SceneChanger, sets up its dialog on
 * init, runs the back-button handling every frame, and closes the dialog before the base teardown
 * on terminate.
 */
using UnityEngine;

public class ExchangeTicketsScene : SceneBaseInMenuCommon {

	public ExchangeTicketsDialog eExchangeTicketsDialog;

	protected override void init(){
		base.init ();

		MenuCommon.Instance.ChangeMenuType (MenuCommon.MENU_TYPE.OTHER);
		if (eExchangeTicketsDialog != null)
		{
			eExchangeTicketsDialog.Init ();
		}

	}

	// Use this for initialization
	public void Awake () {
		// Registration comes before ActivateScene, so the scene is known to SceneChanger even
		// while it stays inactive.
		SceneChanger.Instance.SetSceneObject (SceneChanger.SceneName.EXCHANGE_TICKETS, this);
		ActivateScene (false, false);
	}
	
	// Use this for initialization
	public void Start () {
	}

	void OnApplicationQuit(){
		Destroy(this);
	}

	
	// Update is called once per frame
	public void Update () {
		BackButtonManager.Instance.BackButtonProc (this.gameObject);
	}

	protected override void terminate(){

		if (eExchangeTicketsDialog != null) {
			// The dialog's exit step runs before base.terminate, and the texture backup is reset
			// only after both.
			eExchangeTicketsDialog.ExitProc ();
		}

		base.terminate ();

		RenderPlayer.mInstance.ResetTextureBackUp ();
	}
}
