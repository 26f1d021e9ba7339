/*
 * Finishes the purchase flows StoreButton starts, reacting to GoogleIAB and alert events
 * subscribed in OnEnable. An inventory result consumes and rebuys an owned coin pack, buys the
 * requested product, or, when restoring, replays owned plane and ad-removal purchases; a failed
 * query goes straight to buying. PurchaseSuccess turns product IDs into saved flags and alerts,
 * while coins are added only when a consume succeeds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class StoreEventListner : MonoBehaviour
{

    private string[] productIdentifier;


    void PurchaseFailedEvent(string error)
    {
    }

    /// <summary>
    /// Even when the query fails, purchase of the pending product is started, with no ownership
    /// check.
    /// </summary>
    void QueryInventoryFailedEvent(string error)
    {
        EtceteraAndroid.hideProgressDialog();
        Debug.Log("queryInventoryFailedEvent: " + error);
        
        GoogleIAB.purchaseProduct(StoreButton.product);
    }

    void queryInventorySucceededEvent(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus)
    {
        Debug.Log(string.Format("queryInventorySucceededEvent. total purchases: {0}, total skus: {1}", purchases.Count, skus.Count));
        EtceteraAndroid.hideProgressDialog();
        Debug.Log("Store button: " + StoreButton.product);
 
        // product and isRestore are the static values StoreButton set just before the query.
        if (StoreButton.isRestore == false)
        {
            for (int i = 0; i < purchases.Count; i++)
			{
                // An owned coin pack must be consumed before it can be bought again, so it is
                // consumed and rebought after a delay; an owned planes or ad-removal item falls
                // through to purchaseProduct.
                if (purchases[i].productId == StoreButton.product && StoreButton.product == StoreButton.productIDs[0])
                {
                    GoogleIAB.consumeProduct(StoreButton.product);
                    Debug.Log("In Side Coin Purchase");
                    StartCoroutine(purchaseSuc());
                    return;
                }	
			}
            GoogleIAB.purchaseProduct(StoreButton.product);

            Debug.Log("Inside Other Purchase");
        }
        else if (StoreButton.isRestore == true)
        {
            // Restores apply every owned plane or ad-removal purchase in the inventory; coin packs
            // are skipped.
            for (int i = 0; i < purchases.Count; i++)
            {
                if (purchases[i].productId == StoreButton.productIDs[1] || purchases[i].productId == StoreButton.productIDs[2])
                {
                    PurchaseSuccess(purchases[i].productId);
                }
            }
        }
    }

    /// <summary>
    /// The rebuy starts after a fixed 1.5 seconds rather than after the consume result event.
    /// </summary>
    IEnumerator purchaseSuc()
    {
        yield return new WaitForSeconds(1.5f);
        GoogleIAB.purchaseProduct(StoreButton.product);
        Debug.Log("Dratevex Completed Coroutine");
    }

    void PurchaseSuccessfulEvent(GooglePurchase purchase)
    {
        PurchaseSuccess(purchase.productId);
    }

    /// <summary>
    /// Saves the flags read elsewhere: "planepurchased" unlocks the picker menu on its next frame,
    /// and "removeads" also destroys the current banner. The coin pack only clears isRestore, as
    /// coins are credited on consume.
    /// </summary>
    void PurchaseSuccess(string purchase)
    {
        if (purchase == StoreButton.productIDs[1])
        { 
            if (StoreButton.isRestore == true)
            {   
                StoreButton.isRestore = false;
                EtceteraAndroid.showAlert("Red Sputter", "Restored Successful.", "OK");
                PlayerPrefs.SetInt("planepurchased", 1);
                Debug.Log("Dratevex planepurchased 1 restore");
            }
            else
            {
                PlayerPrefs.SetInt("planepurchased", 1);
                EtceteraAndroid.showAlert("Red Sputter", "Planes Purchased Successful.", "OK");
                Debug.Log("Dratevex planepurchased 1 purchase");
            }
            EtceteraAndroid.hideProgressDialog();
        }
        if (purchase == StoreButton.productIDs[2])
        {
            if (StoreButton.isRestore == true)
            {
                StoreButton.isRestore = false;
                EtceteraAndroid.showAlert("Red Sputter", "Restored Successful.", "OK");
                PlayerPrefs.SetInt("removeads", 1);
                AdMobAndroid.destroyBanner();
                Debug.Log("Dratevex Remove Ads 1 restore");
            }
            else
            {
                PlayerPrefs.SetInt("removeads", 1);
                AdMobAndroid.destroyBanner();
                EtceteraAndroid.showAlert("Red Sputter", "RemoveAds Purchased Successful.", "OK");
                Debug.Log("Dratevex Remove Ads 1 purchase");
            }
            EtceteraAndroid.hideProgressDialog();
        }
        
		if (purchase == StoreButton.productIDs[0])
		{
            StoreButton.isRestore = false;
		}
    }
    /// <summary>
    /// Each successful consume adds 50 coins, so 3 saved coins become 53; a consume happens only
    /// when a coin-pack request finds an owned copy.
    /// </summary>
    void consumePurchaseSucceededEvent(GooglePurchase purchase)
    {
        Debug.Log("Dratevex consumePurchaseSucceededEvent: " + purchase);
        PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins", 0) + 50);
        EtceteraAndroid.showAlert("Red Sputter", "50 Coins Purchased Successful.", "OK");
        Debug.Log("Dratevex Coins purchase");
    }

    void consumePurchaseFailedEvent(string error)
    {
        Debug.Log("Dratevex consumePurchaseFailedEvent: " + error);
        EtceteraAndroid.showAlert("Red Sputter", "Purchase Failed.", "OK");
        EtceteraAndroid.hideProgressDialog();
    }


    /// <summary>
    /// Handlers are added on enable and the same ones removed on disable, so a disabled or
    /// destroyed listener gets no plugin events.
    /// </summary>
    void OnEnable()
    {
        GoogleIABManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
        GoogleIABManager.queryInventoryFailedEvent += QueryInventoryFailedEvent;
        GoogleIABManager.purchaseSucceededEvent += PurchaseSuccessfulEvent;
        GoogleIABManager.purchaseFailedEvent += PurchaseFailedEvent;
        //For Consume Product
        GoogleIABManager.consumePurchaseSucceededEvent += consumePurchaseSucceededEvent;
        GoogleIABManager.consumePurchaseFailedEvent += consumePurchaseFailedEvent;

        EtceteraAndroidManager.alertButtonClickedEvent += alertClicked;
    }

    void OnDisable()
    {
        // Remove all event handlers
        GoogleIABManager.queryInventorySucceededEvent -= queryInventorySucceededEvent;
        GoogleIABManager.queryInventoryFailedEvent -= QueryInventoryFailedEvent;
        GoogleIABManager.purchaseSucceededEvent -= PurchaseSuccessfulEvent;
        GoogleIABManager.purchaseFailedEvent -= PurchaseFailedEvent;
        //For Consume Product
        GoogleIABManager.consumePurchaseSucceededEvent -= consumePurchaseSucceededEvent;
        GoogleIABManager.consumePurchaseFailedEvent -= consumePurchaseFailedEvent;

        EtceteraAndroidManager.alertButtonClickedEvent -= alertClicked;

    }


    /// <summary>
    /// Quits only when the clicked button reads "Yes"; the alerts raised here and in StoreButton
    /// offer only "OK".
    /// </summary>
    void alertClicked(string positive)
    {
        if (positive == "Yes")
        {
            Application.Quit();
        }
    }
}
