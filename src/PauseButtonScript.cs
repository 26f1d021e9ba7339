/*
 * Keeps the audio sources and the two music buttons in line with the playsound pref, and handles
 * pausing and resuming the run. The Music notification flips the pref, and Update applies it every
 * frame. The Pause notification, which GameLogic posts on Escape, or the app being paused freezes
 * time and spawns the pause menu. Resume, called from the pause menu or on a continue, runs a
 * 3-2-1 countdown with the player and obstacles held still, then releases them.
 */
using UnityEngine;
using System.Collections;

public class PauseButtonScript : MonoBehaviour 
{
	public GameObject pause;
	public GameObject leaderFace;
	public GameObject counter;
	public ObstacleScript[] obstacles;
	
	public GameObject go_MusicOn;
	public GameObject go_MusicOff;
	
	public Material mat_off;
	public Material mat_on;
	
	public AudioSource soundController;
	public AudioSource leaderSoundController;
	public AudioSource audioInBG;
	
	public GameObject getReady;
	
	void Start () 
	{
		// Finds the object named AudioInBG, which carries the background music kept across scenes.
		audioInBG = GameObject.Find("AudioInBG").GetComponent<AudioSource>();
		
    	NotificationCentre.AddObserver(this, "Pause");
		NotificationCentre.AddObserver(this, "Music");
		
		// playsound defaults to 1, so sound is on until the player turns it off.
		if (PlayerPrefs.GetInt("playsound", 1) == 0)
		{
			if (soundController != null)
			{
				soundController.enabled = false;
			}
			
			if (leaderSoundController != null)
			{
				leaderSoundController.enabled = false;
			}
			
			if (audioInBG != null)
			{
				audioInBG.enabled = false;
			}
		}
		
		else
		{
			if (soundController != null)
			{
				soundController.enabled = true;
			}
			
			if (leaderSoundController != null)
			{
				leaderSoundController.enabled = true;
			}
			
			if (audioInBG != null)
			{
				audioInBG.enabled = true;
			}
		}
	}
	
	void Update()
	{
		// Looked up every frame because the music buttons can appear or vanish with menus (a
		// missing one is skipped), and the music carried over from the last scene is destroyed
		// after Start.
		audioInBG = GameObject.Find("AudioInBG").GetComponent<AudioSource>();
		go_MusicOn = GameObject.Find("MusicButton1");
		go_MusicOff = GameObject.Find("MusicButton2");
		
		// With sound off, the off-button is shown and usable and the on-button is hidden. Each
		// button is switched through its renderer, collider and Button together, and the else
		// branch does the reverse.
		if (PlayerPrefs.GetInt("playsound", 1) == 0)
		{
			

			if (soundController != null)
			{
				soundController.enabled = false;
			}
			
			if (leaderSoundController != null)
			{
				leaderSoundController.enabled = false;
			}
			
			if (audioInBG != null)
			{
				audioInBG.enabled = false;
			}

			if (go_MusicOff != null)
			{
				go_MusicOff.GetComponent<MeshRenderer>().enabled = true;
			
				go_MusicOff.GetComponent<BoxCollider>().enabled = true;
			
				go_MusicOff.GetComponent<Button>().enabled = true;
			}
			
			if (go_MusicOn != null)
			{
				go_MusicOn.GetComponent<MeshRenderer>().enabled = false;
			
				go_MusicOn.GetComponent<BoxCollider>().enabled = false;
			
				go_MusicOn.GetComponent<Button>().enabled = false;
			}
		}
		
		else
		{
			

			if (soundController != null)
			{
				soundController.enabled = true;
			}
			
			if (leaderSoundController != null)
			{
				leaderSoundController.enabled = true;
			}
			
			if (audioInBG != null)
			{
				audioInBG.enabled = true;
			}
			
			if (go_MusicOn != null)
			{
				go_MusicOn.GetComponent<MeshRenderer>().enabled = true;
			
				go_MusicOn.GetComponent<BoxCollider>().enabled = true;
			
				go_MusicOn.GetComponent<Button>().enabled = true;
			}
			
			if (go_MusicOff != null)
			{
				go_MusicOff.GetComponent<MeshRenderer>().enabled = false;
			
				go_MusicOff.GetComponent<BoxCollider>().enabled = false;
			
				go_MusicOff.GetComponent<Button>().enabled = false;
			}
		}
	}
	
	void Music()
	{
		print("music");
		// Toggles between 1 and 0, and Update applies the new value on the next frame.
		if (PlayerPrefs.GetInt("playsound", 1) == 1)
		{
			PlayerPrefs.SetInt("playsound", 0);
		}
		else
		{
			PlayerPrefs.SetInt("playsound", 1);
		}
	}
	
	void Pause()
	{
		getReady.SetActive(false);
		// A time scale of 0 stops deltaTime-driven movement and physics.
		Time.timeScale = 0;
		
		Instantiate (this.pause);
		// This flag lets PauseMenu's Escape resume the game and stops GameLogic from pausing
		// again.
		GameLogic.IsGamePaused = true;
	}
	
	void OnApplicationPause(bool paused)
	{
		// Skipped once the game is over.
		if (paused && !GameLogic.IsGameOver)
		{
			Pause();
		}
	}

	/// <summary>
	/// Freezes the player by disabling GameLogic and locking its Rigidbody, and stops every
	/// obstacle by zeroing its speed. It then restores time so the countdown can run.
	/// </summary>
	public void Resume()
	{
		counter.SetActive(true);
		leaderFace.GetComponent<GameLogic>().enabled = false;
		
		leaderFace.GetComponent<Rigidbody>().useGravity = false;
		leaderFace.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
								
		// These are the obstacles restarted after the countdown. None spawn in between, because
		// GameLogic is disabled.
		obstacles = FindObjectsOfType(typeof(ObstacleScript)) as ObstacleScript[];
		
		foreach (ObstacleScript obstacle in obstacles)
		{
			obstacle.GameSpeed = 0;
		}
		
		// WaitForSeconds runs on scaled time, so at a time scale of 0 the countdown would never
		// finish.
		Time.timeScale = 1;
		GameLogic.IsGamePaused = false;
		
		StartCoroutine(Counter());
	}
	
	IEnumerator Counter()
	{
		// Three half-second steps, 1.5 s in all.
		counter.GetComponent<TextMesh>().text = "3";
		yield return new WaitForSeconds(.5f);
		counter.GetComponent<TextMesh>().text = "2";
		yield return new WaitForSeconds(.5f);
		counter.GetComponent<TextMesh>().text = "1";
		yield return new WaitForSeconds(.5f);
		
		counter.SetActive(false);
		// Non-kinematic with gravity lets the plane fall again. The final constraint set leaves
		// only vertical movement free.
		leaderFace.GetComponent<Rigidbody>().isKinematic = false;
		leaderFace.GetComponent<Rigidbody>().useGravity = true;
		leaderFace.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
		leaderFace.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotation;
		leaderFace.GetComponent<GameLogic>().enabled = true;
		
		// Each obstacle gets the current GameSpeed, which can be higher than the speed it spawned
		// with.
		foreach (ObstacleScript obstacle in obstacles)
		{
			obstacle.GameSpeed = GameLogic.GameSpeed;
		}
	}
}
