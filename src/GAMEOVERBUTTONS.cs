/*
 * Drives the game-over screen. Escape loads the main menu once the game is over and not paused.
 * Each tap casts a ray from the main camera and acts on the collider it hits: retry, native
 * sharing, the Google Play Games or Swarm leaderboard, a store review prompt, or a 0.3 s switch
 * from goSecond back to goFirst. Facebook sharing is a chain of events subscribed in OnEnable: a
 * screenshot and a publish-permission request come first, then the saved image is posted, and each
 * failure ends in an alert.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using System.Collections.Generic;
using Prime31;
using IxlaVel.Gaming.Engine;


public class GAMEOVERBUTTONS : MonoBehaviour 
{
	public GameObject playAgainLight;
	public Texture HoverTex;
	public Graph graphInstance;
	public Texture TexLocalGlobalButtonHover;
	public Texture TexLocalGlobalButton;
	public Renderer GlobalRend;
	public Renderer LocalRend;
	GameObject graphObj;
	GameObject leaderBoardObj;
	public Texture ModiImg;
	public Texture KejuImg;
	public Texture RahulImg;
	public Texture JayLalithaImg;
	public Texture MamtaImg;
	public Texture NitishImg;
	public Texture MulayamImg;
	public Texture EmptyImg;
	GameObject ShareFriends;
	public exBitmapFont NormalFont;
	public GameObject goFirst;
	public GameObject goSecond;
	// Use this for initialization
	void Awake () 
	{
		NotificationCentre.AddObserver(this,"OpenLeaderBoard");
		NotificationCentre.AddObserver(this,"MainMenu");
		NotificationCentre.AddObserver(this, "OpenLocalGlobal");
		NotificationCentre.AddObserver(this, "Sharing");

	}

	void Update()
	{
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			// Escape is handled before the layer check below, so it works on any layer, but only
			// on the game-over screen and not while paused.
			if(!GameLogic.IsGamePaused && GameLogic.IsGameOver)
				StartCoroutine(MainMenu());
		}

		if(GameEngine.CurrentLayer != "Base")
			return;
		
		// The checks are separate if statements rather than an else-if chain, so a collider named
		// Leaderboard whose tag also matches another branch triggers both actions.
		if (Input.GetMouseButtonDown(0)) 
		{
			Ray r = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;
			if (Physics.Raycast(r, out hit))
			{
				if(hit.collider.tag=="RETRY")
				{
					StartCoroutine(RetryLevel());
				}
				if(hit.collider.tag=="ShareWithFriends")
				{

					// Sharing makes no connectivity check of its own, so this tap path shows an
					// alert instead when offline.
					if(!CheckInternetConnection())
					{
						EtceteraAndroid.showAlert("Internet Connection","Please connect to Internet.","Ok");
					}
					else
					{
						Sharing();
					}
				}
				if(hit.collider.tag=="HighScore")
				{
					StartCoroutine(ShowHighScore());
				}
				if(hit.collider.gameObject.name=="Leaderboard")
				{
					print("Leaderboard");

					// Activate installs Play Games as the Social platform, so the Authenticate
					// call below signs in through it; its callback only logs the result.
					GooglePlayGames.PlayGamesPlatform.DebugLogEnabled = true;
					// Activate the Google Play Games platform
					GooglePlayGames.PlayGamesPlatform.Activate();

					Social.localUser.Authenticate((bool success) => {
						Debug.Log("success is "+ success);
					});

					GooglePlayGames.PlayGamesPlatform.Instance.ShowLeaderboardUI("YOUR_LEADERBOARD_ID");
				}
				if(hit.collider.tag=="Rate")
				{
					if(!CheckInternetConnection())
					{
						EtceteraAndroid.showAlert("Internet Connection","Please connect to Internet.","Ok");
					}
					else
					{
						EtceteraAndroid.resetAskForReview();
						EtceteraAndroid.askForReviewNow( "Red Sputter", "Would you like to review this wonderful game?", false );
					}
				}
				if(hit.collider.tag=="back")
				{
					StartCoroutine(ShowMain());
				}
				
				if(hit.collider.tag=="LeaderBoard")
				{
					if(!CheckInternetConnection())
					{
						EtceteraAndroid.showAlert("Internet Connection","Please connect to Internet.","Ok");
					}
					else
					{
						SwarmLeaderboard.showLeaderboard(15818);
					}
				}
			}
		}
	}
	
	IEnumerator  ShowHighScore()
	{
		yield return new WaitForSeconds (0.3f);
	}
	IEnumerator  ShowMain()
	{
		yield return new WaitForSeconds (0.3f);
		goFirst.SetActive(true);
		goSecond.SetActive(false);
	}
	
	/// <summary>
	/// RETRY and the Escape key both load Literals.LEVEL_MAIN_MENU after 0.5 s, through this method
	/// and MainMenu respectively.
	/// </summary>
	IEnumerator RetryLevel()
	{
		yield return new WaitForSeconds(0.5f);
		Application.LoadLevel(Literals.LEVEL_MAIN_MENU);
	}
	
	/// <summary>
	/// With a valid Facebook session this shows a progress dialog, captures the screen, waits 2 s
	/// for the capture to be written, and then asks for publish permission, whose success reaches
	/// ReauthorizationSuccess. Without a valid session it logs out and logs in with email read
	/// permission, and LoginSuccessful then makes the same publish request.
	/// </summary>
	IEnumerator TakeScreenShotAndShare()
	{
		
		if( FacebookAndroid.isSessionValid() )
		{
			EtceteraAndroid.showProgressDialog( "Uploading ScreenShot", string.Empty );
			Application.CaptureScreenshot("/screenshot.png");
			yield return new WaitForSeconds(2);
			EtceteraAndroid.hideProgressDialog();
			FacebookAndroid.reauthorizeWithPublishPermissions( new string[] { "publish_actions" }, FacebookSessionDefaultAudience.Everyone );
		}
		else
		{
			FacebookAndroid.logout();
			FacebookAndroid.loginWithReadPermissions( new string[] { "email" } );
		}
		
		
		
		
	}
	/// <summary>
	/// These subscriptions connect TakeScreenShotAndShare to the handlers below; OnDisable removes
	/// them, so a disabled screen receives no Facebook events.
	/// </summary>
	void OnEnable()
	{
		// Listen to all possible events
		FacebookManager.sessionOpenedEvent += LoginSuccessful;
		FacebookManager.reauthorizationSucceededEvent += ReauthorizationSuccess;
		FacebookManager.reauthorizationFailedEvent += ReauthorizationFailed;
		FacebookManager.loginFailedEvent += LoginFailed;

	}
	void OnDisable()
	{
		// Remove all event handlers
		FacebookManager.sessionOpenedEvent -= LoginSuccessful;
		FacebookManager.loginFailedEvent -= LoginFailed;
		FacebookManager.reauthorizationSucceededEvent -= ReauthorizationSuccess;
		FacebookManager.reauthorizationFailedEvent -= ReauthorizationFailed;
	}
	
	private void LoginSuccessful()
	{
		FacebookAndroid.reauthorizeWithPublishPermissions( new string[] { "publish_actions" }, FacebookSessionDefaultAudience.Everyone );
	}

	void  ReauthorizationSuccess()
	{
		EtceteraAndroid.hideProgressDialog();
		
		// The image is read from persistentDataPath into Imagebytes and posted with
		// CompletionHandler as the callback. The ShareData event below is registered whether or
		// not the post was attempted.
		Imagebytes = File.ReadAllBytes(Application.persistentDataPath + "/screenshot.png");
		if (GameEngine.IsInternetConnection())
		{
			Facebook.instance.postImage
			(
				Imagebytes, 
				"#RedSputter", 
				CompletionHandler
				);	
		}
		else
		{
			EtceteraAndroid.hideProgressDialog();
			EtceteraAndroid.showAlert(_PGS.ApplicationName, "Internet connection not available", "OK");
		}
		
		
		
		Hashtable data = new Hashtable();
		data.Add("Facebook Sharing","My Result");
		FuseAPI.RegisterEvent("ShareData",data);
		
	}
	
	private void  ReauthorizationFailed(P31Error error)
	{
		EtceteraAndroid.hideProgressDialog();
		Debug.Log(error.message);
		EtceteraAndroid.showAlert(_PGS.ApplicationName, "Sharing failed.. Please try again. " + error.message, "Ok");
	}
	
	private void LoginFailed(P31Error error)
	{
		EtceteraAndroid.hideProgressDialog();
		EtceteraAndroid.showAlert(_PGS.ApplicationName,"Authorization failed. Please try again.","Ok");
	}
	
	
	void CompletionHandler(string error, object result)
	{
		EtceteraAndroid.hideProgressDialog();
		
		if( error != null )
		{
			EtceteraAndroid.showAlert(_PGS.ApplicationName,"Sharing failed. Please try again.","Ok");
		}
		else
		{
			EtceteraAndroid.showAlert("Success","Successfully posted to facebook.","Ok");
		}
	}
	
	
	IEnumerator MainMenu()
	{
		yield return new WaitForSeconds(0.5f);
		Application.LoadLevel(Literals.LEVEL_MAIN_MENU);
	}
	
	/// <summary>
	/// Returns true when iPhoneSettings reports Wi-Fi reachability or Application reports carrier
	/// data; any other state, including no network, gives false.
	/// </summary>
	public static bool CheckInternetConnection()
	{
		bool conn = false;
		if (iPhoneSettings.internetReachability == iPhoneNetworkReachability.ReachableViaWiFiNetwork)
		{
			conn = true;
		}
		if (Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork) 
		{
			conn = true;
		}
		return conn;
	}
	void Local()
	{
	}
	void Global()
	{
	}
	void OpenLeaderBoard()
	{
	}
	void Sharing()
	{
		_PGS.NativeSharingOnAndroid("Share with friends","Had super fun on the fascinating and mesmerizing Red Sputter. The exciting adventure beckons you!. http://goo.gl/s7Zk9I", string.Empty);
	}
	void OpenLocalGlobal()
	{
	}
	/// <summary>
	/// Holds the screenshot bytes read in ReauthorizationSuccess for the postImage call.
	/// </summary>
	private byte[] Imagebytes;
}
