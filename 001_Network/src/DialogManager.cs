/*
 * Keeps one persistent dialog manager that loads dialog prefabs from Resources, parents each one
 * under a named canvas child of the manager, and tracks at most one open dialog per CallType in
 * two parallel arrays, one for objects and one for callbacks. Each public Call method pairs a
 * private Create method (load, instantiate, parent, configure) with StartDialog, which registers
 * the dialog, raises the modal count and sends the dialog's results through CallbackDialog to the
 * caller. A modal counter and a network-access counter drive UpdateModal, which shows, hides and
 * tints six screen masks according to which group of dialogs is open. Coroutine helpers show award
 * dialogs one entry at a time, waiting while any tracked dialog is open.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// ダイアログマネージャ
/// </summary>
public class DialogManager : MonoBehaviour
{
	/// <summary>
	/// Each value indexes objectDialog and callbackDialog, so a kind can hold only one open dialog
	/// at a time and StartDialog throws on a second. Kind is the count sentinel that sizes both
	/// arrays, so new kinds must be added before it.
	/// </summary>
	public enum CallType
	{
		System,
		Appli,
		Base,
		Error,
		News,
		Secretary,
		Award,
		Level,
		MissionAward,
		Item,
		SkillBall,
		ItemList,
		ShopList,
		MedalExchange,
		AchievementList,
		SecretaryWindow,
		SelectWindow,
		WebView,
		Division,
		ItemBuy,
		TrainingResult,
		BfbCoinBuy,
		YoungProtect,
		ExchangeTicket,
		Search,
		UnionLogWindow,
		FreeOfferReadingWindow,
		UnionInfoWindow,
		UnionTrophyInfoWindow,
		UnionInvitationWindow,
		UnionHumanResourceWindow,

		Kind
	}
	/// <summary>
	/// Parameterless notification used as the optional end callback of CallCampaignItemDialog;
	/// dialog results go through Dialog.Callback instead.
	/// </summary>
	public delegate void Callback();
	// Dialog.Create で生成するダイアログ
	public enum DialogType
	{
		Review,
	}
	/// <summary>
	/// Singleton slot, set in Awake by the first manager and cleared in OnDestroy only when the
	/// object being destroyed is that same instance.
	/// </summary>
	private	static DialogManager			m_instance;
	/// <summary>
	/// Resources path that GetInstance instantiates when no instance exists; the prefab's own Awake
	/// is what fills m_instance.
	/// </summary>
	private static readonly string			MANAGER_PREFAB = "Common/GUI/DialogManager";
	/// <summary>
	/// Subtracted from the system mask's z in Start, so a prefab z of 0 becomes -40. The shift is
	/// made before reparenting with worldPositionStays false, so it carries over as the mask's
	/// local z.
	/// </summary>
	private static readonly float			SPACE_APPLI_TO_SYSTEM = 40f;	// Appli から System までの距離
	/// <summary>
	/// Template cloned six times in Awake: the back, system, appli, disable, secretary and error
	/// masks, each a separate persistent object.
	/// </summary>
	public GameObject						PrefabScreenMask;				// スクリーンマスク
	public GameObject						PrefabScreenMaskForDisable;		// Disable中のスクリーンマスク
	/// <summary>
	/// Cloned once in Awake into objectMarkNetworkAccess, the indicator that SetLoadingCircleActive
	/// and SetObjectMarkNetworkAccessActive toggle.
	/// </summary>
	public GameObject						PrefabMarkNetworkAccess;		// 通信中マーク
	/// <summary>
	/// Resources paths for the dialog prefabs; each Create method passes one of these to
	/// Resources.Load, and except for the web view no Create method checks the result, so a wrong
	/// path makes Instantiate fail on a null object.
	/// </summary>
	public string							e_PrefabDialogBase;				// 基本ダイアログ
	public string							e_PrefabDialogNews;				// ニュースダイアログ
	public string							e_PrefabDialogSecretary;		// 秘書ウィンドウダイアログ
	public string							e_PrefabDialogAward;			// ご本人表彰ダイアログ
	public string							e_PrefabDialogLevelUp;			// レベルアップダイアログ
	public string							e_PrefabDialogMissionAward;		// ミッションの戦力アップダイアログ
	/// <summary>
	/// Used by CreateDialogLevelUpSingle when a level-up report has exactly one entry and that
	/// entry is flagged single.
	/// </summary>
	public string							e_PrefabDialogLevelUpSingle;	// レベルアップダイアログ（一人用）
	public string							e_PrefabDialogItem;				// アイテムダイアログ
	public string							e_PrefabDialogSkillBall;		// スキルボールダイアログ
	/// <summary>
	/// Second skill-ball prefab, used for the skill-selection step, while e_PrefabDialogSkillBall
	/// serves the player list.
	/// </summary>
	public string							e_PrefabDialogSkillBall2;		// スキルボール2ダイアログ
	public string							e_PrefabDialogItemList;			// アイテムリストダイアログ
	/// <summary>
	/// The trade list shares CallType.ItemList with the item list and the present list, so only one
	/// of the three can be open at once.
	/// </summary>
	public string							e_PrefabDialogItemTradeList;	// アイテム交換リストダイアログ
	public string							e_PrefabDialogShopList;			// エナージャ店（プリンシパルショップ）ダイアログ
	public string							e_PrefabDialogPresentList;		// アイテムプレゼントリストダイアログ
	/// <summary>
	/// CallExchangeMedalDialog picks between this prefab and the next one from the first exchange
	/// item's target type.
	/// </summary>
	public string							e_PrefabDialogExchangePlayer;	// メダル交換ダイアログ（選手）
	public string							e_PrefabDialogExchangeItem;		// メダル交換ダイアログ（アイテム）
	public	string							e_PrefabDialogAchievementList;	// アチーブメントリストダイアログ
	public string							e_PrefabDialogSecretaryWindow;	// 秘書ウィンドウダイアログ
	public string							e_PrefabDialogSelectWindow;		// 選択ウィンドウ
	public string							e_PrefabDialogWebWindow;		// WEBウィンドウ
	public string							e_PrefabDialogDivision;			// 所属選択
	public string							e_PrefabDialogItemBuyWindow;	// アイテム購入
	public string							e_PrefabDialogTrainingResultWindow;	// 部活結果
	public string							e_PrefabDialogBfbCoinBuyWindow;	// 無料コイン以外の購入
	public string							e_PrefabDialogYoungProtect;	// 年齢制限
	public string							e_PrefabDialogSearchWindow;		// 検索ウインドウ
	public string							e_PrefabDialogUnionLogWindow;	// 外交ログ
	public string							e_PrefabDialogFreeOfferReadingWindow;	// 外交オファー詳細
	public string							e_PrefabDialogUnionInfoWindow;	// 外交情報
	public string							e_PrefabDialogUnionTrophyInfoWindow;	// 外交トロフィー情報
	public string							e_PrefabDialogUnionInvitationWindow;	// 外交オファー
	public string							e_PrefabDialogUnionHumanResourceWindow;	// 強化選手選択
	/// <summary>
	/// CallExchangeTicketsDialog chooses between the two ticket prefabs with the same first-item
	/// test used for medal exchange.
	/// </summary>
	public string							e_PrefabDialogExchangeTicketPlayer;	// 交換券交換ダイアログ（選手）

	public string							e_PrefabDialogExchangeTicketItem;	// 交換券交換ダイアログ（アイテム）

	/// <summary>
	/// Added to every dialog's localPosition in StartDialog after the z reset; it stays in effect
	/// for all later dialogs until it is set back to zero.
	/// </summary>
	private Vector3							m_forceOffset;

	/// <summary>
	/// 強制位置をずらしたいとき用
	/// </summary>
	public Vector3 ForceOffset
	{
		set
		{
			m_forceOffset = value;
		}
		get
		{
			return m_forceOffset;
		}
	}

	/// <summary>
	/// Open dialog GameObject per CallType. A non-null slot is what IsExistDialog, and through it
	/// every IsExist property, treats as open.
	/// </summary>
	private GameObject[]					objectDialog = new GameObject[(int)CallType.Kind];
	/// <summary>
	/// Caller callback per CallType, invoked by CallbackDialog; the slot is cleared when the dialog
	/// reports that it closed, or by AllClose.
	/// </summary>
	private Dialog.Callback[]				callbackDialog = new Dialog.Callback[(int)CallType.Kind];
	
	/// <summary>
	/// Mask layers. Start reparents each one under its own canvas child, and UpdateModal shows each
	/// only while something is modal and its dialog group is open.
	/// </summary>
	private GameObject						objectScreenMaskBack;
	private GameObject						objectScreenMaskSystem;
	private GameObject						objectScreenMaskAppli;
	/// <summary>
	/// Given a zero-alpha image in Awake and never recoloured by UpdateModal, so during network
	/// access it is active without darkening the screen.
	/// </summary>
	private GameObject						objectScreenMaskDisable;
	private GameObject						objectScreenMaskSecretary;
	private GameObject						objectScreenMaskError;

	/// <summary>
	/// Raised by AddModal (from StartDialog and AddNetworkAccess) and lowered by SubModal. IsModal
	/// is true while it is above zero, and no mask is shown unless IsModal is true.
	/// </summary>
	private int								countModal;
	private GameObject						objectMarkNetworkAccess;
	/// <summary>
	/// Number of outstanding AddNetworkAccess calls. Each one also holds one modal count, so every
	/// AddNetworkAccess needs a matching SubNetworkAccess.
	/// </summary>
	private int								countNetworkAccess;
	/// <summary>
	/// Written by Update each frame from whether a Secretary dialog was open at that point, and
	/// read through IsThisFrameInExistedSecretary.
	/// </summary>
	private bool							mIsThisFrameInExistedSecretary = false;	

	/// <summary>
	/// Canvas child names used by index in the Create methods: 0 normal dialogs, 1 errors, 2
	/// back-layer dialogs, 3 secretary, 4 skill and exchange. Some Create methods use the literal
	/// names instead, so renaming a child means changing both.
	/// </summary>
	private string[]						CANVAS_NAME_TABLE = {
		"CanvasDialog", 
		"CanvasError",
		"CanvasBackDialog",
		"CanvasSecretary",
		"CanvasSkillDialog",
	};

	/// <summary>
	/// Set by CallSecretaryDialog when is_clear is true. While it is set, UpdateModal keeps the
	/// secretary mask's transparent colour instead of making it opaque. Update resets it when the
	/// secretary is tapped or is gone.
	/// </summary>
	private bool							m_isClearSecretary = false;

	/// <summary>
	/// Last pause state received by OnApplicationPause. It is read when the redeemed alert's button
	/// is pressed, to choose CLOSING over CLOSED.
	/// </summary>
	bool                                    mIsPaused                               = false;

	/// <summary>
	/// States of ShowRedeemedDialogIfNeeded: OPEN while the native alert is up, CLOSING for one
	/// extra call after a dismissal made while paused, and CLOSED when a new alert may be shown.
	/// </summary>
	private enum REDEEMED_DIALOG_STATE
	{
		CLOSED = 0,
		CLOSING,
		OPEN,
	}
	private REDEEMED_DIALOG_STATE			mRedeemedDialogState;

	//ダイアログマネージャーのインスタンス取得
	public static DialogManager mInstance
	{
		get
		{
			// Goes through GetInstance, so reading this property can create the manager.
			return GetInstance();
		}
	}

	/// <summary>
	/// 優先表示してほしいサブダイアログがあるか
	/// </summary>
	private bool							m_isPriorityUp = false;

	/// <summary>
    /// マネージャーのインスタンスがあるかチェック
    /// </summary>
	public	static bool IsExistInstance
	{
		get
		{
			// Checks for a manager without creating one, unlike mInstance and GetInstance.
			return m_instance != null;
		}
	}

	/// <summary>
	/// ダイアログマネージャーのインスタンス取得
	/// （Awake＝＞Updateの順番なので、Awake内から呼ぶと重複生成する）
	/// </summary>
	public static DialogManager GetInstance()
	{
		// Instantiating an active prefab runs its Awake during the call, and that Awake stores
		// m_instance, so the return below already sees the new manager. As the summary warns,
		// calling this from another Awake can produce a second copy, which its own Awake then
		// destroys.
		if (m_instance == null)
		{
			Instantiate(Resources.Load(MANAGER_PREFAB) as GameObject);
		}
		return m_instance;
	}

	/// <summary>
	/// 終了イベント
	/// </summary>
	public void OnApplicationQuit()
	{
		// Destroys the registered component; its OnDestroy then releases the masks, the network
		// mark and any open dialogs.
		if (m_instance != null)
		{
			Destroy(m_instance);
		}
	}

	/// <summary>
	/// ポーズから復帰
	/// </summary>
	/// <param name="isPaused">If set to <c>true</c> is paused.</param>
	public void OnApplicationPause (bool isPaused)
	{
		// Only stores the flag; the redeemed alert's button handler reads it.
		mIsPaused = isPaused;
	}
	
	/// <summary>
	/// 起動処理前処理
	/// </summary>
	public void Awake()
	{
		// Any later manager destroys its own GameObject, so the first registered instance stays
		// the only one.
		if (m_instance != null)
		{
			Destroy(gameObject);
		}
		else
		{
			// The manager and each mask are marked persistent one by one because the masks have no
			// parent yet; Start moves them under canvas children.
			DontDestroyOnLoad(gameObject);
			m_instance = this;

			objectScreenMaskBack = Instantiate(PrefabScreenMask) as GameObject;
			DontDestroyOnLoad(objectScreenMaskBack);

			objectScreenMaskSystem = Instantiate(PrefabScreenMask) as GameObject;
			DontDestroyOnLoad(objectScreenMaskSystem);

			objectScreenMaskAppli = Instantiate(PrefabScreenMask) as GameObject;
			DontDestroyOnLoad(objectScreenMaskAppli);
			
			objectScreenMaskDisable = Instantiate(PrefabScreenMask) as GameObject;
			Image disableImage = objectScreenMaskDisable.GetComponent<Image>();
			// Alpha 0 makes this clone invisible even when active; UpdateModal recolours the other
			// masks but never this one.
			disableImage.color = new Color(0f, 0f, 0f, 0f);
			DontDestroyOnLoad(objectScreenMaskDisable);

			objectMarkNetworkAccess = Instantiate(PrefabMarkNetworkAccess) as GameObject;
			DontDestroyOnLoad(objectMarkNetworkAccess);

			objectScreenMaskSecretary = Instantiate(PrefabScreenMask) as GameObject;
			DontDestroyOnLoad(objectScreenMaskSecretary);

			objectScreenMaskError = Instantiate(PrefabScreenMask) as GameObject;
			DontDestroyOnLoad(objectScreenMaskError);
		}
	}

	/// <summary>
	/// 終了処理前処理
	/// </summary>
	public void OnDestroy()
	{
		// Only the registered instance owns the masks. A duplicate destroyed in its Awake skips
		// this block, so it cannot destroy the real manager's objects or clear m_instance.
		if (m_instance == this)
		{
			Destroy(objectScreenMaskBack);
			Destroy(objectScreenMaskSystem);
			Destroy(objectScreenMaskAppli);
			Destroy(objectScreenMaskDisable);
			Destroy(objectMarkNetworkAccess);
			Destroy(objectScreenMaskSecretary);
			Destroy(objectScreenMaskError);
			
			// Open dialogs are destroyed here without their stored callbacks being invoked.
			for(int i=0; i<objectDialog.Length; i++)
			{
				if (objectDialog[i] != null) 
				{
					Destroy(objectDialog[i]);
				}
			}

			m_instance = null;
		}
	}
	
	/// <summary>
	/// 起動処理
	/// </summary>
	public void Start()
	{
		// Runs after Awake has created the masks. Each transform.Find below needs the named canvas
		// child to exist on the manager prefab, otherwise the chained .transform call throws.
		Vector3 pos;

		pos = objectScreenMaskSystem.transform.position;
		pos.z -= SPACE_APPLI_TO_SYSTEM;
		objectScreenMaskSystem.transform.position = pos;
		
		pos = objectScreenMaskAppli.transform.position;

		// The disable mask takes the appli mask's position before either one is reparented.
		objectScreenMaskDisable.transform.position = pos;
		
		RectTransform rectTransform;
		Vector3 scale;

		rectTransform = objectScreenMaskSystem.GetComponent<RectTransform>();
		scale = rectTransform.localScale;
		objectScreenMaskSystem.transform.SetParent(transform.Find("CanvasSkillScreenMask").transform, false);
		//親を入れ替えるとlocalScaleが1.8になってしまうため、値を合わせる
		rectTransform.localScale = scale;

		// Same save, reparent and restore-scale steps for each remaining mask. The network mark
		// and the disable mask share CanvasNetworkAccessMask.
		rectTransform = objectScreenMaskBack.GetComponent<RectTransform>();
		scale = rectTransform.localScale;
		objectScreenMaskBack.transform.SetParent(transform.Find("CanvasBackScreenMask").transform, false);
		rectTransform.localScale = scale;

		rectTransform = objectScreenMaskAppli.GetComponent<RectTransform>();
		scale = rectTransform.localScale;
		objectScreenMaskAppli.transform.SetParent(transform.Find("CanvasScreenMask").transform, false);
		rectTransform.localScale = scale;

		rectTransform = objectScreenMaskDisable.GetComponent<RectTransform>();
		scale = rectTransform.localScale;
		objectScreenMaskDisable.transform.SetParent(transform.Find("CanvasNetworkAccessMask").transform, false);
		rectTransform.localScale = scale;

		rectTransform = objectMarkNetworkAccess.GetComponent<RectTransform>();
		scale = rectTransform.localScale;
		objectMarkNetworkAccess.transform.SetParent(transform.Find("CanvasNetworkAccessMask").transform, false);
		rectTransform.localScale = scale;

		rectTransform = objectScreenMaskSecretary.GetComponent<RectTransform>();
		scale = rectTransform.localScale;
		objectScreenMaskSecretary.transform.SetParent(transform.Find("CanvasSecretaryScreenMask").transform, false);
		rectTransform.localScale = scale;

		rectTransform = objectScreenMaskError.GetComponent<RectTransform>();
		scale = rectTransform.localScale;
		objectScreenMaskError.transform.SetParent(transform.Find("CanvasErrorScreenMask").transform, false);
		rectTransform.localScale = scale;

        CommonObject.Instance.Attach(gameObject);
		
		// Brings mask visibility and the network mark in line with the counters, which are still
		// zero unless AddModal or AddNetworkAccess ran before Start.
		UpdateModal();
		UpdateNetworkAccess();
	}

	//ダイアログマネージャー全体更新
	public void Update()
	{
		// Polled every frame: any new touch while a Secretary dialog is open calls Close on its
		// SecretaryManager, so the callers that open it do not handle tap-to-dismiss themselves.
		if ( IsExistDialog( CallType.Secretary ) )
		{
			mIsThisFrameInExistedSecretary = true;

			// 秘書のダイアログをタッチで消す
			if ( IsTouchBegan() )
			{
				SecretaryManager component = objectDialog[(int)CallType.Secretary].GetComponent<SecretaryManager>();
				component.Close();
				// Cleared so that the next UpdateModal makes the secretary mask opaque again.
				m_isClearSecretary =false;
			}
		}
		else
		{
			mIsThisFrameInExistedSecretary = false;
			m_isClearSecretary = false;
		}
	}

	// タッチ検知
	public static bool IsTouchBegan()
	{
		// Only touch index 0 is tested, and only in its Began phase, so a touch that is held down
		// triggers once and not on every frame.
		bool result = false;
		if ( Input.touchCount > 0 )
		{
			if ( Input.GetTouch(0).phase == TouchPhase.Began )
			{
				result = true;
			}
		}
		return result;
	}

	//モーダルの追加
	public void AddModal()
	{
		// Each increment must be matched by a SubModal. StartDialog adds one per dialog, and
		// CallbackDialog, DestroyDialog or DestroyAppliDialog take it away.
		countModal++;
		UpdateModal();
	}

	//モーダルの消去
	public void SubModal()
	{
		countModal--;
		// The throw comes after the decrement, so the counter is left negative; for example 0
		// becomes -1, and -1 is the count carried in the message.
		if (countModal < 0)
		{
			throw new Exception("DialogManager#SubModal wrong count=" + countModal);
		}
		UpdateModal();
	}

	//モーダルの更新
	private void UpdateModal()
	{
		// A mask is active only when activeAppliMask is true and its group has an open dialog.
		// With a Base dialog open and countModal 1 the appli mask shows; with countModal 0 no mask
		// shows even if dialogs exist.
		bool activeAppliMask = IsModal;
		// Group behind the appli mask. The select window joins this group only in its raised form,
		// chosen by is_priority_up.
		bool existAppliDialog = ( (IsExistSystemDialog) ||
									(IsExistAppliDialog) ||
									(IsExistBaseDialog) ||
									(IsExistWebViewDialog) ||
									(IsExisLevelDialog) ||
									(IsExistMissionAwardDialog) ||
									(IsExistItemBuyDialog) ||
									(IsExistTrainingResultDialog) ||
									(IsExistBfbCoinBuyDialog) ||
									(IsExistSelectWindowUpDialog) );
		
		GameStateManager.DeactivateChildren( objectScreenMaskAppli, ( activeAppliMask && existAppliDialog ) );
		objectScreenMaskAppli.SetActive( activeAppliMask && existAppliDialog );

		// The transparent disable mask needs both a modal count and an open network access;
		// AddNetworkAccess provides both at once.
		bool activeMask = countNetworkAccess > 0;
		GameStateManager.DeactivateChildren( objectScreenMaskDisable, ( activeAppliMask && activeMask ) );
		objectScreenMaskDisable.SetActive( activeAppliMask && activeMask );

		// Group covered by the system mask, which Start moved 40 units in z.
		bool existSystemDialog = ( (IsExisItemDialog) ||
									(IsExisSkillBallDialog) ||
									(IsExistMedalExchangeDialog) ||
									(IsExistSecretaryWindowDialog) ||
									(IsExistUnionLogWindow) ||
									(IsExistFreeOfferReadingWindow) ||
									(IsExistUnionTrophyInfoWindow) ||
									(IsExistUnionInvitationWindow) ||
									(IsExistUnionHumanResourceWindow) ||
									(IsExistTicketExchangeDialog) );
		GameStateManager.DeactivateChildren(objectScreenMaskSystem, ( activeAppliMask && existSystemDialog ) );
		objectScreenMaskSystem.SetActive( activeAppliMask && existSystemDialog );

		// Back-layer group, most of which is created on CanvasBackDialog (index 2). The select
		// window belongs here only in its normal, non-raised form.
		bool existAppliDialogBack = ( (IsExistItemListDialog) ||
										(IsExistShopListDialog) ||
										(IsExistNewsDialog) ||
										(IsExistDivisionDialog) ||
										(IsExistSelectWindowNormalDialog) ||
										(IsExistAwardDialog) ||
										(IsExistYoungProtectDialog) ||
										(IsExistSearchDialog) ||
										(IsExistUnionInfoWindow) ||
										(IsExistAchievementListDialog) );
		GameStateManager.DeactivateChildren(objectScreenMaskBack, ( activeAppliMask && existAppliDialogBack ) );
		objectScreenMaskBack.SetActive( activeAppliMask && existAppliDialogBack );

		bool existSecretaryDialog = IsExistSecretaryDialog;
		GameStateManager.DeactivateChildren(objectScreenMaskSecretary, ( activeAppliMask && existSecretaryDialog ) );
		objectScreenMaskSecretary.SetActive( activeAppliMask && existSecretaryDialog );
		bool existErrorDialog = IsExistErrorDialog;
		GameStateManager.DeactivateChildren(objectScreenMaskError, ( activeAppliMask && existErrorDialog ) );
		objectScreenMaskError.SetActive( activeAppliMask && existErrorDialog );

		// Colour is set after visibility: opaque white while any tracked dialog is open, fully
		// transparent otherwise. The disable mask keeps the colour Awake gave it.
		if (IsExistDialogAll)
		{
			Image imageAppli = objectScreenMaskAppli.GetComponent<Image>();
			imageAppli.color = new Color(1f, 1f, 1f, 1f);

			Image imageSys = objectScreenMaskSystem.GetComponent<Image>();
			imageSys.color = new Color(1f, 1f, 1f, 1f);

			Image imageBack = objectScreenMaskBack.GetComponent<Image>();
			imageBack.color = new Color(1f, 1f, 1f, 1f);

			Image imageErro = objectScreenMaskError.GetComponent<Image>();
			imageErro.color = new Color(1f, 1f, 1f, 1f);

			// A clear secretary dialog keeps the alpha-0 colour that CallSecretaryDialog gave its
			// mask.
			if (!m_isClearSecretary)
			{
				Image imageSecr = objectScreenMaskSecretary.GetComponent<Image>();
				imageSecr.color = new Color(1f, 1f, 1f, 1f);
			}
		} else
		{
			Image imageAppli = objectScreenMaskAppli.GetComponent<Image>();
			imageAppli.color = new Color(0f, 0f, 0f, 0f);

			Image imageSys = objectScreenMaskSystem.GetComponent<Image>();
			imageSys.color = new Color(0f, 0f, 0f, 0f);
			
			Image imageBack = objectScreenMaskBack.GetComponent<Image>();
			imageBack.color = new Color(0f, 0f, 0f, 0f);

			Image imageSecr = objectScreenMaskSecretary.GetComponent<Image>();
			imageSecr.color = new Color(0f, 0f, 0f, 0f);

			Image imageErro = objectScreenMaskError.GetComponent<Image>();
			imageErro.color = new Color(0f, 0f, 0f, 0f);
		}
	}

	/// <summary>
	/// Gets a value indicating whether this <see cref="DialogManager"/> is modal.
	/// </summary>
	/// <value><c>true</c> if is modal; otherwise, <c>false</c>.</value>
	public bool IsModal
	{
		get
		{
			bool result = false;
			
			if (countModal > 0)
			{
				result = true;
			}
			
			return result;			
		}
	}

	/// <summary>
	/// 通信中を追加する
	/// </summary>
	/// <description>
	/// モーダルを追加する
	/// 通信中を更新
	/// </description>
	public void AddNetworkAccess()
	{
		// The counter is raised before AddModal so that UpdateModal, which runs inside AddModal,
		// already sees the access and can show the disable mask.
		countNetworkAccess++;
		AddModal();
		UpdateNetworkAccess();
	}

	/// <summary>
	/// 通信中を消す
	/// </summary>
	/// <description>
	/// 通信中を更新
	/// モーダルを消す
	/// </description>
	public void SubNetworkAccess()
	{
		// Mirrors AddNetworkAccess in reverse: the indicator is updated first, then SubModal runs
		// UpdateModal with the lowered count. As in SubModal, the throw comes after the decrement.
		countNetworkAccess--;
		if (countNetworkAccess < 0)
		{
			throw new Exception("DialogManager#SubNetworkAccess wrong count=" + countNetworkAccess);
		}
		UpdateNetworkAccess();
		SubModal();
	}

	/// <summary>
	/// 通信中を更新
	/// </summary>
	/// <description>
	/// 通信中を表示にする際は、"NowLoadingImage.Instance.IsEnable()"を確認する
	/// </description>
	private void UpdateNetworkAccess()
	{
		// The network mark stays hidden while NowLoadingImage reports enabled, so the two
		// indicators never show together; for example a count of 2 with the loading image enabled
		// still gives active false.
		bool active = IsNetworkAccess;
		if(active && NowLoadingImage.Instance.IsEnable())
		{
			active = false;
		}
		
		SetLoadingCircleActive(active);
	}

	/// <summary>
	/// Gets a value indicating whether this <see cref="DialogManager"/> is network access.
	/// </summary>
	/// <value><c>true</c> if is network access; otherwise, <c>false</c>.</value>
	public bool IsNetworkAccess
	{
		get
		{
			return (countNetworkAccess > 0);			
		}
	}
	
	#region in Create

	/// <summary>
	/// 基本ダイアログ生成
	/// </summary>
	/// <param name="message">メッセージ</param>
	/// <param name="buttonType">表示タイプ</param>
	/// <param name="is_rich">リッチ文章</param>
	/// <param name="title">タイトル</param>
	/// <param name="ok_name">okボタンの名前</param>
	/// <param name="is_tap_here">ホーム画面でのタップしてくださいの部分を消す</param>
	/// <returns>ダイアログのオブジェクト</returns>
	private Dialog CreateDialogBase(string message, BaseDialog.ButtonType buttonType, bool is_rich = true, string title = null, string ok_name=null, bool is_tap_here = false)
	{
		// Pattern shared by the Create methods: load the prefab, instantiate it, parent it under a
		// canvas child with worldPositionStays false so it keeps its prefab-local layout, then
		// configure the component. Nothing is registered until StartDialog.
		UnityEngine.Object prefab = Resources.Load(e_PrefabDialogBase);
		GameObject obj = (UnityEngine.Object.Instantiate(prefab) as GameObject);
		obj.transform.SetParent(transform.Find(CANVAS_NAME_TABLE[0]).transform, false);
		
		BaseDialog component = obj.GetComponent<BaseDialog>();
		component.SetMessage(message);
		component.SetButtonType(buttonType);
		component.SetDisableInputField();
		component.SetRichText(is_rich);
		component.SetTapHere(is_tap_here);
		component.SetTitle(title);
		
		// Only a null ok_name falls back to the common OK text; an empty string is passed through
		// as given.
		string okName = ok_name != null ? ok_name : TextDataManager.Change("MSG_COMMON_B_OK");
		component.SetOkButtonName(okName);
		
		return component;
	}

	/// <summary>
	/// エラーダイアログ生成
	/// </summary>
	/// <param name="message">メッセージ</param>
	/// <param name="buttonType">表示タイプ</param>
	/// <returns>ダイアログのオブジェクト</returns>
	private Dialog CreateDialogError(string message, BaseDialog.ButtonType buttonType, bool isClose, Network.StatusCode statusCode, bool is_sound, string ok_name)
	{
		UnityEngine.Object prefab = Resources.Load(e_PrefabDialogBase);
		GameObject obj = (UnityEngine.Object.Instantiate(prefab) as GameObject);
		obj.transform.SetParent(transform.Find(CANVAS_NAME_TABLE[1]).transform, false);

		// The sound plays only when ResultSoundManager accepts the status code and is_sound is
		// true, and it plays at creation, before StartDialog runs.
		if( ( ResultSoundManager.IsResultSound(statusCode) ) && is_sound)
		{
			Sound.Play(Sound.SE.ID_002);
		}

		BaseDialog 	component = obj.GetComponent<BaseDialog>();
		component.SetMessage(message);
		component.SetButtonType(buttonType);
		component.SetDisableInputField();
		component.SetRichText(true);
		// CallbackDialog reads the dialog's GetClose to decide whether a result frees the Error
		// slot.
		component.SetClose(isClose);
		
		string okName = ok_name != null ? ok_name : TextDataManager.Change("MSG_COMMON_B_OK");
		component.SetOkButtonName(okName);
		
		return component;
	}

	/// <summary>
	/// ボタン名を変えた基本ダイアログ生成
	/// </summary>
	private Dialog CreateDialogChangeButtonBase(string message, BaseDialog.ButtonType buttonType, string left, string right)
	{
		UnityEngine.Object prefab = Resources.Load(e_PrefabDialogBase);
		GameObject obj = (UnityEngine.Object.Instantiate(prefab) as GameObject);
		obj.transform.SetParent(transform.Find(CANVAS_NAME_TABLE[0]).transform, false);

		BaseDialog component = obj.GetComponent<BaseDialog>();
		component.SetMessage(message);
		component.SetButtonType(buttonType);
		component.SetDisableInputField();
		// Sets both button labels; unlike CreateDialogBase it sets no rich-text flag, title or OK
		// name.
		component.SetButtonName(left, right);
		
		return component;
	}

	/// <summary>
	/// ニュースダイアログ生成
	/// </summary>
	/// <returns>ダイアログのオブジェクト</returns>
	private NewsDialog CreateDialogNews()
	{
		UnityEngine.Object prefab = Resources.Load(e_PrefabDialogNews);
		GameObject obj = (UnityEngine.Object.Instantiate(prefab) as GameObject);
		obj.transform.SetParent(transform.Find(CANVAS_NAME_TABLE[2]).transform, false);
		
		NewsDialog component = obj.GetComponent<NewsDialog>();
		component.SetInit();
		return component;
	}
	
	//ウェブビュー生成
	private WebViewDialog CreateDialogWebView(WebViewDialog.ButtonType buttonType, string title, string btn_text, string url, bool isSecretary, bool is_news)
	{
		//URLがない場合は開かない
		if (string.IsNullOrEmpty (url))
		{
			// A null or empty url returns before anything is loaded. CallWebViewDialog then
			// returns null and registers nothing.
			return null;
		}
		UnityEngine.Object prefab = Resources.Load(e_PrefabDialogWebWindow);
		GameObject obj = null;
		// Unlike the other Create methods, a missing prefab or a failed cast also gives null here
		// instead of an exception.
		if (prefab!=null)
		{
			obj = UnityEngine.Object.Instantiate (prefab) as GameObject;
		}
		if (obj==null)
		{
			return null;
		}
		obj.transform.SetParent(transform.Find(CANVAS_NAME_TABLE[0]).transform, false);
		
		WebViewDialog component = obj.GetComponent<WebViewDialog>();
		component.SetParam(title, btn_text, buttonType, isSecretary, is_news);
		// Loading of the url starts here, before StartDialog calls Enter.
		component.Open (url);
		return component;
	}
	#region CreateDialogSecretary

	/// <summary>
	/// 秘書ダイアログ生成（拡張用）
	/// </summary>
	/// <param name="title">タイトル</param>
	/// <param name="message">メッセージ</param>
	/// <returns>ダイアログのオブジェクト</returns>
	private SecretaryManager CreateDialogSecretary(string title, string message, bool is_down_enable)
	{
		UnityEngine.Object prefab = Resources.Load(e_PrefabDialogSecretary);
		GameObject obj = (UnityEngine.Object.Instantiate(prefab) as GameObject);
		// Both secretary dialogs go on CanvasSecretary (index 3), which the secretary mask covers.
		obj.transform.SetParent(transform.Find(CANVAS_NAME_TABLE[3]).transform, false);
		SecretaryManager component = obj.GetComponent<SecretaryManager>();
		component.mIsDialog = true;
		component.SetIsDownEnable( is_down_enable );
		component.SetMessage(title, message);
		return component;
	}

	/// <summary>
	/// 秘書ウィンドウ生成
	/// </summary>
	private SecretaryWindow	CreateDialogSecretaryWindow(string title, string message, SecretaryWindow.ButtonType buttonType, List<AwardItem> list)
	{
		UnityEngine.Object prefab = Resources.Load(e_PrefabDialogSecretaryWindow);
		GameObject obj = (UnityEngine.Object.Instantiate(prefab) as GameObject);
		obj.transform.SetParent(transform.Find(CANVAS_NAME_TABLE[3]).transform, false);
		SecretaryWindow component = obj.GetComponent<SecretaryWindow>();
		component.SetButtonType(buttonType);
		component.SetAwardItemData(list);
		component.SetTitle(title);
		component.SetMessage(message);
		// The animation starts at creation, before StartDialog registers the window and calls
		// Enter.
		component.StartAnimation();
		return component;
	}

	#endregion
	#region CreateDialogAward

	/// <summary>
	/// ご本人表彰ダイアログ生成
	/// </summary>
	/// <param name="message">メッセージ</param>
	/// <param name="buttonType">表示タイプ</param>
	/// <param name="param">内容</param>
	/// <returns>ダイアログのオブジェクト</returns>
	private AwardDialog CreateDialogAward(string title, string message, AwardDialog.ButtonType buttonType, AwardPanel.ITEM_PARAM[] param)
	{
		UnityEngine.Object prefab = Resources.Load(e_PrefabDialogAward);
		GameObject obj = (UnityEngine.Object.Instantiate(prefab) as GameObject);
		obj.transform.SetParent(transform.Find(CANVAS_NAME_TABLE[2]).transform, false);
		
		AwardDialog component = obj.GetComponent<AwardDialog>();
		component.SetButtonType(buttonType);
		component.SetTitle(title);
		component.mTitleText = message;
		// Each entry becomes one AddParam call, in order. A null array throws here; an empty array
		// gives a dialog with no entries.
		for (int i=0; i<param.Length; i++)
		{
			component.AddParam(param[i]);
		}
		return component;
	}
	#endregion
	#region CreateDialogLevelUp

	/// <summary>
	/// レベルアップダイアログ生成
	/// </summary>
	/// <param name="message">メッセージ</param>
	/// <param name="buttonType">表示タイプ</param>
	/// <param name="param">表示パラメータ</param>
	/// <returns>ダイアログのオブジェクト</returns>
	private LevelUpDialog CreateDialogLevelUp(string title, string message, LevelUpDialog.ButtonType buttonType, LevelUpReportData.ListItemParam[] param)
	{
		UnityEngine.Object prefab = Resources.Load(e_PrefabDialogLevelUp);
		GameObject obj = (UnityEngine.Object.Instantiate(prefab) as GameObject);
		obj.transform.SetParent(transform.Find(CANVAS_NAME_TABLE[0]).transform, false);
		
		LevelUpDialog component = obj.GetComponent<LevelUpDialog>();
		component.SetButtonType(buttonType);
		component.SetTitle(title);
		component.PlayJingle();
		component.mTitleText = message;
		for (int i=0; i<param.Length; i++)
		{
			component.AddParam(param[i]);
		}
		return component;
	}
	#endregion
	#region CreateDialogMissionAward
	/// <summary>
	/// Same load-and-parent steps on CanvasDialog, with one AddParam per entry; no title or button
	/// type is set. A null array throws in the loop.
	/// </summary>
	private MissionAwardDialog CreateDialogMissionAward(MissionAwardPanel.MISSION_PARAM[] param)
	{
		UnityEngine.Object prefab = Resources.Load(e_PrefabDialogMissionAward);
		GameObject obj = (UnityEngine.Object.Instantiate(prefab) as GameObject);
		obj.transform.SetParent(transform.Find(CANVAS_NAME_TABLE[0]).transform, false);
		
		MissionAwardDialog component = obj.GetComponent<MissionAwardDialog>();
		for (int i=0; i<param.Length; i++)
		{
			component.AddParam(param[i]);
		}
		return component;
	}

	#endregion
	#region CreateDialogLevelUpSingle

	/// <summary>
	/// レベルアップダイアログ生成
	/// </summary>
	/// <param name="message">メッセージ</param>
	/// <param name="buttonType">表示タイプ</param>
	/// <param name="param">表示パラメータ</param>
	/// <returns>ダイアログのオブジェクト</returns>
	private LevelUpDialog CreateDialogLevelUpSingle(string title, string message, LevelUpDialog.ButtonType buttonType, LevelUpReportData.ListItemParam param)
	{
		// Single-entry layout: AddParam is called once with the given entry, and unlike the
		// multi-entry version no jingle is played.
		UnityEngine.Object prefab = Resources.Load(e_PrefabDialogLevelUpSingle);
		GameObject obj = (UnityEngine.Object.Instantiate(prefab) as GameObject);
		obj.transform.SetParent(transform.Find(CANVAS_NAME_TABLE[0]).transform, false);
		
		LevelUpDialog component = obj.GetComponent<LevelUpDialog>();
		component.SetButtonType(buttonType);
		component.SetTitle(title);
		component.mTitleText = message;
		component.AddParam(param);
		return component;
	}

	#endregion
	#region CreateDialogItem

	/// <summary>
	/// 所持アイテムダイアログを生成する
	/// </summary>
	/// <param name="type">ボタンのタイプ</param>
	/// <param name="itemStack">アイテムスタックのデータ</param>
	/// <returns>所持アイテムダイアログのオブジェクト</returns>
	private ItemDialog CreateDialogItem(ItemDialog.ButtonType type, ItemStack itemStack, int id, int iap_id, int limit, string price, UserShop user_shop_data)
	{
		UnityEngine.Object prefab = Resources.Load(e_PrefabDialogItem);
		GameObject obj = (UnityEngine.Object.Instantiate(prefab) as GameObject);
		obj.transform.SetParent(transform.Find(CANVAS_NAME_TABLE[0]).transform, false);

		ItemDialog component = obj.GetComponent<ItemDialog>();
		component.mIsDialog = true;
		// A non-null itemStack selects the owned-item path and the shop arguments are ignored; a
		// null itemStack selects the shop path and uses id, iap_id, limit, price and
		// user_shop_data.
		if (itemStack != null)
		{
			component.SetParameterUserItem(type, itemStack);
		} else
		{
			component.SetParameterShopItem(type, id, iap_id, limit, price, user_shop_data);
		}
		return component;
	}

	/// <summary>
	/// ショップのアイテムダイアログを生成する
	/// </summary>
	/// <param name="type">ボタンのタイプ</param>
	/// <param name="itemStack">アイテムスタックのデータ</param>
	/// <returns>ショップのアイテムダイアログのオブジェクト</returns>
	private ItemDialog CreateDialogItemTrade(ItemDialog.ButtonType type, ItemStack itemStack, int id, int iap_id, int limit)
	{
		// Same split as CreateDialogItem, but the shop path gets null price and shop data, and
		// mIsDialog is not set.
		UnityEngine.Object prefab = Resources.Load(e_PrefabDialogItem);
		GameObject obj = (UnityEngine.Object.Instantiate(prefab) as GameObject);
		obj.transform.SetParent(transform.Find(CANVAS_NAME_TABLE[0]).transform, false);
		
		ItemDialog component = obj.GetComponent<ItemDialog>();
		if (itemStack != null)
		{
			component.SetParameterUserItem(type, itemStack);
		} else
		{
			component.SetParameterShopItem(type, id, iap_id, limit, null, null);
		}
		return component;
	}
	#endregion
	#region CreateDialogSkillBall

	/// <summary>
	/// 年齢制限
	/// </summary>
	private YoungProtectDialog CreateDialogYoungProtect()
	{
		UnityEngine.Object prefab = Resources.Load(e_PrefabDialogYoungProtect);
		GameObject obj = (UnityEngine.Object.Instantiate(prefab) as GameObject);
		// Parented by its literal name, which is the same child as CANVAS_NAME_TABLE[0].
		obj.transform.SetParent(transform.Find("CanvasDialog").transform, false);

		YoungProtectDialog component = obj.GetComponent<YoungProtectDialog>();
		return component;
	}

	/// <summary>
	/// スキルボール選手一覧ダイアログを生成する
	/// </summary>
	/// <param name="type">表示タイプ</param>
	/// <param name="title">テキスト（タイトル）</param>
	/// <param name="data">選手データ配列</param>
	/// <param name="itemId">アイテムID</param>
	/// <returns>スキルボール選手一覧ダイアログのオブジェクト</returns>
	private SkillBallDialog CreateDialogSkillBallPlayerSelect(SkillBallDialog.ButtonType type, string title, OwnedFootballerData[] data, int itemId)
	{
		UnityEngine.Object prefab = Resources.Load(e_PrefabDialogSkillBall);
		GameObject obj = (UnityEngine.Object.Instantiate(prefab) as GameObject);
		// Skill-ball dialogs go on CanvasSkillDialog (index 4), the same canvas as the exchange
		// dialogs.
		obj.transform.SetParent(transform.Find(CANVAS_NAME_TABLE[4]).transform, false);
		
		SkillBallDialog component = obj.GetComponent<SkillBallDialog>();
		component.SetParameterOwnedFootballerDataList(type, data, itemId);
		component.SetTitleText(title);
		return component;
	}
	
	/// <summary>
	/// スキルボールスキル一覧ダイアログを生成する
	/// </summary>
	/// <param name="type">表示タイプ</param>
	/// <param name="data">選手データ</param>
	/// <param name="itemId">アイテムID</param>
	/// <returns>スキルボールスキル一覧ダイアログのオブジェクト</returns>
	private SkillBallDialog CreateDialogSkillBallSkillSelect(SkillBallDialog.ButtonType type, OwnedFootballerData data, int itemId)
	{
		UnityEngine.Object prefab = Resources.Load(e_PrefabDialogSkillBall2);
		GameObject obj = (UnityEngine.Object.Instantiate(prefab) as GameObject);
		obj.transform.SetParent(transform.Find(CANVAS_NAME_TABLE[4]).transform, false);
		
		SkillBallDialog component = obj.GetComponent<SkillBallDialog>();
		component.SetParameterOwnedFootballerData(type, data, itemId);
		return component;
	}
	#endregion
	#region CreateDialogItemList

	/// <summary>
	/// アイテム一覧ダイアログを生成する
	/// </summary>
	/// <param name="category">表示カテゴリー</param>
	/// <returns>アイテム一覧ダイアログのオブジェクト</returns>
	private ItemBaseScene CreateDialogItemList(ItemCategoryId category)
	{
		UnityEngine.Object prefab = Resources.Load(e_PrefabDialogItemList);
		GameObject obj = (UnityEngine.Object.Instantiate(prefab) as GameObject);
		obj.transform.SetParent(transform.Find(CANVAS_NAME_TABLE[2]).transform, false);
		
		ItemBaseScene component = obj.GetComponent<ItemBaseScene>();
		component.mIsDialog = true;
		component.Init(category);
		return component;
	}

	/// <summary>
	/// アイテム交換ダイアログを生成する
	/// </summary>
	/// <param name="userTradeItemList"></param>
	/// <param name="category"></param>
	/// <returns></returns>
	private TradeWindowDialog CreateDialogItemTradeList(UserTradeItem[] userTradeItemList, ItemCategoryId category )
	{
		UnityEngine.Object prefab = Resources.Load(e_PrefabDialogItemTradeList);
		GameObject obj = (UnityEngine.Object.Instantiate(prefab) as GameObject);
		obj.transform.SetParent(transform.Find(CANVAS_NAME_TABLE[2]).transform, false);
		
		TradeWindowDialog component = obj.GetComponent<TradeWindowDialog>();
		component.mIsDialog = true;
		component.Init(category, userTradeItemList);
		return component;
	}
	
	/// <summary>
	/// エナージャ店（プリンシパルショップ）一覧ダイアログを生成する
	/// </summary>
	/// <param name="category">表示カテゴリー</param>
	/// <returns>エナージャ店（プリンシパルショップ）一覧ダイアログのオブジェクト</returns>
	private ItemShopDialog CreateDialogShopList(ItemShopDialog.DrawType drawType, int item_id)
	{
		UnityEngine.Object prefab = Resources.Load(e_PrefabDialogShopList);
		GameObject obj = (UnityEngine.Object.Instantiate(prefab) as GameObject);
		obj.transform.SetParent(transform.Find(CANVAS_NAME_TABLE[2]).transform, false);
		
		ItemShopDialog component = obj.GetComponent<ItemShopDialog>();
		component.mIsDialog = true;
		component.Init(drawType, item_id);
		return component;
	}
	
	/// <summary>
	/// アイテムプレゼント一覧ダイアログを生成する
	/// </summary>
	private ItemPresentScene CreateDialogPresentList(OtherUser otherUser)
	{
		UnityEngine.Object prefab = Resources.Load(e_PrefabDialogPresentList);
		GameObject obj = (UnityEngine.Object.Instantiate(prefab) as GameObject);
		obj.transform.SetParent(transform.Find(CANVAS_NAME_TABLE[2]).transform, false);
		
		ItemPresentScene component = obj.GetComponent<ItemPresentScene>();
		component.mIsDialog = true;
		component.Init( otherUser );
		return component;
	}
	#endregion
	#region CreateDialogMedalExchange

	/// <summary>
	/// メダル交換ダイアログ（選手）を生成する
	/// </summary>
	private ExchangeDialog CreateDialogExchangePlayer(ExchangeDialog.ButtonType type, ExchangeMedalData exchangeMedalData, int now_exchange_count)
	{
		UnityEngine.Object prefab = Resources.Load(e_PrefabDialogExchangePlayer);
		GameObject obj = (UnityEngine.Object.Instantiate(prefab) as GameObject);
		obj.transform.SetParent(transform.Find(CANVAS_NAME_TABLE[4]).transform, false);
		
		ExchangeDialog component = obj.GetComponent<ExchangeDialog>();
		component.SetParameterExchangeItem(type, exchangeMedalData, now_exchange_count);
		return component;
	}

	/// <summary>
	/// メダル交換ダイアログ（アイテム）を生成する
	/// </summary>
	private ExchangeDialog CreateDialogExchangeItem(ExchangeDialog.ButtonType type, ExchangeMedalData exchangeMedalData, int now_exchange_count)
	{
		UnityEngine.Object prefab = Resources.Load(e_PrefabDialogExchangeItem);
		GameObject obj = (UnityEngine.Object.Instantiate(prefab) as GameObject);
		obj.transform.SetParent(transform.Find(CANVAS_NAME_TABLE[4]).transform, false);
		
		ExchangeDialog component = obj.GetComponent<ExchangeDialog>();
		component.SetParameterExchangeItem(type, exchangeMedalData, now_exchange_count);
		
		return component;
	}
	#endregion



	#region Exchange Tickets
	/// <summary>
	/// Ticket exchange prefabs are parented to CanvasSkillDialog by literal name, the same child as
	/// CANVAS_NAME_TABLE[4].
	/// </summary>
	private ExchangeTicketsExchangeDialog CreateDialogExchangeTicketPlayer(ExchangeTicketsExchangeDialog.ButtonType type, ExchangeTicketsData exchange_ticket_data, int now_exchange_count)
	{
		UnityEngine.Object prefab = Resources.Load(e_PrefabDialogExchangeTicketPlayer);
		GameObject obj = (UnityEngine.Object.Instantiate(prefab) as GameObject);
		obj.transform.SetParent(transform.Find("CanvasSkillDialog").transform, false);
		
		ExchangeTicketsExchangeDialog component = obj.GetComponent<ExchangeTicketsExchangeDialog>();
		component.SetParameterExchangeItem(type, exchange_ticket_data, now_exchange_count);
		return component;
	}

	private ExchangeTicketsExchangeDialog CreateDialogExchangeTicketItem(ExchangeTicketsExchangeDialog.ButtonType type, ExchangeTicketsData exchange_ticket_data, int now_exchange_count)
	{
		UnityEngine.Object prefab = Resources.Load(e_PrefabDialogExchangeTicketItem);
		GameObject obj = (UnityEngine.Object.Instantiate(prefab) as GameObject);
		obj.transform.SetParent(transform.Find("CanvasSkillDialog").transform, false);
		
		ExchangeTicketsExchangeDialog component = obj.GetComponent<ExchangeTicketsExchangeDialog>();
		component.SetParameterExchangeItem(type, exchange_ticket_data, now_exchange_count);
		
		return component;
	}

	#endregion

	#region CreateDialogAchievementList

	/// <summary>
	/// アチーブメントリストダイアログを生成する
	/// </summary>
	private AchievementDialog CreateDialogAchievementList()
	{
		UnityEngine.Object prefab = Resources.Load(e_PrefabDialogAchievementList);
		GameObject obj = (UnityEngine.Object.Instantiate(prefab) as GameObject);
		obj.transform.SetParent(transform.Find(CANVAS_NAME_TABLE[2]).transform, false);
		
		AchievementDialog component = obj.GetComponent<AchievementDialog>();
		return component;
	}

	#endregion

	#region CreateDialogSelectWindow

	/// <summary>
	/// 選択ウィンドウを生成する
	/// </summary>
	private SelectWindowDialog CreateDialogSelect( SelectWindowDialog.ButtonType buttonType, SelectWindowDialog.DataParam[] param, int no, SelectWindowDialog.TitleType type, bool is_priority_up = false, string title = null, string sub_title = null )
	{
		// Stored in a field first so that IsExistSelectWindowNormalDialog and
		// IsExistSelectWindowUpDialog know which mask group applies. The value stays after the
		// window closes, until the next select window is created.
		m_isPriorityUp = is_priority_up;
		UnityEngine.Object prefab = Resources.Load(e_PrefabDialogSelectWindow);
		GameObject obj = (UnityEngine.Object.Instantiate(prefab) as GameObject);
		string name = CANVAS_NAME_TABLE[2];

		// Raised windows go on CanvasDialog instead of the back canvas.
		if( m_isPriorityUp )
		{
			name = CANVAS_NAME_TABLE[0];
		}
		obj.transform.SetParent(transform.Find(name).transform, false);
		
		SelectWindowDialog component = obj.GetComponent<SelectWindowDialog>();
		component.SetButtonType(buttonType);
		component.SetTitleType(type, title, sub_title);
		// no is a zero-based index: no = 2 marks only the third entry as selected, and an
		// out-of-range value such as -1 selects none. A null param array throws.
		for (int i=0; i<param.Length; i++)
		{
			bool select = false;
			if (i == no)
			{
				select = true;
			}
			component.AddObjectParam(param[i], select);
		}
		return component;
	}

	#endregion

	#region CreateDialogDivision

	/// <summary>
	/// 所属選択ウインドウ
	/// </summary>
	private DivisionSelectDialog CreateDialogDivision()
	{
		UnityEngine.Object prefab = Resources.Load(e_PrefabDialogDivision);
		GameObject obj = (UnityEngine.Object.Instantiate(prefab) as GameObject);
		obj.transform.SetParent(transform.Find(CANVAS_NAME_TABLE[2]).transform, false);
		
		DivisionSelectDialog component = obj.GetComponent<DivisionSelectDialog>();
		return component;
	}

	#endregion

	#region CreateDialogItemBuyWindow

	/// <summary>
	/// アイテム購入ダイアログ
	/// </summary>
	private ItemBuyDialog CreateDialogItemBuyWindow(string title, string sub_title, string message, string money, int purchase_type, ItemBuyDialog.BUTTON_TYPE buttonType)
	{
		UnityEngine.Object prefab = Resources.Load(e_PrefabDialogItemBuyWindow);
		GameObject obj = (UnityEngine.Object.Instantiate(prefab) as GameObject);
		obj.transform.SetParent(transform.Find(CANVAS_NAME_TABLE[0]).transform, false);
		
		ItemBuyDialog component = obj.GetComponent<ItemBuyDialog>();
		component.SetMessage(title, sub_title, message, money, purchase_type);
		component.SetButtonType(buttonType);
		return component;
	}

	#endregion

	#region TrainingResultDialog

	/// <summary>
	/// 飛び込み部活結果のウィンドウ
	/// </summary>
	/// <returns>The dialog training result window.</returns>
	/// <param name="title">タイトル.</param>
	/// <param name="message">補足テキスト.</param>
	/// <param name="param_list">PanelParam.</param>
	private TrainingResultCommonWindow createDialogTrainingResultWindow(string title, string message, List<TrainingResultCommonWindow.PanelParam> param_list, float? button_delay_time = null)
	{
		UnityEngine.Object prefab = Resources.Load(e_PrefabDialogTrainingResultWindow);
		GameObject obj = (UnityEngine.Object.Instantiate(prefab) as GameObject);
		obj.transform.SetParent(transform.Find(CANVAS_NAME_TABLE[0]).transform, false);
		
		TrainingResultCommonWindow component = obj.GetComponent<TrainingResultCommonWindow>();
		component.SetTitle( title );
		component.SetInfo( message );
		// A null delay is passed through unchanged.
		component.SetOkButtonDelayTime( button_delay_time );
		component.SetPanelParam( param_list );
		return component;
	}

	#endregion


	#region CreateDialogBfbCoinBuyWindow

	/// <summary>
	/// 無料コイン以外の購入ウィンドウ
	/// </summary>
	/// <param name="name">.</param>
	/// <param name="bfb_coin_num">獲得数.</param>
	/// <param name="free_coin_num">無料コインの数.</param>
	private BfbCoinBuyDialog createDialogBfbCoinBuyWindow(string name, string bfb_coin_num, string free_coin_num)
	{
		UnityEngine.Object prefab = Resources.Load(e_PrefabDialogBfbCoinBuyWindow);
		GameObject obj = (UnityEngine.Object.Instantiate(prefab) as GameObject);
		obj.transform.SetParent(transform.Find(CANVAS_NAME_TABLE[0]).transform, false);
		
		BfbCoinBuyDialog component = obj.GetComponent<BfbCoinBuyDialog>();
		component.SetMessage( name, bfb_coin_num, free_coin_num);
		return component;
	}

	#endregion
	#region CreateDialogSearchWindow

	/// <summary>
	/// 検索ウインドウダイアログ生成（拡張用）
	/// </summary>
	/// <param name="title">タイトル</param>
	/// <param name="message">メッセージ</param>
	/// <returns>ダイアログのオブジェクト</returns>
	private SearchDialog createDialogSearchWindow(string title, string message,string button_text, SearchDialog.SearchTopClass param, bool is_close_message, bool is_empty_close)
	{
		UnityEngine.Object prefab = Resources.Load(e_PrefabDialogSearchWindow);
		GameObject obj = (UnityEngine.Object.Instantiate(prefab) as GameObject);
		obj.transform.SetParent(transform.Find(CANVAS_NAME_TABLE[2]).transform, false);
		SearchDialog component = obj.GetComponent<SearchDialog>();
		component.SetParam( param );
		component.SetTitle( title );
		component.SetInfoText( message );
		component.SetDecideButtonText(button_text);
		component.SetMode();
		component.SetIsEmptyClose( is_empty_close );
		
		// The close message is added only on request, after all other settings.
		if(is_close_message)
		{
			component.SetCloseMessage();
		}

		return component;
	}
	#endregion
	#region UnionLogDialog

	/// <summary>
	/// 外交ログ
	/// </summary>
	/// <returns>The dialog union log window.</returns>
	/// <param name="title">Title.</param>
	/// <param name="guild_data">Guild data.</param>
	private UnionLogWindow createDialogUnionLogWindow(string title, List<GuildNotice> guild_data, int total_count, UnionLogWindow.Callback callbackPage )
	{
		UnityEngine.Object prefab = Resources.Load(e_PrefabDialogUnionLogWindow);
		GameObject obj = (UnityEngine.Object.Instantiate(prefab) as GameObject);
		obj.transform.SetParent(transform.Find("CanvasSkillDialog").transform, false);
		
		UnionLogWindow component = obj.GetComponent<UnionLogWindow>();
		// With null guild_data, the title, count, page callback and panels are all skipped and
		// SetActive(true) is not called here, but the object is still returned to StartDialog.
		if( component != null && guild_data != null )
		{
			component.SetTitle( title );
			component.SetTotalCount( total_count );
			component.SetCallback( callbackPage );
			for( int i=0; i<guild_data.Count; i++ )
			{
				component.AddPanel( guild_data[i] );
			}
			// Activated only after every panel has been added.
			component.gameObject.SetActive( true );
		}
		return component;
	}
	#endregion
	#region FreeOfferReadingDialog

	/// <summary>
	/// 無料枠オファー
	/// </summary>
	/// <returns>The dialog free offer reading window.</returns>
	/// <param name="guild_scout_data">Guild scout data.</param>
	private FreeOfferReadingWindow createDialogFreeOfferReadingWindow(GuildScoutUser guild_scout_data)
	{
		UnityEngine.Object prefab = Resources.Load(e_PrefabDialogFreeOfferReadingWindow);
		GameObject obj = (UnityEngine.Object.Instantiate(prefab) as GameObject);
		obj.transform.SetParent(transform.Find("CanvasSkillDialog").transform, false);
		
		FreeOfferReadingWindow component = obj.GetComponent<FreeOfferReadingWindow>();
		component.SetText( guild_scout_data );
		return component;
	}
	#endregion
	#region UnionInfoDialog

	/// <summary>
	/// 外交情報
	/// </summary>
	/// <returns>The dialog union info window.</returns>
	private UnionInfoWindow createDialogUnionInfoWindow( UnionInfoWindow.Type type, Guild guild, GuildStatus status )
	{
		UnityEngine.Object prefab = Resources.Load(e_PrefabDialogUnionInfoWindow);
		GameObject obj = (UnityEngine.Object.Instantiate(prefab) as GameObject);
		obj.transform.SetParent(transform.Find(CANVAS_NAME_TABLE[2]).transform, false);
		
		UnionInfoWindow component = obj.GetComponent<UnionInfoWindow>();
		component.SetData( type, guild, status );
		return component;
	}
	#endregion
	#region UnionTrophyInfoWindowDialog

	/// <summary>
	/// トロフィー情報
	/// </summary>
	/// <returns>The dialog union trophy info window.</returns>
	private UnionTrophyInfoWindow createDialogUnionTrophyInfoWindow(string info, string date )
	{
		UnityEngine.Object prefab = Resources.Load(e_PrefabDialogUnionTrophyInfoWindow);
		GameObject obj = (UnityEngine.Object.Instantiate(prefab) as GameObject);
		obj.transform.SetParent(transform.Find("CanvasSkillDialog").transform, false);
		
		UnionTrophyInfoWindow component = obj.GetComponent<UnionTrophyInfoWindow>();
		component.SetData( info, date );
		return component;
	}
	#endregion
	#region UnionInvitationDialog

	/// <summary>
	/// 外交オファー
	/// </summary>
	/// <returns>The dialog union invitation window.</returns>
	private UnionInvitationWindow createDialogUnionInvitationWindow( UnionInvitationWindow.Type type, GuildScoutUser data )
	{
		UnityEngine.Object prefab = Resources.Load(e_PrefabDialogUnionInvitationWindow);
		GameObject obj = (UnityEngine.Object.Instantiate(prefab) as GameObject);
		obj.transform.SetParent(transform.Find("CanvasSkillDialog").transform, false);
		
		UnionInvitationWindow component = obj.GetComponent<UnionInvitationWindow>();
		component.SetData( type, data );
		return component;
	}
	#endregion
	#region UnionHumanResourceDialog

	/// <summary>
	/// 強化選手選択
	/// </summary>
	/// <returns>The dialog union human resource window.</returns>
	private UnionHumanResourceWindow createDialogUnionHumanResourceWindow( UnionHumanResourceWindow.Type type)
	{
		UnityEngine.Object prefab = Resources.Load(e_PrefabDialogUnionHumanResourceWindow);
		GameObject obj = (UnityEngine.Object.Instantiate(prefab) as GameObject);
		obj.transform.SetParent(transform.Find("CanvasSkillDialog").transform, false);
		
		UnionHumanResourceWindow component = obj.GetComponent<UnionHumanResourceWindow>();
		component.SetData( type );
		return component;
	}
	#endregion

	#endregion
	#region in Start

	/// <summary>
	/// ダイアログ起動
	/// </summary>
	/// <param name="type"></param>
	/// <param name="dialog"></param>
	/// <param name="callback"></param>
	private void StartDialog(CallType type, Dialog dialog, Dialog.Callback callback)
	{
		// Throws when the kind's slot is taken, so the previous dialog of that kind must be closed
		// or destroyed first; for example a second CallAppliDialogBase while a Base dialog is open
		// throws. The new dialog object has already been created by then.
		if (IsExistDialog(type))
		{
			throw new Exception("DialogManager#StartDialog exist type=" + type);
		}
		// The type is stored on the dialog so that CallbackDialog can find its slot from the
		// dialog alone.
		dialog.CallType = type;

		Vector3 pos = dialog.transform.position;
		// Every branch sets z to 0 except Secretary, which keeps the z it already had.
		if (dialog.CallType == CallType.System)
		{
			pos.z = 0f;
		} else if (dialog.CallType == CallType.Base)
		{
			pos.z = 0f;
		} else if (dialog.CallType == CallType.News)
		{
			pos.z = 0f;
		} else if (dialog.CallType == CallType.Secretary)
		{
			pos.z = dialog.transform.position.z;
		} else
		{
			pos.z = 0f;
		}

		dialog.transform.position = pos;

		// localPosition is then set to the same vector and ForceOffset is added on top; for
		// example pos (0,0,0) with ForceOffset (0,50,0) ends at local (0,50,0).
		dialog.transform.localPosition = pos;
		dialog.transform.localPosition += ForceOffset;

        // Registration and AddModal come before Enter, so the dialog already counts as open and
        // the masks are updated before Enter runs.
        objectDialog[(int)type] = dialog.gameObject;
		callbackDialog[(int)type] = callback;
		AddModal();
		// The dialog reports results to CallbackDialog, which forwards them to the caller's
		// callback.
		dialog.SetCallback(CallbackDialog);
		dialog.Enter();
	}
	
	/// <summary>
	/// ダイアログ終了
	/// </summary>
	/// <param name="result"></param>
	private void CallbackDialog(Dialog dialog, int result)
	{
		// May be called several times for one dialog. Only a result with GetClose true frees the
		// slot and a modal count; any other result is passed to the caller while the dialog stays
		// registered.
		int n = (int)dialog.CallType;
		if (dialog.GetClose())
		{
			objectDialog[n] = null;
			// The IsModal guard skips SubModal once countModal is zero, so a late close does not
			// throw.
			if (IsModal)
			{
				SubModal();
			}
		}
		if (callbackDialog[n] != null)
		{
			// The callback is copied and its slot cleared before the call, so the caller can open
			// a new dialog of the same kind inside the callback without StartDialog throwing or
			// the new callback being erased.
			Dialog.Callback callback = callbackDialog[n];
			if (dialog.GetClose())
			{
				callbackDialog[n] = null;
			}
			callback(dialog, result);
		}
	}
	#endregion

	#region is check
	/// <summary>
	/// ダイアログがあるかどうか
	/// </summary>
	/// <param name="type"></param>
	/// <returns></returns>
	private bool IsExistDialog(CallType type)
	{
		// Unity's overloaded == treats a destroyed object as null, so a dialog destroyed elsewhere
		// also reads as closed here.
		int n = (int)type;
		return objectDialog[n] != null;
	}

	/// <summary>
	/// システム用ダイアログが表示中かプロパティ
	/// </summary>
	/// <returns>表示中ならtrue</returns>
	public bool IsExistSystemDialog
	{
		get
		{
			return IsExistDialog(CallType.System);
		}
	}

	/// <summary>
	/// アプリ用ダイアログが表示中かプロパティ
	/// </summary>
	/// <returns>表示中ならtrue</returns>
	public bool IsExistAppliDialog
	{
		get
		{
			return IsExistDialog(CallType.Appli);
		}
	}

	/// <summary>
	/// 基本ダイアログが表示中かプロパティ
	/// </summary>
	/// <returns>表示中ならtrue</returns>
	public bool IsExistBaseDialog
	{
		get
		{
			return IsExistDialog(CallType.Base);
		}
	}
	
	/// <summary>
	/// エラーダイアログが表示中かプロパティ
	/// </summary>
	/// <returns>表示中ならtrue</returns>
	public bool IsExistErrorDialog
	{
		get
		{
			return IsExistDialog(CallType.Error);
		}
	}
	
	/// <summary>
	/// ニュースダイアログが表示中かプロパティ
	/// </summary>
	/// <returns>表示中ならtrue</returns>
	public bool IsExistNewsDialog
	{
		get
		{
			return IsExistDialog(CallType.News);
		}
	}

	/// <summary>
	/// WEBビューダイアログが表示中かプロパティ
	/// </summary>
	/// <returns>表示中ならtrue</returns>
	public bool IsExistWebViewDialog
	{
		get
		{
			return IsExistDialog(CallType.WebView);
		}
	}
	
	/// <summary>
	/// 秘書ダイアログが表示中かプロパティ
	/// </summary>
	/// <returns>表示中ならtrue</returns>
	public bool IsExistSecretaryDialog
	{
		get
		{
			return IsExistDialog(CallType.Secretary);
		}
	}

	/// <summary>
	/// 秘書ウィンドウダイアログが表示中かプロパティ
	/// </summary>
	/// <returns>表示中ならtrue</returns>
	public bool IsExistSecretaryWindowDialog
	{
		get
		{
			return IsExistDialog(CallType.SecretaryWindow);
		}
	}
		
	/// <summary>
	/// ご本人表彰ダイアログが表示中かプロパティ
	/// </summary>
	/// <returns>表示中ならtrue</returns>
	public bool IsExistAwardDialog
	{
		get
		{
			return IsExistDialog(CallType.Award);
		}
	}
	
	/// <summary>
	/// レベルアップダイアログが表示中かプロパティ
	/// </summary>
	/// <returns>表示中ならtrue</returns>
	public bool IsExisLevelDialog
	{
		get
		{
			return IsExistDialog(CallType.Level);
		}
	}
	
	/// <summary>
	/// 所持アイテム表示ダイアログが表示中かプロパティ
	/// </summary>
	/// <returns>表示中ならtrue</returns>
	public bool IsExisItemDialog
	{
		get
		{
			return IsExistDialog(CallType.Item);
		}
	}
	
	/// <summary>
	/// スキルボールダイアログが表示中かプロパティ
	/// </summary>
	/// <returns>表示中ならtrue</returns>
	public bool IsExisSkillBallDialog
	{
		get
		{
			return IsExistDialog(CallType.SkillBall);
		}
	}

	/// <summary>
	/// いずれかのダイアログが表示中かプロパティ
	/// </summary>
	/// <returns>表示中ならtrue</returns>
	public bool IsExistDialogAll
	{
		get
		{
			// Counts SelectWindow in both forms. The trailing false lets entries be added or
			// removed without touching the last operator.
			return (	IsExistSystemDialog || 
						IsExistAppliDialog ||
						IsExistBaseDialog ||
						IsExistErrorDialog ||
						IsExistNewsDialog || 
						IsExistWebViewDialog ||
						IsExistSecretaryDialog ||
						IsExistAwardDialog || 
						IsExisLevelDialog || 
						IsExisItemDialog || 
						IsExisSkillBallDialog ||
						IsExistItemListDialog ||
						IsExistShopListDialog ||
						IsExistMedalExchangeDialog ||
						IsExistMissionAwardDialog ||
						IsExistSecretaryWindowDialog ||
						IsExistSelectWindowDialog ||
						IsExistDivisionDialog ||
						IsExistItemBuyDialog ||
						IsExistTrainingResultDialog ||
						IsExistBfbCoinBuyDialog ||
						IsExistAchievementListDialog ||
						IsExistYoungProtectDialog||
						IsExistSearchDialog||
						IsExistUnionLogWindow ||
						IsExistFreeOfferReadingWindow ||
						IsExistUnionInfoWindow ||
						IsExistUnionTrophyInfoWindow ||
						IsExistUnionInvitationWindow ||
						IsExistUnionHumanResourceWindow ||
						IsExistTicketExchangeDialog ||
						false
					);
		}
	}

	/// <summary>
	/// ミッションの戦力ダイアログが表示中かプロパティ
	/// </summary>
	/// <returns>表示中ならtrue</returns>
	public bool IsExistMissionAwardDialog
	{
		get
		{
			return IsExistDialog(CallType.MissionAward);
		}
	}

	/// <summary>
	/// アイテムリスト表示ダイアログが表示中かプロパティ
	/// </summary>
	/// <returns></returns>
	public bool IsExistItemListDialog
	{
		get
		{
			return IsExistDialog( CallType.ItemList );
		}
	}

	/// <summary>
	/// 年齢制限
	/// </summary>
	/// <returns></returns>
	public bool IsExistYoungProtectDialog
	{
		get
		{
			return IsExistDialog( CallType.YoungProtect );
		}
	}

	/// <summary>
	/// 監督ショップダイアログが表示中かプロパティ
	/// </summary>
	/// <returns></returns>
	public bool IsExistShopListDialog
	{
		get
		{
			return IsExistDialog( CallType.ShopList );
		}
	}
	

	/// <summary>
	/// メダル交換ダイアログが表示中かプロパティ
	/// </summary>
	/// <returns></returns>
	public bool IsExistMedalExchangeDialog
	{
		get
		{
			return IsExistDialog( CallType.MedalExchange );
		}
	}
	
	/// <summary>
	/// アチーブメントリストダイアログ
	/// </summary>
	/// <returns></returns>
	public bool IsExistAchievementListDialog
	{	get
		{
			return IsExistDialog( CallType.AchievementList );
		}
	}

	/// <summary>
	/// 選択ウィンドウ
	/// </summary>
	public bool IsExistSelectWindowDialog
	{
		get
		{
			return IsExistDialog(CallType.SelectWindow);
		}
	}
	
	/// <summary>
	/// 選択ウィンドウ（通常）
	/// </summary>
	public bool IsExistSelectWindowNormalDialog
	{
		get
		{
			// Decided by the flag left by the latest CreateDialogSelect.
			if( m_isPriorityUp )
			{
				return false;
			}
			return IsExistSelectWindowDialog;
		}
	}
	
	/// <summary>
	/// 選択ウィンドウ（上に出す用）
	/// </summary>
	public bool IsExistSelectWindowUpDialog
	{
		get
		{
			if( !m_isPriorityUp )
			{
				return false;
			}
			return IsExistSelectWindowDialog;
		}
	}
	
	/// <summary>
	/// 所属選択
	/// </summary>
	public bool IsExistDivisionDialog
	{
		get
		{
			return IsExistDialog( CallType.Division );
		}
	}
	
	/// <summary>
	/// アイテム購入
	/// </summary>
	public bool IsExistItemBuyDialog
	{
		get
		{
			return IsExistDialog( CallType.ItemBuy );
		}
	}

	/// <summary>
	/// 部活結果
	/// </summary>
	public bool IsExistTrainingResultDialog
	{
		get
		{
			return IsExistDialog( CallType.TrainingResult );
		}
	}

	/// <summary>
	/// 無料コイン以外の購入ウィンドウ
	/// </summary>
	public bool IsExistBfbCoinBuyDialog
	{
		get
		{
			return IsExistDialog( CallType.BfbCoinBuy );
		}
	}
	/// <summary>
	/// 検索ウインドウ
	/// </summary>
	/// <returns></returns>
	public bool IsExistSearchDialog
	{
		get
		{
			return IsExistDialog( CallType.Search );
		}
	}
	
	/// <summary>
	/// 外交ログ
	/// </summary>
	public bool IsExistUnionLogWindow
	{
		get
		{
			return IsExistDialog( CallType.UnionLogWindow );
		}
	}
	
	/// <summary>
	/// フリーオファー
	/// </summary>
	public bool IsExistFreeOfferReadingWindow
	{
		get
		{
			return IsExistDialog( CallType.FreeOfferReadingWindow );
		}
	}
	
	/// <summary>
	/// 外交情報
	/// </summary>
	public bool IsExistUnionInfoWindow
	{
		get
		{
			return IsExistDialog( CallType.UnionInfoWindow );
		}
	}
	
	/// <summary>
	/// トロフィー情報
	/// </summary>
	public bool IsExistUnionTrophyInfoWindow
	{
		get
		{
			return IsExistDialog( CallType.UnionTrophyInfoWindow );
		}
	}
	
	/// <summary>
	/// 外交オファー
	/// </summary>
	public bool IsExistUnionInvitationWindow
	{
		get
		{
			return IsExistDialog( CallType.UnionInvitationWindow );
		}
	}
	
	/// <summary>
	/// 強化選手選択
	/// </summary>
	public bool IsExistUnionHumanResourceWindow
	{
		get
		{
			return IsExistDialog( CallType.UnionHumanResourceWindow );
		}
	}

	/// <summary>
	/// このフレームで秘書ダイアログが存在していたかどうか
	/// </summary>
	public bool IsThisFrameInExistedSecretary
	{
		get
		{
			// Holds the value from the last Update, so scripts that run before this manager's
			// Update in a frame still see the previous frame's value.
			return mIsThisFrameInExistedSecretary;
		}
	}

	/// <summary>
	/// 交換券交換ダイアログ
	/// </summary>
	public bool IsExistTicketExchangeDialog 
	{
		get
		{
			return IsExistDialog( CallType.ExchangeTicket );
		}
	}
	#endregion
	#region public in Call

	#region CallAppliDialogBase

	/// <summary>
	/// 基本ダイアログ
	/// </summary>
	/// <param name="message">メッセージ</param>
	/// <param name="buttonType">表示タイプ</param>
	/// <param name="callback">コールバック</param>
	/// <returns>コールしたダイアログのゲームオブジェクト</returns>
	public GameObject CallAppliDialogBase(string message, BaseDialog.ButtonType buttonType, Dialog.Callback callback, bool is_rich = true, string ok_name = null, bool is_tap_here = false)
	{
		// Forwards to the titled overload with a null title.
		return CallAppliDialogBase(message, buttonType, null, callback, is_rich, ok_name, is_tap_here);
	}
	
	/// <summary>
	/// 基本ダイアログ（拡張用）
	/// </summary>
	/// <param name="message">メッセージ</param>
	/// <param name="buttonType">表示タイプ</param>
	/// <param name="title">タイトル</param>
	/// <param name="callback">コールバック</param>
	/// <returns>コールしたダイアログのゲームオブジェクト</returns>
	public GameObject CallAppliDialogBase(string message, BaseDialog.ButtonType buttonType, string title, Dialog.Callback callback, bool is_rich = true, string ok_name = null, bool is_tap_here = false)
	{
		Dialog dialog = CreateDialogBase(message, buttonType, is_rich, title, ok_name, is_tap_here);
		StartDialog(CallType.Base, dialog, callback);
		
		return dialog.transform.gameObject;
	}
	
	/// <summary>
	/// エラーダイアログ
	/// </summary>
	/// <param name="message">メッセージ</param>
	/// <param name="buttonType">表示タイプ</param>
	/// <param name="callback">コールバック</param>
	/// <returns>コールしたダイアログのゲームオブジェクト</returns>
	public GameObject CallAppliDialogError(string message, BaseDialog.ButtonType buttonType, Dialog.Callback callback, Network.StatusCode statusCode=default(Network.StatusCode), bool is_sound = true, string ok_name=null)
	{
		// This overload always passes isClose true.
		return CallAppliDialogError(message, buttonType, true, callback, statusCode, is_sound, ok_name);
	}

	public GameObject CallAppliDialogError(string message, BaseDialog.ButtonType buttonType, bool isClose, Dialog.Callback callback, Network.StatusCode statusCode=default(Network.StatusCode), bool is_sound = true, string ok_name=null)
	{
		Dialog dialog = CreateDialogError(message, buttonType, isClose, statusCode, is_sound, ok_name);
		StartDialog(CallType.Error, dialog, callback);
		
		return dialog.transform.gameObject;
	}

	public GameObject CallAppliDialogChangeButtonBase(string message, string left, string right, Dialog.Callback callback)
	{
		// Fixed to LeftRight buttons; the next overload lets the caller choose the type.
		Dialog dialog = CreateDialogChangeButtonBase(message, BaseDialog.ButtonType.LeftRight, left, right);
		StartDialog(CallType.Base, dialog, callback);
		
		return dialog.transform.gameObject;
	}

	public GameObject CallAppliDialogChangeButtonBase(string message, BaseDialog.ButtonType buttonType, string left, string right, Dialog.Callback callback)
	{
		Dialog dialog = CreateDialogChangeButtonBase(message, buttonType, left, right);
		StartDialog(CallType.Base, dialog, callback);
		
		return dialog.transform.gameObject;
	}


	public GameObject CallAppliDialogBaseInput(string message, string defaultParam, string placeHolder, BaseDialog.ButtonType buttonType, int len, Dialog.Callback callback)
	{
		// SetInputFieldParam runs after CreateDialogBase has called SetDisableInputField, so the
		// input settings are the last ones applied.
		BaseDialog dialog = CreateDialogBase(message, buttonType, true).GetComponent<BaseDialog> ();
		dialog.SetInputFieldParam (defaultParam, placeHolder, len);
		StartDialog(CallType.Base, dialog, callback);
		
		return dialog.transform.gameObject;
	}

	#endregion
	#region CallNewsDialog

	/// <summary>
	/// ニュースダイアログ
	/// </summary>
	/// <param name="callback">コールバック</param>
	/// <returns>コールしたダイアログのゲームオブジェクト</returns>
	public GameObject CallNewsDialog(Dialog.Callback callback)
	{
		NewsDialog dialog = CreateDialogNews();
		StartDialog(CallType.News, dialog, callback);
		
		return dialog.transform.gameObject;
	}
	
	//ウェブビュー生成
	public GameObject CallWebViewDialog(WebViewDialog.ButtonType buttonType, string title, string btn_text, string url, bool isSecretary, Dialog.Callback callback, bool is_news=false)
	{
		WebViewDialog dialog = CreateDialogWebView(buttonType, title, btn_text, url, isSecretary, is_news);
		// A null url or a failed load returns null with no registration and no modal count.
		if (dialog == null)
		{
			return null;
		}
		StartDialog(CallType.WebView, dialog, callback);
		
		return dialog.transform.gameObject;
	}
	#endregion
	#region CallSecretaryDialog

	/// <summary>
	/// 秘書ダイアログ
	/// </summary>
	/// <param name="title">タイトル</param>
	/// <param name="message">メッセージ</param>
	/// <param name="callback">コールバック</param>
	/// <param name="is_clear">クリア画像を使うか</param>
	/// <returns>コールしたダイアログのゲームオブジェクト</returns>
	public GameObject CallSecretaryDialog(string title, string message, Dialog.Callback callback, bool is_clear = false, bool  is_down_enable = false)
	{
		SecretaryManager dialog = CreateDialogSecretary(title, message, is_down_enable);
		StartDialog(CallType.Secretary, dialog, callback);

		// Runs after StartDialog, whose AddModal already made the mask white through UpdateModal.
		// This alpha-0 colour replaces it, and the flag stops later UpdateModal calls from undoing
		// it.
		if( is_clear )
		{
			m_isClearSecretary = true;
			Image imageAppli = objectScreenMaskSecretary.GetComponent<Image>();
			imageAppli.color = new Color(1f, 1f, 1f, 0f);
		}

		return dialog.transform.gameObject;
	}

	/// <summary>
	/// 秘書ダイアログ（クリアバージョン）
	/// </summary>
	/// <param name="title">タイトル</param>
	/// <param name="message">メッセージ</param>
	/// <param name="callback">コールバック</param>
	/// <returns>コールしたダイアログのゲームオブジェクト</returns>
	public GameObject CallSecretaryDialogClear(string title, string message, Dialog.Callback callback, bool  is_down_enable = false)
	{
		return CallSecretaryDialog(title, message, callback, true, is_down_enable);
	}

	/// <summary>
	/// 秘書ウィンドウダイアログ
	/// </summary>
	/// <param name="title">タイトル</param>
	/// <param name="message">メッセージ</param>
	/// <param name="callback">コールバック</param>
	/// <returns>コールしたダイアログのゲームオブジェクト</returns>
	public GameObject CallSecretaryWindowDialog(string title, string message, SecretaryWindow.ButtonType buttonType, List<AwardItem> list, Dialog.Callback callback)
	{
		SecretaryWindow dialog = CreateDialogSecretaryWindow(title, message, buttonType, list);
		StartDialog(CallType.SecretaryWindow, dialog, callback);
		
		return dialog.transform.gameObject;
	}

	#endregion
	#region CallAwardDialog

	/// <summary>
	/// ご本人表彰ダイアログ
	/// </summary>
	/// <param name="title">タイトル</param>
	/// <param name="message">メッセージ</param>
	/// <param name="param">表彰パラメータ群</param>
	/// <param name="callback">コールバック</param>
	/// <returns>コールしたダイアログのゲームオブジェクト</returns>
	public GameObject CallAwardDialog(string title, string message, AwardPanel.ITEM_PARAM[] param, Dialog.Callback callback)
	{
		AwardDialog dialog = CreateDialogAward(title, message, AwardDialog.ButtonType.Ok, param);
		StartDialog(CallType.Award, dialog, callback);
		
		return dialog.transform.gameObject;
	}
	#endregion
	#region CallLevelUpDialog

	/// <summary>
	/// レベルアップダイアログ
	/// </summary>
	/// <param name="message">メッセージ</param>
	/// <param name="buttonType">表示タイプ</param>
	/// <param name="param">表示パラメータ</param>
	/// <param name="callback">コールバック</param>
	/// <returns>コールしたダイアログのゲームオブジェクト</returns>
	public GameObject CallLevelUpDialog(string title, string message, LevelUpDialog.ButtonType buttonType, LevelUpReportData.ListItemParam[] param, Dialog.Callback callback)
	{
		// A null array returns null without creating anything. A one-entry array whose entry is
		// marked single uses the single layout; both paths register under CallType.Level.
		if (param==null)
		{
			return null;
		}
		if ((param.Length==1)&&(param[0].m_IsSingle))
		{
			return CallLevelUpSingleDialog(title, message, buttonType, param[0], callback);
		}
		LevelUpDialog dialog = CreateDialogLevelUp(title, message, buttonType, param);
		StartDialog(CallType.Level, dialog, callback);
		
		return dialog.transform.gameObject;
	}
	#endregion
	#region CallMissionAwardDialog
	public GameObject CallMissionAwardDialog(MissionAwardPanel.MISSION_PARAM[] param, Dialog.Callback callback)
	{
		MissionAwardDialog dialog = CreateDialogMissionAward(param);
		StartDialog(CallType.MissionAward, dialog, callback);
		
		return dialog.transform.gameObject;
	}
	#endregion
	#region CallLevelUpSingleDialog

	/// <summary>
	/// レベルアップダイアログ
	/// </summary>
	/// <param name="message">メッセージ</param>
	/// <param name="buttonType">表示タイプ</param>
	/// <param name="param">表示パラメータ</param>
	/// <param name="callback">コールバック</param>
	/// <returns>コールしたダイアログのゲームオブジェクト</returns>
	public GameObject CallLevelUpSingleDialog(string title, string message, LevelUpDialog.ButtonType buttonType, LevelUpReportData.ListItemParam param, Dialog.Callback callback)
	{
		LevelUpDialog dialog = CreateDialogLevelUpSingle(title, message, buttonType, param);
		StartDialog(CallType.Level, dialog, callback);
		
		return dialog.transform.gameObject;
	}

	#endregion
	#region CallItemDialog

	/// <summary>
	/// 手持ちアイテムを使用売却したい時に呼ぶ
	/// </summary>
	public GameObject CallItemUseSell(ItemDialog.ButtonType type, ItemStack itemStack, Dialog.Callback callback)
	{
		// Zeros and nulls fill the shop arguments, which the item-stack path ignores; a null
		// itemStack here would take the shop path with id 0.
		ItemDialog dialog = CreateDialogItem(type, itemStack, 0, 0, 0, null, null);
		StartDialog(CallType.Item, dialog, callback);
		
		return dialog.transform.gameObject;
	}


	/// <summary>
	/// 年齢制限
	/// </summary>
	public GameObject CallYoungProtect( Dialog.Callback callback )
	{
		YoungProtectDialog dialog = CreateDialogYoungProtect();
		StartDialog(CallType.YoungProtect, dialog, callback);
		
		return dialog.transform.gameObject;
	}
	#endregion
	#region CallSkillBallDialog

	/// <summary>
	/// スキルボール呼び出し（選手選択）
	/// </summary>
	/// <param name="type">ボタンのタイプ</param>
	/// <param name="title">タイトルテキスト</param>
	/// <param name="data">選手データ配列</param>
	/// <param name="itemId">アイテムID</param>
	/// <returns>コールしたダイアログのゲームオブジェクト</returns>
	public GameObject CallSkillBallUseFootballer(SkillBallDialog.ButtonType type, string title, OwnedFootballerData[] data, int itemId, Dialog.Callback callback)
	{
		SkillBallDialog dialog = CreateDialogSkillBallPlayerSelect(type, title, data, itemId);
		StartDialog(CallType.SkillBall, dialog, callback);

		return dialog.transform.gameObject;
	}
	
	/// <summary>
	/// スキルボール呼び出し（スキル選択）
	/// </summary>
	/// <param name="type">ボタンのタイプ</param>
	/// <param name="data">選手データ</param>
	/// <param name="itemId">アイテムID</param>
	/// <returns>コールしたダイアログのゲームオブジェクト</returns>
	public GameObject CallSkillBallUseSkill(SkillBallDialog.ButtonType type, OwnedFootballerData data, int itemId, Dialog.Callback callback)
	{
		SkillBallDialog dialog = CreateDialogSkillBallSkillSelect(type, data, itemId);
		StartDialog(CallType.SkillBall, dialog, callback);
		
		return dialog.transform.gameObject;
	}
	#endregion
	#region CallItemShop

	/// <summary>
	/// ショップアイテムを購入したい時に呼ぶ
	/// </summary>
	public GameObject CallItemShop(ItemDialog.ButtonType type, int id,  int iap_id, int limit, string price, UserShop user_shop_data, Dialog.Callback callback)
	{
		// A null itemStack makes CreateDialogItem take the shop path.
		ItemDialog dialog = CreateDialogItem(type, null, id,  iap_id, limit, price, user_shop_data);
		StartDialog(CallType.Item, dialog, callback);
		
		return dialog.transform.gameObject;
	}
	#endregion
	#region CallItemListDialog

	/// <summary>
	/// アイテム一覧ダイアログを呼び出す
	/// </summary>
	/// <param name="category">表示カテゴリー</param>
	/// <returns>コールしたダイアログのゲームオブジェクト</returns>
	public GameObject CallItemListDialog(ItemCategoryId category, Dialog.Callback callback)
	{
		ItemBaseScene dialog = CreateDialogItemList(category);
		StartDialog(CallType.ItemList, dialog, callback);
		return dialog.transform.gameObject;
	}

	/// <summary>
	/// アイテム交換ダイアログを呼び出す
	/// </summary>
	/// <param name="userTradeItemList"></param>
	/// <param name="category"></param>
	/// <returns></returns>
	public GameObject CallItemTradeListDialog( UserTradeItem [] userTradeItemList, ItemCategoryId category, Dialog.Callback callback )
	{
		TradeWindowDialog dialog = CreateDialogItemTradeList( userTradeItemList, category );
		// Registered as ItemList, the same slot as the item list and the present list.
		StartDialog(CallType.ItemList, dialog, callback);
		return dialog.transform.gameObject;
	}

	/// <summary>
	/// エナージャ店（プリンシパルショップ）ダイアログを呼び出す
	/// </summary>
	/// <returns>コールしたダイアログのゲームオブジェクト</returns>
	public GameObject CallShopListDialog(ItemShopDialog.DrawType drawType, int item_id, Dialog.Callback callback)
	{
		ItemShopDialog dialog = CreateDialogShopList(drawType, item_id);
		StartDialog(CallType.ShopList, dialog, callback);

		return dialog.transform.gameObject;
	}
	
	/// <summary>
	/// アイテムプレゼント一覧ダイアログを呼び出す
	/// </summary>
	/// <returns>コールしたダイアログのゲームオブジェクト</returns>
	public GameObject CallPresentListDialog(OtherUser otherUser, Dialog.Callback callback)
	{
		// Stored as ItemBaseScene; the present dialog also occupies the ItemList slot.
		ItemBaseScene dialog = CreateDialogPresentList(otherUser);
		StartDialog(CallType.ItemList, dialog, callback);

		return dialog.transform.gameObject;
	}
	#endregion
	#region CallExchangeMedalDialog

	/// <summary>
	/// メダル交換ダイアログ（選手 or アイテム）を生成する
	/// </summary>
	/// <param name="type">ボタンのタイプ</param>
	/// <param name="exchangeMedalData">交換データ</param>
	/// <param name="now_exchange_count">現在の交換回数</param>
	/// <param name="callback">コールバック</param>
	/// <returns>コールしたダイアログのゲームオブジェクト</returns>
	public GameObject CallExchangeMedalDialog(ExchangeDialog.ButtonType type, ExchangeMedalData exchangeMedalData, int now_exchange_count, Dialog.Callback callback)
	{
		ExchangeDialog dialog = null;
		bool id = false;
		// Null data returns null and opens nothing.
		if (exchangeMedalData == null)
		{
			return null;
		}
		// Because of the break, only the first exchange item is checked: a list whose first entry
		// is an item picks the item prefab even if a footballer follows. An empty list or an
		// unmatched target type leaves the flag false, which also picks the item prefab.
		foreach (AwardItem item in exchangeMedalData.exchange_item)
		{
			if (item.target_type == GameConstantDataManager.Get("TARGET_TYPE_PC_FOOTBALLER").intValue)
			{
				id = true;
			} else if (item.target_type == GameConstantDataManager.Get("TARGET_TYPE_ITEM").intValue)
			{
				id = false;
			}else if (item.target_type == GameConstantDataManager.Get("TARGET_TYPE_MAX_FOOTBALLER").intValue)
			{
				id = true;
			}
			break;
		}
		
		if (id == true)
		{
			dialog = CreateDialogExchangePlayer(type, exchangeMedalData, now_exchange_count);
		} else
		{
			dialog = CreateDialogExchangeItem(type, exchangeMedalData, now_exchange_count);
		}
		// Both prefabs share the MedalExchange slot.
		StartDialog(CallType.MedalExchange, dialog, callback);
		
		return dialog.transform.gameObject;
	}

	public GameObject CallExchangeTicketsDialog(ExchangeTicketsExchangeDialog.ButtonType type, ExchangeTicketsData exchange_tickets_data, int now_exchange_count, Dialog.Callback callback)
	{
		ExchangeTicketsExchangeDialog dialog = null;
		bool id = false;
		// Same null return and first-item test as CallExchangeMedalDialog.
		if (exchange_tickets_data == null)
		{
			return null;
		}
		foreach (AwardItem item in exchange_tickets_data.exchange_item)
		{
			if (item.target_type == GameConstantDataManager.Get("TARGET_TYPE_PC_FOOTBALLER").intValue)
			{
				id = true;
			} else if (item.target_type == GameConstantDataManager.Get("TARGET_TYPE_ITEM").intValue)
			{
				id = false;
			}else if (item.target_type == GameConstantDataManager.Get("TARGET_TYPE_MAX_FOOTBALLER").intValue)
			{
				id = true;
			}
			break;
		}
		
		if (id == true)
		{
			dialog = CreateDialogExchangeTicketPlayer(type, exchange_tickets_data, now_exchange_count);
		} else
		{
			dialog = CreateDialogExchangeTicketItem(type, exchange_tickets_data, now_exchange_count);
		}
		// Ticket dialogs use the ExchangeTicket slot, which belongs to the system mask group.
		StartDialog(CallType.ExchangeTicket, dialog, callback);
		return dialog.transform.gameObject;
	}
	
	#endregion
	#region CallCampaignItemDialog
	/// <summary>
	/// Coroutine, to be run with StartCoroutine, that shows one award dialog per campaign entry in
	/// order. A null list calls endCallback at once; otherwise endCallback runs once the loop has
	/// passed every entry.
	/// </summary>
	public IEnumerator CallCampaignItemDialog(List<GetCampaignItem> _campaignItems, Dialog.Callback callback, string msg, Callback endCallback=null)
	{
		if (_campaignItems == null)
		{
			if(endCallback != null)
			{
				endCallback();
			}
			yield break;
		}

		int cnt = 0;
		string stringMessage = string.Empty;
		// Works through the singleton instead of this, so the dialogs open on the registered
		// manager.
		DialogManager manager = DialogManager.mInstance;
		while (cnt < _campaignItems.Count)
		{
			// Waits while any tracked dialog is open, including the award dialog just shown, so
			// cnt moves on through that dialog's callback instead of on every frame.
			if (manager.IsExistDialogAll)
			{
				//最重要ダイアログが起動している
				yield return null;
				continue;
			}

			GetCampaignItem item = _campaignItems[cnt];

			GuildCupCampaignType mission = ((GuildCupCampaignType)item.cup_campaign_type);
			// Types not listed keep the previous entry's message, or the empty string for the
			// first entry.
			switch (mission)
			{
			case GuildCupCampaignType.MVP:
				stringMessage = TextDataManager.Change("MSG_FORMATION_D_MATCH_PRESENT_01");
				break;
			case GuildCupCampaignType.SCORER:
			case GuildCupCampaignType.ASSISTER:
			case GuildCupCampaignType.MUSCLE:
			case GuildCupCampaignType.SWEETAPPLE:
				// For example a SCORER entry gets its campaign name from CupScene, formatted into
				// the shared award text.
				string suffix = CupScene.GetCampaignName( item.cup_campaign_type, item.achieve_hurdle );
				string msgFormat = TextDataManager.Change("MSG_RESULT_S_CAMPAIGNAWARD_02");
				stringMessage = StringUtility.Format(msgFormat, suffix);
				break;
			}

			List<AwardPanel.ITEM_PARAM> parameters = new List<AwardPanel.ITEM_PARAM>();
			if (_campaignItems[cnt].award_items != null)
			{
				foreach (AwardItem awardItem in _campaignItems[cnt].award_items)
				{
					AwardPanel.ITEM_PARAM parameter = new AwardPanel.ITEM_PARAM();
					parameter.target_type	= awardItem.target_type;
					parameter.target_value	= awardItem.target_value;
					parameter.cnt			= awardItem.cnt;
					parameters.Add(parameter);
				}

				if(parameters.Count > 0)
				{
					// msg is a text key translated here, while stringMessage has already been
					// translated above.
					manager.CallAwardDialog(TextDataManager.Change(msg), stringMessage, parameters.ToArray(),
						(Dialog dialog, int result) =>
						{
							// Advancing on the dialog's response is what lets the loop show the
							// next entry; the caller's callback fires only once cnt reaches the
							// entry count.
							cnt++;
							if (cnt >= _campaignItems.Count)
							{
								if (callback != null)
								{
									callback(dialog, result);
								}
							}
						}
					);
				}
				else
				{
					// Entries without awards are skipped without a dialog, so callback is not
					// called at all when the last entry has no awards.
					cnt++;
				}
			}
			else
			{
				cnt++;
			}

			yield return null;
		}
		
		if(endCallback != null)
		{
			endCallback();
		}
		
		
		yield break;
	}
	#endregion
	#region CallGetItemDialog
	/// <summary>
	/// Runs once: if any tracked dialog is already open, or the list is empty, nothing is shown and
	/// callback is never called. Otherwise a single award dialog lists every item.
	/// </summary>
	public IEnumerator CallGetItemDialog(List<GetItem> _getItems, Dialog.Callback callback)
	{
		if (_getItems != null)
		{
			string msg = TextDataManager.Change("MSG_RESULT_D_GETAWARD1");
			DialogManager manager = DialogManager.mInstance;
			if (!manager.IsExistDialogAll)
			{
				List<AwardPanel.ITEM_PARAM> param = new List<AwardPanel.ITEM_PARAM>();
				foreach (GetItem item in _getItems)
				{
					AwardPanel.ITEM_PARAM parameter = new AwardPanel.ITEM_PARAM();
					parameter.target_type = item.target_type;
					parameter.target_value = item.target_value;
					parameter.cnt = item.cnt;
					param.Add(parameter);
				}
				if (param.Count > 0)
				{
					// The title key is fixed, and callback receives every result this dialog
					// reports.
					manager.CallAwardDialog(TextDataManager.Change("MSG_RESULT_T_TITLE"), msg, param.ToArray(), delegate(Dialog dialog, int result)
					{
						if (callback != null)
						{
							callback(dialog, result);
						}
					});
				}
			}
			// Yields one frame and ends; whether a dialog was shown is not reported back.
			yield return null;
		}
		yield break;
	}
	#endregion
	#region CallGetWeekTotalPointAwardDialog
	/// <summary>
	/// Coroutine that shows one secretary window per award entry in turn, waiting while any tracked
	/// dialog is open. Null entries are skipped, and callback fires only when the last entry's
	/// window responds.
	/// </summary>
	public IEnumerator CallWeekTotalPointAwardDialog(List<AwardItem> _getAwards, Dialog.Callback callback)
	{
		if (_getAwards != null)
		{
			int count = 0;
			int max = _getAwards.Count;
			DialogManager manager = DialogManager.mInstance;
			while (count < max)
			{
				if (manager.IsExistDialogAll == true)
				{
					//最重要ダイアログが起動している
					yield return null;
					continue;
				}
				if (_getAwards[count] != null)
				{
					// Only type, value and count are copied, into a new one-element array that
					// becomes the window's list.
					AwardItem[] awards = new AwardItem[1];
					awards[0] = new AwardItem();
					awards[0].target_type = _getAwards[count].target_type;
					awards[0].target_value = _getAwards[count].target_value;
					awards[0].cnt = _getAwards[count].cnt;
					
					if (awards.Length > 0)
					{
						List<AwardItem> list = new List<AwardItem>();
						list.AddRange(awards);
						
						int type = awards[0].target_type;
						int target_value = awards[0].target_value;
						
						int targetType_PcFootballer = GameConstantDataManager.Get("TARGET_TYPE_PC_FOOTBALLER").intValue;
						int targetType_MaxFootballer = GameConstantDataManager.Get("TARGET_TYPE_MAX_FOOTBALLER").intValue;
						
						string finalMessage = string.Empty;
						PcFootballerData pcFootballerData = null;
						// Footballer rewards resolve to PC footballer data either directly or
						// through the max footballer table, which is loaded on first use when it
						// holds no records.
						if (type == targetType_PcFootballer)
						{
							pcFootballerData = DataBase.ManagerBase<PcFootballerDataManager, PcFootballerData>.Get(target_value);
						}
						if (type == targetType_MaxFootballer)
						{
							if ( DataBase.ManagerBase<MaxFootballerDataManager, MaxFootballerData>.Count == 0 )
							{
								DataBase.ManagerBase<MaxFootballerDataManager, MaxFootballerData>.Instance.Load( -1 );
							}
							MaxFootballerData maxFootballerData = MaxFootballerDataManager.Get(target_value);
							if (maxFootballerData != null)
							{
								pcFootballerData = DataBase.ManagerBase<PcFootballerDataManager, PcFootballerData>.Get( maxFootballerData.pc_footballer_id );
							}
						}
						
						if (pcFootballerData != null) 
						{
							string pcBaseMsg = GameStateManager.GetAssistantMessage("MSG_GUILDCUP_S_GUILDCUPREWORDPLAYER");
							PcFootballerSpecialtiesData pcSpecData = DataBase.ManagerBase<PcFootballerSpecialtiesDataManager, PcFootballerSpecialtiesData>.Get(pcFootballerData.other_pc_footballers_specialty_id);
							// The specialty wording is used only when a specialty record exists
							// and its name is not empty: then three arguments (specialty, name,
							// year) are formatted, otherwise two (name, year).
							if (pcSpecData != null) 
							{
								if (string.IsNullOrEmpty(pcSpecData.name)) 
								{
									finalMessage = StringUtility.Format(pcBaseMsg, pcFootballerData.name, pcFootballerData.playing_year);
								} else 
								{
									pcBaseMsg = GameStateManager.GetAssistantMessage("MSG_GUILDCUP_S_GUILDCUPREWORDPLAYER_SP");
									finalMessage = StringUtility.Format(pcBaseMsg, pcSpecData.name, pcFootballerData.name, pcFootballerData.playing_year);
								}
							} else 
							{
								finalMessage = StringUtility.Format(pcBaseMsg, pcFootballerData.name, pcFootballerData.playing_year);
							}
						}
						else
						{
							// Anything not resolved to a footballer is looked up as an item. If
							// neither lookup finds data, the window opens with an empty message.
							ItemData itemData = DataBase.ManagerBase<ItemDataManager, ItemData>.Get(target_value);
							if (itemData != null) 
							{
								string itemBaseMsg = GameStateManager.GetAssistantMessage("MSG_GUILDCUP_S_GUILDCUPREWORDITEM");
								finalMessage = StringUtility.Format(itemBaseMsg, itemData.name, awards [0].cnt);
							}
							
						}
						
						// count advances only in this window's callback, so the loop waits until
						// the player responds.
						manager.CallSecretaryWindowDialog(TextDataManager.Change("MSG_GUILDCUP_T_RESULT_TITLE_INDIVIDUAL_ACHIEVEMENT"), finalMessage, SecretaryWindow.ButtonType.OK, list,
							delegate(Dialog dialog, int result)
							{
								count++;
								if (count >= max)
								{
									if (callback != null)
									{
										callback(dialog, result);
									}
								}
							});
					}else {
						count++;
					}
				} else
				{
					count++;
				}
				yield return null;
			}
		}
		yield break;
	}
	#endregion
	#region CallAchievementListDialog

	/// <summary>
	/// アチーブメントリストダイアログを起動する
	/// </summary>
	public GameObject CallAchievementListDialog(Dialog.Callback callback)
	{
		// Opens the achievement list in the back-layer group.
		AchievementDialog dialog = CreateDialogAchievementList();
		StartDialog(CallType.AchievementList, dialog, callback);
		
		return dialog.transform.gameObject;
	}

	#endregion

	#region CallSelectWindow

	/// <summary>
	/// 選択ウィンドウを開く
	/// </summary>
	public GameObject CallSelectDialog( SelectWindowDialog.DataParam[] param, int no, SelectWindowDialog.TitleType type, SelectWindowDialog.ButtonType buttonType, Dialog.Callback callback, bool is_priority_up = false, string title = null, string sub_title = null )
	{
		// is_priority_up decides both the canvas and the mask group the window uses.
		SelectWindowDialog dialog = CreateDialogSelect( buttonType, param, no, type, is_priority_up, title, sub_title );
		StartDialog(CallType.SelectWindow, dialog, callback);
		
		return dialog.transform.gameObject;
	}

	#endregion

	#region CallDivisionDialog

	/// <summary>
	/// 所属選択を開く
	/// </summary>
	public GameObject CallDivisionDialog( Dialog.Callback callback )
	{
		DivisionSelectDialog dialog = CreateDialogDivision();
		StartDialog( CallType.Division, dialog, callback );
		
		return dialog.transform.gameObject;
	}

	#endregion

	#region CallItemBuy
	public GameObject CallItemBuyDialog( string title, string sub_title, string message, int money, int purchase_type, ItemBuyDialog.BUTTON_TYPE type, Dialog.Callback callback )
	{
		// The integer price becomes text before forwarding, so 1200 is passed as "1200".
		return CallItemBuyDialog (title, sub_title, message, money.ToString(), purchase_type, type, callback);
	}

	/// <summary>
	/// アイテム購入ウィンドウを開く
	/// </summary>
	public GameObject CallItemBuyDialog( string title, string sub_title, string message, string money, int purchase_type, ItemBuyDialog.BUTTON_TYPE type, Dialog.Callback callback )
	{
		ItemBuyDialog dialog = CreateDialogItemBuyWindow( title, sub_title, message, money, purchase_type, type );
		StartDialog( CallType.ItemBuy, dialog, callback );
		
		return dialog.transform.gameObject;
	}

	#endregion

	#region CallTrainingResultDialog

	/// <summary>
	/// 飛び込み部活結果ダイアログを開く
	/// </summary>
	public GameObject CallTrainingResultDialog( string title, string message, List<TrainingResultCommonWindow.PanelParam> param_list, Dialog.Callback callback, float? button_delay_time = null)
	{
		TrainingResultCommonWindow dialog = createDialogTrainingResultWindow( title, message, param_list, button_delay_time );
		StartDialog( CallType.TrainingResult, dialog, callback );
		
		return dialog.transform.gameObject;
	}
	#endregion

	#region CallBfbCoinBuyDialog

	/// <summary>
	/// 無料コイン以外購入ウインドウを開く
	/// </summary>
	public GameObject CallBfbCoinBuyDialog( string name, string bfb_coin_num, string free_coin_num, Dialog.Callback callback )
	{
		BfbCoinBuyDialog dialog = createDialogBfbCoinBuyWindow( name, bfb_coin_num, free_coin_num );
		StartDialog( CallType.BfbCoinBuy, dialog, callback );
		
		return dialog.transform.gameObject;
	}
	#endregion
	#region CallSearchDialog
	/// <summary>
	/// 探すウィンドウダイアログを生成する（検索ウインドウ）
	/// </summary>
	public GameObject CallSearchDialog(string title, string message, string button_text, SearchDialog.SearchTopClass param, Dialog.Callback callback, bool is_close_message=false, bool is_empty_close = true)
	{
		SearchDialog dialog = createDialogSearchWindow( title, message, button_text, param, is_close_message, is_empty_close );
		StartDialog(CallType.Search, dialog, callback);
		
		return dialog.transform.gameObject;
	}
	#endregion
	#region CallUnionLogDialog

	/// <summary>
	/// 外交ログ
	/// </summary>
	/// <param name="callback">コールバック</param>
	/// <returns>コールしたダイアログのゲームオブジェクト</returns>
	public GameObject CallUnionLogDialog( string title, List<GuildNotice> guild_data,int total_count, Dialog.Callback callback, UnionLogWindow.Callback callbackPage = null )
	{
		UnionLogWindow dialog = createDialogUnionLogWindow( title, guild_data, total_count, callbackPage );
		StartDialog(CallType.UnionLogWindow, dialog, callback);
		
		return dialog.transform.gameObject;
	}
	#endregion
	#region CallFreeOfferDialog

	/// <summary>
	/// 無料スカウトオファー
	/// </summary>
	/// <param name="callback">コールバック</param>
	/// <returns>コールしたダイアログのゲームオブジェクト</returns>
	public GameObject CallFreeOfferReadingDialog( GuildScoutUser guild_scout_data, Dialog.Callback callback )
	{
		FreeOfferReadingWindow dialog = createDialogFreeOfferReadingWindow(guild_scout_data);
		StartDialog(CallType.FreeOfferReadingWindow, dialog, callback);
		
		return dialog.transform.gameObject;
	}
	#endregion
	#region CallUnionInfoDialog

	/// <summary>
	/// 外交情報
	/// </summary>
	/// <param name="callback">コールバック</param>
	/// <returns>コールしたダイアログのゲームオブジェクト</returns>
	public GameObject CallUnionInfoDialog( UnionInfoWindow.Type type, Guild guild, GuildStatus status, Dialog.Callback callback )
	{
		UnionInfoWindow dialog = createDialogUnionInfoWindow( type, guild, status );
		StartDialog(CallType.UnionInfoWindow, dialog, callback);
		
		return dialog.transform.gameObject;
	}
	#endregion
	#region CallUnionTrophyInfoDialog

	/// <summary>
	/// トロフィー情報
	/// </summary>
	/// <param name="callback">コールバック</param>
	/// <returns>コールしたダイアログのゲームオブジェクト</returns>
	public GameObject CallUnionTrophyInfoDialog( string info, string date, Dialog.Callback callback )
	{
		UnionTrophyInfoWindow dialog = createDialogUnionTrophyInfoWindow( info, date );
		StartDialog(CallType.UnionTrophyInfoWindow, dialog, callback);
		
		return dialog.transform.gameObject;
	}
	#endregion
	#region CallUnionInvitationDialog

	/// <summary>
	/// 外交オファー
	/// </summary>
	/// <param name="callback">コールバック</param>
	/// <returns>コールしたダイアログのゲームオブジェクト</returns>
	public GameObject CallUnionInvitationDialog( UnionInvitationWindow.Type type, GuildScoutUser data, Dialog.Callback callback )
	{
		UnionInvitationWindow dialog = createDialogUnionInvitationWindow( type, data );
		StartDialog(CallType.UnionInvitationWindow, dialog, callback);
		
		return dialog.transform.gameObject;
	}
	#endregion
	#region CallUnionHumanResourceDialog

	/// <summary>
	/// 並び替え強化選手選択画面
	/// </summary>
	/// <param name="callback">コールバック</param>
	/// <returns>コールしたダイアログのゲームオブジェクト</returns>
	public GameObject CallUnionHumanResourceDialog( UnionHumanResourceWindow.Type type, Dialog.Callback callback )
	{
		UnionHumanResourceWindow dialog = createDialogUnionHumanResourceWindow( type );
		StartDialog(CallType.UnionHumanResourceWindow, dialog, callback);
		
		return dialog.transform.gameObject;
	}
	#endregion

	/// <summary>
	/// アプリダイアログ起動
	/// </summary>
	/// <param name="dialog">ダイアログのオブジェクト</param>
	/// <param name="callback">コールバック</param>
	public void CallAppliDialog(Dialog dialog, Dialog.Callback callback)
	{
		// Registers a dialog created elsewhere in the Appli slot. The caller creates and parents
		// it, and only one Appli dialog can be open at a time.
		StartDialog(CallType.Appli, dialog, callback);
	}
	#endregion
	#region public in Destroy
	
	/// <summary>
	/// アプリダイアログ終了
	/// </summary>
	public void DestroyAppliDialog()
	{
		// Destroys the dialog without invoking or clearing its stored callback, and drops one
		// modal count as a normal close would.
		int n = (int)CallType.Appli;
		if (objectDialog[n] != null)
		{
			Destroy(objectDialog[n]);
			objectDialog[n] = null;
			SubModal();
		}
	}
	
	/// <summary>
	/// 指定されたタイプダイアログ終了
	/// </summary>
	/// <param name="type">ダイアログの種類</param>
	public void DestroyDialog(CallType type)
	{
		// The stored callback is left in place. This SubModal has no IsModal guard, so it throws
		// if the count is already zero.
		if (objectDialog[(int)type] != null)
		{
			Destroy(objectDialog[(int)type]);
			objectDialog[(int)type] = null;
			SubModal();
		}
	}

	/// <summary>
	/// 全削除
	/// </summary>
	public void AllClose()
	{
		// Empties every slot and callback without invoking any callback. countModal is left
		// unchanged; UpdateModal then hides every mask whose group is now empty.
		for(int i=0; i<objectDialog.Length; i++)
		{
			if(objectDialog[i] != null)
			{
				Destroy( objectDialog[i] );
				objectDialog[i] = null;
			}
		}
		
		for(int i=0; i<callbackDialog.Length; i++)
		{
			if(callbackDialog[i] != null)
			{
				callbackDialog[i] = null;
			}
		}

		UpdateModal();
	}

	#endregion
	#region public in control

	//通信中マーク表示フラグ設定
	public void SetObjectMarkNetworkAccessActive(bool active)
	{
		// Applies the same loading-image check as UpdateNetworkAccess, but leaves the children
		// alone and does nothing when the mark is null.
		if (objectMarkNetworkAccess != null)
		{
			if(active && NowLoadingImage.Instance.IsEnable())
			{
				active = false;
			}
			objectMarkNetworkAccess.SetActive(active);
		}
	}

	//通信中マーク表示フラグ設定(通信用)
	public void SetLoadingCircleActive(bool active)
	{
		// No null or loading-image check here; UpdateNetworkAccess applies the loading-image check
		// before calling. The mark is re-centred on every call.
		GameStateManager.DeactivateChildren( objectMarkNetworkAccess, active );
		
		objectMarkNetworkAccess.SetActive(active);
		objectMarkNetworkAccess.transform.localPosition = new Vector3(0, 0, 0);
	}
	#endregion

	/// <summary>
	/// Same Close call as the tap handler in Update; does nothing when no secretary dialog is open.
	/// </summary>
	public void CloseSecretary()
	{
		if( IsExistDialog( CallType.Secretary ) )
		{
			SecretaryManager component = objectDialog[(int)CallType.Secretary].GetComponent<SecretaryManager>();
			component.Close();
		}
	}

	/// <summary>
	/// Advances a small state machine on each call. In CLOSED it shows a native Android alert when
	/// PromoCodeRedemptionReceiver reports a redemption, and moves to OPEN so that repeated calls
	/// cannot stack alerts.
	/// </summary>
	public void ShowRedeemedDialogIfNeeded ()
	{
		switch (mRedeemedDialogState)
		{
		case REDEEMED_DIALOG_STATE.CLOSED:
			if (PromoCodeRedemptionReceiver.IsRedeemed)
			{
				mRedeemedDialogState = REDEEMED_DIALOG_STATE.OPEN;

				string textTitle = TextDataManager.Change("MSG_PROMO_CODE_D_TITLE_CODE_REDEEMED");
				string textMessage = TextDataManager.Change("MSG_PROMO_CODE_D_ENTER_SHOP_AND_CHOOSE_BFB_COIN_TAB_TO_RECEIVE_THE_COINS");
				string textButton = TextDataManager.Change("MSG_COMMON_B_OK");

				NativeUtility.ShowAlertDialog(delegate(AndroidJavaObject builder)
				{
					// The builder setters return the builder, which lets the three Java calls be
					// chained.
					builder.Call<AndroidJavaObject>("setTitle", textTitle)
						.Call<AndroidJavaObject>("setMessage", textMessage)
						.Call<AndroidJavaObject>("setPositiveButton", textButton, new NativeUtility.OnClickListener(delegate(AndroidJavaObject dialog, int which)
						{
							// A press that arrives while paused leads to CLOSING: the next call
							// only returns to CLOSED, and an alert can appear again on the call
							// after that if IsRedeemed is still true.
							mRedeemedDialogState = mIsPaused ? REDEEMED_DIALOG_STATE.CLOSING : REDEEMED_DIALOG_STATE.CLOSED;
						}));
				}, false);
			}
			break;

		case REDEEMED_DIALOG_STATE.CLOSING:
			mRedeemedDialogState = REDEEMED_DIALOG_STATE.CLOSED;
			break;

		// Stays OPEN until the button handler changes the state; nothing else in this method
		// leaves OPEN.
		case REDEEMED_DIALOG_STATE.OPEN:
			break;
		}
	}
}
