/*
 * The GamePlay scene: the player with its three planes, ground and ceiling, the HUD (score, coins, pause and music
 * buttons, tap-to-play, countdown), sound, scenery (clouds, the eye) and the prefabs the run instantiates (obstacle
 * gates, blast, coin burst, continue panel, game-over panel, pause menu).
 * World units as the scripts move things: the plane drifts to x -1.24, gates spawn at x 3.5 with their gap centred on
 * one of ObstacleCreatePos (-1, 0, 1, 1.2); the flying room is y -2 (ground) to 2.2 (ceiling). Overlays lie nearest
 * the camera (z -9), so their buttons win a tap over the run behind them.
 */
using UnityEngine;

public static partial class Scenes
{
	static void BuildGamePlay()
	{
		GameObject pauseMenu = PauseMenuPrefab();
		GameObject gameOver = GameOverPrefab();
		GameObject saveMe = SaveMePrefab(gameOver);
		GameObject blast = EngineHost.Prefab("Blast", go => go.AddComponent<MeshRenderer>());
		GameObject coinBurst = EngineHost.Prefab("CoinBurst", go => go.AddComponent<MeshRenderer>());
		GameObject[] obstacles = { GatePrefab("Obstacle1", "Spider"), GatePrefab("Obstacle2", "Selena"), GatePrefab("Obstacle3", "Mike") };

		Cameras();
		Obj("ShowAdsNew").AddComponent<ShowAdsNew>();
		Obj("FuseBoxxInit").AddComponent<FuseBoxxInit>().FuseBoxKey = "ANALYTICS_KEY_PLACEHOLDER";
		Obj("FuseBoxxAnalytics").AddComponent<FuseBoxxAnalytics>();
		GameObject sound = Obj("SoundController");
		AudioSource effects = sound.AddComponent<AudioSource>();
		SoundController soundController = sound.AddComponent<SoundController>();
		soundController.asList = new AudioClip[] { new AudioClip("Flap"), new AudioClip("Crash"), new AudioClip("Selena"), new AudioClip("Mike") };
		BackgroundMusic();

		Box(Obj("Ground", null, 0, -2.5f, 0, "Collider"), 20, 1);
		Box(Obj("Ceiling", null, 0, 2.7f, 0, "Collider"), 20, 1);
		GameObject clouds = Obj("Clouds", null, 0, 0, 5);
		float[] cloudX = { -6, 0, 6 };
		for (int i = 0; i < cloudX.Length; i++)
		{
			Obj("Cloud" + (i + 1), clouds, cloudX[i], 1.2f - i * 0.6f).AddComponent<CloudsMove>().CloudSpeed = -0.5f - i * 0.25f;
		}
		// The eye: its first child is the eye sprite (tapped as "eyes"), the second the pupil that follows the player.
		GameObject face = Obj("Face", null, -3.5f, -1.2f, 2);
		GameObject eyes = Box(Obj("eyes", face), 0.5f, 0.3f);
		face.AddComponent<HitBieber>().eyes = eyes.AddComponent<exSpriteAnimation>();
		Obj("Pupil", face).AddComponent<MoveEye>();

		// HUD
		GameObject hud = Obj("HUD", null, 0, 0, -9);
		GameObject pause = NotifyButton("PauseButton", hud, -3, 1.6f, "Pause");
		GameObject scoreBG = Obj("ScoreBG", hud, 0, 1.6f);
		GameObject coin = Obj("Coin", hud, 1.5f, 1.6f);
		GameObject musicButtons = Obj("Music", hud, 3, 1.6f);
		NotifyButton("MusicButton1", musicButtons, 0, 0, "Music", "MusicButton");
		NotifyButton("MusicButton2", musicButtons, 0, 0, "Music", "MusicButton");
		GameObject tapToPlay = Text("TapToPlay", hud, 0, -0.8f, "Tap to Play").gameObject;
		GameObject getReady = Text("GetReady", tapToPlay, 0, 1.6f, "Get Ready").gameObject;
		GameObject counter = Text("Counter", hud, 0, 0.5f).gameObject;
		counter.SetActive(false);
		pause.AddComponent<DisableOnLoose>();
		scoreBG.AddComponent<DisableOnLoose>();
		coin.AddComponent<DisableOnLoose>();

		// The player: GameLogic lifts it on taps and shows the plane chosen in the plane select.
		GameObject player = Box(Obj("Player", null, 0, 0, -5, "Player"), 0.4f, 0.3f);
		Rigidbody body = player.AddComponent<Rigidbody>();
		body.constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotation;
		AudioSource coinSound = player.AddComponent<AudioSource>();
		GameLogic logic = player.AddComponent<GameLogic>();
		logic.go_plane1 = Obj("PlayerPlane1", player);
		logic.go_plane2 = Obj("PlayerPlane2", player);
		logic.go_plane3 = Obj("PlayerPlane3", player);
		logic.ObstaclePrefab = obstacles;
		logic.ObstaclePosX = 3.5f;
		logic.ScoreText = Text("ScoreText", scoreBG, 0, 0, "0");
		logic.coinText = Text("CoinText", coin, 0.3f, 0, "0");
		logic.GameOverObj = gameOver;
		logic.SaveMeObj = saveMe;
		logic.blast = blast;
		logic.explosion = coinBurst;
		logic.TapToPlay = tapToPlay;
		logic.soundController = soundController;
		logic.Music = musicButtons;
		logic.coin = coin;
		logic.rotSpeed = 5;
		logic.CoinSound = new AudioClip("Coin");

		// Always active: pause, resume countdown and the music toggle.
		PauseButtonScript pauseScript = Obj("go_pause", null, 0, 0, 0, "go_pause").AddComponent<PauseButtonScript>();
		pauseScript.pause = pauseMenu;
		pauseScript.leaderFace = player;
		pauseScript.counter = counter;
		pauseScript.getReady = getReady;
		pauseScript.soundController = effects;
		pauseScript.leaderSoundController = coinSound;
	}

	/// <summary>A gate: upper and lower posts (tagged for the crash sound) around a gap with a coin and a score trigger.</summary>
	static GameObject GatePrefab(string name, string tag)
	{
		return EngineHost.Prefab(name, root =>
		{
			ObstacleScript obstacle = root.AddComponent<ObstacleScript>();
			obstacle.Lower = Post("Lower", root, -2.6f, tag);
			obstacle.Upper = Post("Upper", root, 2.6f, tag);
			Box(Obj("Coin", root, 0, 0, 0, "Pass"), 0.3f, 0.3f, true).AddComponent<MeshRenderer>();
			Box(Obj("ScorePass", root, 0.25f, 0, 0, "ScorePass"), 0.1f, 1.1f, true);
		});
	}

	/// <summary>A post of a gate: 0.5 wide and 4 long, its near end 0.6 from the gap's centre.</summary>
	static CapsuleCollider Post(string name, GameObject gate, float y, string tag)
	{
		GameObject go = Obj(name, gate, 0, y, 0, tag);
		go.AddComponent<MeshRenderer>();
		CapsuleCollider capsule = go.AddComponent<CapsuleCollider>();
		capsule.size = new Vector3(0.5f, 4, 1);
		return capsule;
	}

	/// <summary>The pause menu: "resume" and "exit".</summary>
	static GameObject PauseMenuPrefab()
	{
		return EngineHost.Prefab("PauseMenu", root =>
		{
			root.transform.position = new Vector3(0, 0, -9);
			root.AddComponent<PauseMenu>();
			Box(Obj("resume", root, 0, 0.5f, 0, "resume"), 1.5f, 0.6f);
			Box(Obj("exit", root, 0, -0.5f, 0, "exit"), 1.5f, 0.6f);
		});
	}

	/// <summary>The continue panel: the chosen plane to tap (5 coins) and the shrinking timer.</summary>
	static GameObject SaveMePrefab(GameObject gameOver)
	{
		return EngineHost.Prefab("SaveMe", root =>
		{
			root.transform.position = new Vector3(0, 0, -9);
			SaveMe saveMe = root.AddComponent<SaveMe>();
			saveMe.GameOverObj = gameOver;
			saveMe.Plane1 = Box(Obj("Plane1", root, 0, 0, 0, "Plane1"), 1, 0.6f);
			saveMe.Plane2 = Box(Obj("Plane2", root, 0, 0, 0, "Plane2"), 1, 0.6f);
			saveMe.Plane3 = Box(Obj("Plane3", root, 0, 0, 0, "Plane3"), 1, 0.6f);
			saveMe.Plane3temp = Box(Obj("Plane3temp", root, 0, 0, 0, "Plane3Test"), 1, 0.6f);
			saveMe.Plane1.AddComponent<exSpriteAnimation>();
			saveMe.Plane2.AddComponent<exSpriteAnimation>();
			saveMe.Plane3.AddComponent<exSpriteAnimation>();
			saveMe.Plane3.SetActive(false);
			saveMe.timer = Obj("Timer", root, 0, -1).AddComponent<exSpriteBorder>();
			// It shrinks by one every two seconds and runs out at 64: about eight seconds to decide.
			saveMe.timer.width = 69;
		});
	}

	/// <summary>The game-over panel, below the screen until it slides up: score and best, the buttons, and the top
	/// five with its back button.</summary>
	static GameObject GameOverPrefab()
	{
		return EngineHost.Prefab("GameOver", root =>
		{
			root.transform.position = new Vector3(0, -6, -9);
			root.AddComponent<GameOverScript>();
			GAMEOVERBUTTONS buttons = root.AddComponent<GAMEOVERBUTTONS>();
			GameObject first = Obj("First", root);
			GameObject second = Obj("Second", root);
			buttons.goFirst = first;
			buttons.goSecond = second;
			Graph graph = first.AddComponent<Graph>();
			graph.gui_contribution = Text("ScoreValue", first, -1, 1, "Score : 0");
			graph.gui_contribution_High = Text("BestValue", first, -1, 0.5f, "Best : 0");
			buttons.graphInstance = graph;
			Box(Obj("RETRY", first, -2.4f, -1.3f, 0, "RETRY"), 1, 0.6f);
			Box(Obj("ShareWithFriends", first, -1.2f, -1.3f, 0, "ShareWithFriends"), 1, 0.6f);
			Box(Obj("Rate", first, 0, -1.3f, 0, "Rate"), 1, 0.6f);
			Box(Obj("LeaderBoard", first, 1.2f, -1.3f, 0, "LeaderBoard"), 1, 0.6f);
			Box(Obj("Leaderboard", first, 2.4f, -1.3f, 0), 1, 0.6f);
			Box(Obj("HighScore", first, -2.4f, 0.5f, 0, "HighScore"), 1, 0.6f);
			HighScoreBoard board = second.AddComponent<HighScoreBoard>();
			board.playerScores = new TextMesh[5];
			for (int i = 0; i < 5; i++)
			{
				board.playerScores[i] = Text("Rank" + (i + 1), second, 3.5f, 1.2f - i * 0.4f);
			}
			Box(Obj("back", second, 3.5f, -1.3f, 0, "back"), 1, 0.6f);
		});
	}
}
