/*
 * The game's shared settings and state, all static, with defaults that work before any login. Awake
 * reads back the saved login and the device details. The login and each profile's progress are kept
 * as XML in PlayerPrefs.
 */
using System;
using System.Collections;
using UnityEngine;
using ZalraVio.Gaming.Engine;

namespace IxlaVel.Gaming.Engine
{
	/// <summary>
	/// Awake runs only through a concrete subclass placed in a scene, but the static members below
	/// work without one and keep their defaults until Awake or a caller sets them.
	/// </summary>
	public abstract class _PGS : MonoBehaviour
	{
		const string LOGIN_KEY = "LoginInformation";
		/// <summary>
		/// Joined with the profile's EMailID, so each email address gets its own saved progress;
		/// before login the email is empty and the bare prefix is the key.
		/// </summary>
		const string PROGRESS_KEY = "PlayerProgress_";

		public static string ApplicationName = string.Empty;
		public static string BundleIdentifier = string.Empty;
		public static string ApplicationID = string.Empty;
		public static string ApplicationURL = string.Empty;
		public static string SupportEMail = string.Empty;
		/// <summary>
		/// An empty array rather than null, so callers can loop over it before it is filled.
		/// </summary>
		public static string[] InAppIDS = new string[0];

		public static string DeviceToken = string.Empty;
		public static string MACAddress = string.Empty;
		public static string IPAddress = string.Empty;
		public static string Country = string.Empty;
		public static string SysLanguage = string.Empty;

		public static string Language = "English";
		public static string MLProfileMessageBoxTitle = "Profile";

		public static ProfileInfo CurrentProfile = new ProfileInfo();
		public static PlayerPreferance PlayerProgress = new PlayerPreferance();
		public static Hashtable FuseAPIData = new Hashtable();

		public static bool IsLoadGame = false;
		public static bool IsProfileChangeCall = false;
		public static bool IsFBLoaded = false;
		public static bool IsLoginForScreen = false;
		public static bool IsLoginFormAllowed = true;
		public static bool IsProfileOn = false;
		public static bool IsUIAccess = true;

		public static string SceneToLoad = "MainMenu";
		public static string SceneName = "Profile";

		public static char Cursor = '|';
		public static float CamYKeyboard = 2f;
		public static float CamYOffsetKeyboard = 0.5f;
		public static int ClickClipNo = 0;
		public static int TouchClipNo = 1;

		public static int M_Time = 0;
		public static int R_Time = 0;
		public static int K_Time = 0;
		public static int NumberofReplays = 0;

		void Awake()
		{
			// Reset first, so only a saved profile whose Status reads "login" in any letter case
			// starts the game as loaded.
			IsLoadGame = false;
			string saved = PlayerPrefs.GetString(LOGIN_KEY, string.Empty);
			if (!string.IsNullOrEmpty(saved))
			{
				// Malformed saved XML makes Deserialize throw; the error is logged and the default
				// logged-out profile stays.
				try
				{
					ProfileInfo profile = (ProfileInfo)GameEngine.Deserialize(typeof(ProfileInfo), saved, SerializationType.XML);
					if (profile != null)
					{
						CurrentProfile = profile;
						IsLoadGame = profile.Status.ToLower() == "login";
					}
				}
				catch (Exception e)
				{
					MyDebug.Log("PGS::Awake => " + e.Message);
				}
			}

			// Read whether or not a login was restored.
			MACAddress = DeviceDetailAndroid.getMacAddress();
			IPAddress = DeviceDetailAndroid.getIPAdress();
			Country = DeviceDetailAndroid.getCountryCodeByTelephone();
			SysLanguage = DeviceDetailAndroid.getLanguageCode();
		}

		public static void SaveLoginInformation()
		{
			// Overwrites the stored login, which the next Awake reads back.
			PlayerPrefs.SetString(LOGIN_KEY, GameEngine.Serialize(CurrentProfile, SerializationType.XML));
		}

		public static void SavePlayerPreferences()
		{
			// Uses the current EMailID, so CurrentProfile must be set before saving, or the
			// progress lands under another profile's key.
			PlayerPrefs.SetString(PROGRESS_KEY + CurrentProfile.EMailID, GameEngine.Serialize(PlayerProgress, SerializationType.XML));
		}

		public static void LoadPlayerPreferences()
		{
			PlayerPreferance progress = null;
			// A missing entry or a failed parse both end in a fresh PlayerPreferance, so
			// PlayerProgress is never null after this call.
			string saved = PlayerPrefs.GetString(PROGRESS_KEY + CurrentProfile.EMailID, string.Empty);
			if (!string.IsNullOrEmpty(saved))
			{
				try
				{
					progress = (PlayerPreferance)GameEngine.Deserialize(typeof(PlayerPreferance), saved, SerializationType.XML);
				}
				catch (Exception e)
				{
					MyDebug.Log("PGS::LoadPlayerPreferences => " + e.Message);
				}
			}
			PlayerProgress = progress != null ? progress : new PlayerPreferance();
		}

		public static void NativeSharingOnAndroid(string title, string text, string chooserTitle)
		{
			AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject bridge = new AndroidJavaObject("com.example.sharingtest.Bridge");
			AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
			bridge.CallStatic<string>("ShowTextSharingDialog", currentActivity, title, text, chooserTitle);
		}

		public static void AskForSupport(string message)
		{
			// Trim drops the stray space when either name is empty; the returned status code, as
			// text, is the key for the alert's message in the current language.
			int statusCode = _WebServiceManager.UserSupport(CurrentProfile.EMailID, (CurrentProfile.FirstName + " " + CurrentProfile.LastName).Trim(), message, ApplicationName);
			string text = MultilingualManager.GetRegionalText(statusCode.ToString(), Language).Message;
			EtceteraAndroid.showAlert(MLProfileMessageBoxTitle, text, "OK!");
		}
	}
}
