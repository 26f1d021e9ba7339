/*
 * Starts purchases and restores: each request checks connectivity and saved ownership, stores the
 * chosen product and a restore flag in static fields, then queries GoogleIAB inventory behind a
 * progress dialog. StoreEventListner finishes the flow from those fields when the inventory result
 * arrives. The four request methods are registered with NotificationCentre under their own names.
 */
using UnityEngine;


public class StoreButton : MonoBehaviour {

    /// <summary>
    /// Static so StoreEventListner can read which product the pending request is for; null until a
    /// request is made.
    /// </summary>
    public static string product=null;


    public static bool isRestore=false;
    /// <summary>
    /// Index 0 is the consumable coin pack, 1 the planes and 2 the ad removal; StoreEventListner
    /// relies on this order.
    /// </summary>
    public static string[] productIDs;

    // Use this for initialization
    void Start () {
	
        isRestore = false;
        GoogleIAB.init("YOUR_GOOGLE_PLAY_LICENSE_KEY");
        productIDs = new string[] { "buy50coins.redsputter", "buy2planes.redsputter", "removeads.redsputter" };
        NotificationCentre.AddObserver(this, "removeAds");
        NotificationCentre.AddObserver(this, "planePurchase");
        NotificationCentre.AddObserver(this, "coinPurchase");
        NotificationCentre.AddObserver(this, "restorePurchaseFun");

    }


    public void removeAds()
    {
        Debug.Log("Remove ads Purchased...!!!");
        if (!CheckInternetConnection())
        {
            EtceteraAndroid.showAlert("Internet Connection", "Please connect to Internet...", "OK");
        }
        else
        {
            // GetInt without a default returns 0 when the key is missing, so a fresh install
            // counts as not owned.
            if (PlayerPrefs.GetInt("removeads") == 0)
            {
                product = productIDs[2];
                isRestore = false;
                GoogleIAB.queryInventory(productIDs);
                EtceteraAndroid.showProgressDialog("Please Wait...", "Loading");
            }
            else
            {
                EtceteraAndroid.showAlert("Red Sputter", "You have already own this item!", "OK");
            }
        }
    }


    public void planePurchase()
    {
        Debug.Log("Plane Purchased...!!!");
        if (!CheckInternetConnection())
        {
            EtceteraAndroid.showAlert("Internet Connection", "Please connect to Internet...", "OK");
        }
        else
        {
            if (PlayerPrefs.GetInt("planepurchased") == 0)
            {
                product = productIDs[1];
                isRestore = false;
                GoogleIAB.queryInventory(productIDs);
                EtceteraAndroid.showProgressDialog("Please Wait...", "Loading");
            }
            else
            {
                EtceteraAndroid.showAlert("Red Sputter", "You have already own this item!", "OK");
            }
        }
    }
    /// <summary>
    /// Coins are consumable, so no ownership check is made and they can be bought again.
    /// </summary>
    public void coinPurchase()
    {
        Debug.Log("Coin Purchase");
        if (!CheckInternetConnection())
        {
            EtceteraAndroid.showAlert("Internet Connection", "Please connect to Internet...", "OK");
        }
        else
        {

            product = productIDs[0];
            isRestore = false;
            GoogleIAB.queryInventory(productIDs);
            EtceteraAndroid.showProgressDialog("Please Wait...", "Loading");
        }
    }


    public void restorePurchaseFun()
    {
        Debug.Log("Restore Button Clicked...!!!");
        if (!CheckInternetConnection())
        {
            EtceteraAndroid.showAlert("Internet Connection", "Please connect to Internet...", "OK");
        }
        else
        {
            // Runs if either item is unowned; product is set to the planes ID, but with isRestore
            // true the listener restores every owned plane or ad-removal purchase in the
            // inventory.
            if (PlayerPrefs.GetInt("removeads") == 0 || PlayerPrefs.GetInt("planepurchased") == 0)
            {
                product = productIDs[1];
                isRestore = true;
                GoogleIAB.queryInventory(productIDs);
                EtceteraAndroid.showProgressDialog("Please Wait...", "Loading");
            }
            else
            {
                EtceteraAndroid.showAlert("Red Sputter", "You have already own these items!", "OK");
            }
        }
    }


    /// <summary>
    /// Any other reachability value, such as NotReachable, returns false.
    /// </summary>
    public static bool CheckInternetConnection()
    {
        bool conn = false;
        if (Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork)
        {
            conn = true;
        }
        if (Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork)
        {
            conn = true;
        }
        return conn;
    }
}
