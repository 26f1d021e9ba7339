/*
 * Drives a 3D profile panel. In Update it casts a ray from ProfileCam on every press and release
 * and acts on the named collider it hits: a press focuses a name or password field and opens the
 * on-screen keyboard, and a release triggers a button. While a field has focus, later frames copy
 * the keyboard text into the static buffers and TextMesh displays, cap it at 15 characters, mask
 * passwords and blink a cursor. Confirm sends name and password changes through _WebServiceManager
 * and stores accepted names in _PGS.CurrentProfile. OnProfile and OffProfile show and hide the
 * panel, swapping GameEngine.CurrentLayer and posting notifications that disable and re-enable
 * other buttons.
 */
using System;
using IxlaVel.Gaming.Engine;
using UnityEngine;
using ZalraVio.Gaming.Engine;
using System.Collections;

public class ProfileMainMenu : MonoBehaviour
{
	#region Public Variables
	/// <summary>
	/// Casts the touch rays, and slides the panel up while the keyboard is open; only its local y
	/// is changed.
	/// </summary>
	public Camera ProfileCam;

	// Text Mesh Display Valuse
	public TextMesh TMFirstName;
	public TextMesh TMLastName;
	public TextMesh TMOldPassword;
	public TextMesh TMNewPassword;
	public TextMesh TMRetypePassword;

	public TextMesh TMProfileName;
	public TextMesh TMProfileEmailId;

	// Game Objects of Profile & It's Groups
	public GameObject Profile;
	public GameObject GroupProfileInfo;
	public GameObject GroupEditProfileInfo;
	public GameObject ButtonEditProfile;
	public GameObject ButtonChangeProfile;
	public GameObject ButtonSignUp;
	public GameObject ButtonLogin;
	public GameObject ProfileDialogBox;
	public GameObject PInfoCloseButton;
	public GameObject PInfoEditCloseButton;

	// Dialog Box Text
	public TextMesh TMDialogBoxText;

	// Profile Image Material & Default Profile Image
	public Material ProfilePictureMat;
	public Texture2D DefaultProfilePic;

	/// <summary>
	/// When false, every place that shows a profile group also hides both PInfoCloseButton and
	/// PInfoEditCloseButton.
	/// </summary>
	public bool IsCloseButton = false;

	// For Multi Language in Profile UI
	public TextMesh MLEditProfileButton;
	public TextMesh MLChangeProfileButoon;
	public TextMesh MLSignupButton;
	public TextMesh MLLoginButton;
	public TextMesh MLEditProfileTitle;
	public TextMesh MLChangePasswordText;
	public TextMesh MLOldPasswordHeading;
	public TextMesh MLNewPasswordHeading;
	public TextMesh MLRetypePasswordHeading;
	public TextMesh MLConfirmHeading;
	public TextMesh MLCancelHeading;
	public TextMesh MLAlertBackButton;
	public TextMesh MLAlertProceedButton;

	// Font Enable & Disable
	public Material[] FontMat = new Material[2];
	#endregion Public Variables

	#region Private Variables
	/// <summary>
	/// When true, Update eases the camera toward camYOffset; when false, back toward y 0. It is
	/// cleared when a field finishes or the keyboard closes.
	/// </summary>
	private bool isMoveScreen = false;

	// Checking For Option Select or Not
	private bool isOldPassword = false;
	private bool isNewPassword = false;
	private bool isRetypeNewPassword = false;
	/// <summary>
	/// The five focus flags: each press clears all of them before the hit collider may set one, so
	/// at most one is set and it decides which field receives keyboard text.
	/// </summary>
	private bool isFirstName = false;
	private bool isLastName = false;

	private Ray ray;
	private RaycastHit hit;

	/// <summary>
	/// Shared by all five fields and null until the first field is touched; the per-frame text code
	/// relies on a focus flag being set only in the branch that opens it.
	/// </summary>
	private TouchScreenKeyboard keyboard;
	/// <summary>
	/// Time of the last cursor blink; it is also reset when a field gains focus, so the blink
	/// restarts from that moment.
	/// </summary>
	private DateTime dt = new DateTime();
	/// <summary>
	/// Holds the asterisk mask of the current password, rebuilt every frame, so a later press can
	/// write the mask back without the cursor character.
	/// </summary>
	private string tempText = string.Empty;
	private bool isCursor = false;
	/// <summary>
	/// Target camera y while a field is edited: name fields use _PGS.CamYKeyboard, and password
	/// fields subtract _PGS.CamYOffsetKeyboard from it.
	/// </summary>
	private float camYOffset = 0f;

	/// <summary>
	/// The GameEngine.CurrentLayer saved by OnProfile; it is restored when the panel closes or a
	/// scene reload starts.
	/// </summary>
	private string lastLayer = string.Empty;

	// Static Variables
	public static string FirstName = string.Empty;
	/// <summary>
	/// Buffers for the fields being edited. Confirm treats a non-empty name buffer as a pending
	/// name change, and three non-empty password buffers as a password change request.
	/// </summary>
	public static string LastName = string.Empty;
	public static string OldPassword = string.Empty;
	public static string NewPassword = string.Empty;
	public static string RetypePassword = string.Empty;

	/// <summary>
	/// Text for alerts and the dialog, and the last web service result, which is -1 before any
	/// request.
	/// </summary>
	private static string message = string.Empty;
	private static int statusCode = -1;
	#endregion Private Variables

	#region Static Events
	/// <summary>
	/// Raised by OffProfile before the panel hides, and only when at least one handler is
	/// subscribed.
	/// </summary>
	public static event Action CloseButtonCall;
	#endregion

	#region Start & Update
	// Use this for initialization
	void Start()
	{
		// Registers this component with NotificationCentre under the name "OnProfile", then keeps
		// the change-profile dialog hidden until it is requested.
		NotificationCentre.AddObserver(this, "OnProfile");
		ProfileDialogBox.SetActive(false);

		// Status is lowered before the compare, so "Logout" in any casing counts as a guest.
		if (_PGS.CurrentProfile.Status.ToLower() != "logout")
		{
			TMProfileName.text = _PGS.CurrentProfile.FirstName + " " + _PGS.CurrentProfile.LastName;
			TMProfileEmailId.text = _PGS.CurrentProfile.EMailID;
		}
		else
		{
			TMProfileName.text = "Guest";
			TMProfileEmailId.text = string.Empty;
		}

		TMFirstName.text = _PGS.CurrentProfile.FirstName;
		TMLastName.text = _PGS.CurrentProfile.LastName;

		#region Online Process
		// Hiding Input String
		TouchScreenKeyboard.hideInput = true;
		#endregion

		#region Profile Setting From Old One
		// Only a logged-in profile with RegType "Facebook" starts the photo coroutine; any other
		// type, or a logged-out profile, gets DefaultProfilePic.
		if (_PGS.CurrentProfile.RegType != "Facebook" || _PGS.CurrentProfile.Status.ToLower() == "logout")
		{
			ProfilePictureMat.mainTexture = DefaultProfilePic;
		}
		else
		{
			StartCoroutine(GetPhoto(_PGS.CurrentProfile.PhotoUrl));
		}
		#endregion Profile Setting From Old One
	}

	// Update is called once per frame
	void Update()
	{
		#region ScreenTouch
		if (Input.GetMouseButtonDown(0))
		{
			// Hits farther than 100 units from the camera are ignored.
			ray = ProfileCam.ScreenPointToRay(Input.mousePosition);
			if (Physics.Raycast(ray, out hit, 100))
			{
				string HitName = hit.collider.name;

				// When focus leaves a password field, the stored mask, without the blinking
				// cursor, replaces the field text before the focus flags are cleared.
				if (isOldPassword)
				{
					TMOldPassword.text = tempText;
					tempText = string.Empty;
				}
				if (isNewPassword)
				{
					TMNewPassword.text = tempText;
					tempText = string.Empty;
				}
				if (isRetypeNewPassword)
				{
					TMRetypePassword.text = tempText;
					tempText = string.Empty;
				}

				// Removes the cursor character that the blink step may have appended to a name.
				TMFirstName.text = TMFirstName.text.Trim(new char[] { _PGS.Cursor });
				TMLastName.text = TMLastName.text.Trim(new char[] { _PGS.Cursor });

				isFirstName = false;
				isLastName = false;
				isOldPassword = false;
				isNewPassword = false;
				isRetypeNewPassword = false;

				switch (HitName)
				{
					case "BGFName":
						_SFXController.AudioPlaySFX(_PGS.TouchClipNo);

						dt = DateTime.UtcNow;
						isFirstName = true;
						// The fifth argument of Open is the secure flag: false for names, true for
						// passwords. A name field is prefilled with its current text, which is
						// also copied into the buffer, so merely touching it makes Confirm send a
						// name update.
						keyboard = TouchScreenKeyboard.Open(string.Empty, TouchScreenKeyboardType.ASCIICapable, false, false, false, false);
						if (!string.IsNullOrEmpty(TMFirstName.text))
						{
							keyboard.text = TMFirstName.text;
							FirstName = TMFirstName.text;
						}
						isMoveScreen = true;
						camYOffset = _PGS.CamYKeyboard;
						break;
					case "BGLName":
						_SFXController.AudioPlaySFX(_PGS.TouchClipNo);

						dt = DateTime.UtcNow;
						isLastName = true;
						keyboard = TouchScreenKeyboard.Open(string.Empty, TouchScreenKeyboardType.ASCIICapable, false, false, false, false);
						if (!string.IsNullOrEmpty(TMLastName.text))
						{
							keyboard.text = TMLastName.text;
							LastName = TMLastName.text;
						}
						isMoveScreen = true;
						camYOffset = _PGS.CamYKeyboard;
						break;
					case "BGOPassword":
						_SFXController.AudioPlaySFX(_PGS.TouchClipNo);

						dt = DateTime.UtcNow;
						isOldPassword = true;
						keyboard = TouchScreenKeyboard.Open(string.Empty, TouchScreenKeyboardType.ASCIICapable, false, false, true, false);
						// Password fields always start empty instead of showing earlier input, and
						// switch to the typing font.
						TMOldPassword.text = string.Empty;
						TMOldPassword.gameObject.renderer.material = FontMat[1];
						isMoveScreen = true;
						camYOffset = _PGS.CamYKeyboard - _PGS.CamYOffsetKeyboard;
						break;
					case "BGNPassword":
						_SFXController.AudioPlaySFX(_PGS.TouchClipNo);

						dt = DateTime.UtcNow;
						isNewPassword = true;
						keyboard = TouchScreenKeyboard.Open(string.Empty, TouchScreenKeyboardType.ASCIICapable, false, false, true, false);
						TMNewPassword.text = string.Empty;
						TMNewPassword.gameObject.renderer.material = FontMat[1];
						isMoveScreen = true;
						camYOffset = _PGS.CamYKeyboard - _PGS.CamYOffsetKeyboard;
						break;
					case "BGRTNPassword":
						_SFXController.AudioPlaySFX(_PGS.TouchClipNo);

						dt = DateTime.UtcNow;
						isRetypeNewPassword = true;
						keyboard = TouchScreenKeyboard.Open(string.Empty, TouchScreenKeyboardType.ASCIICapable, false, false, true, false);
						TMRetypePassword.text = string.Empty;
						TMRetypePassword.gameObject.renderer.material = FontMat[1];
						isMoveScreen = true;
						camYOffset = _PGS.CamYKeyboard - _PGS.CamYOffsetKeyboard;
						break;
				}
			}
		}

		// Buttons act on release, while fields are focused on press.
		if (Input.GetMouseButtonUp(0))
		{
			ray = ProfileCam.ScreenPointToRay(Input.mousePosition);
			if (Physics.Raycast(ray, out hit, 100))
			{
				string HitName = hit.collider.name;
				switch (HitName)
				{
					case "05_ChangeProfile":
						_SFXController.AudioPlaySFX(_PGS.ClickClipNo);

						// The dialog text comes from key "107" for a logged-in user and from "108"
						// for a guest; nothing changes until "05_Proceed" or "04_Back" is
						// released.
						if (_PGS.CurrentProfile.Status.ToLower() != "logout")
						{
							message = MultilingualManager.GetRegionalText("107", _PGS.Language).Message;
						}
						else
						{
							message = MultilingualManager.GetRegionalText("108", _PGS.Language).Message;
						}

						TMDialogBoxText.text = message;
						ProfileDialogBox.SetActive(true);
						break;
					case "04_EditProfile":
						_SFXController.AudioPlaySFX(_PGS.ClickClipNo);

						// Clearing the name buffers means Confirm sends no name update unless a
						// name field is touched or typed into afterwards.
						FirstName = LastName = string.Empty;

						TMFirstName.text = _PGS.CurrentProfile.FirstName;
						TMLastName.text = _PGS.CurrentProfile.LastName;
						isMoveScreen = false;
						if (keyboard != null)
						{
							keyboard.active = false;
						}

						GroupProfileInfo.SetActive(false);
						GroupEditProfileInfo.SetActive(true);

						if (!IsCloseButton)
						{
							PInfoCloseButton.SetActive(false);
							PInfoEditCloseButton.SetActive(false);
						}
						break;
					// Restores the displayed names from the profile and drops the name buffers;
					// the password buffers are kept.
					case "11_Cancel":
						_SFXController.AudioPlaySFX(_PGS.ClickClipNo);

						TMFirstName.text = _PGS.CurrentProfile.FirstName;
						TMLastName.text = _PGS.CurrentProfile.LastName;

						FirstName = LastName = string.Empty;
						if (keyboard != null)
						{
							keyboard.active = false;
						}

						GroupEditProfileInfo.SetActive(false);
						GroupProfileInfo.SetActive(true);

						if (!IsCloseButton)
						{
							PInfoCloseButton.SetActive(false);
							PInfoEditCloseButton.SetActive(false);
						}

						ButtonLogin.SetActive(false);
						ButtonSignUp.SetActive(false);
						break;
					case "10_Confirm":
						_SFXController.AudioPlaySFX(_PGS.ClickClipNo);

						if (keyboard != null)
						{
							keyboard.active = false;
						}

						bool isMessageValid = true;
						// Reset so that statusCode reflects only the requests of this press.
						statusCode = -1;

						#region Validations
						// A blank or whitespace-only name shows alert 205 or 206. The return ends
						// Update for this frame, so the edit group stays open and the camera and
						// text steps below are skipped once.
						if (string.IsNullOrEmpty(TMFirstName.text.Trim()))
						{
							message = MultilingualManager.GetRegionalText("205", _PGS.Language).Message;
							EtceteraAndroid.showAlert(_PGS.MLProfileMessageBoxTitle, message, "OK!");
							return;
						}
						if (string.IsNullOrEmpty(TMLastName.text.Trim()))
						{
							message = MultilingualManager.GetRegionalText("206", _PGS.Language).Message;
							EtceteraAndroid.showAlert(_PGS.MLProfileMessageBoxTitle, message, "OK!");
							return;
						}
						// Update Profile
						if (!string.IsNullOrEmpty(FirstName) || !string.IsNullOrEmpty(LastName))
						{
							// Reached only when a name buffer is non-empty, that is, when a name
							// field was focused with text or typed into since the last reset.
							FirstName = TMFirstName.text;
							LastName = TMLastName.text;

							// Removes every character whose code is above 255. The i-- steps back
							// so the character shifted into the freed slot is checked too: in a
							// 4-character name with such a character at index 2, it is removed, i
							// becomes 1 and then 2 again, which now holds the former last
							// character.
							for (int i = 0; i < FirstName.Length; i++)
							{
								if (Convert.ToInt32(FirstName.ToCharArray()[i]) > 255)
								{
									FirstName = FirstName.Remove(i--, 1);
								}
							}

							for (int i = 0; i < LastName.Length; i++)
							{
								if (Convert.ToInt32(LastName.ToCharArray()[i]) > 255)
								{
									LastName = LastName.Remove(i--, 1);
								}
							}

							// The alert text is looked up by the returned status code. A result of
							// 302, or no connection, marks the result invalid so the edit group
							// stays open. The buffers are cleared afterwards either way.
							if (GameEngine.IsInternetConnection())
							{
								statusCode = _WebServiceManager.UpdateProfile(FirstName, LastName, _PGS.CurrentProfile.EMailID, _PGS.CurrentProfile.UserID);
								message = MultilingualManager.GetRegionalText(statusCode.ToString(), _PGS.Language).Message;
								if (statusCode == 302)
								{
									isMessageValid = false;
								}
								EtceteraAndroid.showAlert(_PGS.MLProfileMessageBoxTitle, message, "OK!");
							}
							else
							{
								EtceteraAndroid.showAlert(_PGS.MLProfileMessageBoxTitle, "Internet Connection Not Available", "OK!");
								isMessageValid = false;
							}

							FirstName = string.Empty;
							LastName = string.Empty;
						}
						// Accepted names are read from the TextMesh displays, not from the
						// stripped buffers. They are then shown as the profile name and saved
						// through _PGS.SaveLoginInformation.
						if (isMessageValid)
						{
							_PGS.CurrentProfile.FirstName = TMFirstName.text;
							_PGS.CurrentProfile.LastName = TMLastName.text;

							for (int i = 0; i < FirstName.Length; i++)
							{
								if (Convert.ToInt32(FirstName.ToCharArray()[i]) > 255)
								{
									FirstName = FirstName.Remove(i--, 1);
								}
							}

							for (int i = 0; i < LastName.Length; i++)
							{
								if (Convert.ToInt32(LastName.ToCharArray()[i]) > 255)
								{
									LastName = LastName.Remove(i--, 1);
								}
							}

							TMProfileName.text = _PGS.CurrentProfile.FirstName + " " + _PGS.CurrentProfile.LastName;
							_PGS.SaveLoginInformation();
						}

						// Change Password
						if (!string.IsNullOrEmpty(OldPassword) && !string.IsNullOrEmpty(NewPassword) && !string.IsNullOrEmpty(RetypePassword))
						{
							// Reached only when all three password buffers are non-empty;
							// otherwise no password request is made and no password alert is
							// shown.
							for (int i = 0; i < OldPassword.Length; i++)
							{
								if (Convert.ToInt32(OldPassword.ToCharArray()[i]) > 255)
								{
									OldPassword = OldPassword.Remove(i--, 1);
								}
							}

							for (int i = 0; i < NewPassword.Length; i++)
							{
								if (Convert.ToInt32(NewPassword.ToCharArray()[i]) > 255)
								{
									NewPassword = NewPassword.Remove(i--, 1);
								}
							}

							for (int i = 0; i < RetypePassword.Length; i++)
							{
								if (Convert.ToInt32(RetypePassword.ToCharArray()[i]) > 255)
								{
									RetypePassword = RetypePassword.Remove(i--, 1);
								}
							}

							// A mismatch gives message 217. A new password that fails
							// _ProfileSettings.RGXPassword gives 216 and sends no request. Status
							// 103 counts as success and clears the buffers; any other status keeps
							// the edit group open.
							if (NewPassword == RetypePassword)
							{
								if (!_ProfileSettings.RGXPassword.IsMatch(NewPassword))
								{
									message = MultilingualManager.GetRegionalText("216", _PGS.Language).Message;
								}
								else if (GameEngine.IsInternetConnection())
								{
									statusCode = _WebServiceManager.ChangePassword(_PGS.CurrentProfile.EMailID, OldPassword, NewPassword, _PGS.CurrentProfile.UserID);
									message = MultilingualManager.GetRegionalText(statusCode.ToString(), _PGS.Language).Message;
									if (statusCode != 103)
									{
										isMessageValid = false;
									}
									else
									{
										OldPassword = string.Empty;
										NewPassword = string.Empty;
										RetypePassword = string.Empty;
									}
								}
								else
								{
									message = "Internet Connection Not Available";
									isMessageValid = false;
								}
							}
							else
							{
								isMessageValid = false;
								message = MultilingualManager.GetRegionalText("217", _PGS.Language).Message;
							}

							// One alert covers every password outcome and appears after any name
							// alert.
							EtceteraAndroid.showAlert(_PGS.MLProfileMessageBoxTitle, message, "OK!");
						}

						// On success every buffer is cleared, the info group returns, and the
						// buttons are laid out the same way OnProfile lays them out.
						if (isMessageValid)
						{
							FirstName = string.Empty;
							LastName = string.Empty;
							OldPassword = string.Empty;
							NewPassword = string.Empty;
							RetypePassword = string.Empty;

							GroupEditProfileInfo.SetActive(false);
							GroupProfileInfo.SetActive(true);

							if (!IsCloseButton)
							{
								PInfoCloseButton.SetActive(false);
								PInfoEditCloseButton.SetActive(false);
							}

							if (_PGS.CurrentProfile.Status.ToLower() != "logout")
							{
								ButtonSignUp.SetActive(false);
								ButtonLogin.SetActive(false);
								// For registrations other than "EMail", the edit button is hidden
								// and the change button is moved to local x 0.
								if (_PGS.CurrentProfile.RegType != "EMail")
								{
									ButtonEditProfile.SetActive(false);
									ButtonChangeProfile.transform.localPosition = new Vector3(0f, ButtonChangeProfile.transform.localPosition.y, ButtonChangeProfile.transform.localPosition.z);
								}
							}
							else
							{
								ButtonEditProfile.SetActive(false);
								ButtonChangeProfile.SetActive(false);
							}
						}
						// The dialog is hidden on every Confirm path that reaches this point.
						ProfileDialogBox.SetActive(false);

						#endregion Validations
						break;
					// Proceed, Log In and Sign Up all mark the profile logged out, set
					// IsProfileChangeCall, clear IsPhotoDownloaded, save, restore the saved layer
					// and reload _PGS.SceneName; only Sign Up sets IsLoginForScreen to true.
					case "05_Proceed":
						_SFXController.AudioPlaySFX(_PGS.ClickClipNo);

						_PGS.IsLoginForScreen = false;
						_PGS.CurrentProfile.Status = "logout";
						_PGS.IsProfileChangeCall = true;
						_PGS.CurrentProfile.IsPhotoDownloaded = false;
						_PGS.SaveLoginInformation();
						GameEngine.CurrentLayer = lastLayer;
						Application.LoadLevel(_PGS.SceneName);
						break;
					case "04_Back":
						_SFXController.AudioPlaySFX(_PGS.ClickClipNo);

						ProfileDialogBox.SetActive(false);
						break;
					case "07_Log In":
						_SFXController.AudioPlaySFX(_PGS.ClickClipNo);

						_PGS.IsLoginForScreen = false;
						_PGS.CurrentProfile.Status = "logout";
						_PGS.IsProfileChangeCall = true;
						_PGS.CurrentProfile.IsPhotoDownloaded = false;
						_PGS.SaveLoginInformation();
						GameEngine.CurrentLayer = lastLayer;
						Application.LoadLevel(_PGS.SceneName);
						break;
					case "06_Sign Up":
						_SFXController.AudioPlaySFX(_PGS.ClickClipNo);

						_PGS.IsLoginForScreen = true;
						_PGS.CurrentProfile.Status = "logout";
						_PGS.IsProfileChangeCall = true;
						_PGS.CurrentProfile.IsPhotoDownloaded = false;
						_PGS.SaveLoginInformation();
						GameEngine.CurrentLayer = lastLayer;
						Application.LoadLevel(_PGS.SceneName);
						break;
					case "08_CloseButton":
					case "12_CloseButton":
						_SFXController.AudioPlaySFX(_PGS.ClickClipNo);

						// A close press is ignored while the change-profile dialog is visible, and
						// the return ends this frame's Update early.
						if (ProfileDialogBox.activeSelf)
						{
							return;
						}

						if (keyboard != null)
						{
							keyboard.active = false;
						}

						OffProfile();
						break;
				}
			}
		}
		#endregion

		#region Screen Movement
		if (isMoveScreen)
		{
			// A Lerp factor of 0.25 moves the camera a quarter of the remaining distance each
			// frame, so the speed depends on frame rate: from y 0 toward 4 it goes 1, 1.75, 2.31
			// and so on, closing in without landing exactly.
			ProfileCam.transform.localPosition = new Vector3(ProfileCam.transform.localPosition.x, Mathf.Lerp(ProfileCam.transform.localPosition.y, camYOffset, 0.25f), ProfileCam.transform.localPosition.z);
		}
		else if (!isMoveScreen)
		{
			ProfileCam.transform.localPosition = new Vector3(ProfileCam.transform.localPosition.x, Mathf.Lerp(ProfileCam.transform.localPosition.y, 0f, 0.25f), ProfileCam.transform.localPosition.z);
		}
		#endregion

		#region Text On Option
		// Flips the cursor on or off every 0.8 seconds, measured on the UTC clock.
		if (dt.AddSeconds(0.8f) < DateTime.UtcNow)
		{
			isCursor = !isCursor;
			dt = DateTime.UtcNow;
		}

		// Input is capped at 15 characters by cutting keyboard.text itself, so the keyboard shows
		// the cut text too. The cursor is appended on alternate blinks.
		if (isFirstName && keyboard.active)
		{
			if (keyboard.text.Length > 15)
			{
				keyboard.text = keyboard.text.Substring(0, 15);
			}
			FirstName = keyboard.text;

			if (isCursor)
			{
				TMFirstName.text = FirstName + _PGS.Cursor;
			}
			else
			{
				TMFirstName.text = FirstName;
			}
		}
		// When the keyboard reports done, the final text is committed without the cursor, and both
		// focus and the camera lift end.
		if (isFirstName && keyboard.done)
		{
			TMFirstName.text = FirstName = keyboard.text;
			isFirstName = false;
			isMoveScreen = false;
		}

		if (isLastName && keyboard.active)
		{
			if (keyboard.text.Length > 15)
			{
				keyboard.text = keyboard.text.Substring(0, 15);
			}
			LastName = keyboard.text;

			if (isCursor)
			{
				TMLastName.text = LastName + _PGS.Cursor;
			}
			else
			{
				TMLastName.text = LastName;
			}
		}
		if (isLastName && keyboard.done)
		{
			TMLastName.text = LastName = keyboard.text;
			isLastName = false;
			isMoveScreen = false;
		}

		// The display is rebuilt every frame as one asterisk per character, so a 3-character
		// password shows three asterisks, plus the cursor on alternate blinks.
		if (isOldPassword && keyboard.active)
		{
			TMOldPassword.text = string.Empty;
			tempText = string.Empty;

			if (keyboard.text.Length > 15)
			{
				keyboard.text = keyboard.text.Substring(0, 15);
			}
			OldPassword = keyboard.text;

			for (int i = 0; i < OldPassword.Length; i++)
			{
				tempText += "*";
			}
			if (isCursor)
			{
				TMOldPassword.text = tempText + _PGS.Cursor;
			}
			else
			{
				TMOldPassword.text = tempText;
			}
		}
		// If the password is empty on done, the "********" placeholder is shown with FontMat[0];
		// otherwise the mask stays with FontMat[1], the font used while typing.
		if (isOldPassword && keyboard.done)
		{
			OldPassword = keyboard.text;
			isOldPassword = false;
			isMoveScreen = false;

			if (string.IsNullOrEmpty(keyboard.text))
			{
				TMOldPassword.text = "********";
				TMOldPassword.gameObject.renderer.material = FontMat[0];
			}
			else
			{
				TMOldPassword.gameObject.renderer.material = FontMat[1];
			}
		}

		// Same masking and capping as the old password, applied to the new password.
		if (isNewPassword && keyboard.active)
		{
			TMNewPassword.text = string.Empty;
			tempText = string.Empty;

			if (keyboard.text.Length > 15)
			{
				keyboard.text = keyboard.text.Substring(0, 15);
			}
			NewPassword = keyboard.text;

			for (int i = 0; i < NewPassword.Length; i++)
			{
				tempText += "*";
			}
			if (isCursor)
			{
				TMNewPassword.text = tempText + _PGS.Cursor;
			}
			else
			{
				TMNewPassword.text = tempText;
			}
		}
		if (isNewPassword && keyboard.done)
		{
			NewPassword = keyboard.text;
			isNewPassword = false;
			isMoveScreen = false;

			if (string.IsNullOrEmpty(keyboard.text))
			{
				TMNewPassword.text = "********";
				TMNewPassword.gameObject.renderer.material = FontMat[0];
			}
			else
			{
				TMNewPassword.gameObject.renderer.material = FontMat[1];
			}
		}

		// Same masking and capping as the old password, applied to the retyped password.
		if (isRetypeNewPassword && keyboard.active)
		{
			TMRetypePassword.text = string.Empty;
			tempText = string.Empty;

			if (keyboard.text.Length > 15)
			{
				keyboard.text = keyboard.text.Substring(0, 15);
			}
			RetypePassword = keyboard.text;

			for (int i = 0; i < RetypePassword.Length; i++)
			{
				tempText += "*";
			}
			if (isCursor)
			{
				TMRetypePassword.text = tempText + _PGS.Cursor;
			}
			else
			{
				TMRetypePassword.text = tempText;
			}
		}
		if (isRetypeNewPassword && keyboard.done)
		{
			RetypePassword = keyboard.text;
			isRetypeNewPassword = false;
			isMoveScreen = false;

			if (string.IsNullOrEmpty(keyboard.text))
			{
				TMRetypePassword.text = "********";
				TMRetypePassword.gameObject.renderer.material = FontMat[0];
			}
			else
			{
				TMRetypePassword.gameObject.renderer.material = FontMat[1];
			}
		}

		// Any closed keyboard, whether finished or dismissed, sends the camera back toward y 0.
		if (keyboard != null)
		{
			if (!keyboard.active)
			{
				isMoveScreen = false;
			}
		}
		#endregion Text On Option
	}
	#endregion Start & Update

	#region Off Profile
	/// <summary>
	/// Only logs a message when _PGS.IsLoginFormAllowed is false. Otherwise it notifies
	/// CloseButtonCall subscribers, hides both groups and the dialog, clears _PGS.IsProfileOn,
	/// posts "EnableButtons" and restores the layer saved by OnProfile.
	/// </summary>
	public void OffProfile()
	{
		if (!_PGS.IsLoginFormAllowed)
		{
			MyDebug.Log("Login Screen not Allowd from PGS...., Please set value in Editor mode");
			return;
		}
		if (ProfileMainMenu.CloseButtonCall != null)
		{
			ProfileMainMenu.CloseButtonCall();
		}
		GroupProfileInfo.SetActive(false);
		GroupEditProfileInfo.SetActive(false);
		ProfileDialogBox.SetActive(false);
		_PGS.IsProfileOn = false;

		NotificationCentre.PostNotification(new Notification(this, "EnableButtons"));
		GameEngine.CurrentLayer = lastLayer;
	}
	#endregion Off Profile

	#region On Profile
	/// <summary>
	/// Has the same IsLoginFormAllowed guard. It saves the current layer before switching to
	/// "Profile" so OffProfile can restore it; a second call without OffProfile in between would
	/// save "Profile" itself.
	/// </summary>
	public void OnProfile()
	{
		if (!_PGS.IsLoginFormAllowed)
		{
			MyDebug.Log("Login Screen not Allowd from PGS...., Please set value in Editor mode");
			return;
		}
		_PGS.IsProfileOn = true;
		lastLayer = GameEngine.CurrentLayer;
		GameEngine.CurrentLayer = "Profile";

		NotificationCentre.PostNotification(new Notification(this, "DisableButtons"));

		GroupProfileInfo.SetActive(true);

		if (!IsCloseButton)
		{
			PInfoCloseButton.SetActive(false);
			PInfoEditCloseButton.SetActive(false);
		}

		// Logged-in users see their name and email, with sign-up and login hidden. Guests see
		// "Guest", with the edit and change buttons hidden.
		if (_PGS.CurrentProfile.Status.ToLower() != "logout")
		{
			TMProfileName.text = _PGS.CurrentProfile.FirstName + " " + _PGS.CurrentProfile.LastName;
			TMProfileEmailId.text = _PGS.CurrentProfile.EMailID;
			ButtonSignUp.SetActive(false);
			ButtonLogin.SetActive(false);
			if (_PGS.CurrentProfile.RegType != "EMail")
			{
				ButtonEditProfile.SetActive(false);
				ButtonChangeProfile.transform.localPosition = new Vector3(0f, ButtonChangeProfile.transform.localPosition.y, ButtonChangeProfile.transform.localPosition.z);
			}
		}
		else
		{
			TMProfileName.text = "Guest";
			TMProfileEmailId.text = string.Empty;
			ButtonEditProfile.SetActive(false);
			ButtonChangeProfile.SetActive(false);
		}
	}
	#endregion On Profile

	#region Profile Picture
	/// <summary>
	/// Yields nothing and finishes at once, so the coroutine started in Start leaves
	/// ProfilePictureMat's texture as it was.
	/// </summary>
	public IEnumerator GetPhoto(string url)
	{
		yield break;
	}
	#endregion Profile Picture
}
