/*
 * Handles game-wide chores: version upgrade on settings load, the daily play streak, high-score
 * lookup and display, and resets. Awake registers for notifications by name, and each name matches
 * a method on this class. Every state change goes through _PGS.PlayerProgress and is persisted
 * with _PGS.SavePlayerPreferences.
 */
using UnityEngine;
using IxlaVel.Gaming.Engine;

public class GS : MonoBehaviour
{
    /// <summary>
    /// Compared against the saved AppVersion. Raising it makes the next settings load stamp and
    /// save the new version.
    /// </summary>
    public const float APPLICATION_VERSION = 1.00f;
    public static string NextScene = string.Empty;

    private string leaderboard;
    private string shareText;

    /// <summary>
    /// End-of-run messages that use a line break for two-line display.
    /// </summary>
    public static readonly string[] GameEndMessage = new string[]
	{
	  "Cops caught you even\nbefore starting the engine.",
	  "Just a warm up run.\nYou can do better.",
	  "Good run!\nCops really had a hard time.",
	  "Hell of a ride!\nYou made Cops taste the dirt.",
	};

    void Awake()
    {

        NotificationCentre.AddObserver(this, "Share");
        NotificationCentre.AddObserver(this, "UserPrefrenceLoaded");

        NotificationCentre.AddObserver(this, "ShowLeaderboard");

    }

    void UserPrefrenceLoaded()
    {
        MyDebug.Log("User Preferance Loaded");
        // Runs only when the saved version is older. For example, a saved 0.9 against 1.00
        // triggers a save, while 1.00 does nothing.
        if (_PGS.PlayerProgress.AppVersion < APPLICATION_VERSION)
        {
            UpdateVersion();
        }

        if (_PGS.CurrentProfile.Status.ToLower() == "login" && _PGS.PlayerProgress.IsFirstTimeLogin)
        {
            _PGS.PlayerProgress.IsFirstTimeLogin = false;
        }
    }


    void UpdateVersion()
    {
        _PGS.PlayerProgress.AppVersion = APPLICATION_VERSION;
        _PGS.SavePlayerPreferences();
    }


    void Share(MenuEventArgs args)
    {
    }

    /// <summary>
    /// Counts whole calendar days since the last play and returns the updated streak. For example,
    /// a last play yesterday gives 1 and the streak goes up; a last play earlier today gives 0 and
    /// the streak is unchanged; three days ago gives 3 and the streak resets to 0. A negative gap,
    /// with the clock moved back, also leaves the streak unchanged. The date is stamped and saved
    /// every time.
    /// </summary>
    public static int CheckDailyBonus()
    {
        int days = System.DateTime.Now.Date.Subtract(_PGS.PlayerProgress.LastPlayedDate.Date).Days;

        if (days == 1)
        {
            _PGS.PlayerProgress.ConsecutiveDays++;
        }
        else if (days > 1)
        {
            _PGS.PlayerProgress.ConsecutiveDays = 0;
        }
        _PGS.PlayerProgress.LastPlayedDate = System.DateTime.Now.Date;
        _PGS.SavePlayerPreferences();
        return _PGS.PlayerProgress.ConsecutiveDays;
    }

    void ShowLeaderboard(MenuEventArgs args)
    {
       
    }

    private static string[] highscore;
    public static string[] GetHighScore(string leaderboard)
    {
        string[] hs = { string.Empty, string.Empty };
        highscore = new string[]{string.Empty, string.Empty};
        // The out argument replaces the preset array. Only the first line of the second entry is
        // returned, in slot 0, and slot 1 stays empty.
        _PGS.PlayerProgress.Leaderboards.GetScores(leaderboard , out highscore);
        
        if (highscore.Length > 1)
            hs[0] = highscore[1].Split('\n')[0];
        return hs;

    }


    public static void DisplayHighScore(TextMesh playerName , TextMesh score, string leaderboard)
    {
        highscore = new string[]{string.Empty, string.Empty};
        _PGS.PlayerProgress.Leaderboards.GetScores(leaderboard , out highscore);
        // Expects at least two entries from GetScores; index 1 is read without a length check.
        playerName.text = highscore[0];

        score.text = highscore[1];

    }

    public static void ResetScore()
    {
        // Clears leaderboards, achievements and missions, then saves.
        _PGS.PlayerProgress.ResetLeaderbords();
        _PGS.SavePlayerPreferences();
    }

    public static void ResetSettings()
    {
        // Restores sound and help defaults, then saves.
        _PGS.PlayerProgress.ResetSttings();
        _PGS.SavePlayerPreferences();
    }

    public static void ResetGame()
    {
        // Restores every progress field to its defaults, then saves.
        _PGS.PlayerProgress.SetDefaults();
        _PGS.SavePlayerPreferences();
    }
}
