/*
 * Serializable player progress and settings: version, coins, ratings, sound levels, daily streak,
 * and score collections. The constructor applies SetDefaults, so every new instance starts in a
 * known state. ResetSttings restores only sound and help, and ResetLeaderbords replaces only the
 * score collections.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using IxlaVel.Gaming.Engine;
using IxlaVel.Gaming.Engine.Leaderboard;
using System.Xml.Serialization;


/// <summary>
/// These XmlInclude attributes let the XML serializer handle the listed leaderboard and achievement
/// types inside this object graph.
/// </summary>
[System.Serializable]
[XmlInclude(typeof(Achievements))][XmlInclude(typeof(Leaderboard))][XmlInclude(typeof(Score))][XmlInclude(typeof(Leaderboards))]
[XmlInclude(typeof(Achievement))]
public class PlayerPreferance
{ 
    public float AppVersion;

    public float Coins;


    public bool IsFirstTimeLogin;

    public bool IsAleradyRated;
    public int PlayCount;


    public bool IsShowHelp;

    public bool IsShowAds;
    public string SingleTimeAdShows;
    
    public bool IsSFX;
    public bool IsMusic;
    public float SFXVolume;
    public float MusicVolume;

    public int ConsecutiveDays;
    public DateTime LastPlayedDate;

    public Leaderboards Leaderboards;

    public Achievements Achievements;

    public Missions Missions;
    bool isReset;

    public List<string> LocalScores;


    public PlayerPreferance()
    {
        SetDefaults();
    }
    public void SetDefaults()
    {
        // Both partial resets run first. SetDefaults then rebuilds the score collections again
        // below, so the later assignments decide the final state.
        ResetSttings();
        ResetLeaderbords();
        PlayCount = 0;
        AppVersion = 1.0f;
        IsFirstTimeLogin = true;

		IsAleradyRated = false;

        Coins = 100;
        IsShowAds = true;
        SingleTimeAdShows = "1-apr-2014";
        ConsecutiveDays = 0;

        Leaderboards = new Leaderboards();
   
		Achievements = new Achievements();

        Missions = new Missions();
        LocalScores = new List<string>();
    }

    
    public void ResetSttings()
    {

        IsSFX = true;
        // Volumes are on a 0 to 1 scale here. SFX starts at 0.4 and music at 0.3.
        SFXVolume = 0.4f;

        IsMusic = true;
        MusicVolume = 0.3f;

        IsShowHelp = true;
    }

    public void ResetLeaderbords()
    {
        Leaderboards = new Leaderboards();
        
		Achievements = new Achievements();
        Missions = new Missions();
    }
}
