/*
 * Forwards device-detail queries to one Java plugin object on Android, and returns empty strings
 * or false on other platforms. The static constructor fetches that object once, before any method
 * first runs, and every method reuses it.
 */
using UnityEngine;


public class DeviceDetailAndroid
{
   /// <summary>
   /// Assigned only on Android and left null elsewhere, so each method checks the platform before
   /// touching it.
   /// </summary>
   private static AndroidJavaObject _plugin;

   static DeviceDetailAndroid()
  {
    if (Application.platform != RuntimePlatform.Android)
      return;
    // The using releases only the class handle; the instance it returns is kept in the field.
    using (AndroidJavaClass androidJavaClass = new AndroidJavaClass("com.ixlavel.nativeproject.AndroidNativePlugin"))
      _plugin = androidJavaClass.CallStatic<AndroidJavaObject>("instance", new object[0]);
  }

   public static string getMacAddress()
  {
    return Application.platform != RuntimePlatform.Android ? string.Empty : _plugin.Call<string>("getMacAddress", new object[0]);
  }

   public static string getIPAdress()
  {
    return Application.platform != RuntimePlatform.Android ? string.Empty : _plugin.Call<string>("getIpAddress", new object[0]);
  }

   public static string getLanguageCode()
  {
    return Application.platform != RuntimePlatform.Android ? string.Empty : _plugin.Call<string>("getLanguageCode", new object[0]);
  }

   public static string getCountryCodeByTelephone()
  {
    return Application.platform != RuntimePlatform.Android ? string.Empty : _plugin.Call<string>("getCountryCodeByTelephone", new object[0]);
  }

   public static bool isCellular()
  {
    // Off Android this returns false, just as the string getters return empty.
    return Application.platform != RuntimePlatform.Android ? false : _plugin.Call<bool>("isCellular", new object[0]);
  }
}
