/*
 * Plays the background music from a single object that survives scene loads. It loops the gameplay
 * clip, and switches to the game-over clip once for each crash.
 */
using UnityEngine;

public class AudioInBG : MonoBehaviour 
{
	public AudioClip GamePlay;
	public AudioClip GameOver;
	
	bool gameOverDone;
	
	void Start ()
	{
		// The instance that runs Start destroys every other copy and keeps itself across scene
		// loads.
		foreach (AudioInBG go_audio in FindObjectsOfType(typeof(AudioInBG)))
		{
			if (go_audio != this)
			{
				Destroy(go_audio.gameObject);
			}
		}
		
		DontDestroyOnLoad (gameObject);
		
		if (Application.loadedLevelName == Literals.LEVEL_MAIN_MENU || Application.loadedLevelName == Literals.LEVEL_GAMEPLAY)
		{
			GetComponent<AudioSource>().clip = GamePlay;
		}
		
		gameOverDone = false;
		
		
		GetComponent<AudioSource>().Play();
		GetComponent<AudioSource>().loop = true;
		
		// playsound defaults to 1. At 0 the source is disabled, and PauseButtonScript keeps it in
		// line with the setting after that.
		if (PlayerPrefs.GetInt("playsound",1) == 0)
		{
			GetComponent<AudioSource>().enabled = false;
		}
	}
	
	void Update ()
	{
		if (Application.loadedLevelName == Literals.LEVEL_GAMEPLAY)
		{
			// gameOverDone makes each switch happen only once. The clip changes when isLoose turns
			// true, and changes back, looping again, when isLoose returns to false.
			if (GameLogic.isLoose == true && !gameOverDone)
			{
				GetComponent<AudioSource>().clip = GameOver;
			
				GetComponent<AudioSource>().loop = false;
				
				GetComponent<AudioSource>().Play();
				
				gameOverDone = true;
			}
			else if (GameLogic.isLoose == false && gameOverDone)
			{
				GetComponent<AudioSource>().clip = GamePlay;
				
				GetComponent<AudioSource>().loop = true;
				
				GetComponent<AudioSource>().Play();
				
				gameOverDone = false;
			}
		}
	}
}
