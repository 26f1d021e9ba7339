/*
 * Shared string constants compared against scene names and collider tags by the plane-picking and
 * continue scripts; comparisons are exact and case-sensitive, so each value must equal its name in
 * the editor.
 */
using UnityEngine;

public class Literals : MonoBehaviour
{
    public static string LEVEL_MAIN_MENU = "Menu";
    /// <summary>
    /// LEVEL_GAMEPLAY is the scene both plane pickers load after a plane is chosen.
    /// </summary>
    public static string LEVEL_GAMEPLAY = "GamePlay";

    public static string TAG_BUTTON_OK = "ButtonOK";
    public static string TAG_BUTTON_BUY = "ButtonBuy";
    public static string TAG_PLANE_1 = "Plane1";
    public static string TAG_PLANE_2 = "Plane2";
    public static string TAG_PLANE_3 = "Plane3";
    /// <summary>
    /// A hit on this tag makes the plane pickers hide Plane3temp and show the animated Plane3.
    /// </summary>
    public static string TAG_PLANE_3_TEST = "Plane3Test";
    public static string TAG_RETRY = "RETRY";
    public static string TAG_STORE = "store";
    public static string TAG_RATE = "Rate";
    public static string TAG_SHARE = "ShareWithFriends";
    public static string TAG_BUTTON_OK_SHARE = "ButtonOKShare";
    public static string TAG_BUY_2_PLANES = "Buy2Planes";
    public static string TAG_REMOVE_ADS = "RemoveAds";
    public static string TAG_BUY_50_COINS = "Buy50Coins";
    public static string TAG_RESTORE = "Restore";
    public static string TAG_BACK_TO_GO = "SimpleBack";
    public static string TAG_LEADERBOARD = "LeaderBoard";
    public static string TAG_RESUME = "resume";
    public static string TAG_EXIT = "exit";
    public static string TAG_HIGHSCORE = "HighScoreNew";
    public static string TAG_BACK_TO_GO_HIGH = "SimpleBackHigh";
}
