/*
 * Handles the Play notification by moving from MainMenu to CharacterSelection, and from there to
 * GamePlay. In any other scene it does nothing.
 */
using UnityEngine;
using System;
using IxlaVel.Gaming.Engine;

public class MainMenu : MonoBehaviour 
{
	void Start()
	{
		NotificationCentre.AddObserver(this, "Play");
		NotificationCentre.AddObserver(this, "Score");
	}

	void Play()
	{
		if (Application.loadedLevelName == "MainMenu") 
		{
			Application.LoadLevel("CharacterSelection");
		}
		else if (Application.loadedLevelName == "CharacterSelection") 
		{		
			Application.LoadLevel("GamePlay");
		}
	}
	
	void DailyFirstTimeAd()
	{
		// Saves preferences once more than 24 hours have passed since the stored time.
		// DateTime.Parse throws if that string is not a valid date.
		DateTime savedTime = DateTime.Parse(_PGS.PlayerProgress.SingleTimeAdShows);
		if((DateTime.Now - savedTime).TotalHours > 24) 
		{
			_PGS.SavePlayerPreferences();
		}
	}
	
	void Score()
	{
	}
}
