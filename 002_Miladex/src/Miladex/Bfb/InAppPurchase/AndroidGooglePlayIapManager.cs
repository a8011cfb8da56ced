/*
 * Adapts Google Play in-app billing, through the Prime31 plugin's static GoogleIAB calls and
 * GoogleIABManager events, to the shared IapManager interface. A coroutine first waits on the
 * billing-support events. EnableProductEvents and EnableTransactionEvents then subscribe to the
 * inventory and purchase events and can start an inventory query, whose result fills Skus and
 * Purchases and moves State. The WaitForProducts coroutines wait on State and can replay purchases
 * the user already owns through the purchase-succeeded path as a recovery pass. They then either
 * report an error or launch a purchase. FinishTransaction consumes a purchase by token and reports
 * back through a pair of consume handlers, while m_recoveryState exposes how the recovery pass
 * ended.
 */
using UnityEngine;

using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;

namespace Miladex.Bfb.InAppPurchase
{
	/// <summary>
	/// Is created through the internal constructor and is reached by the static helpers by casting
	/// the shared Instance, so those helpers throw InvalidCastException if Instance is another
	/// IapManager.
	/// </summary>
	public class AndroidGooglePlayIapManager : IapManager {
    /// <summary>
    /// These flags guard the Enable and Disable methods so each event handler is added at most once
    /// and removed only if it was added.
    /// </summary>
    private bool _EnabledProductEvents;
    private bool _EnabledTransactionEvents;
    private bool _EnabledReceiptEvents;

		/// <summary>
		/// FinishTransaction sets this pair and the handlers clear it after they fire, so each
		/// lambda can unsubscribe itself and its partner from the consume events.
		/// </summary>
		private Action<Prime31.GooglePurchase> ConsumeSucceededCallback;
		private Action<string> ConsumeFailedCallback;

    /// <summary>
    /// Holds the Android package name followed by a dot, as read in the constructor.
    /// </summary>
    protected string _ProductPrefix;
    protected IEnumerable<string> ProductIDs;
    /// <summary>
    /// The support wait loop polls BillingSupportConfirmed, and CanMakePayments returns
    /// BillingSupported.
    /// </summary>
    protected bool BillingSupportConfirmed;
    protected bool BillingSupported;

    /// <summary>
    /// Receiving means a queryInventory call is pending, and Available and FailedToReceive record
    /// its outcome; Null means no query has run since the cache was cleared.
    /// </summary>
    protected enum InventoryState {
      Null,
      Receiving,
      Available,
      FailedToReceive
    };
    protected InventoryState State;
    /// <summary>
    /// Skus and Purchases are null until an inventory query succeeds, and again after a failed
    /// query or a Disable call.
    /// </summary>
    protected List<Prime31.GoogleSkuInfo> Skus;
    /// <summary>
    /// Holds owned purchases from the last inventory. A successful purchase replaces the entry that
    /// has the same productId, and FinishTransaction removes entries by token.
    /// </summary>
    protected List<Prime31.GooglePurchase> Purchases;

    public enum RecoveryState
    {
        NONE,
        RUNNING,
        DONE,
        NOTHING,
        ERROR,
    }
    /// <summary>
    /// InitRecovery sets RUNNING. The wait coroutine can change it to NOTHING on an empty first
    /// inventory, or at its end to DONE or ERROR if it is still RUNNING. FinishRecovery resets it
    /// to NONE.
    /// </summary>
    private RecoveryState m_recoveryState;

    /// <summary>
    /// Reads the package name through JNI from the current Unity activity, and the using blocks
    /// dispose each Java reference. It then creates the plugin manager instance that raises the
    /// billing events.
    /// </summary>
    internal AndroidGooglePlayIapManager() {
        using (AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass ("com.unity3d.player.UnityPlayer")) {
            using (AndroidJavaObject activity = cls_UnityPlayer.GetStatic<AndroidJavaObject> ("currentActivity")) {
                using (AndroidJavaObject appinfo = activity.Call<AndroidJavaObject> ("getApplicationInfo")) {
                    this._ProductPrefix = appinfo.Get<string> ("packageName") + ".";
                }
            }
        }
        Prime31.GoogleIABManager.createInstance();
    }

    public void InitRecovery()
    {
        m_recoveryState = RecoveryState.RUNNING;
    }
    public void FinishRecovery()
    {
        m_recoveryState = RecoveryState.NONE;
    }
    public RecoveryState GetRecoveryState()
    {
        return m_recoveryState;
    }

    /// <summary>
    /// Only entries in the Purchased state are listed here, while the recovery check below also
    /// counts Refunded ones. Before any inventory has arrived, the result is an empty array.
    /// </summary>
    public string[] UnconsumedPurchases {
      get {
        if (Purchases != null) {
          return Purchases.Where(p => p.purchaseState == Prime31.GooglePurchase.GooglePurchaseState.Purchased).Select(p => p.productId).ToArray();
        }
        return new string[]{};
      }
    }

		public static IEnumerator InitInAppBillingAndWaitForDone(string publicKey) {
			var obj = (AndroidGooglePlayIapManager)Instance;
			return obj.InitInAppBillingAndWaitForDoneInternal(publicKey);
		}

    /// <summary>
    /// Yields one frame at a time until either support handler sets BillingSupportConfirmed, then
    /// unsubscribes both handlers so a later call does not add them twice.
    /// </summary>
    internal virtual IEnumerator InitInAppBillingAndWaitForDoneInternal(string publicKey) {
      Prime31.GoogleIAB.init(publicKey);

      BillingSupportConfirmed = false;
      BillingSupported = false;

      Prime31.GoogleIABManager.billingSupportedEvent += this.OnDidReceiveBillingSupported;
      Prime31.GoogleIABManager.billingNotSupportedEvent += this.OnDidReceiveBillingNotSupported;

      while (!BillingSupportConfirmed) { yield return null; }
      
      Prime31.GoogleIABManager.billingSupportedEvent -= this.OnDidReceiveBillingSupported;
      Prime31.GoogleIABManager.billingNotSupportedEvent -= this.OnDidReceiveBillingNotSupported;
		}

    public static void Finish() {
			var obj = (AndroidGooglePlayIapManager)Instance;
      Prime31.GoogleIAB.unbindService();
		}

		protected void OnDidReceiveBillingSupported() {
      this.BillingSupportConfirmed = true;
      this.BillingSupported = true;
    }

    /// <summary>
    /// Both handlers set BillingSupportConfirmed, so the wait ends whichever event arrives, and
    /// only BillingSupported tells the two outcomes apart.
    /// </summary>
    protected void OnDidReceiveBillingNotSupported(string error) {
      Debug.Log("OnDidReceiveBillingNotSupported: " + error);
      this.BillingSupportConfirmed = true;
      this.BillingSupported = false;
    }

    public override string ProductPrefix {
      get {
        return this._ProductPrefix;
      }
    }

    public override bool EnabledProductEvents {
      get {
        return this._EnabledProductEvents;
      }
    }

    public override bool EnabledTransactionEvents {
      get {
        return this._EnabledTransactionEvents;
      }
    }

    /// <summary>
    /// Clears the cached inventory and product IDs so a later wait cannot act on data from an
    /// earlier session.
    /// </summary>
    public override void EnableProductEvents() {
      Debug.Log("EnableProductEvents: _EnabledProductEvents = " + this._EnabledProductEvents);
      if (!this._EnabledProductEvents) {
        this.State = InventoryState.Null;
        this.Skus = null;
        this.Purchases = null;
        this.ProductIDs = null;
        Prime31.GoogleIABManager.queryInventorySucceededEvent += this.OnDidQueryInventorySucceeded;
        Prime31.GoogleIABManager.queryInventoryFailedEvent += this.OnDidQueryInventoryFailed;
        this._EnabledProductEvents = true;
      }
    }

    public override void DisableProductEvents() {
      Debug.Log("DisableProductEvents: _EnabledProductEvents = " + this._EnabledProductEvents);
      if (this._EnabledProductEvents) {
        Prime31.GoogleIABManager.queryInventorySucceededEvent -= this.OnDidQueryInventorySucceeded;
        Prime31.GoogleIABManager.queryInventoryFailedEvent -= this.OnDidQueryInventoryFailed;
        this.State = InventoryState.Null;
        this.Skus = null;
        this.Purchases = null;
        this.ProductIDs = null;
        this._EnabledProductEvents = false;
      }
    }

    /// <summary>
    /// Re-queries with the stored IDs unless a query is already pending. Right after
    /// EnableProductEvents, ProductIDs is null, so PrepareProducts only stores null and State stays
    /// as it was.
    /// </summary>
    public override void EnableTransactionEvents() {
      Debug.Log("EnableTransactionEvents: _EnabledTransactionEvents = " + this._EnabledTransactionEvents);
      if (!this._EnabledTransactionEvents) {
        Prime31.GoogleIABManager.purchaseSucceededEvent += this.OnDidPurchaseSucceeded;
        Prime31.GoogleIABManager.purchaseFailedEvent += this.OnDidPurchaseFailed;

        if (this.State != InventoryState.Receiving) {
          this.PrepareProducts(this.ProductIDs);
        }

        this._EnabledTransactionEvents = true;
      }
    }

    public override void DisableTransactionEvents() {
      Debug.Log("DisableTransactionEvents: _EnabledTransactionEvents = " + this._EnabledTransactionEvents);
      if (this._EnabledTransactionEvents) {
        Prime31.GoogleIABManager.purchaseSucceededEvent -= this.OnDidPurchaseSucceeded;
        Prime31.GoogleIABManager.purchaseFailedEvent -= this.OnDidPurchaseFailed;
        this._EnabledTransactionEvents = false;
      }
    }

    public override bool CanMakePayments() {
      return this.BillingSupported;
    }

    /// <summary>
    /// A null list is stored and nothing is queried. For {"a","b"}, State becomes Receiving,
    /// Purchases is cleared and queryInventory(["a","b"]) runs, and State stays Receiving until one
    /// of the inventory handlers fires.
    /// </summary>
    public override void PrepareProducts(IEnumerable<string> productIDs) {
      Debug.Log("PrepareProducts: ");
      this.ProductIDs = productIDs;
      if (this.ProductIDs != null) {
        Debug.Log("PrepareProducts: productIDs = " + string.Join(", ", productIDs.Select(x => x.ToString()).ToArray()));
        this.State = InventoryState.Receiving;
        this.Purchases = null;
        Prime31.GoogleIAB.queryInventory(this.ProductIDs.ToArray());
      }
    }

		/// <summary>
		/// Passes without_recovery as true, so the wait returns after the first inventory without
		/// replaying owned purchases.
		/// </summary>
		public IEnumerator WaitForProductsWithoutRecovery(IapErrorCallback onError) {
      Debug.Log("WaitForProductsWithoutRecovery:");
			bool without_recovery = true;
      return WaitForProductsAndRequestPaymentInternal(null, 1, null, null, onError, without_recovery);
    }

		public override IEnumerator WaitForProducts(IapErrorCallback onError) {
      Debug.Log("WaitForProducts:");
			bool without_recovery = false;
      return WaitForProductsAndRequestPaymentInternal(null, 1, null, null, onError, without_recovery);
    }

		public override IEnumerator WaitForProductsAndRequestPayment(string productID, int quantity, string applicationUsername, byte[] requestData, IapErrorCallback onError) {
      Debug.Log("WaitForProductsAndRequestPayment:");
			bool without_recovery = false;
      return WaitForProductsAndRequestPaymentInternal(productID, quantity, applicationUsername, requestData, onError, without_recovery);
		}

		/// <summary>
		/// Runs at most two passes. Pass 0 waits for inventory and replays each owned Purchased or
		/// Refunded purchase, then re-queries; pass 1 waits for that re-query and always stops at
		/// the i &gt; 0 check. Example: one owned purchase is replayed and consumed, the re-query
		/// returns none, and pass 1 stops with hasUnconsumedProducts false, so no error is reported
		/// if State is Available.
		/// </summary>
		protected virtual IEnumerator WaitForProductsAndRequestPaymentInternal(string productID, int quantity, string applicationUsername, byte[] requestData, IapErrorCallback onError, bool without_recovery = false) {
      Debug.Log("WaitForProductsAndRequestPaymentInternal:");

      bool isPaymentReq = (productID != null);
			bool hasUnconsumedProducts = false;
      IapError recoveryErr = IapError.None;
      
      for (int i = 0; i < 2; ++i) {
        if (!CanMakePayments()) {
          Debug.Log("WaitForProductsAndRequestPaymentInternal: CanMakePayments() = false");
          recoveryErr = IapError.ClientInvalid;
          break;
        }
        // Retries a query that failed earlier once in each pass before waiting.
        if (this.State == InventoryState.FailedToReceive) {
          Debug.Log("WaitForProductsAndRequestPaymentInternal: State = " + this.State);
          this.PrepareProducts(this.ProductIDs);
        }
        while(this.State == InventoryState.Receiving) {
          Debug.Log("WaitForProductsAndRequestPaymentInternal: State = " + this.State);
          yield return null;
        }
        // A query that fails again ends the loop with State not Available, which becomes
        // IapError.Unknown below.
        if (this.State == InventoryState.FailedToReceive) {
          break;
        }
        Debug.Log(String.Format("WaitForProductsAndRequestPaymentInternal: Purchases.Count = {0}, Purchases = {1}", Purchases.Count, Purchases.ToString()));
        
				if (without_recovery) {
          Debug.Log("WaitForProductsAndRequestPaymentInternal: recovery omitted");
          break;
				}
				// NOTHING is set only on the first pass, when inventory is empty and recovery is
				// running, and the final update then leaves it alone because the state is no
				// longer RUNNING.
				if (i == 0 && Purchases.Count == 0 && m_recoveryState == RecoveryState.RUNNING) {
					m_recoveryState = RecoveryState.NOTHING;
				}
        // If this is still true on pass 1, the final result is Unknown even though the loop stops.
        hasUnconsumedProducts = Purchases.Any(p => p.purchaseState == Prime31.GooglePurchase.GooglePurchaseState.Purchased
                                                || p.purchaseState == Prime31.GooglePurchase.GooglePurchaseState.Refunded);
        if ((i > 0) || !hasUnconsumedProducts) {
          Debug.Log("WaitForProductsAndRequestPaymentInternal: recovery skipped");
          break;
        }
        Debug.Log("WaitForProductsAndRequestPaymentInternal: recovery started");

				// Keeps the first purchase for each token, and iterates a copied array because the
				// replay path changes Purchases through RemoveAll, Add and RemoveAt while the loop
				// runs.
				var purchases_snapshot = Purchases.GroupBy (p => p.purchaseToken).Select (Enumerable.First).ToArray ();
				foreach (var p in purchases_snapshot) {
					Debug.Log("WaitForProductsAndRequestPaymentInternal: remaining purchase = " + p);
					// Invalid marks that no answer has come yet. The coroutine yields until
					// errCallback overwrites it, either through FinalErrorCallback or through the
					// refund path. None and PaymentCancelled let the next purchase run, and any
					// other error stops the replay and is kept in recoveryErr.
					IapError finalErr = IapError.Invalid;
					IapErrorCallback errCallback = (userSuppliedErr) => {
						finalErr = userSuppliedErr;
					};
					OnDidPurchaseSucceededWithErrorCallback(p, errCallback);
					while(finalErr == IapError.Invalid) { yield return null; }
					if((finalErr != IapError.None) && (finalErr != IapError.PaymentCancelled)) {
						recoveryErr = finalErr;
						break;
					}
				} // end foreach (var p in purchases_snapshot)

				Debug.Log("WaitForProductsAndRequestPaymentInternal: recovery done. recoveryErr = " + recoveryErr);
        // Re-queries so pass 1 judges the inventory as it is after consumption.
        this.PrepareProducts(this.ProductIDs);
			} // end for (int i = 0; i < 2; ++i)

      IapError error = IapError.None;
      // Checks are applied in order. An inventory that is not ready, purchases still left over or
      // a recovery error give Unknown; next, any quantity other than 1 gives PaymentInvalid; only
      // after both is a purchase launched. The purchase outcome arrives later through the purchase
      // events, not through this coroutine.
      if ((this.State != InventoryState.Available) || hasUnconsumedProducts || (recoveryErr != IapError.None)) {
        error = IapError.Unknown;
      } else if (quantity != 1) {
        error = IapError.PaymentInvalid;
      } else if (isPaymentReq) {
        // The request bytes travel as the developer payload string, and
        // OnDidPurchaseSucceededWithErrorCallback turns it back into RequestData with
        // BytesFromString.
        string requestDataString = IapManager.StringFromBytes(requestData);
        Debug.Log(String.Format("WaitForProductsAndRequestPaymentInternal: GoogleIAB.purchaseProduct({0}, {1})", productID, requestDataString));
        Prime31.GoogleIAB.purchaseProduct(productID, requestDataString);

				error = IapError.None;
      }

      if (error != IapError.None) {
        Debug.Log("WaitForProductsAndRequestPaymentInternal: error = " + error);
        if (onError != null) {
          onError(error);
        }
      }

			// Only a recovery that is still RUNNING is finalized, so NOTHING set on pass 0 is
			// kept.
			if (m_recoveryState == RecoveryState.RUNNING) {
				m_recoveryState = (recoveryErr == IapError.None) ? RecoveryState.DONE : RecoveryState.ERROR;
			}
		}

		protected virtual void OnDidQueryInventorySucceeded(List<Prime31.GooglePurchase> purchases, List<Prime31.GoogleSkuInfo> skus) {
      Debug.Log(String.Format("OnDidQueryInventorySucceeded. total purchases: {0}, total skus: {1}", purchases.Count, skus.Count));
      this.Skus = skus;
      // ToList stores a new list, so later edits to Purchases do not change the list the plugin
      // passed in.
      this.Purchases = purchases.ToList();
      this.State = InventoryState.Available;

      int i = 0;
      foreach (var p in skus) {
        Debug.Log(String.Format("OnDidQueryInventorySucceeded: product[{0}] = {1}", i++, p.productId));
      }
		}

		protected virtual void OnDidQueryInventoryFailed(string error) {
      Debug.Log("OnDidQueryInventoryFailed: " + error);
      this.Skus = null;
      this.Purchases = null;
      this.State = InventoryState.FailedToReceive;
		}

		/// <summary>
		/// Live purchase events pass DoNothing, so only the recovery replay waits on the final
		/// error.
		/// </summary>
		protected virtual void OnDidPurchaseSucceeded(Prime31.GooglePurchase purchase) {
			OnDidPurchaseSucceededWithErrorCallback(purchase, DoNothing);
		}

		/// <summary>
		/// purchaseTime counts milliseconds from the Unix epoch in UTC. For example, 1000 gives
		/// 1970-01-01 00:00:01 UTC, and DateTimeOffset keeps the zero offset.
		/// </summary>
		protected virtual void OnDidPurchaseSucceededWithErrorCallback(Prime31.GooglePurchase purchase, IapErrorCallback errCallback) {
			Debug.Log("OnDidPurchaseSucceeded: purchase = " + purchase);

      DateTime unixEpoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
      DateTime localDateTime = unixEpoch.AddMilliseconds(purchase.purchaseTime);
			byte[] developerPayload = BytesFromString(purchase.developerPayload);
			byte[] signature = BytesFromString(purchase.signature);
      
			// update internal list so a recovery call can be made if the game exits before the product is consumed
			Debug.Log("OnDidPurchaseSucceeded: Purchases.Count = " + Purchases.Count);
			// Removing every entry with the same productId before adding keeps one entry per
			// product, so the count is unchanged when that product was already listed.
			Purchases.RemoveAll (x => x.productId == purchase.productId);
			Purchases.Add (purchase);
			Debug.Log("OnDidPurchaseSucceeded: updated Purchases.Count = " + Purchases.Count);
      
      IapManager.PurchasedEventArgs p = new IapManager.PurchasedEventArgs() {
				BundleID = purchase.packageName,
				TransactionID = purchase.purchaseToken,
				PurchasedDate = new DateTimeOffset(localDateTime),
				ProductID = purchase.productId,
				Quantity = 1,
				ApplicationUsername = null,
				RequestData = developerPayload,
				TransactionReceipt = signature,
        SignedPurchaseJson = purchase.originalJson,
        FinalErrorCallback = errCallback		
      };

			// Refunded purchases are consumed here at once, and both the asynchronous and the
			// immediate FinishTransaction errors reach errCallback. Purchased raises OnPurchased,
			// and any other state goes to the failure path.
			switch (purchase.purchaseState) {
				case Prime31.GooglePurchase.GooglePurchaseState.Refunded:
				{
					IapManager.TransactionFinishedCallback onFinished_Refunded = (transactionID, error) => {
            errCallback(error); // DIRTY HACK to let FinishTransaction callback know that pruchase is completed or failed
					};
					var err = FinishTransaction(p.TransactionID, onFinished_Refunded);
          if (err != IapError.None) {
            errCallback(err); // DIRTY HACK to let FinishTransaction callback know that pruchase is completed or failed
          }
					break;
				}
				
				case Prime31.GooglePurchase.GooglePurchaseState.Purchased:
				{
					OnPurchased(p);
					break;
				}
				
				default: // v3 androidpurchasestate = CANCELED
				{
					string error = "Purchase canceled by the user";
					OnDidPurchaseFailedWithErrorCallback(error, errCallback);
					break;
				}
			}
		}

		/// <summary>
		/// The plugin's response code is not used.
		/// </summary>
		protected virtual void OnDidPurchaseFailed(string error, int response) {
			OnDidPurchaseFailedWithErrorCallback(error, DoNothing);
		}

		protected virtual void OnDidPurchaseFailedWithErrorCallback(string error, IapErrorCallback errCallback) {
			Debug.Log("OnDidPurchaseFailed: error = " + error);
			IapManager.PurchaseFailedEventArgs e = new IapManager.PurchaseFailedEventArgs() {
				Error = error,
        FinalErrorCallback = errCallback
			};
			OnPurchaseFailed(e);
		}
		
		/// <summary>
		/// The transaction ID is the purchase token. Handlers are attached before consumeProduct
		/// can raise its events. The return value covers only starting the consume (None,
		/// PaymentCancelled, PaymentInvalid or TransactionNotFound); the consume outcome reaches
		/// onFinished.
		/// </summary>
		public override IapError FinishTransaction(string transactionID, TransactionFinishedCallback onFinished) {
      Debug.Log(String.Format("FinishTransaction: transactionID = {0}, Purchases = {1}", transactionID, Purchases));
      IapManager.IapError ret = IapError.None;
			string purchaseToken = transactionID;

			// Does not check the token, so any consume failure finishes this transaction with
			// PaymentInvalid.
			ConsumeFailedCallback = (string errorMsg) => {
				Prime31.GoogleIABManager.consumePurchaseSucceededEvent -= ConsumeSucceededCallback;
				Prime31.GoogleIABManager.consumePurchaseFailedEvent -= ConsumeFailedCallback;
				ConsumeSucceededCallback = null;
				ConsumeFailedCallback = null;

        IapError err = IapError.PaymentInvalid;
        if (onFinished != null) {
          onFinished(purchaseToken, err);
        }
			};

			ConsumeSucceededCallback = (purchase) => {
				// Consume successes for other tokens are ignored, and the handlers stay subscribed
				// until the matching token arrives.
				if (purchase.purchaseToken == purchaseToken) {
					Prime31.GoogleIABManager.consumePurchaseSucceededEvent -= ConsumeSucceededCallback;
					Prime31.GoogleIABManager.consumePurchaseFailedEvent -= ConsumeFailedCallback;
					ConsumeSucceededCallback = null;
					ConsumeFailedCallback = null;

          IapError err;
					switch (purchase.purchaseState) {
						case Prime31.GooglePurchase.GooglePurchaseState.Purchased:
							err = IapError.None;
							break;
						case Prime31.GooglePurchase.GooglePurchaseState.Refunded:
							err = IapError.PaymentRefunded;
							break;
						default:
							err = IapError.PaymentCancelled;
							break;
					}
					Debug.Log(String.Format("onConsumeSucceeded: finished {0} purchase {1}", purchase.purchaseState, purchase));
          if (onFinished != null) {
            onFinished(purchaseToken, err);
          }
				}
			};

			Prime31.GoogleIABManager.consumePurchaseSucceededEvent += ConsumeSucceededCallback;
			Prime31.GoogleIABManager.consumePurchaseFailedEvent += ConsumeFailedCallback;

      // The entry is removed before consuming, and consumeProduct is called with the product ID,
      // not the token.
      int index = Purchases.FindIndex(p => p.purchaseToken == purchaseToken);
      bool found = (index >= 0);
      if (found) {
        var p = Purchases[index];
        Purchases.RemoveAt(index);
        switch (p.purchaseState) {
          case Prime31.GooglePurchase.GooglePurchaseState.Purchased:
          case Prime31.GooglePurchase.GooglePurchaseState.Refunded:
            ret = IapError.None;
            // event-based
            Prime31.GoogleIAB.consumeProduct(p.productId);
            break;
          case Prime31.GooglePurchase.GooglePurchaseState.Canceled:
            ret = IapError.PaymentCancelled;
            break;
          default:
            ret = IapError.PaymentInvalid;
            break;
        }
      } else {
        ret = IapError.TransactionNotFound;
      }

      return ret;
		}

		/// <summary>
		/// Refreshes nothing: it calls onRefreshed at once with a null receipt and invalidated set
		/// to false, so onRefreshed must not be null.
		/// </summary>
		public override IapError RequestReceipt(string transactionID, ReceiptRefreshedCallback onRefreshed) {
      Debug.Log("RequestReceipt: transactionID = " + transactionID);
			bool invalidated = false;
			byte[] receipt = null;
			onRefreshed(transactionID, invalidated, receipt, IapError.None);
      return IapError.None;
		}

		/// <summary>
		/// Does a linear search by productId and returns the price string of the first match, or an
		/// empty string when Skus is null or no SKU matches.
		/// </summary>
		public string GetSkuPrice(string productId) {
      string ret = string.Empty;
      if (Skus != null) {
        for (int i = 0; i < Skus.Count; i++) {
          if (Skus[i].productId.Equals(productId)) {
            ret = Skus[i].price;
            Debug.Log("#########################");
            Debug.Log("Skus[" + i + "]");
            Debug.Log("title = " + Skus[i].title);
            Debug.Log("price = " + Skus[i].price);
            Debug.Log("type = " + Skus[i].type);
            Debug.Log("description = " + Skus[i].description);
            Debug.Log("productId = " + Skus[i].productId);
            Debug.Log("priceCurrencyCode = " + Skus[i].priceCurrencyCode);
            Debug.Log("priceAmountMicros = " + Skus[i].priceAmountMicros);
            Debug.Log("#########################");
            break;
          }
        }
      }
			return ret;
		}

    /// <summary>
    /// Is true once the inventory query has ended, whether it succeeded or failed.
    /// </summary>
    public bool IsInventoryStateEnd() 
    {
      bool ret = false;

      if(State == InventoryState.Available){
        ret = true;
      }else if(State == InventoryState.FailedToReceive){
        ret = true;
      }

      return ret;
    }
	}
}
