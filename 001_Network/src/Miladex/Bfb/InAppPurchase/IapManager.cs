using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

namespace Miladex.Bfb.InAppPurchase
{
	/// <summary>
	/// Store-independent face of in-app purchases. The store's manager (Google Play here) derives from it;
	/// the game reaches it through Instance and listens to Purchased, PurchaseFailed and PurchaseDeferred.
	/// </summary>
	public abstract class IapManager
	{
		/// <summary>
		/// Result of a store request. Invalid means that no result has been reported yet.
		/// </summary>
		public enum IapError
		{
			None,
			Invalid,
			Unknown,
			ClientInvalid,
			PaymentCancelled,
			PaymentInvalid,
			PaymentNotAllowed,
			PaymentRefunded,
			StoreProductNotAvailable,
			TransactionNotFound,
			InternalError,
			PurchaseFailed,
			PurchaseDeferred,
		}

		public delegate void IapErrorCallback(IapError error);
		public delegate void TransactionFinishedCallback(string transactionID, IapError error);
		public delegate void ReceiptRefreshedCallback(string transactionID, bool shouldUseAppReceipt, byte[] appReceipt, IapError error);

		/// <summary>
		/// A transaction reported by the store. FinalErrorCallback is told how the game finished it.
		/// </summary>
		public class PaymentTransactionEventArgs : EventArgs
		{
			public string TransactionID { get; set; }
			public IapErrorCallback FinalErrorCallback { get; set; }
		}

		public class PurchasedEventArgs : PaymentTransactionEventArgs
		{
			public string BundleID { get; set; }
			public DateTimeOffset PurchasedDate { get; set; }
			public string ProductID { get; set; }
			public int Quantity { get; set; }
			public string ApplicationUsername { get; set; }
			public byte[] RequestData { get; set; }
			public byte[] TransactionReceipt { get; set; }
			public string SignedPurchaseJson { get; set; }
		}

		public class PurchaseFailedEventArgs : PaymentTransactionEventArgs
		{
			public string Error { get; set; }
		}

		public class PurchaseDeferredEventArgs : PaymentTransactionEventArgs
		{
		}

		/// <summary>
		/// Final error callback of transactions that nobody waits for (not a recovery).
		/// </summary>
		public static readonly IapErrorCallback DoNothing = (error) => { };

		private static IapManager s_instance;

		/// <summary>
		/// The store's manager, made on first use. Google Play is the only store of this build.
		/// </summary>
		public static IapManager Instance
		{
			get
			{
				if (s_instance == null)
				{
					s_instance = new AndroidGooglePlayIapManager();
				}
				return s_instance;
			}
		}

		public event EventHandler<PurchasedEventArgs> Purchased;
		public event EventHandler<PurchaseFailedEventArgs> PurchaseFailed;
		public event EventHandler<PurchaseDeferredEventArgs> PurchaseDeferred;

		public abstract string ProductPrefix { get; }
		public abstract bool EnabledProductEvents { get; }
		public abstract bool EnabledTransactionEvents { get; }

		public abstract void EnableProductEvents();
		public abstract void DisableProductEvents();
		public abstract void EnableTransactionEvents();
		public abstract void DisableTransactionEvents();
		public abstract bool CanMakePayments();
		public abstract void PrepareProducts(IEnumerable<string> productIDs);
		public abstract IEnumerator WaitForProducts(IapErrorCallback onError);
		public abstract IEnumerator WaitForProductsAndRequestPayment(string productID, int quantity, string applicationUsername, byte[] requestData, IapErrorCallback onError);
		public abstract IapError FinishTransaction(string transactionID, TransactionFinishedCallback onFinished);
		public abstract IapError RequestReceipt(string transactionID, ReceiptRefreshedCallback onRefreshed);

		protected void OnPurchased(PurchasedEventArgs e)
		{
			if (Purchased != null)
			{
				Purchased(this, e);
			}
		}

		protected void OnPurchaseFailed(PurchaseFailedEventArgs e)
		{
			if (PurchaseFailed != null)
			{
				PurchaseFailed(this, e);
			}
		}

		/// <summary>
		/// Request data and receipts travel as bytes; the store's strings are UTF-8. Null stays null.
		/// </summary>
		public static byte[] BytesFromString(string str)
		{
			if (str == null)
			{
				return null;
			}
			return Encoding.UTF8.GetBytes(str);
		}

		public static string StringFromBytes(byte[] bytes)
		{
			if (bytes == null)
			{
				return null;
			}
			return Encoding.UTF8.GetString(bytes);
		}
	}
}
