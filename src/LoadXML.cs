/*
 * Loads the game's XML settings from a bundled resource and spreads its sections into static
 * fields that other scripts read. Start calls LoadXMLInitializers first, then copies app identity
 * into _PGS, picks out known ad networks and social accounts, and collects in-app product IDs.
 * When the analytics key is non-empty, it posts a notification so that listeners can start
 * analytics. Everything is static, so the last Start to run decides the shared values.
 */
using UnityEngine;
using System.Collections.Generic;

using IxlaVel.Gaming.Engine;
using IxlaVel.Gaming.Engine.Config;

public class LoadXML : MonoBehaviour
{

    public bool IsDebugInAppInfo = true;
    public bool IsDebugLeaderboardInfo = true;
    public bool IsDebugAchivementInfo = true;
    public bool IsDebugMissionInfo = true;
    public bool IsDebugFuseBoxxInfo = true;
    public bool IsDebugFacebookInfo = true;
    public bool IsDebugLeadboltInfo = true;

    /// <summary>
    /// Holds the raw XML text only while a load is running. It is cleared after a successful parse.
    /// </summary>
    private static string currentConfigurations = string.Empty;


    /// <summary>
    /// Parsed settings. If loading fails, this keeps its earlier value, which at first is the
    /// default-constructed object from this initializer.
    /// </summary>
    public static Configurations XmlInfo = new Configurations();
    public static AdNetwork AdNetworks = new AdNetwork();
    public static List<Media> SocialNetworks = new List<Media>();
    public static List<Products> InAppInfo = new List<Products>();
    public static GameCenterData GameCenterInfo = new GameCenterData();

    public static string OS = string.Empty;
    public static AnalyticsData AnalyticsInfo = new AnalyticsData();

    public static Network AdMobInfo = new Network();
    public static Network RevMobInfo = new Network();
    public static Network AdColonyInfo = new Network();
    public static Network ChartboostInfo = new Network();

    public static Media FacebookInfo = new Media();
    public static Media TwitterInfo = new Media();

    public static List<Leaderboard> LeaderBoardsInfo = new List<Leaderboard>();
    public static List<Achievement> AchievementsInfo = new List<Achievement>();
    public static List<Mission> MissionInfo = new List<Mission>();

    // Use this for initialization
    void Start()
    {
        // The returned success flag is not checked. On failure, the steps below read whatever
        // XmlInfo already held.
        LoadXMLInitializers();

        _PGS.ApplicationName = XmlInfo.AppName;
        _PGS.BundleIdentifier = XmlInfo.BundleID;
        _PGS.ApplicationID = XmlInfo.AppID;
        _PGS.ApplicationURL = XmlInfo.AppURL;
        _PGS.SupportEMail = XmlInfo.SupportEMail;


        OS = XmlInfo.OS;
        AdNetworks = XmlInfo.Ads;
        SocialNetworks = XmlInfo.Social;

        GameCenterInfo = XmlInfo.GameCenter;


        // Matching is a case-insensitive substring test in the order of this else-if chain, so a
        // name holding two keywords goes to the first branch. If several entries match the same
        // keyword, the last one wins. Matching entries are marked IsInit.
        for (int i = 0; i < AdNetworks.Networks.Count; i++)
        {
            if (AdNetworks.Networks[i].Name.ToLower().Contains("admob"))
            {
                AdMobInfo = AdNetworks.Networks[i];
                AdMobInfo.IsInit = true;
            }
            else if (AdNetworks.Networks[i].Name.ToLower().Contains("revmob"))
            {
                RevMobInfo = AdNetworks.Networks[i];
                RevMobInfo.IsInit = true;
            }
            else if (AdNetworks.Networks[i].Name.ToLower().Contains("chartboost"))
            {
                ChartboostInfo = AdNetworks.Networks[i];
                ChartboostInfo.IsInit = true;
            }
            else if (AdNetworks.Networks[i].Name.ToLower().Contains("adcolony"))
            {
                AdColonyInfo = AdNetworks.Networks[i];
                AdColonyInfo.IsInit = true;
            }
        }

        for (int i = 0; i < SocialNetworks.Count; i++)
        {
            // Unlike the ad network test, this is an exact, case-sensitive comparison. A
            // differently cased platform name leaves the matching field at its default.
            if (SocialNetworks[i].Plateform == "Facebook")
            {
                FacebookInfo = SocialNetworks[i];
            }
            else if (SocialNetworks[i].Plateform == "Twitter")
            {
                TwitterInfo = SocialNetworks[i];
            }
        }

        InAppInfo = XmlInfo.InApps;

        LeaderBoardsInfo = GameCenterInfo.Leaderboards;
        AchievementsInfo = GameCenterInfo.Achievements;
        MissionInfo = GameCenterInfo.Missions;


        AnalyticsInfo = XmlInfo.Analytics;
        // Analytics start is signalled only when a key is present. Null or empty keys skip it
        // silently.
        if (!string.IsNullOrEmpty(AnalyticsInfo.FuseBoxKey))
        {
            MyDebug.Log("LoadXML::Start => " + AnalyticsInfo.FuseBoxKey);
            NotificationCentre.PostNotification(this, "StartFuseBox");
        }

        // The array is rebuilt at the product count, so its order matches InAppInfo. An empty
        // product list yields an empty array.
        _PGS.InAppIDS = new string[InAppInfo.Count];
        for (int i = 0; i < InAppInfo.Count; i++)
        {
            _PGS.InAppIDS[i] = InAppInfo[i].ProductID;
        }
    }

    public void CheckInAppRecieved()
    {


    }

    /// <summary>
    /// Returns true only when the resource loads and deserializes to a non-null object. Any
    /// exception, such as a missing resource leaving xmlText null, is logged and gives false, with
    /// XmlInfo left unchanged.
    /// </summary>
    public static bool LoadXMLInitializers()
    {
        bool isLoaded = false;
        try
        {
            TextAsset xmlText = (TextAsset)Resources.Load("Config/gameconfiguration", typeof(TextAsset));
            currentConfigurations = xmlText.text;

            Configurations loaded = (Configurations)GameEngine.Deserialize(typeof(Configurations), currentConfigurations, SerializationType.XML);

            if (loaded != null)
            {
                XmlInfo = loaded;
                // Cleared only on success. On a null result or an exception, the raw text stays in
                // the field.
                currentConfigurations = string.Empty;
                isLoaded = true;
            }
        }
        catch (System.Exception e)
        {
            Debug.Log(e.Message);
            isLoaded = false;
        }
        return isLoaded;
    }
}
