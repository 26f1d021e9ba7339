/*
 * Profile (build index 1, the first scene): the settings, web service, configuration, chores, analytics, ads and sound
 * objects, and the login and sign-up forms that ProfileSettings and CreateProfile drive through the profile camera.
 */
using IxlaVel.Gaming.Engine;
using UnityEngine;
using ZalraVio.Gaming.Engine;

public static partial class Scenes
{
	static void BuildProfile()
	{
		Cameras();
		// The camera both form scripts raycast from; CreateProfile lifts it over the on-screen keyboard.
		GameObject profileCam = Obj("Profile Camera", null, 0, 0, -10);
		// This one Camera is passed to both ProfileSettings and CreateProfile below.
		Camera cam = profileCam.AddComponent<Camera>();

		Obj("PGS").AddComponent<PGS>();
		WebServiceManager service = Obj("WebServiceManager").AddComponent<WebServiceManager>();
		service.Service = WebServiceMode.Live;
		service.ServiceKey = "game-key";
		Obj("LoadXML").AddComponent<LoadXML>();
		Obj("GS").AddComponent<GS>();
		Obj("ShowAdsNew").AddComponent<ShowAdsNew>();
		Obj("FuseBoxxInit").AddComponent<FuseBoxxInit>().FuseBoxKey = "ANALYTICS_KEY_PLACEHOLDER";
		GameObject sound = Obj("SoundController");
		sound.AddComponent<AudioSource>();
		// The sound list holds the Click, Touch and Eye clips, in that order.
		sound.AddComponent<SoundController>().asList = new AudioClip[] { new AudioClip("Click"), new AudioClip("Touch"), new AudioClip("Eye") };

		// ScreenLayout parents the logo and both forms, and it is passed to ProfileSettings as a
		// whole.
		GameObject layout = Obj("ScreenLayout");
		Tappable("14_GarviZoLogo", layout, 0, -9);

		// Login form.
		GameObject login = Obj("Login", layout);
		// Each field's text is a child at 0,0 of a tappable background, so a tap lands on the
		// background's collider while the TextMesh starts out showing its placeholder.
		TextMesh emailLI = Text("EMailIDLI", Tappable("BGEMailLI", login, -10, 4), 0, 0, "VALID EMAIL ID");
		TextMesh passwordLI = Text("PasswordLI", Tappable("BGPasswordLI", login, -10, 2), 0, 0, "********");
		Tappable("05_ForgetPassword", login, -12, 0);
		Tappable("ForgetPassword", login, -8, 0);
		Tappable("06_Log In", login, -10, -2);
		Tappable("02_Note", login, -12, -4);
		Tappable("10_FacebookLogin", login, -8, -4);
		Tappable("11_RegisterLetter", login, -10, -6);
		// The close buttons are kept in locals because ProfileSettings receives them as CloseLogin
		// and CloseCreateProfile.
		GameObject closeLogin = Tappable("10_CloseButton", login, -6, 6);

		// Sign-up form.
		GameObject signUp = Obj("SignUp", layout);
		// The sign-up form mirrors the login form on the right, with its fields 2 apart from y 6
		// down to -2.
		TextMesh firstName = Text("FirstNameSU", Tappable("BGFName", signUp, 10, 6), 0, 0, "FIRST NAME");
		TextMesh lastName = Text("LastNameSU", Tappable("BGLName", signUp, 10, 4), 0, 0, "LAST NAME");
		TextMesh email = Text("EMailIDSU", Tappable("BGEMail", signUp, 10, 2), 0, 0, "VALID EMAIL ID");
		TextMesh password = Text("PasswordSU", Tappable("BGPassword", signUp, 10, 0), 0, 0, "********");
		TextMesh retype = Text("RetypePasswordSU", Tappable("BGRetypePassword", signUp, 10, -2), 0, 0, "********");
		Tappable("08_Back", signUp, 8, -4);
		Tappable("09_Submit", signUp, 12, -4);
		GameObject closeSignUp = Tappable("15_CloseButton", signUp, 14, 6);

		// ProfileSettings is made after both forms because it takes their parents and close
		// buttons, which must already exist.
		ProfileSettings settings = Obj("ProfileSettings").AddComponent<ProfileSettings>();
		settings.ProfileCam = cam;
		settings.LoginParent = login;
		settings.SignUpParent = signUp;
		settings.ScreenLayout = layout;
		settings.IsCloseButton = true;
		settings.CloseLogin = closeLogin;
		settings.CloseCreateProfile = closeSignUp;

		// CreateProfile sits on the camera's own object and keeps the seven TextMeshes made above:
		// five sign-up fields and two login fields.
		CreateProfile form = profileCam.AddComponent<CreateProfile>();
		form.ProfileCam = cam;
		form.FirstNameSU = firstName;
		form.LastNameSU = lastName;
		form.EMailIDSU = email;
		form.PasswordSU = password;
		form.RetypePasswordSU = retype;
		form.EMailIDLI = emailLI;
		form.PasswordLI = passwordLI;
		// Placeholder and typed-text materials.
		form.FontMat = new Material[] { new Material { name = "Placeholder" }, new Material { name = "Typed" } };
	}
}
