/*
 * Runs a sign-up and log-in form in a 3D scene with the on-screen keyboard. Each frame, when UI
 * access is allowed, a mouse click is raycast from ProfileCam. A click that hits a collider first
 * closes any field being edited and restores placeholder text and FontMat[0] on empty fields, then
 * the collider's name picks one field to edit and opens the keyboard for it. While a field's flag
 * is set, its TextMesh mirrors the keyboard text (passwords as asterisks) with a cursor that
 * blinks every 0.8 seconds, and the values go into public static strings. The object eases along
 * local Y toward an offset while IsMoveScreen is set and back toward 0 otherwise.
 */
using System;
using UnityEngine;
using IxlaVel.Gaming.Engine;

public class CreateProfile : MonoBehaviour
{
	public Camera ProfileCam;
	public TextMesh FirstNameSU, LastNameSU, EMailIDSU, PasswordSU, RetypePasswordSU;
	public TextMesh EMailIDLI, PasswordLI;
	/// <summary>
	/// Index 0 is the placeholder or idle look and index 1 the editing or filled look; only these
	/// two indices are used, so the array needs at least two entries.
	/// </summary>
	public Material[] FontMat;
	/// <summary>
	/// Static, so every instance shares one keyboard; it stays null until a field is tapped, which
	/// is why the check at the end of Update tests for null.
	/// </summary>
	public static TouchScreenKeyboard OSKeyboard;
	
	private Ray ray;
	private RaycastHit hit;

	/// <summary>
	/// One edit flag per field, set by the click switch and cleared by the next hitting click or by
	/// the keyboard reporting done; clearing all before the switch keeps at most one set.
	/// </summary>
	private bool isFirstNameSU, isLastNameSU, isEMailIDSU, isPasswordSU, isRetypePasswordSU, isEMailIDLI, isPasswordLI;
	/// <summary>
	/// Time of the last cursor toggle; reset when a field is picked so the blink restarts
	/// visible-phase timing from that tap.
	/// </summary>
	private DateTime cursorDateTime;
	private bool isCursor;
	private float camYOffset;
	/// <summary>
	/// Asterisk mask of the password being typed, shared by all three password fields; a field
	/// being closed shows it if non-empty, otherwise the placeholder.
	/// </summary>
	private string tempText = string.Empty;

	/// <summary>
	/// Static so other code can read the entered values; the sign-up and log-in forms share EMailID
	/// and Password.
	/// </summary>
	public static string FirstName = string.Empty, LastName = string.Empty, EMailID = string.Empty, Password = string.Empty, RetypePassword = string.Empty;
	public static bool IsMoveScreen = false;

	void Start()
	{
		// Keeps the keyboard's own text input visible where the platform supports it.
		TouchScreenKeyboard.hideInput = false;
	}

#region update()
	void Update ()
	{
		// Without UI access the whole frame is skipped, including the slide and the cursor blink.
		if(!PGS.IsUIAccess)
			return;

		if (Input.GetMouseButtonDown (0))
		{
			ray = ProfileCam.ScreenPointToRay (Input.mousePosition);
			// Rays reach 100 units; a click that hits nothing leaves the current edit running.
			if (Physics.Raycast (ray, out hit, 100f))
			{
				string result = hit.collider.name;
				#region disable keyboard
				// Closing a password field: with no mask typed it goes back to the "********"
				// placeholder in FontMat[0], else it keeps the mask; tempText is then cleared for
				// the next field.
				if (isPasswordSU)
				{
					if(string.IsNullOrEmpty(tempText))
					{
						PasswordSU.gameObject.renderer.material = FontMat[0];
						PasswordSU.text = "********";
					}
					else
					{
						PasswordSU.text = tempText;
					}
					tempText = string.Empty;
				}

				if (isRetypePasswordSU)
				{
					if(string.IsNullOrEmpty(tempText))
					{
						RetypePasswordSU.gameObject.renderer.material = FontMat[0];
						RetypePasswordSU.text = "********";
					}
					else
					{
						RetypePasswordSU.text = tempText;
					}
					tempText = string.Empty;
				}

				if (isPasswordLI)
				{
					if(string.IsNullOrEmpty(tempText))
					{
						PasswordLI.gameObject.renderer.material = FontMat[0];
						PasswordLI.text = "********";
					}
					else
					{
						PasswordLI.text = tempText;
					}
					tempText = string.Empty;
				}

				// Trim strips the cursor character that may be appended while blinking, before the
				// empty test, so a field holding only the cursor counts as empty.
				FirstNameSU.text = FirstNameSU.text.Trim(PGS.Cursor);
				if (string.IsNullOrEmpty(FirstNameSU.text))
				{
					FirstNameSU.gameObject.renderer.material = FontMat[0];
					FirstNameSU.text = "FIRST NAME";
				}	
				LastNameSU.text = LastNameSU.text.Trim(PGS.Cursor);
				if (string.IsNullOrEmpty(LastNameSU.text))
				{
					LastNameSU.gameObject.renderer.material = FontMat[0];
					LastNameSU.text = "LAST NAME";
				}
				EMailIDLI.text = EMailIDLI.text.Trim(PGS.Cursor);
				if (string.IsNullOrEmpty(EMailIDLI.text))
				{
					EMailIDLI.gameObject.renderer.material = FontMat[0];
					EMailIDLI.text = "VALID EMAIL ID";
				}
				EMailIDSU.text = EMailIDSU.text.Trim(PGS.Cursor);
				if (string.IsNullOrEmpty(EMailIDSU.text))
				{
					EMailIDSU.gameObject.renderer.material = FontMat[0];
					EMailIDSU.text = "VALID EMAIL ID";
				}

				// A click anywhere on a collider ends the current edit; the switch below
				// re-enables only the field that was hit.
				isFirstNameSU = false;
				isLastNameSU = false;
				isEMailIDSU = false;
				isPasswordSU = false;
				isRetypePasswordSU = false;
				isPasswordLI = false;
				isEMailIDLI = false;
				#endregion

				// Collider names not listed here leave every field idle, though a keyboard already
				// open is not closed.
				switch(result)
				{
				#region sign up
				case "BGFName":
					_SFXController.AudioPlaySFX(PGS.TouchClipNo);
					cursorDateTime = DateTime.UtcNow;
					isFirstNameSU = true;
					// Opens with no autocorrection, single line and not secure; the text is then
					// seeded from the field, or left empty when the placeholder is showing, so a
					// name typed as "FIRST NAME" is treated as empty.
					OSKeyboard = TouchScreenKeyboard.Open(string.Empty, TouchScreenKeyboardType.ASCIICapable, false, false, false, false);
					if(FirstNameSU.text == "FIRST NAME")
						OSKeyboard.text = FirstName = string.Empty;
					else
						OSKeyboard.text = FirstName = FirstNameSU.text;
					FirstNameSU.gameObject.renderer.material = FontMat[1];
					IsMoveScreen = true;
					camYOffset = PGS.CamYKeyboard;
					break;
					
				case "BGLName":
					_SFXController.AudioPlaySFX(PGS.TouchClipNo);
					cursorDateTime = DateTime.UtcNow;
					isLastNameSU = true;
					OSKeyboard = TouchScreenKeyboard.Open(string.Empty, TouchScreenKeyboardType.ASCIICapable, false, false, false, false);
					if(LastNameSU.text == "LAST NAME")
						OSKeyboard.text = LastName = string.Empty;
					else
						OSKeyboard.text = LastName = LastNameSU.text;
					LastNameSU.gameObject.renderer.material = FontMat[1];
					IsMoveScreen = true;
					camYOffset = PGS.CamYKeyboard;
					break;
					
				case "BGEMail":
					_SFXController.AudioPlaySFX(PGS.TouchClipNo);
					cursorDateTime = DateTime.UtcNow;
					isEMailIDSU = true;
					// Email keyboard, opened in secure mode; sign-up email and passwords lower the
					// target by CamYOffsetKeyboard, while the log-in fields use CamYKeyboard
					// alone.
					OSKeyboard = TouchScreenKeyboard.Open(string.Empty, TouchScreenKeyboardType.EmailAddress, false, false, true, false);
					if(EMailIDSU.text == "VALID EMAIL ID")
						OSKeyboard.text = EMailID = string.Empty;
					else
						OSKeyboard.text = EMailID = EMailIDSU.text;
					EMailIDSU.gameObject.renderer.material = FontMat[1];
					camYOffset = PGS.CamYKeyboard - PGS.CamYOffsetKeyboard;
					IsMoveScreen = true;
					break;
					
				case "BGPassword":
					_SFXController.AudioPlaySFX(PGS.TouchClipNo);
					cursorDateTime = DateTime.UtcNow;
					isPasswordSU = true;
					OSKeyboard = TouchScreenKeyboard.Open(string.Empty, TouchScreenKeyboardType.ASCIICapable, false, false, true, false);
					// Password fields start blank and the keyboard is not seeded, so re-editing a
					// password begins from empty.
					PasswordSU.text = string.Empty;
					PasswordSU.gameObject.renderer.material = FontMat[1];
					IsMoveScreen = true;
					camYOffset = PGS.CamYKeyboard - PGS.CamYOffsetKeyboard;
					break;
					
				case "BGRetypePassword":
					_SFXController.AudioPlaySFX(PGS.TouchClipNo);
					cursorDateTime = DateTime.UtcNow;
					isRetypePasswordSU = true;
					OSKeyboard = TouchScreenKeyboard.Open(string.Empty, TouchScreenKeyboardType.ASCIICapable, false, false, true, false);
					RetypePasswordSU.text = string.Empty;
					RetypePasswordSU.gameObject.renderer.material = FontMat[1];
					IsMoveScreen = true;
					camYOffset = PGS.CamYKeyboard - PGS.CamYOffsetKeyboard;
					break;
				#endregion sign up

				#region login
				case "BGEMailLI":
					_SFXController.AudioPlaySFX(PGS.TouchClipNo);
					cursorDateTime = DateTime.UtcNow;
					isEMailIDLI = true;
					OSKeyboard = TouchScreenKeyboard.Open(string.Empty, TouchScreenKeyboardType.EmailAddress, false, false, true, false);
					if(EMailIDLI.text == "VALID EMAIL ID")
						OSKeyboard.text = EMailID = string.Empty;
					else
						OSKeyboard.text = EMailID = EMailIDLI.text;
					EMailIDLI.gameObject.renderer.material = FontMat[1];
					camYOffset = PGS.CamYKeyboard;
					IsMoveScreen = true;
					break;

				case "BGPasswordLI":
					_SFXController.AudioPlaySFX(PGS.TouchClipNo);
					cursorDateTime = DateTime.UtcNow;
					isPasswordLI = true;
					OSKeyboard = TouchScreenKeyboard.Open(string.Empty, TouchScreenKeyboardType.ASCIICapable, false, false, true, false);
					PasswordLI.text = string.Empty;
					PasswordLI.gameObject.renderer.material = FontMat[1];
					IsMoveScreen = true;
					camYOffset = PGS.CamYKeyboard;
					break;
				#endregion login
				}
			}
		}

		if (IsMoveScreen)
		{
			// Each frame covers 20% of the remaining distance, e.g. from 0 toward 10: 2, 3.6,
			// 4.88, so the speed depends on frame rate.
			transform.localPosition = new Vector3(transform.localPosition.x, Mathf.Lerp(transform.localPosition.y, camYOffset, 0.2f), transform.localPosition.z);
		}
		else if(!IsMoveScreen)
		{
			// Easing back continues every frame until y is exactly 0.
			if(transform.localPosition.y != 0)
				transform.localPosition = new Vector3(transform.localPosition.x, Mathf.Lerp(transform.localPosition.y, 0, 0.2f), transform.localPosition.z);
		}

		/// <summary>
		/// Cursor Visibility
		/// </summary>
		if(cursorDateTime.AddSeconds(0.8f) < DateTime.UtcNow)
		{
			// Flips the cursor every 0.8 seconds, giving 0.8 s visible then 0.8 s hidden.
			isCursor = !isCursor;
			cursorDateTime = DateTime.UtcNow;
		}

		#region sign up Key update
		/// <summary>
		/// first name
		/// </summary>
		if(isFirstNameSU && OSKeyboard.active)
		{
			FirstNameSU.alignment = TextAlignment.Left;
			FirstNameSU.anchor = TextAnchor.MiddleLeft;

			// Writing the cut text back to the keyboard caps what the user can type: 18 characters
			// for names, 50 for emails, 15 for passwords.
			if(OSKeyboard.text.Length > 18)
				OSKeyboard.text = OSKeyboard.text.Substring(0, 18);

			FirstNameSU.renderer.material = FontMat[1];
			FirstName = OSKeyboard.text;

			if(!isCursor)
				FirstNameSU.text = FirstName;
			else
				FirstNameSU.text = FirstName + PGS.Cursor;
		}

		// Checked after the active block in the same frame, so the final value comes straight from
		// the keyboard without the cursor; empty input restores the placeholder.
		if(isFirstNameSU && OSKeyboard.done)
		{
			FirstNameSU.text = FirstName = OSKeyboard.text;
			isFirstNameSU = false;
			IsMoveScreen = false;

			if (string.IsNullOrEmpty(OSKeyboard.text))
			{
				FirstNameSU.text = "FIRST NAME";
				FirstNameSU.gameObject.renderer.material = FontMat[0];
			}
			else
			{
				FirstNameSU.gameObject.renderer.material = FontMat[1];
			}
		}
		/// <summary>
		/// last name
		/// </summary>
		if(isLastNameSU && OSKeyboard.active)
		{
			LastNameSU.alignment = TextAlignment.Left;
			LastNameSU.anchor = TextAnchor.MiddleLeft;

			if(OSKeyboard.text.Length > 18)
				OSKeyboard.text = OSKeyboard.text.Substring(0, 18);

			LastNameSU.renderer.material = FontMat[1];
			LastName = OSKeyboard.text;

			if(!isCursor)
				LastNameSU.text = LastName;
			else
				LastNameSU.text = LastName + PGS.Cursor;
		}
		
		if(isLastNameSU && OSKeyboard.done)
		{
			LastNameSU.text = LastName = OSKeyboard.text;
			isLastNameSU = false;
			IsMoveScreen = false;

			if (string.IsNullOrEmpty(OSKeyboard.text))
			{
				LastNameSU.text = "LAST NAME";
				LastNameSU.gameObject.renderer.material = FontMat[0];
			}
			else
			{
				LastNameSU.gameObject.renderer.material = FontMat[1];
			}
		}
		/// <summary>
		/// email id
		/// </summary>
		if(isEMailIDSU && OSKeyboard.active)
		{
			EMailIDSU.alignment = TextAlignment.Left;
			EMailIDSU.anchor = TextAnchor.MiddleLeft;

			if(OSKeyboard.text.Length > 50)
				OSKeyboard.text = OSKeyboard.text.Substring(0, 50);

			EMailIDSU.renderer.material = FontMat[1];
			EMailID = OSKeyboard.text;

			if(!isCursor)
				EMailIDSU.text = EMailID;
			else
			EMailIDSU.text = EMailID + PGS.Cursor;
		}
		
		if(isEMailIDSU && OSKeyboard.done)
		{
			EMailIDSU.text = EMailID = OSKeyboard.text;
			isEMailIDSU = false;
			IsMoveScreen = false;

			if (string.IsNullOrEmpty(OSKeyboard.text))
			{
				EMailIDSU.text = "VALID EMAIL ID";
				EMailIDSU.gameObject.renderer.material = FontMat[0];
			}
			else
			{
				EMailIDSU.gameObject.renderer.material = FontMat[1];
			}
		}
		/// <summary>
		/// password
		/// </summary>
		if(isPasswordSU && OSKeyboard.active)
		{
			PasswordSU.alignment = TextAlignment.Left;
			PasswordSU.anchor = TextAnchor.MiddleLeft;

			if(OSKeyboard.text.Length > 15)
				OSKeyboard.text = OSKeyboard.text.Substring(0, 15);
						
			Password = OSKeyboard.text;
			PasswordSU.text = string.Empty;
			tempText = string.Empty;
			// One asterisk per character, e.g. "abc" gives "***", shown as "***" plus the cursor
			// in the visible phase.
			for(int i = 0; i < OSKeyboard.text.Length; i++)
				tempText += "*";
			
			if(!isCursor)
				PasswordSU.text = tempText;
			else
				PasswordSU.text = tempText + PGS.Cursor;
		}
		
		if(isPasswordSU && OSKeyboard.done)
		{
			Password = OSKeyboard.text;
			isPasswordSU = false;
			IsMoveScreen = false;
			
			if (string.IsNullOrEmpty(OSKeyboard.text))
			{
				PasswordSU.text = "********";
				PasswordSU.renderer.material = FontMat[0];
			}
			else
			{
				// Shows the mask built on the last active frame, since tempText is not cleared
				// when editing ends.
				PasswordSU.text = tempText;
				PasswordSU.renderer.material = FontMat[1];
			}
		}
		/// <summary>
		/// retype password
		/// </summary>
		if(isRetypePasswordSU && OSKeyboard.active)
		{
			RetypePasswordSU.alignment = TextAlignment.Left;
			RetypePasswordSU.anchor = TextAnchor.MiddleLeft;

			if(OSKeyboard.text.Length > 15)
				OSKeyboard.text = OSKeyboard.text.Substring(0, 15);
						
			RetypePassword = OSKeyboard.text;
			RetypePasswordSU.text = string.Empty;
			tempText = string.Empty;
			for(int i = 0; i < OSKeyboard.text.Length; i++)
				tempText += "*";

			if(!isCursor)
				RetypePasswordSU.text = tempText;
			else
				RetypePasswordSU.text = tempText + PGS.Cursor;
		}
		
		if(isRetypePasswordSU && OSKeyboard.done)
		{
			RetypePassword = OSKeyboard.text;
			isRetypePasswordSU = false;
			IsMoveScreen = false;

			if (string.IsNullOrEmpty(OSKeyboard.text))
			{
				RetypePasswordSU.text = "********";
				RetypePasswordSU.gameObject.renderer.material = FontMat[0];
			}
			else
			{
				RetypePasswordSU.text = tempText;
				RetypePasswordSU.gameObject.renderer.material = FontMat[1];
			}
		}
		#endregion signup KEY update

		#region login Key update
		/// <summary>
		/// email id
		/// </summary>
		if(isEMailIDLI && OSKeyboard.active)
		{
			EMailIDLI.alignment = TextAlignment.Left;
			EMailIDLI.anchor = TextAnchor.MiddleLeft;

			if(OSKeyboard.text.Length > 50)
				OSKeyboard.text = OSKeyboard.text.Substring(0, 50);

			EMailIDLI.renderer.material = FontMat[1];
			// Shares EMailID with the sign-up email field, so editing either replaces the value
			// the other left.
			EMailIDLI.text = EMailID = OSKeyboard.text;

			if(!isCursor)
				EMailIDLI.text = EMailID;
			else
			EMailIDLI.text = EMailID + PGS.Cursor;
		}
		
		if(isEMailIDLI && OSKeyboard.done)
		{
			EMailIDLI.text = EMailID = OSKeyboard.text;
			isEMailIDLI = false;
			IsMoveScreen = false;

			if (string.IsNullOrEmpty(OSKeyboard.text))
			{
				EMailIDLI.text = "VALID EMAIL ID";
				EMailIDLI.gameObject.renderer.material = FontMat[0];
			}
			else
			{
				EMailIDLI.gameObject.renderer.material = FontMat[1];
			}
		}
		/// <summary>
		/// password
		/// </summary>
		if(isPasswordLI && OSKeyboard.active)
		{
			PasswordLI.alignment = TextAlignment.Left;
			PasswordLI.anchor = TextAnchor.MiddleLeft;

			if(OSKeyboard.text.Length > 15)
				OSKeyboard.text = OSKeyboard.text.Substring(0, 15);
						
			// Shares Password with the sign-up password, so the last field edited decides its
			// value.
			Password = OSKeyboard.text;
			PasswordLI.text = string.Empty;
			tempText = string.Empty;
			for(int i = 0; i < OSKeyboard.text.Length; i++)
				tempText += "*";
			
			if(!isCursor)
				PasswordLI.text = tempText;
			else
				PasswordLI.text = tempText + PGS.Cursor;
		}
		
		if(isPasswordLI && OSKeyboard.done)
		{
			Password = OSKeyboard.text;
			isPasswordLI = false;
			IsMoveScreen = false;
			
			if (string.IsNullOrEmpty(OSKeyboard.text))
			{
				PasswordLI.text = "********";
				PasswordLI.gameObject.renderer.material = FontMat[0];
			}
			else
			{
				PasswordLI.text = tempText;
				PasswordLI.gameObject.renderer.material = FontMat[1];
			}
		}

		// If the keyboard closes without reporting done, the view eases back, but the edit flag
		// stays set until the next click that hits a collider.
		if(OSKeyboard != null && !OSKeyboard.active)
			IsMoveScreen = false;
		#endregion
	}
#endregion update()
}
