/*
 * Drives Google Play in-app purchases through one persistent MonoBehaviour that callers reach via
 * GetInstance. Initialize builds product IDs from the user's shop item list and starts a coroutine
 * that sets up billing, prepares products and hooks the store's transaction events. StartPurchase
 * only records a request. Update later turns that request into a payload message on the message
 * queue, and the server's reply starts the store payment. The store events then update shared
 * flags, the error type and the status code, and a bought receipt is sent to the server before the
 * transaction is finished. Callers poll IsExecute, GetError, GetStatusCode and GetAdditions for
 * the outcome.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using Network;
using Miladex.Bfb.InAppPurchase;

public class InAppPurchaseManager : MonoBehaviour
{
	public static string TEST_KEY;

	public static string PROD_KEY = null;

	//-------------------------------------------------------------------
	// DEFINE
	//-------------------------------------------------------------------
	public enum ERROR_TYPE
	{
		E_OK					= 0,

		// エラーコード
		E_CREATE_PRODUCT_IDS	= 1000,
		/// <summary>
		/// Set both when StartPurchase is called while a request is still pending and when the
		/// store payment request reports an error.
		/// </summary>
		E_CREATE_API			= 1001,
		E_CREATE_PAYLOAD		= 1002,
		E_PURCHASE_MONEY		= 1003,
		E_PURCHASE_MONEY_RESULT = 1004,
		E_PURCHASE_FAILED 		= 1005,
		E_PURCHASE_DEFERRED		= 1006,
		E_RECOVERY				= 1007,
		E_UNKNOWN				= 1008,
	}

	/// <summary>
	/// Mirrors the plugin's recovery states; ERROR stands for any plugin value outside the four
	/// that are mapped.
	/// </summary>
	public enum RecoveryState
	{
		NONE,
		RUNNING,
		DONE,
		NOTHING,
		ERROR,
	}

	private string[]				    mProductIDs                 = null;
	private IapShopItemData[]		    mProductDataArray	        = null;

	/// <summary>
	/// Holds a shop item id, matched against IapShopItemData.id rather than the product ID string.
	/// </summary>
	private int					        mSelectId				    = 0;
	/// <summary>
	/// Set by StartPurchase and cleared by Update once it has handled the request;
	/// mRunningBuyProcess stays true until a store event or server reply ends the purchase.
	/// </summary>
	private bool				        mRequestIapProcess			= false;
	private bool				        mRunningBuyProcess			= false;
    /// <summary>
    /// Server status of the last payload or purchase reply; 0 means none, and GetErrorString then
    /// falls back to mErrorType.
    /// </summary>
    private int                         mStatusCode                 = 0;
	private ERROR_TYPE                  mErrorType                  = ERROR_TYPE.E_OK;

    private Network.MessageQueue	    mApiMessageQueue		    = null;
	/// <summary>
	/// WaitInitialize yields on this coroutine before it sets mIsInitialized.
	/// </summary>
	private static Coroutine		    mIapInitializer             = null;
	private bool					    mIsInitialized			    = false;
    private List<IapShopItemAddition>   mIapShopItemAdditions       = null;

    private static InAppPurchaseManager mInstance = null;
	/// <summary>
	/// Billing setup must finish before product events are enabled and products are prepared, and
	/// transaction handlers are hooked only after that.
	/// </summary>
	private IEnumerator InitIap(IEnumerable<string> productIDs)
	{
		var publicKey = "YOUR_GOOGLE_PLAY_PUBLIC_KEY";
		yield return StartCoroutine(AndroidGooglePlayIapManager.InitInAppBillingAndWaitForDone(publicKey));

		IapManager.Instance.EnableProductEvents();

		IapManager.Instance.PrepareProducts(productIDs);

	    this.InitializeTransactionEvent();
	}

    public void InitializeTransactionEvent()
    {
        // The queue is created once and survives scene loads; FinalizeTransactionEvent stops it,
        // destroys it and sets it back to null.
        if (mApiMessageQueue == null) { 
		    mApiMessageQueue = new GameObject("MessageQueue").AddComponent<MessageQueue>();
		    DontDestroyOnLoad(mApiMessageQueue.gameObject);
		    mApiMessageQueue.Run();
        }

        // Guarding on EnabledTransactionEvents keeps the handlers from being added twice when
        // Initialize runs again.
        if (IapManager.Instance.EnabledTransactionEvents == false) {
			IapManager.Instance.Purchased       += OnPurchased;
            IapManager.Instance.PurchaseFailed  += OnPurchaseFailed;
            IapManager.Instance.PurchaseDeferred+= OnPurchaseDeferred;
            IapManager.Instance.EnableTransactionEvents ();
        }
    }

    public void FinalizeTransactionEvent()
    {
        if (mApiMessageQueue != null) { 
		    mApiMessageQueue.Stop();
		    Destroy(mApiMessageQueue.gameObject);
            mApiMessageQueue = null;
        }
        if (IapManager.Instance.EnabledTransactionEvents) {
            var manager = IapManager.Instance;
            // Events are disabled before the handlers are removed.
            manager.DisableTransactionEvents ();
            manager.Purchased       -= OnPurchased;
            manager.PurchaseFailed  -= OnPurchaseFailed;
            manager.PurchaseDeferred-= OnPurchaseDeferred;
        }
    }

	public bool CanMakePayments()
	{
		return IapManager.Instance.CanMakePayments();
	}

	/// <summary>
	/// Returns true as soon as the setup coroutine starts, not when it finishes; mIsInitialized
	/// turns true later through WaitInitialize. Existing product lists are reused, and otherwise
	/// CreateProductIDs builds them, with false and E_CREATE_PRODUCT_IDS when that fails.
	/// </summary>
	public bool Initialize()
	{
		mIsInitialized = false;

		// 登録済みなら再度生成する必要はない
		if (mProductIDs != null &&
			mProductDataArray != null)
		{
			mIapInitializer = StartCoroutine(InitIap(mProductIDs));
			StartCoroutine(WaitInitialize());
			return true;
		}

		if (CreateProductIDs())
		{
			if (mProductIDs != null &&
				mProductIDs.Length > 0)
			{
				mIapInitializer = StartCoroutine(InitIap(mProductIDs));
				StartCoroutine(WaitInitialize());
				return true;
			}

			mErrorType = ERROR_TYPE.E_CREATE_PRODUCT_IDS;
		}

		return false;
	}

	IEnumerator WaitInitialize()
	{
		yield return mIapInitializer;
		mIsInitialized = true;
	}

	public void Finish()
	{
		StartCoroutine(finish());
	}

	/// <summary>
	/// Waits for setup to complete so teardown never runs while InitIap is still hooking events; if
	/// initialization never completes, this coroutine keeps waiting.
	/// </summary>
	IEnumerator finish()
	{
		while (mIsInitialized == false)
		{
			yield return null;
		}

		FinalizeTransactionEvent();

		IapManager.Instance.DisableProductEvents();

		mIsInitialized = false;
	}

	public void StartRecovery()
	{
		StartCoroutine(startRecovery());
	}

	IEnumerator startRecovery()
	{
		// The recovery methods require IapManager.Instance to be an AndroidGooglePlayIapManager.
		var plugin = IapManager.Instance as AndroidGooglePlayIapManager;
		
		// Recovery is started on the plugin before initialization has finished; only the wait for
		// products comes after it.
		plugin.InitRecovery ();
		
		while (mIsInitialized == false)
		{
			yield return null;
		}

		//Waiting product callbacks
		yield return StartCoroutine(plugin.WaitForProducts(delegate {	
			mErrorType = ERROR_TYPE.E_RECOVERY;
		}));

		// The delegate sets E_RECOVERY, and mErrorType is not reset here, so the redeemed flag is
		// cleared only when neither this nor an earlier step left an error.
		if(mErrorType == ERROR_TYPE.E_OK)
		{
			PromoCodeRedemptionReceiver.SetRedeemed(false);
		}
	}

	public void FinishRecovery()
	{
		var plugin = IapManager.Instance as AndroidGooglePlayIapManager;
		plugin.FinishRecovery();
	}

	public RecoveryState GetRecoveryState()
	{
		var plugin = IapManager.Instance as AndroidGooglePlayIapManager;
		switch (plugin.GetRecoveryState())
		{
		case AndroidGooglePlayIapManager.RecoveryState.NONE:
			return RecoveryState.NONE;
		case AndroidGooglePlayIapManager.RecoveryState.RUNNING:
			return RecoveryState.RUNNING;
		case AndroidGooglePlayIapManager.RecoveryState.DONE:
			return RecoveryState.DONE;
		case AndroidGooglePlayIapManager.RecoveryState.NOTHING:
			return RecoveryState.NOTHING;
		default:
			return RecoveryState.ERROR;
		}
	}

	/// <summary>
	/// True only while the plugin reports RUNNING.
	/// </summary>
	public bool IsRecovery()
	{
		switch (GetRecoveryState())
		{
		case RecoveryState.NONE:
		case RecoveryState.DONE:
		case RecoveryState.NOTHING:
		case RecoveryState.ERROR:
			return false;
		default:
			return true;
		}
	}

	public bool CreateProductIDs()
    {
		// IAPリストの作成 : ショップシステムにセット
        var userData = GameStateManager.mUserData.mValue;
		if (userData != null)
		{
			// If there is no user data, mProductDataArray keeps whatever it held before this call.
			mProductDataArray = IapShopItemDataManager.MakeList(2 /* goole */, userData.division_id);
        }
        if (mProductDataArray == null ||
			mProductDataArray.Length <= 0)
		{
			mErrorType = ERROR_TYPE.E_CREATE_PRODUCT_IDS;
            return false;
        }

		// IDs are copied index by index from product_type, so mProductIDs[i] belongs to
		// mProductDataArray[i].
		mProductIDs = new string[mProductDataArray.Length];
		for (int i = 0; i < mProductDataArray.Length; i++)
		{
			mProductIDs[i] = mProductDataArray[i].product_type;
		}
        return true;
    }

	/// <summary>
	/// Returns true in both branches because mRequestIapProcess is true either way. A call made
	/// while a request is pending keeps the first id and only sets E_CREATE_API.
	/// </summary>
	public bool StartPurchase(int id)
	{
		if (mRequestIapProcess == false)
		{
			mSelectId				= id;
			mRequestIapProcess		= true;
            mRunningBuyProcess      = true;

			mErrorType              = ERROR_TYPE.E_OK;
            mStatusCode             = 0;
		}
        else
        {
            mErrorType = ERROR_TYPE.E_CREATE_API;
        }
		return mRequestIapProcess;
	}

    /// <summary>
    /// Runs each frame but acts only after initialization, with events enabled and a request
    /// pending. Every check that fails before the message is queued clears both flags and sets
    /// E_UNKNOWN.
    /// </summary>
    public void Update()
	{
		if (mIsInitialized == false)
		{
			return;
		}

		if (IapManager.Instance.EnabledTransactionEvents == false)
		{
			return;
		}

		if (mRequestIapProcess == false)
		{
			return;
		}

		if (mProductDataArray == null)
		{
			mRequestIapProcess	= false;
			mRunningBuyProcess	= false;
			
			mErrorType			= ERROR_TYPE.E_UNKNOWN;
			return;
		}

		IapShopItemData itemData = null;
		// The loop does not break, so with duplicate ids the last match is used.
		for (int i = 0; i < mProductDataArray.Length; i ++)
		{
			if (mProductDataArray[i].id == mSelectId)
			{
				itemData = mProductDataArray[i];
			}
		}

		if (itemData == null)
		{
			mRequestIapProcess	= false;
			mRunningBuyProcess	= false;

			mErrorType			= ERROR_TYPE.E_UNKNOWN;
			return;
		}

		if (IapManager.Instance.CanMakePayments() == false)
		{
			mRequestIapProcess	= false;
			mRunningBuyProcess	= false;
			
			mErrorType			= ERROR_TYPE.E_UNKNOWN;
			return;
		}

        var strProductId = itemData.product_type;
        var quantity     = 1;
        var requestData  = (byte[])null;
        var appUsername  = (string)null;

        var onError      = (IapManager.IapErrorCallback)((error) => { 
            mRunningBuyProcess  = false; 
            mErrorType          = ERROR_TYPE.E_CREATE_API; });
        // On a successful reply the payload string becomes the request bytes, and the coroutine
        // waits for products and then asks the store for one unit of the product.
        var callback     = (Core.NetworkMessage.MessageCallback)((Core.NetworkMessage message) => {
            var createPayloadMessage = (message as Network.MessageCreatePayload);
            mStatusCode = (int)createPayloadMessage.Status;
            if (createPayloadMessage.IsSuccess == false)
            {
                return false;
            }
            requestData = Miladex.Bfb.InAppPurchase.IapManager.BytesFromString(createPayloadMessage.mPayload);
            StartCoroutine(Miladex.Bfb.InAppPurchase.IapManager.Instance.WaitForProductsAndRequestPayment(strProductId, quantity, appUsername, requestData, onError));
            return true;
        });

        var apiMessage = new MessageCreatePayload(callback, itemData.id );
        if (apiMessage != null)
		{
			mApiMessageQueue.Enqueue(apiMessage);
		}
		else
		{
			mErrorType = ERROR_TYPE.E_CREATE_PAYLOAD;
		}

		// Cleared whatever the outcome, so a request is sent only once; mRunningBuyProcess tracks
		// the purchase from here on.
		mRequestIapProcess = false;
    }

    /// <summary>
    /// Asks the store for the receipt, sends it with the signed purchase JSON to the server, and
    /// finishes the store transaction only when the server accepts it or answers ALREADY_PURCHASED.
    /// </summary>
    public void OnPurchased(object sender, IapManager.PurchasedEventArgs e)
    {
        // 復帰中か？
        var isInRecovery = (e.FinalErrorCallback != IapManager.DoNothing);
        var callback = (Core.NetworkMessage.MessageCallback)((Core.NetworkMessage message) => {
            mIapShopItemAdditions = null;

            var purchase = (message as Network.MessagePurchaseMoneyGoogleplay);
            mIapShopItemAdditions = purchase.mIapShopItemAdditions;
            if (purchase.IsSuccess || purchase.Status == StatusCode.ALREADY_PURCHASED)
            {
                // Finishing the transaction passes its result on to the event's
                // FinalErrorCallback.
                var finishedCallback = new IapManager.TransactionFinishedCallback((transactionId, error) => {
                    e.FinalErrorCallback(error);
                });
                var ret = IapManager.Instance.FinishTransaction(e.TransactionID, finishedCallback);
                if (ret == IapManager.IapError.None)
                {
                    mRunningBuyProcess = false;
                }
            }
            else
            {
                mErrorType = ERROR_TYPE.E_PURCHASE_MONEY;
                // リカバリー中に課金が完了した場合
                if (isInRecovery)
                {
                    e.FinalErrorCallback(IapManager.IapError.InternalError);
                }
            }
            // Cleared on every reply, whatever the outcome.
            mRunningBuyProcess  = false;
            mStatusCode         = (int)purchase.Status;
            return true;
        });

        var receiptCallback = new IapManager.ReceiptRefreshedCallback((transactionID, shouldUseAppReceipt, appReceipt, error) => {
            var TransactionReceipt = shouldUseAppReceipt ? appReceipt : e.TransactionReceipt;
            // The check uses the receipt chosen by shouldUseAppReceipt, but signedData below is
            // always built from e.TransactionReceipt.
            var isError = ((TransactionReceipt == null) || string.IsNullOrEmpty(transactionID) || string.IsNullOrEmpty(e.ProductID));
            if (isError)
            {
                FinishErrorTransaction(e);
                mRunningBuyProcess  = false;

                mErrorType          = ERROR_TYPE.E_UNKNOWN;
                // リカバリー中に課金が完了した場合
                if (isInRecovery)
                {
                    e.FinalErrorCallback(IapManager.IapError.InternalError);
                }
                return;
            }

            string signedData = IapManager.StringFromBytes(e.TransactionReceipt);

            var apiMessage = new Network.MessagePurchaseMoneyGoogleplay(callback, signedData, e.SignedPurchaseJson);
            if (apiMessage != null)
            {
                mApiMessageQueue.Enqueue(apiMessage);
            }
            else
            {
                mErrorType = ERROR_TYPE.E_PURCHASE_MONEY;
            }
        });
        IapManager.Instance.RequestReceipt(e.TransactionID, receiptCallback);
    }

    /// <summary>
    /// With a transaction ID, the transaction is finished through the store and the callback
    /// reports the result. Without one, the callback runs directly with PurchaseFailed so that
    /// FinalErrorCallback still fires.
    /// </summary>
    protected void FinishErrorTransaction(IapManager.PaymentTransactionEventArgs e)
    {
        var finishedCallback = new IapManager.TransactionFinishedCallback((transactionId, error) => {
            e.FinalErrorCallback(error);
        });
        if (string.IsNullOrEmpty(e.TransactionID) == false)
        {
            var ret = IapManager.Instance.FinishTransaction(e.TransactionID, finishedCallback);
            if (ret != IapManager.IapError.None)
            {
                mErrorType = ERROR_TYPE.E_UNKNOWN;
            }
        }
        else
        {
            finishedCallback(e.TransactionID, IapManager.IapError.PurchaseFailed);
            mErrorType = ERROR_TYPE.E_UNKNOWN;
        }
    }

    public void OnPurchaseFailed(object sender, IapManager.PurchaseFailedEventArgs e)
    {
        mRunningBuyProcess  = false;
        mErrorType          = ERROR_TYPE.E_PURCHASE_FAILED;
    
        FinishErrorTransaction(e);
    }

    /// <summary>
    /// Reports PurchaseDeferred at once, and no transaction is finished here.
    /// </summary>
    public void OnPurchaseDeferred(object sender, IapManager.PurchaseDeferredEventArgs e)
    {
        var error = IapManager.IapError.PurchaseDeferred;
        e.FinalErrorCallback(error);

        mRunningBuyProcess  = false;
        mErrorType          = ERROR_TYPE.E_PURCHASE_DEFERRED;
    }

    public List<IapShopItemAddition> GetAdditions()
    {
        return mIapShopItemAdditions;
    }

	//-------------------------------------------------------------------

    /// <summary>
    /// 課金処理実行中かどうか
    /// </summary>
    /// <returns>処理状態</returns>
	public bool IsExecute()
	{
		if (mRequestIapProcess)
		{
			return true;
		}

		if (mRunningBuyProcess)
		{
			return true;
		}
		return false;
	}

	public ERROR_TYPE GetError()
	{
		return mErrorType;
	}

    public int GetStatusCode()
    {
        return mStatusCode;
    }

    public void ResetStatusCode()
    {
        mStatusCode = 0;
    }

    /// <summary>
    /// Example: status 0 and E_PURCHASE_FAILED give MSG_ERROR_89 formatted with 1005. A nonzero
    /// server status, such as one from a failed purchase reply, is used in place of the error type.
    /// </summary>
    public string GetErrorString()
    {
		string msg = TextDataManager.Change("MSG_ERROR_89");
        if (mStatusCode != 0) { 
            return  string.Format(msg, mStatusCode);
        } else { 
            return  string.Format(msg, (int)mErrorType);
        }
    }

    /// <summary>
    /// Always GooglePlay.
    /// </summary>
    public static IapShopItemData.Target mTarget
    {
        get {
                var target = IapShopItemData.Target.GooglePlay;
		    return      target;
        }
    }

    /// <summary>
    /// Creates the named GameObject on first use; Awake then keeps it across scene loads.
    /// </summary>
    public static InAppPurchaseManager GetInstance()
	{
		if (mInstance == null)
		{
			GameObject obj = new GameObject();
			mInstance = obj.AddComponent<InAppPurchaseManager>();
			obj.name = "InAppPurchaseManager";
		}
		return mInstance;
	}
	
	void Awake()
	{
		DontDestroyOnLoad(this);
		CommonObject.Instance.Attach (gameObject);
	}

	void Start()
	{
		IapManager manager = IapManager.Instance;
	}

	/// <summary>
	/// Clears the static reference only if it points to this component.
	/// </summary>
	void OnDestroy()
	{
		if (mInstance == this)
		{
			mInstance = null;
		}
	}

	/// <summary>
	/// Destroys the component, not its GameObject; OnDestroy then clears mInstance.
	/// </summary>
	void OnApplicationQuit()
	{
		if (mInstance != null)
		{
			Destroy(mInstance);
		}
	}

}
