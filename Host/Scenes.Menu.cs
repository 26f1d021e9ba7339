/*
 * The Menu scene: the plane select with its store, social links, music dial and background music, and the profile
 * panel (ProfileMainMenu) with the Button that opens it.
 */
using UnityEngine;

public static partial class Scenes
{
	static void BuildMenu()
	{
		Cameras();
		Obj("MenuTimeScale").AddComponent<MenuTimeScale>();
		Obj("TestScript").AddComponent<TestScript>();
		Obj("ShowAdsNew").AddComponent<ShowAdsNew>();
		ShareOnAndroid share = Obj("ShareOnAndroid").AddComponent<ShareOnAndroid>();
		share.titleOfPost = "Share";
		share.text = "Play the game with me";
		share.dialogTitle = "Share with friends";
		share.imagePath = "Screenshot.png";

		BackgroundMusic();
		GameObject sound = Obj("ButtonSound");
		sound.AddComponent<AudioSource>();
		sound.AddComponent<CheckMusic>();

		// Plane select: Plane3 (animated) takes the place of its stand-in Plane3temp while it is pressed.
		SelectPlane select = Obj("SelectPlane").AddComponent<SelectPlane>();
		select.Plane1 = Tappable("Plane1", null, -10, 5, "Plane1");
		select.Plane2 = Tappable("Plane2", null, -5, 5, "Plane2");
		select.Plane3 = Tappable("Plane3", null, 0, 5, "Plane3");
		select.Plane3temp = Tappable("Plane3temp", null, 0, 5, "Plane3Test");
		select.Plane1.AddComponent<exSpriteAnimation>();
		select.Plane2.AddComponent<exSpriteAnimation>();
		select.Plane3.AddComponent<exSpriteAnimation>();
		select.Plane3.SetActive(false);
		select.BuyTint1 = Obj("BuyTint1", null, -5, 5, -1);
		select.BuyTint2 = Obj("BuyTint2", null, 0, 5, -1);
		select.BuyButton = NotifyButton("BuyButton", null, 5, 5, "planePurchase", "ButtonBuy");
		// The backgrounds behind Plane2 and Plane3 (z 1); their Buttons are off until the planes are bought.
		select.PlaneBG1 = Box(Obj("PlaneBG1", null, -5, 5, 1));
		select.PlaneBG2 = Box(Obj("PlaneBG2", null, 0, 5, 1));
		foreach (GameObject bg in new[] { select.PlaneBG1, select.PlaneBG2 })
		{
			Button button = bg.AddComponent<Button>();
			button.FunctionName = "planePurchase";
			button.enabled = false;
		}
		Tappable("Twitter", null, -10, -5);
		Tappable("GPlus", null, -7, -5);
		Tappable("Facebook", null, -4, -5);
		Tappable("MoreGames", null, -1, -5);
		Tappable("Leaderboard", null, 2, -5);

		GameObject store = Obj("Store");
		store.AddComponent<StoreButton>();
		store.AddComponent<StoreEventListner>();
		NotifyButton("Buy50Coins", null, -10, -10, "coinPurchase", "Buy50Coins");
		NotifyButton("Buy2Planes", null, -7, -10, "planePurchase", "Buy2Planes");
		NotifyButton("RemoveAds", null, -4, -10, "removeAds", "RemoveAds");
		NotifyButton("Restore", null, -1, -10, "restorePurchaseFun", "Restore");

		// The dial: MusicWheelRotation finds its children by path in Awake.
		GameObject wheel = Obj("MusicWheel", null, 10, -10);
		Obj("RingOffset", wheel).AddComponent<MeshRenderer>();
		ModelMesh("SliderRing", wheel, 3, 3).AddComponent<TextZero>();
		Text("Text", wheel, 0, -2);
		MusicWheelRotation rotation = wheel.AddComponent<MusicWheelRotation>();
		rotation.DisplayText = "Music";
		rotation.IsDisplayValue = true;

		BuildProfilePanel();
	}

	/// <summary>ProfileMainMenu, its camera, the panel (info and edit groups, change-profile dialog) and its Button.</summary>
	static void BuildProfilePanel()
	{
		GameObject cam = Obj("ProfileCamera", null, 0, 0, -10);
		cam.AddComponent<Camera>();
		ProfileMainMenu menu = Obj("ProfileMainMenu").AddComponent<ProfileMainMenu>();
		menu.ProfileCam = cam.GetComponent<Camera>();
		menu.ProfilePictureMat = new Material();
		menu.DefaultProfilePic = new Texture2D();
		menu.FontMat = new Material[] { new Material(), new Material() };
		menu.IsCloseButton = true;
		NotifyButton("ProfileButton", null, 10, 5, "OnProfile");

		GameObject profile = Obj("Profile", null, 20, 0);
		menu.Profile = profile;
		// Each group has a backdrop over the menu (z -1) behind its own buttons (z -2), so a press on the open panel
		// does not reach the plane select.
		GameObject info = Obj("GroupProfileInfo", profile, 0, 0, -2);
		menu.GroupProfileInfo = info;
		Box(Obj("BGProfileInfo", info, 0, 0, 1), 100, 100);
		menu.TMProfileName = Text("ProfileName", info, 0, 7);
		menu.TMProfileEmailId = Text("ProfileEmailId", info, 0, 6);
		menu.ButtonEditProfile = Tappable("04_EditProfile", info, -4, 4);
		menu.ButtonChangeProfile = Tappable("05_ChangeProfile", info, -1, 4);
		menu.ButtonSignUp = Tappable("06_Sign Up", info, 2, 4);
		menu.ButtonLogin = Tappable("07_Log In", info, 5, 4);
		menu.PInfoCloseButton = Tappable("08_CloseButton", info, 8, 4);
		info.SetActive(false);

		GameObject edit = Obj("GroupEditProfileInfo", profile, 0, 0, -2);
		menu.GroupEditProfileInfo = edit;
		Box(Obj("BGEditProfile", edit, 0, 0, 1), 100, 100);
		menu.TMFirstName = Text("FirstName", Tappable("BGFName", edit, -4, 0), 0, 0);
		menu.TMLastName = Text("LastName", Tappable("BGLName", edit, -1, 0), 0, 0);
		menu.TMOldPassword = Text("OldPassword", Tappable("BGOPassword", edit, -4, -3), 0, 0, "********");
		menu.TMNewPassword = Text("NewPassword", Tappable("BGNPassword", edit, -1, -3), 0, 0, "********");
		menu.TMRetypePassword = Text("RetypePassword", Tappable("BGRTNPassword", edit, 2, -3), 0, 0, "********");
		Tappable("10_Confirm", edit, -4, -6);
		Tappable("11_Cancel", edit, -1, -6);
		menu.PInfoEditCloseButton = Tappable("12_CloseButton", edit, 8, 0);
		edit.SetActive(false);

		GameObject dialog = Obj("ProfileDialogBox", profile, 0, -10, -2);
		menu.ProfileDialogBox = dialog;
		menu.TMDialogBoxText = Text("DialogText", dialog, 0, 2);
		Tappable("05_Proceed", dialog, -2, 0);
		Tappable("04_Back", dialog, 2, 0);
	}
}
