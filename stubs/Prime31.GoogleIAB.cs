/*
 * Stand-in for a third-party Android plugin's in-app billing. It takes no payments: the inventory query succeeds
 * with no purchases, and every purchase or consume fails. Each call prints a "[billing]" line; its event fires on the
 * next frame, as the store answers later.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public static class GoogleIAB
{
	public static void init(string publicKey)
	{
		Console.WriteLine("[billing] init");
	}

	public static void queryInventory(string[] skus)
	{
		Console.WriteLine("[billing] query inventory " + string.Join(", ", skus) + " -> no purchases");
		EngineHost.Answer(GoogleIABManager.QueryInventorySucceeded);
	}

	public static void purchaseProduct(string sku)
	{
		Console.WriteLine("[billing] purchase " + sku + " -> unpaid");
		EngineHost.Answer(() => GoogleIABManager.PurchaseFailed("unpaid: the billing stand-in takes no payments"));
	}

	public static void consumeProduct(string sku)
	{
		Console.WriteLine("[billing] consume " + sku + " -> not owned");
		EngineHost.Answer(() => GoogleIABManager.ConsumePurchaseFailed("not owned: " + sku));
	}
}

public class GoogleIABManager
{
	public static event Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
	public static event Action<string> queryInventoryFailedEvent;
	public static event Action<GooglePurchase> purchaseSucceededEvent;
	public static event Action<string> purchaseFailedEvent;
	public static event Action<GooglePurchase> consumePurchaseSucceededEvent;
	public static event Action<string> consumePurchaseFailedEvent;

	internal static void QueryInventorySucceeded()
	{
		if (queryInventorySucceededEvent != null)
		{
			queryInventorySucceededEvent(new List<GooglePurchase>(), new List<GoogleSkuInfo>());
		}
	}

	internal static void PurchaseFailed(string error)
	{
		if (purchaseFailedEvent != null) purchaseFailedEvent(error);
	}

	internal static void ConsumePurchaseFailed(string error)
	{
		if (consumePurchaseFailedEvent != null) consumePurchaseFailedEvent(error);
	}
}

public class GooglePurchase
{
	public string productId { get; private set; }
}

public class GoogleSkuInfo
{
}
