/*
 * Runs one flight of the player's plane. A tap with nothing under the pointer starts the run by
 * making the Rigidbody non-kinematic, a held tap sets an upward velocity, and obstacles spawn at a
 * distance-based interval while the speed steps up with the score. The first crash into a tagged
 * obstacle sets the static isLoose, saves score and coins, updates the five-place high-score table
 * and shows a continue offer or the game-over screen. The static flags and GameSpeed are shared
 * with the obstacle, pause and music scripts, so MainStart resets them on each scene load.
 */
using UnityEngine;

public class GameLogic : MonoBehaviour
{
	public GameObject[] ObstaclePrefab;
	/// <summary>
	/// Set by the first obstacle crash. While it is true, obstacles freeze, the background music
	/// switches and this script's Update only plays the fall.
	/// </summary>
	public static bool isLoose;
	public GameObject lamp;
	public TextMesh ScoreText;
	public TextMesh coinText;
	/// <summary>
	/// Score and coins are static so other scripts can read them. Coins start from the saved Coins
	/// pref; score starts at 0, or at the saved score on a continue.
	/// </summary>
	public static int Score;
	public static int coins;
	public GameObject GameOverObj;
	public GameObject SaveMeObj;
	public GameObject blast;
	public GameObject TapToPlay;
	public GameObject CamMain;
	public SoundController soundController;
	
	public GameObject Pause;
	public GameObject Music;
	public GameObject ScoreBG;
	public GameObject coin;
	
	public GameObject explosion;
	
	bool isFistTimeCalled;
	
	Quaternion upRotation;
	Quaternion downRotation;
	
	public float rotSpeed;
	
	public GameObject go_plane1;
	public GameObject go_plane2;
	public GameObject go_plane3;
	
	string playerPlane;
	
	
	
	float travelDistance = 0;
	/// <summary>
	/// Distance since the last spawn. It grows by GameSpeed per second only while the plane is
	/// live, so at speed 2 a new obstacle appears every 7.5 / 2 = 3.75 s.
	/// </summary>
	float ObstacleCreateDistance;
	/// <summary>
	/// Degrees the plane has tilted down since the crash. The fall animation stops once this
	/// reaches 70.
	/// </summary>
	float rotDis;
	// The score a continue carried over, which the table already holds; -1 on a fresh run.
	int continuedScore = -1;
	
	/// <summary>
	/// Each obstacle reads this when it wakes, so it keeps the speed of the moment it spawned.
	/// </summary>
	public static float GameSpeed = 2f;
	
	/// <summary>
	/// Heights an obstacle can spawn at. Update picks index 0 to 3, so the array needs at least
	/// four entries.
	/// </summary>
	public float[] ObstacleCreatePos = new float[] { -1f, 0f, 1f, 1.2f };
	
	/// <summary>
	/// IsGamePaused blocks a second Escape pause. IsGameOver, set by the game-over screen, blocks
	/// pausing altogether.
	/// </summary>
	public static bool IsGamePaused;
	public static bool IsGameOver;
	
	public float ObstaclePosX = 1f;
	public AudioClip CoinSound;
	
    void Start()
    {
		// The plane is chosen first, and SaveMeStart relies on MainStart having found ScoreBG.
		SelectPlane();
		
        MainStart();
		
		// The SaveMe pref is cleared so that a later reload starts a fresh run.
		if (PlayerPrefs.GetInt("SaveMe", 0) == 1)
		{
			SaveMeStart();
			
			PlayerPrefs.SetInt("SaveMe", 0);
		}
    }
	
	/// <summary>
	/// Shows only the plane stored under PlanerPlane (default "1"). Any other stored value leaves
	/// the three planes as the scene set them.
	/// </summary>
	void SelectPlane()
	{
		playerPlane = PlayerPrefs.GetString("PlanerPlane", "1");
		
		switch (playerPlane)
		{
		case "1":
			go_plane1.SetActive(true);
			
			go_plane2.SetActive(false);
			
			go_plane3.SetActive(false);
			break;
			
		case "2":
			go_plane2.SetActive(true);
			
			go_plane1.SetActive(false);
			
			go_plane3.SetActive(false);
			break;
			
		case "3":
			go_plane3.SetActive(true);
			
			go_plane2.SetActive(false);
			
			go_plane1.SetActive(false);
			break;
		}
	}
	
	
	void MainStart()
	{
		coins = PlayerPrefs.GetInt("Coins", 0);
		
		upRotation = new Quaternion(0, 0, 0.1f, 1);
		downRotation = new Quaternion(0, 0, -0.1f, 1);
		
		// Restores normal time in case the previous scene was left while paused.
		Time.timeScale = 1;
		
		IsGamePaused = false;
		IsGameOver = false;
		
		GameSpeed = 2f;
		
		// GameObject.Find only sees active objects, so these lookups must run before the two
		// objects are hidden below. They replace whatever the inspector assigned.
		Pause = GameObject.Find("PauseButton");
		ScoreBG = GameObject.Find("ScoreBG");
		Pause.SetActive(false);
		ScoreBG.SetActive(false);
		coin.SetActive(false);
		isLoose = false;
		Score = 0;
		TapToPlay.SetActive(true);

		NotificationCentre.AddObserver(this, "Retry");
			
		// The plane hangs in place until the first tap that hits no collider.
		GetComponent<Rigidbody>().isKinematic = true;
	}
	
	/// <summary>
	/// Continues a run after a crash by restoring the saved score and skipping the tap prompt. It
	/// then hands over to the pause button's Resume, which disables this script through a countdown
	/// and then releases the plane.
	/// </summary>
	void SaveMeStart()
	{
		Score = PlayerPrefs.GetInt("Score", 0);
		// Remembered so HighScore can remove the entry this score already wrote at the crash.
		continuedScore = Score;
		
		TapToPlay.SetActive(false);
		
		ScoreBG.SetActive(true);
		
		coin.SetActive(true);
		
		ScoreText.text = Score.ToString(); 
		coinText.text = coins.ToString();
		
		GameObject pauseBtn = GameObject.FindGameObjectWithTag("go_pause");
		
		pauseBtn.GetComponent<PauseButtonScript>().Resume();
	}

	void Update()
    {

        if (Input.GetKeyDown(KeyCode.Escape) && !IsGamePaused && !IsGameOver)
        {
            NotificationCentre.PostNotification(this, "Pause");
        }

        if (isLoose == true)
        {

            // At 200 degrees per second the tilt stops after about 0.35 s, and the last frame can
            // overshoot 70 slightly.
            if (rotDis < 70)
            {
                transform.eulerAngles -= new Vector3(0, 0, Time.deltaTime * 200);
                rotDis += Time.deltaTime * 200;
            }
            // Returning here stops the score text, input, drift and spawning after a crash.
            return;
        }

        else
        { 

            ScoreText.text = Score.ToString(); 
            coinText.text = coins.ToString();

            // GetMouseButton is true on every frame the button is held, so holding keeps resetting
            // the climb speed.
            if (Input.GetMouseButton(0))
            {



                Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);

                RaycastHit hit;
                // A hit on any collider does not start the run. Only a tap on empty space starts
                // it: that tap hides the menu items, shows the HUD and lets gravity act.
                if (Physics.Raycast(ray, out hit))
                {
                    if (hit.collider.tag == "MusicButton")
                    {
                        soundController.AudioPlaySFX(0);
                    }
                }
                else
                {
                    TapToPlay.SetActive(false);
                    Music.SetActive(false);
                    GetComponent<Rigidbody>().isKinematic = false;
                    Pause.SetActive(true);
                    ScoreBG.SetActive(true);
                    coin.SetActive(true);
                }
                // Plane 2 climbs 15% and plane 3 climbs 30% faster than plane 1's 3 units per
                // second. An unknown plane id leaves the velocity unchanged.
                switch (playerPlane)
                {
                    case "1":
                        GetComponent<Rigidbody>().velocity = new Vector3(0, 3, 0);
                        break;
                    case "2":
                        GetComponent<Rigidbody>().velocity = new Vector3(0, 3.45f, 0);
                        break;
                    case "3":
                        GetComponent<Rigidbody>().velocity = new Vector3(0, 3.9f, 0);
                        break;
                }
                soundController.AudioPlaySFX(0);
            }
            RotatePlane();

            // Once the run has started, the plane drifts left at a quarter of the game speed (0.5
            // units/s at speed 2) until x reaches -1.24.
            if ((TapToPlay.activeInHierarchy) == false)
            {

                if (transform.position.x > -1.24)
                {

                    transform.position = new Vector3(transform.position.x - (GameSpeed / 4) * Time.deltaTime, transform.position.y, transform.position.z);
                }
            }

            travelDistance += Time.deltaTime * GameSpeed;

            // Speed steps: 2 up to 50 points, 2.25 for 51-100, 2.5 for 101-150, 2.75 above 150.
            if (Score > 50 && Score <= 100)
            {
                GameSpeed = 2.25f;
            }
            else if (Score > 100 && Score <= 150)
            {
                GameSpeed = 2.5f;
            }
            else if (Score > 150)
            {
                GameSpeed = 2.75f;
            }

            if (!GetComponent<Rigidbody>().isKinematic)
                ObstacleCreateDistance += Time.deltaTime * GameSpeed;

            if (ObstacleCreateDistance > 7.5f && !GetComponent<Rigidbody>().isKinematic)
            {
                ObstacleCreateDistance = 0;

                // Integer Random.Range excludes the upper bound, so whichPos is 0 to 3 and
                // whichObj can be any prefab index.
                int whichPos = Random.Range(0, 4);
                int whichObj = Random.Range(0, this.ObstaclePrefab.Length);

                Instantiate(this.ObstaclePrefab[whichObj], new Vector3(ObstaclePosX, this.ObstacleCreatePos[whichPos], -5.04f), this.ObstaclePrefab[whichObj].transform.rotation);
            }
        }
    }

    void OnCollisionEnter(Collision col)
    {
        // Only the first crash counts, so contacts during the fall are ignored.
        if (isLoose == true)
        {
            return;
        }
        else if (col.gameObject.tag == "Spider")
        {
            // Each of the four crash tags sets isLoose, saves score and coins, and shows the
            // continue or game-over screen. They differ only in which sound plays and whether it
            // plays first or last. Other tags are ignored.
            isLoose = true;
            soundController.AudioPlaySFX(1);
            SetTotalScore();
            SaveMe();
        }
        else if (col.gameObject.tag == "Selena")
        {
            isLoose = true;
            SetTotalScore();
            SaveMe();
            soundController.AudioPlaySFX(2);
        }
        else if (col.gameObject.tag == "Mike")
        {
            isLoose = true;
            SetTotalScore();
            SaveMe();
            soundController.AudioPlaySFX(3);
        }
        else if (col.gameObject.tag == "Collider")
        {
            isLoose = true;
            SetTotalScore();
            SaveMe();

            soundController.AudioPlaySFX(1);
        }
    }

    void OnTriggerEnter(Collider col)
    {
        // A coin pickup plays the coin clip and leaves an explosion effect where the coin was,
        // then removes the coin.
        if (col.gameObject.tag == "Pass")
        {
            coins++;

            PlaySFX();

            Instantiate(this.explosion, col.gameObject.transform.position, this.explosion.transform.rotation);
            
            Destroy(col.gameObject);
        }

        if (col.gameObject.tag == "ScorePass")
        {
            // Score rises by one per ScorePass trigger, and the speed steps in Update follow it.
            Score++;
            Destroy(col.gameObject);
        }
    }
	
	/// <summary>
	/// Blows up and hides the chosen plane. It offers a continue only when the saved coins reach 5;
	/// otherwise it shows the game-over screen, plays an ad and posts DisableObject. No coins are
	/// spent here.
	/// </summary>
	void SaveMe()
	{ 
		Instantiate(this.blast, transform.position, Quaternion.identity);
		
		playerPlane = PlayerPrefs.GetString("PlanerPlane", "1");
		
		switch (playerPlane)
		{
		case "1":
			go_plane1.SetActive(false);
			break;
		case "2":
			go_plane2.SetActive(false);
			break;
		case "3":
			go_plane3.SetActive(false);
			break;
		}
		
		if (GameLogic.coins >= 5)
		{
			Instantiate(this.SaveMeObj);
		}
		
		else
		{
			Instantiate(this.GameOverObj);
			ShowAdsNew._instance.ShowAd();
			NotificationCentre.PostNotification(this, "DisableObject");
		}
	}
	
	void Retry()
	{		
		if(PlayerPrefs.GetInt("removeads", 0) == 1)
		{
			AdMobAndroid.destroyBanner();
		}
						
		// Reloading the gameplay scene runs Start again, which resets the static state.
		Application.LoadLevel(Literals.LEVEL_GAMEPLAY);
		
	}
	
	void PlaySFX()
	{
		// Sets the clip on this object's own AudioSource, so each pickup restarts the coin sound.
		GetComponent<AudioSource>().clip = this.CoinSound;
		
		GetComponent<AudioSource>().Play();
	}

	void SetTotalScore()
	{
		// Saved before SaveMe so the continue and the score screens can read them back.
		PlayerPrefs.SetInt("Score", Score);
		PlayerPrefs.SetInt("Coins", coins);
		
		HighScore();
	}
	
	/// <summary>
	/// Keeps a five-place table (BestScore, then HighScore1 to HighScore4). The score goes into the
	/// first slot it strictly beats, and lower entries shift down one place. A tie or a score below
	/// all five changes nothing. For example, 40,30,20,10,5 with a score of 25 becomes
	/// 40,30,25,20,10.
	/// </summary>
	void HighScore()
	{
		// A continued run's entry from its earlier crash is taken out first, so the run holds one
		// place, with its final score.
		if (continuedScore >= 0)
		{
			string[] table = { "BestScore", "HighScore1", "HighScore2", "HighScore3", "HighScore4" };
			// For example, with the table 40,30,20,10,5 and a continued score of 30, at is 1. The
			// loop moves 20,10,5 up and the last slot is zeroed, giving 40,20,10,5,0. With no
			// match, at is -1 and nothing moves.
			int at = System.Array.FindIndex(table, key => PlayerPrefs.GetInt(key, 0) == continuedScore);
			for (int i = at; i >= 0 && i < 4; i++)
			{
				PlayerPrefs.SetInt(table[i], PlayerPrefs.GetInt(table[i + 1], 0));
			}
			if (at >= 0)
			{
				PlayerPrefs.SetInt("HighScore4", 0);
			}
		}
		if (PlayerPrefs.GetInt("BestScore", 0) < Score)
		{
			PlayerPrefs.SetInt("HighScore4", PlayerPrefs.GetInt("HighScore3", 0));
			PlayerPrefs.SetInt("HighScore3", PlayerPrefs.GetInt("HighScore2", 0));
			PlayerPrefs.SetInt("HighScore2", PlayerPrefs.GetInt("HighScore1", 0));
			PlayerPrefs.SetInt("HighScore1", PlayerPrefs.GetInt("BestScore", 0));

            PlayerPrefs.SetInt("BestScore", Score);

            // Only a new best score is reported to the leaderboard, and the return skips the lower
            // slots.
            Social.ReportScore(Score, "LEADERBOARD_ID_PLACEHOLDER", (bool success) =>
            {
                // handle success or failure
                Debug.Log("score success is " + success);
            });
            return;
        }		
		else if (PlayerPrefs.GetInt("HighScore1", 0) < Score)
		{
            PlayerPrefs.SetInt("HighScore4", PlayerPrefs.GetInt("HighScore3", 0));
			PlayerPrefs.SetInt("HighScore3", PlayerPrefs.GetInt("HighScore2", 0));
			PlayerPrefs.SetInt("HighScore2", PlayerPrefs.GetInt("HighScore1", 0));
			PlayerPrefs.SetInt("HighScore1", Score);
		}
		else if (PlayerPrefs.GetInt("HighScore2", 0) < Score)
		{
			PlayerPrefs.SetInt("HighScore4", PlayerPrefs.GetInt("HighScore3", 0));
			PlayerPrefs.SetInt("HighScore3", PlayerPrefs.GetInt("HighScore2", 0));
			PlayerPrefs.SetInt("HighScore2", Score);
		}
		else if (PlayerPrefs.GetInt("HighScore3", 0) < Score)
		{
			PlayerPrefs.SetInt("HighScore4", PlayerPrefs.GetInt("HighScore3", 0));
			PlayerPrefs.SetInt("HighScore3", Score);
		}
		else if (PlayerPrefs.GetInt("HighScore4", 0) < Score)
		{
			PlayerPrefs.SetInt("HighScore4", Score);
		}


       
	}
	
	void RotatePlane()
	{
		// Tilts toward the nose-up or nose-down rotation depending on vertical velocity. At
		// exactly zero the rotation stays as it is.
		if (GetComponent<Rigidbody>().velocity.y > 0)
		{
			transform.rotation = Quaternion.Slerp(transform.rotation, upRotation, rotSpeed * Time.deltaTime);
		}
		else if (GetComponent<Rigidbody>().velocity.y < 0)
		{
			transform.rotation = Quaternion.Slerp(transform.rotation, downRotation, rotSpeed * Time.deltaTime);
		}
	}
}
