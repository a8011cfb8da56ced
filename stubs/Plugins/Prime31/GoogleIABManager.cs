// Stand-in of Prime31's GoogleIABManager (Google IAB plugin): the billing events, raised one frame after the GoogleIAB request from a hidden object's Update.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Prime31
{
	public class GoogleIABManager : MonoBehaviour
	{
		public static event Action billingSupportedEvent;
		public static event Action<string> billingNotSupportedEvent;
		public static event Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
		public static event Action<string> queryInventoryFailedEvent;
		public static event Action<GooglePurchase> purchaseSucceededEvent;
		public static event Action<string, int> purchaseFailedEvent;
		public static event Action<GooglePurchase> consumePurchaseSucceededEvent;
		public static event Action<string> consumePurchaseFailedEvent;

		private static GoogleIABManager s_instance;
		// Answers posted since the last Update, and those that Update has seen once (run next).
		private static List<Action> s_pending = new List<Action>();
		private static List<Action> s_due = new List<Action>();

		public static void createInstance()
		{
			if (s_instance == null)
			{
				GameObject obj = new GameObject("GoogleIABManager");
				DontDestroyOnLoad(obj);
				s_instance = obj.AddComponent<GoogleIABManager>();
			}
		}

		// Queues an answer for a later frame than the request's.
		internal static void Post(Action answer)
		{
			createInstance();
			s_pending.Add(answer);
		}

		void Update()
		{
			List<Action> answers = s_due;
			s_due = s_pending;
			s_pending = new List<Action>();
			foreach (Action answer in answers)
			{
				answer();
			}
		}

		internal static void RaiseBillingSupported()
		{
			if (billingSupportedEvent != null)
			{
				billingSupportedEvent();
			}
		}

		internal static void RaiseBillingNotSupported(string error)
		{
			if (billingNotSupportedEvent != null)
			{
				billingNotSupportedEvent(error);
			}
		}

		internal static void RaiseQueryInventorySucceeded(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus)
		{
			if (queryInventorySucceededEvent != null)
			{
				queryInventorySucceededEvent(purchases, skus);
			}
		}

		internal static void RaisePurchaseSucceeded(GooglePurchase purchase)
		{
			if (purchaseSucceededEvent != null)
			{
				purchaseSucceededEvent(purchase);
			}
		}

		internal static void RaisePurchaseFailed(string error, int response)
		{
			if (purchaseFailedEvent != null)
			{
				purchaseFailedEvent(error, response);
			}
		}

		internal static void RaiseConsumePurchaseSucceeded(GooglePurchase purchase)
		{
			if (consumePurchaseSucceededEvent != null)
			{
				consumePurchaseSucceededEvent(purchase);
			}
		}

		internal static void RaiseConsumePurchaseFailed(string error)
		{
			if (consumePurchaseFailedEvent != null)
			{
				consumePurchaseFailedEvent(error);
			}
		}
	}
}
