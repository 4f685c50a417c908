// Stand-in for Stan's Assets (Android/iOS billing and native settings). A purchase answers unpaid
// (not successful); only a test's own call (answerPaid) makes it answer paid. No key is held.
using System.Collections.Generic;
using UnionAssets.FLE;

namespace UnionAssets.FLE
{
	public delegate void EventHandlerFunction(CEvent e);

	public class CEvent
	{
		public CEvent(string name, object data) { this.name = name; this.data = data; }
		public string name { get; private set; }
		public object data { get; private set; }
	}

	public class EventDispatcher
	{
		readonly Dictionary<string, List<EventHandlerFunction>> listeners = new Dictionary<string, List<EventHandlerFunction>>();
		public void addEventListener(string eventName, EventHandlerFunction handler)
		{
			if (!listeners.ContainsKey(eventName)) listeners[eventName] = new List<EventHandlerFunction>();
			listeners[eventName].Add(handler);
		}
		public void dispatch(string eventName, object data)
		{
			if (!listeners.ContainsKey(eventName)) return;
			foreach (EventHandlerFunction h in new List<EventHandlerFunction>(listeners[eventName])) h(new CEvent(eventName, data));
		}
	}
}

public class SA_Singleton<T> where T : new()
{
	static T _instance;
	static int generation = -1;
	public static T instance
	{
		get
		{
			if (_instance == null || generation != UnityEngine.EngineHost.generation) { _instance = new T(); generation = UnityEngine.EngineHost.generation; }
			return _instance;
		}
	}
}

public class AndroidNativeSettings
{
	public static readonly AndroidNativeSettings Instance = new AndroidNativeSettings();
	public string base64EncodedPublicKey = string.Empty;
}

public class GooglePurchaseTemplate
{
	public string SKU, orderId, signature, originalJson;
}

public class BillingResult
{
	public BillingResult(bool isSuccess, GooglePurchaseTemplate purchase) { this.isSuccess = isSuccess; this.purchase = purchase; }
	public bool isSuccess { get; private set; }
	public GooglePurchaseTemplate purchase { get; private set; }
}

public class AndroidInAppPurchaseManager : EventDispatcher
{
	/// <summary>Unpaid unless a test sets it.</summary>
	public bool answerPaid;
	int orders;

	/// <summary>
	/// Dispatches setup-finished at once with success, ignoring the key and contacting no store,
	/// unlike the plug-in, which connects to Google Play billing first.
	/// </summary>
	public void loadStore(string base64EncodedPublicKey) { dispatch("on_billing_setup_finished", new BillingResult(true, null)); }

	public void purchase(string SKU)
	{
		GooglePurchaseTemplate p = null;
		if (answerPaid)
		{
			orders++;
			p = new GooglePurchaseTemplate { SKU = SKU, orderId = "order." + orders };
			p.originalJson = "{\"orderId\":\"" + p.orderId + "\",\"productId\":\"" + SKU + "\"}";
			p.signature = "unsigned";
		}
		dispatch("on_product_purchased", new BillingResult(answerPaid, p));
	}

	/// <summary>
	/// Reports success at once for any SKU, owned or not.
	/// </summary>
	public void consume(string SKU) { dispatch("on_product_consumed", new BillingResult(true, null)); }
}

public enum InAppPurchaseState { Purchased, Restored, Deferred, Failed }

public class ISN_Result { }

public class IOSStoreKitResponse
{
	public InAppPurchaseState state;
	public string productIdentifier;
	public string receipt;
}
