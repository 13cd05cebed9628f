// Stand-in for the Google Play billing plugin (GoogleIAB, GoogleIABManager, GooglePurchase,
// GoogleSkuInfo, Prime31.Utils). No store is reached and nothing is paid: a purchase fails unless
// a test's own call to letNextPurchaseSucceed came first; the inventory holds nothing owned.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class GooglePurchase
{
	public string productId;
}

public class GoogleSkuInfo
{
	public string price;
}

public static class GoogleIABManager
{
	public static Action billingSupportedEvent;
	public static Action<string> billingNotSupportedEvent;
	public static Action<GooglePurchase> purchaseSucceededEvent;
	public static Action<string, int> purchaseFailedEvent;
	public static Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
	public static Action<string> queryInventoryFailedEvent;
	public static Action<GooglePurchase> consumePurchaseSucceededEvent;
	public static Action<string> consumePurchaseFailedEvent;
}

public static class GoogleIAB
{
	static bool nextPurchaseSucceeds;
	static readonly List<string> bought = new List<string>();

	internal static void Reset()
	{
		nextPurchaseSucceeds = false;
		bought.Clear();
		GoogleIABManager.billingSupportedEvent = null;
		GoogleIABManager.billingNotSupportedEvent = null;
		GoogleIABManager.purchaseSucceededEvent = null;
		GoogleIABManager.purchaseFailedEvent = null;
		GoogleIABManager.queryInventorySucceededEvent = null;
		GoogleIABManager.queryInventoryFailedEvent = null;
		GoogleIABManager.consumePurchaseSucceededEvent = null;
		GoogleIABManager.consumePurchaseFailedEvent = null;
	}

	/// <summary>For tests only: the next purchase goes through as if paid.</summary>
	public static void letNextPurchaseSucceed() => nextPurchaseSucceeds = true;

	/// <summary>
	/// Neither billingSupportedEvent nor billingNotSupportedEvent is raised here, while the plugin
	/// raises one of them once its setup ends.
	/// </summary>
	public static void init(string publicKey) => Debug.Log("GoogleIAB: no store here");

	/// <summary>
	/// The skus are ignored and no GoogleSkuInfo comes back, so no price is known, unlike the
	/// plugin, which returns details of the products asked for.
	/// </summary>
	public static void queryInventory(string[] skus) => GoogleIABManager.queryInventorySucceededEvent?.Invoke(new List<GooglePurchase>(), new List<GoogleSkuInfo>());

	public static void purchaseProduct(string sku)
	{
		if (!nextPurchaseSucceeds)
		{
			GoogleIABManager.purchaseFailedEvent?.Invoke("not paid", 1);
			return;
		}
		nextPurchaseSucceeds = false;
		bought.Add(sku);
		GoogleIABManager.purchaseSucceededEvent?.Invoke(new GooglePurchase { productId = sku });
	}

	public static void consumeProduct(string sku)
	{
		if (bought.Remove(sku))
			GoogleIABManager.consumePurchaseSucceededEvent?.Invoke(new GooglePurchase { productId = sku });
		else
			GoogleIABManager.consumePurchaseFailedEvent?.Invoke("not owned: " + sku);
	}
}

namespace Prime31
{
	public static class Utils
	{
		public static void logObject(object obj) => Debug.Log(obj is IEnumerable items ? string.Join(", ", items.Cast<object>()) : obj);
	}
}
