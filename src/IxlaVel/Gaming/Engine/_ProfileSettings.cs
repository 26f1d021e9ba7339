/*
 * Drives the sign-in screen of a Unity scene: e-mail login, e-mail sign-up, Facebook login and
 * guest play all end in EnterTheGame, which finishes the profile and loads the next scene. Update
 * casts a ray from ProfileCam on each mouse press and acts on the name of the collider it hits.
 * Form text comes from the static fields of CreateProfile. Each server call through
 * _WebServiceManager returns a numeric status code, which picks the localized text shown in an
 * Android alert. Facebook login is asynchronous: the button starts the SDK login, the session
 * callback sends a Graph request, and CompletionHandler builds the profile from the reply, with
 * _PGS holding the current profile and flags such as IsFBLoaded between these steps.
 */
using IxlaVel.Gaming.Engine.Ads;
using ZalraVio.Gaming.Engine;
using ZalraVio.Gaming.Engine.Ads;
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;


namespace IxlaVel.Gaming.Engine
{
    /// <summary>
    /// Abstract, so it is attached through a subclass; all the behaviour shown here lives in this
    /// base.
    /// </summary>
    public abstract class _ProfileSettings : MonoBehaviour
    {
        /// <summary>
        /// Update turns each press into a ray through this camera, so it must be assigned whenever
        /// UI access is on.
        /// </summary>
        public Camera ProfileCam;

        /// <summary>
        /// Every path in this class that shows one of these two panels hides the other, so only one
        /// is active at a time.
        /// </summary>
        public GameObject LoginParent;
        public GameObject SignUpParent;

        /// <summary>
        /// Scaled to (0,0,1) to hide the whole layout while Start signs in automatically, and back
        /// to (1,1,1) whenever the login panel must show again.
        /// </summary>
        public GameObject ScreenLayout;

        /// <summary>
        /// When false, CloseLogin or CloseCreateProfile is deactivated each time its panel is
        /// shown. The checks on those objects let either one be left unassigned.
        /// </summary>
        public bool IsCloseButton;
        public GameObject CloseLogin;
        public GameObject CloseCreateProfile;

        //EMail
        public static Regex RGXPassword = new Regex(@"^[^\ ]{5,15}$");
        public static Regex RGXEMail = new Regex(@"^([\w\.\-]+)@([\w\-]+)((\.(\w){2,})+)$");

        //Multilingual
        public TextMesh MLLoginTitle;
        public TextMesh MLEMailLIHeading;
        public TextMesh MLPasswordLIHeading;
        public TextMesh MLForgetLink;
        public TextMesh MLLoginButton;
        public TextMesh MLORText;
        public TextMesh MLRegisterLaterButton;
        public TextMesh MLNoteText;
        public TextMesh MLFreeSignupLink;
        public TextMesh MLSignupTitle;
        public TextMesh MLFirstNameHeading;
        public TextMesh MLLastNameHeading;
        public TextMesh MLEMailSUHeading;
        public TextMesh MLPasswordSUHeading;
        public TextMesh MLRetypePasswordSUHeading;
        public TextMesh MLBackButton;
        public TextMesh MLSubmitButton;

        //Local Variables
        private static int statusCode;
        /// <summary>
        /// Like statusCode above, this is static and so shared by every instance; it holds the last
        /// localized text looked up from a status code before that text is shown.
        /// </summary>
        private static string message;
        /// <summary>
        /// Replaced before each login or reset request; LoginUser fills it by reference with the
        /// account fields that EnterLogin reads.
        /// </summary>
        private IDictionary<string, string> data;
        private Ray ray;
        private RaycastHit hit;
        private string firstName;
        private string lastName;
        private string email;
        private string photoURL;
        private string photoPath;
        /// <summary>
        /// Set to "Facebook" when the Facebook button starts a login, and CompletionHandler builds
        /// a profile only while it holds that value; EnterLogin sets it to "EMail".
        /// </summary>
        private string regType = string.Empty;

        /// <summary>
        /// isFacebook lets the session callback act only on a login this screen started. isSignup
        /// suppresses the welcome alert right after a sign-up. isResendVerification arms
        /// ResendVerification. isFreshLogin marks a password login that has just succeeded.
        /// </summary>
        private bool isFacebook, isSignup, isResendVerification, isFreshLogin;

        //Events
        public static event Action CloseButtonCall;


        /// <summary>
        /// Start call before first frame update Load.
        /// </summary>
        void Awake()
        {
            MyDebug.Log("ProfileSettings Awake ");
            // Hooked here, before Start or any click, so the Facebook callbacks exist before the
            // Facebook button can start a login; OnDestroy removes these three handlers.
            EtceteraAndroidManager.alertButtonClickedEvent += AlertButtonClicked;
            FacebookAndroid.init(true);
            FacebookManager.sessionOpenedEvent += FacebookLogInSuccessfull;
            FacebookManager.loginFailedEvent += FacebookLogInFail;
        }

        /// <summary>
        /// When a saved game is loading and no profile change was requested, the layout is hidden
        /// and EnterTheGame runs at once with the stored name and e-mail; otherwise the layout is
        /// shown at full size.
        /// </summary>
        void Start()
        {
            MyDebug.Log("ProfileSettings Start ");
            if (_PGS.IsLoadGame && !_PGS.IsProfileChangeCall)
            {
                ScreenLayout.transform.localScale = new Vector3(0, 0, 1);
                // A stored Facebook profile sets IsFBLoaded, so a Graph reply that later reaches
                // CompletionHandler shows an ad instead of rebuilding the profile.
                if (_PGS.CurrentProfile.RegType == "Facebook")
                {
                    _PGS.IsFBLoaded = true;
                }
                EnterTheGame(_PGS.CurrentProfile.FirstName + " " + _PGS.CurrentProfile.LastName, _PGS.CurrentProfile.EMailID);
            }
            else
            {
                ScreenLayout.transform.localScale = new Vector3(1, 1, 1);
            }

            // IsLoginForScreen picks the panel: false opens login, true opens sign-up. This step
            // runs even after the automatic sign-in above.
            if (!_PGS.IsLoginForScreen)
            {
                LoginParent.SetActive(true);
                SignUpParent.SetActive(false);
                // The CloseLogin test uses Unity's object truth check, so an unassigned reference
                // just skips the hide.
                if (!IsCloseButton && CloseLogin)
                {
                    CloseLogin.SetActive(false);
                }
            }
            else
            {
                LoginParent.SetActive(false);
                SignUpParent.SetActive(true);
                if (CloseCreateProfile && !IsCloseButton)
                {
                    CloseCreateProfile.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Escape quits at any time, even while UI access is off, but mouse presses are ignored
        /// until _PGS.IsUIAccess is true.
        /// </summary>
        void Update()
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                Application.Quit();
            }

            if (!_PGS.IsUIAccess)
            {
                return;
            }

            if (Input.GetMouseButtonDown(0))
            {
                // A left press casts a ray up to 1000 units from ProfileCam through the pointer.
                // The name of the collider hit selects the case, so a renamed button object falls
                // to the default case, which does nothing.
                ray = ProfileCam.ScreenPointToRay(Input.mousePosition);
                if (Physics.Raycast(ray, out hit, 1000))
                {
                    switch (hit.collider.gameObject.name)
                    {
                        // Each button case first plays the click sound; most also stop screen
                        // movement and hide the on-screen keyboard when one exists before changing
                        // panels.
                        case "08_Back":
                            _SFXController.AudioPlaySFX(_PGS.ClickClipNo);
                            CreateProfile.IsMoveScreen = false;
                            if (CreateProfile.OSKeyboard != null)
                            {
                                CreateProfile.OSKeyboard.active = false;
                            }

                            SignUpParent.SetActive(false);
                            LoginParent.SetActive(true);
                            if (!IsCloseButton && CloseLogin)
                            {
                                CloseLogin.SetActive(false);
                            }
                            break;
                        case "02_Note":
                            _SFXController.AudioPlaySFX(_PGS.ClickClipNo);
                            LoginParent.SetActive(false);
                            SignUpParent.SetActive(true);
                            // FuseAPIData is shared by every event in this class, so it is cleared
                            // before each event to keep keys from an earlier event out of this
                            // one.
                            _PGS.FuseAPIData.Clear();
                            _PGS.FuseAPIData.Add("Register", "Open");
                            FuseAPI.RegisterEvent("Profile", _PGS.FuseAPIData);
                            if (!IsCloseButton && CloseCreateProfile)
                            {
                                CloseCreateProfile.SetActive(false);
                            }
                            break;
                        // Both close buttons notify any CloseButtonCall subscribers, then continue
                        // as a guest, which ends in a scene load.
                        case "10_CloseButton":
                        case "15_CloseButton":
                            _SFXController.AudioPlaySFX(_PGS.ClickClipNo);
                            CreateProfile.IsMoveScreen = false;
                            if (CreateProfile.OSKeyboard != null)
                            {
                                CreateProfile.OSKeyboard.active = false;
                            }

                            // The null test skips the call when nothing is subscribed; invoking an
                            // event with no subscribers would throw.
                            if (CloseButtonCall != null)
                            {
                                CloseButtonCall();
                            }
                            EnterTheGame("Guest", "Guest");
                            break;
                        // Sign-up runs its checks in a fixed order. The first failure shows its
                        // localized text and leaves the switch with break, so only one problem is
                        // reported per press.
                        case "09_Submit":
                            _SFXController.AudioPlaySFX(_PGS.ClickClipNo);
                            CreateProfile.IsMoveScreen = false;
                            if (CreateProfile.OSKeyboard != null)
                            {
                                CreateProfile.OSKeyboard.active = false;
                            }
                            // Connectivity is checked before any text is cleaned, so an offline
                            // press leaves the form as typed.
                            if (!GameEngine.IsInternetConnection())
                            {
                                message = MultilingualManager.GetRegionalText("300", _PGS.Language).Message;
                                EtceteraAndroid.showAlert(_PGS.MLProfileMessageBoxTitle, message, "OK!");
                                break;
                            }
                            CreateProfile.EMailID = CreateProfile.EMailID.Replace(" ", string.Empty);
                            // Characters with a code above 255 are removed. After a removal x
                            // steps back, because the next character has moved into position x and
                            // must be checked too: "a€€b" becomes "ab", while é, code 233, stays.
                            for (int x = 0; x < CreateProfile.EMailID.Length; x++)
                            {
                                if (Convert.ToInt32(CreateProfile.EMailID.ToCharArray()[x]) > 255)
                                {
                                    CreateProfile.EMailID = CreateProfile.EMailID.Remove(x, 1);
                                    x--;
                                }
                            }
                            for (int x = 0; x < CreateProfile.Password.Length; x++)
                            {
                                if (Convert.ToInt32(CreateProfile.Password.ToCharArray()[x]) > 255)
                                {
                                    CreateProfile.Password = CreateProfile.Password.Remove(x, 1);
                                    x--;
                                }
                            }
                            for (int x = 0; x < CreateProfile.RetypePassword.Length; x++)
                            {
                                if (Convert.ToInt32(CreateProfile.RetypePassword.ToCharArray()[x]) > 255)
                                {
                                    CreateProfile.RetypePassword = CreateProfile.RetypePassword.Remove(x, 1);
                                    x--;
                                }
                            }
                            // The blank checks use trimmed values, so a name of only spaces counts
                            // as empty.
                            if (string.IsNullOrEmpty(CreateProfile.FirstName.Trim()))
                            {
                                message = MultilingualManager.GetRegionalText("205", _PGS.Language).Message;
                                EtceteraAndroid.showAlert(_PGS.MLProfileMessageBoxTitle, message, "OK!");
                                break;
                            }
                            if (string.IsNullOrEmpty(CreateProfile.LastName.Trim()))
                            {
                                message = MultilingualManager.GetRegionalText("206", _PGS.Language).Message;
                                EtceteraAndroid.showAlert(_PGS.MLProfileMessageBoxTitle, message, "OK!");
                                break;
                            }
                            if (string.IsNullOrEmpty(CreateProfile.EMailID.Trim()))
                            {
                                message = MultilingualManager.GetRegionalText("202", _PGS.Language).Message;
                                EtceteraAndroid.showAlert(_PGS.MLProfileMessageBoxTitle, message, "OK!");
                                break;
                            }
                            if (string.IsNullOrEmpty(CreateProfile.Password.Trim()))
                            {
                                message = MultilingualManager.GetRegionalText("203", _PGS.Language).Message;
                                EtceteraAndroid.showAlert(_PGS.MLProfileMessageBoxTitle, message, "OK!");
                                break;
                            }

                            // Names may hold at most 15 characters after trimming; "  Sam  "
                            // counts as 3.
                            if (CreateProfile.FirstName.Trim().Length > 15)
                            {
                                message = MultilingualManager.GetRegionalText("213", _PGS.Language).Message;
                                EtceteraAndroid.showAlert(_PGS.MLProfileMessageBoxTitle, message, "OK!");
                                break;
                            }
                            if (CreateProfile.LastName.Trim().Length > 15)
                            {
                                message = MultilingualManager.GetRegionalText("214", _PGS.Language).Message;
                                EtceteraAndroid.showAlert(_PGS.MLProfileMessageBoxTitle, message, "OK!");
                                break;
                            }

                            // The regex checks come after the blank checks, so an empty e-mail
                            // gets the 202 text rather than the 215 one.
                            if (!RGXEMail.IsMatch(CreateProfile.EMailID))
                            {
                                message = MultilingualManager.GetRegionalText("215", _PGS.Language).Message;
                                EtceteraAndroid.showAlert(_PGS.MLProfileMessageBoxTitle, message, "OK!");
                                break;
                            }

                            // RGXPassword requires 5 to 15 characters with no space anywhere:
                            // "abc12" passes, while "abc 12" and "abcd" fail.
                            if (!RGXPassword.IsMatch(CreateProfile.Password))
                            {
                                message = MultilingualManager.GetRegionalText("216", _PGS.Language).Message;
                                EtceteraAndroid.showAlert(_PGS.MLProfileMessageBoxTitle, message, "OK!");
                                break;
                            }

                            // The retyped password must match exactly; neither side is trimmed for
                            // this comparison.
                            if (CreateProfile.Password != CreateProfile.RetypePassword)
                            {
                                message = MultilingualManager.GetRegionalText("217", _PGS.Language).Message;
                                EtceteraAndroid.showAlert(_PGS.MLProfileMessageBoxTitle, message, "OK!");
                                break;
                            }

                            // The account check runs before creation. On 204 the profile is
                            // created from the trimmed fields with "EMail" as its type. Any other
                            // first result, 207 included, only shows the text for that code, which
                            // message already holds.
                            statusCode = _WebServiceManager.IsUserExists(CreateProfile.EMailID.Trim());
                            message = MultilingualManager.GetRegionalText(statusCode.ToString(), _PGS.Language).Message;
                            if (statusCode == 204)
                            {
                                statusCode = _WebServiceManager.CreateProfile(CreateProfile.FirstName.Trim(), CreateProfile.LastName.Trim(), CreateProfile.EMailID.Trim(), CreateProfile.Password.Trim(), "EMail");
                                message = MultilingualManager.GetRegionalText(statusCode.ToString(), _PGS.Language).Message;
                                // On 101 the new account is signed in at once through EnterLogin.
                                // isSignup is set first so that EnterTheGame skips the welcome
                                // alert after the creation text has just been shown.
                                if (statusCode == 101)
                                {
                                    EtceteraAndroid.showAlert(_PGS.MLProfileMessageBoxTitle, message, "OK!");
                                    isSignup = true;
                                    _PGS.FuseAPIData.Clear();
                                    _PGS.FuseAPIData.Add("Register", "E-Mail");
                                    FuseAPI.RegisterEvent("Profile", _PGS.FuseAPIData);
                                    EnterLogin(CreateProfile.EMailID.Trim(), CreateProfile.Password.Trim());
                                }
                                else
                                {
                                    EtceteraAndroid.showAlert(_PGS.MLProfileMessageBoxTitle, message, "OK!");
                                }
                            }
                            else if (statusCode == 207)
                            {
                                EtceteraAndroid.showAlert(_PGS.MLProfileMessageBoxTitle, message, "OK!");
                            }
                            else
                            {
                                EtceteraAndroid.showAlert(_PGS.MLProfileMessageBoxTitle, message, "OK!");
                            }
                            break;
                        // Login strips characters above 255 from every form field, then checks
                        // connectivity, blank e-mail or password, and both regexes, and finally
                        // hands the trimmed pair to EnterLogin. Unlike sign-up, spaces in the
                        // e-mail are not removed first; RGXEMail admits none, so such an e-mail
                        // gets the 215 text.
                        case "06_Log In":
                            _SFXController.AudioPlaySFX(_PGS.ClickClipNo);
                            CreateProfile.IsMoveScreen = false;
                            if (CreateProfile.OSKeyboard != null)
                            {
                                CreateProfile.OSKeyboard.active = false;
                            }
                            for (int x = 0; x < CreateProfile.EMailID.Length; x++)
                            {
                                if (Convert.ToInt32(CreateProfile.EMailID.ToCharArray()[x]) > 255)
                                {
                                    CreateProfile.EMailID = CreateProfile.EMailID.Remove(x, 1);
                                    x--;
                                }
                            }
                            for (int x = 0; x < CreateProfile.Password.Length; x++)
                            {
                                if (Convert.ToInt32(CreateProfile.Password.ToCharArray()[x]) > 255)
                                {
                                    CreateProfile.Password = CreateProfile.Password.Remove(x, 1);
                                    x--;
                                }
                            }
                            for (int x = 0; x < CreateProfile.RetypePassword.Length; x++)
                            {
                                if (Convert.ToInt32(CreateProfile.RetypePassword.ToCharArray()[x]) > 255)
                                {
                                    CreateProfile.RetypePassword = CreateProfile.RetypePassword.Remove(x, 1);
                                    x--;
                                }
                            }
                            for (int x = 0; x < CreateProfile.FirstName.Length; x++)
                            {
                                if (Convert.ToInt32(CreateProfile.FirstName.ToCharArray()[x]) > 255)
                                {
                                    CreateProfile.FirstName = CreateProfile.FirstName.Remove(x, 1);
                                    x--;
                                }
                            }
                            for (int x = 0; x < CreateProfile.LastName.Length; x++)
                            {
                                if (Convert.ToInt32(CreateProfile.LastName.ToCharArray()[x]) > 255)
                                {
                                    CreateProfile.LastName = CreateProfile.LastName.Remove(x, 1);
                                    x--;
                                }
                            }
                            if (!GameEngine.IsInternetConnection())
                            {
                                message = MultilingualManager.GetRegionalText("300", _PGS.Language).Message;
                                EtceteraAndroid.showAlert(_PGS.MLProfileMessageBoxTitle, message, "OK!");
                                break;
                            }
                            if (string.IsNullOrEmpty(CreateProfile.EMailID.Trim()))
                            {
                                message = MultilingualManager.GetRegionalText("202", _PGS.Language).Message;
                                EtceteraAndroid.showAlert(_PGS.MLProfileMessageBoxTitle, message, "OK!");
                                break;
                            }
                            if (string.IsNullOrEmpty(CreateProfile.Password.Trim()))
                            {
                                message = MultilingualManager.GetRegionalText("203", _PGS.Language).Message;
                                EtceteraAndroid.showAlert(_PGS.MLProfileMessageBoxTitle, message, "OK!");
                                break;
                            }

                            if (!RGXEMail.IsMatch(CreateProfile.EMailID))
                            {
							    message = MultilingualManager.GetRegionalText("215", _PGS.Language).Message;
							    EtceteraAndroid.showAlert(_PGS.MLProfileMessageBoxTitle, message, "OK!");
							    break;
						    }

						    if (!RGXPassword.IsMatch(CreateProfile.Password))
						    {
						        message = MultilingualManager.GetRegionalText("216", _PGS.Language).Message;
						        EtceteraAndroid.showAlert(_PGS.MLProfileMessageBoxTitle, message, "OK!");
						        break;
                            }
                            EnterLogin(CreateProfile.EMailID.Trim(), CreateProfile.Password.Trim());
                            break;
                        // Starts an asynchronous Facebook login whose outcome arrives through the
                        // handlers hooked in Awake. isFacebook and regType are set first because
                        // FacebookLogInSuccessfull and CompletionHandler act only when they hold
                        // these values.
                        case "10_FacebookLogin":
                            _SFXController.AudioPlaySFX(_PGS.ClickClipNo);
                            CreateProfile.IsMoveScreen = false;
                            if (CreateProfile.OSKeyboard != null)
                            {
                                CreateProfile.OSKeyboard.active = false;
                            }
                            if (!GameEngine.IsInternetConnection())
                            {
                                message = MultilingualManager.GetRegionalText("300", _PGS.Language).Message;
                                EtceteraAndroid.showAlert(_PGS.MLProfileMessageBoxTitle, message, "OK!");
                                break;
                            }
                            isFacebook = true;
                            regType = "Facebook";
                            _PGS.CurrentProfile.IsPhotoDownloaded = false;
                            string[] permissions = { "email" };
                            _PGS.SaveLoginInformation();
                            MyDebug.Log("Trying to login facebook ");
                            // Any earlier session is logged out, then a new login asks only for
                            // the email read permission, whose field CompletionHandler needs to
                            // continue.
                            FacebookAndroid.logout();
                            FacebookAndroid.loginWithReadPermissions(permissions);
                            MyDebug.Log("FB login called ");
                            break;
                        // Guest play enters the game with the "Guest" id, shows a progress dialog
                        // and reports the guest play count.
                        case "11_RegisterLetter":
                            _SFXController.AudioPlaySFX(_PGS.ClickClipNo);
                            CreateProfile.IsMoveScreen = false;
                            if (CreateProfile.OSKeyboard != null)
                            {
                                CreateProfile.OSKeyboard.active = false;
                            }

                            EnterTheGame("Guest", "Guest");
                            EtceteraAndroid.showProgressDialog("Red Sputter", "Loading..");

                            // The PlayerPrefs count defaults to 0, so the first guest play stores
                            // 1, and that stored value is what gets reported.
                            PlayerPrefs.SetInt("GuestPlay", PlayerPrefs.GetInt("GuestPlay", 0) + 1);
                            _PGS.FuseAPIData.Clear();
                            _PGS.FuseAPIData.Add("Guest", PlayerPrefs.GetInt("GuestPlay", 0));
                            FuseAPI.RegisterEvent("Guest Play Count", _PGS.FuseAPIData);
                            break;
                        // Both object names lead here. Only the e-mail regex is checked, on the
                        // text as typed. If IsUserExists returns 207, ForgetPassword runs and its
                        // own code picks the text; 204 shows the existence text; any other code
                        // shows nothing.
                        case "ForgetPassword":
                        case "05_ForgetPassword":
                            _SFXController.AudioPlaySFX(_PGS.ClickClipNo);
                            if (!GameEngine.IsInternetConnection())
                            {
                                message = MultilingualManager.GetRegionalText("300", _PGS.Language).Message;
                                EtceteraAndroid.showAlert(_PGS.MLProfileMessageBoxTitle, message, "OK!");
                                break;
                            }

                            if (!RGXEMail.IsMatch(CreateProfile.EMailID))
                            {
                                message = MultilingualManager.GetRegionalText("215", _PGS.Language).Message;
                                EtceteraAndroid.showAlert(_PGS.MLProfileMessageBoxTitle, message, "OK!");
                                break;
                            }

                            data = new Dictionary<string, string>();

                            statusCode = _WebServiceManager.IsUserExists(CreateProfile.EMailID.Trim());
                            message = MultilingualManager.GetRegionalText(statusCode.ToString(), _PGS.Language).Message;
                            if (statusCode == 207)
                            {
                                statusCode = _WebServiceManager.ForgetPassword(CreateProfile.EMailID.Trim());
                                message = MultilingualManager.GetRegionalText(statusCode.ToString(), _PGS.Language).Message;
                                EtceteraAndroid.showAlert(_PGS.MLProfileMessageBoxTitle, message, "OK!");
                            }
                            else if (statusCode == 204)
                            {
                                EtceteraAndroid.showAlert(_PGS.MLProfileMessageBoxTitle, message, "OK!");
                            }
                            break;
                        case "14_GarviZoLogo":
                            _SFXController.AudioPlaySFX(_PGS.ClickClipNo);
                            // Opens an external web page through the platform's URL handler.
                            Application.OpenURL("http://www.studio.example");
                            break;
                        default:
                            break;
                    }
                }
                else
                {
                    MyDebug.Log("Ray not hit ");
                }
            }
        }

        void AlertButtonClicked(string button)
        {

        }

        /// <summary>
        /// Runs when the SDK reports an open session. Only a login started by the Facebook button
        /// goes on, and isFacebook is cleared right after the Graph request so that a later session
        /// event does nothing. The Facebook count in PlayerPrefs works like the guest count.
        /// </summary>
        void FacebookLogInSuccessfull()
        {
            MyDebug.Log("ProfileSettings Session Success ");
            if (isFacebook)
            {
                GetCustomInfo(Prime31.HTTPVerb.GET, "id,name,email,first_name,last_name,gender,languages,work,age_range,birthday");
                isFacebook = false;
                PlayerPrefs.SetInt("Facebook", PlayerPrefs.GetInt("Facebook", 0) + 1);
                _PGS.FuseAPIData.Clear();
                _PGS.FuseAPIData.Add("Facebook", PlayerPrefs.GetInt("Facebook", 0));
                FuseAPI.RegisterEvent("Facebook Play Count", _PGS.FuseAPIData);
            }
        }

        /// <summary>
        /// Every login failure shows the 306 text; the error object itself is not read.
        /// </summary>
        void FacebookLogInFail(Prime31.P31Error error)
        {
            MyDebug.Log("ProfileSettings Sessaion failed ");
            message = MultilingualManager.GetRegionalText("306", _PGS.Language).Message;
            EtceteraAndroid.showAlert(_PGS.MLProfileMessageBoxTitle, message, "OK!");
        }

        /// <summary>
        /// Receives the Graph reply. If IsFBLoaded is already true the reply is not used and a
        /// full-screen main-menu ad is shown instead. GetCustomInfo clears the flag before each
        /// request, so the reply to that request goes on to the checks below unless the flag was
        /// set in between.
        /// </summary>
        private void CompletionHandler(string error, object result)
        {
            //Completion Handler
            if (_PGS.IsFBLoaded)
            {
                _AdsManager.ShowAds(AdsPlaceArea.MainMenu, AdsType.FullScreen);
                return;
            }
            // A Graph error shows the 306 text and logs the error, and nothing else happens.
            if (error != null)
            {
                message = MultilingualManager.GetRegionalText("306", _PGS.Language).Message;
                EtceteraAndroid.showAlert(_PGS.MLProfileMessageBoxTitle, message, "OK!");
                MyDebug.Log("ProfileSettings::CompletionHandler => FB Graph Eroor:" + error);
            }
            else
            {
                // The reply must hold first_name, last_name and email; without an e-mail the
                // sign-in fails with the 306 text.
                if (!_PGS.IsFBLoaded && regType == "Facebook")
                {
                    Dictionary<string, object> data = new Dictionary<string, object>();
                    // The reply is copied into the local data dictionary through
                    // GameEngine.ReGenHashTableData with an empty prefix, and is then read by key.
                    GameEngine.ReGenHashTableData(result as Dictionary<string, object>, ref data, string.Empty);
                    if (!data.ContainsKey("email"))
                    {
                        message = MultilingualManager.GetRegionalText("306", _PGS.Language).Message;
                        EtceteraAndroid.showAlert(_PGS.MLProfileMessageBoxTitle, message, "OK!");
                        return;
                    }
                    // The indexer is used here, so a reply lacking first_name or last_name throws
                    // KeyNotFoundException.
                    firstName = data["first_name"].ToString();
                    lastName = data["last_name"].ToString();
                    email = data["email"].ToString();
                    photoURL = string.Empty;

                    // The current profile is filled and saved before any server call, so it is
                    // stored even if the account calls below fail.
                    _PGS.CurrentProfile.EMailID = email;
                    _PGS.CurrentProfile.FirstName = firstName;
                    _PGS.CurrentProfile.LastName = lastName;
                    _PGS.CurrentProfile.IsVerified = "Yes";
                    _PGS.CurrentProfile.OS = "iOS";
                    _PGS.CurrentProfile.RegType = "Facebook";
                    _PGS.CurrentProfile.UniqueIDs = new List<string>();
                    _PGS.CurrentProfile.Status = "LOGIN";
                    _PGS.CurrentProfile.PhotoUrl = photoURL;
                    _PGS.SaveLoginInformation();

                    // On 204 a Facebook account is created with an empty password. A 101 from that
                    // call records the registration event and a UTC creation time (day, short
                    // month, four-digit year, 24-hour time). Then 101 or 207 sets IsFBLoaded,
                    // shows the 106 text and enters the game. A first result of 207 enters the
                    // game directly with the same text; other codes do nothing.
                    statusCode = _WebServiceManager.IsUserExists(email);
                    switch (statusCode)
                    {
                        case 204:
                            statusCode = _WebServiceManager.CreateProfile(firstName, lastName, email, string.Empty, "Facebook");
                            message = statusCode.ToString();
                            if (statusCode == 101)
                            {
                                _PGS.FuseAPIData.Clear();
                                _PGS.FuseAPIData.Add("Register", "Facebook");
                                FuseAPI.RegisterEvent("Profile", _PGS.FuseAPIData);
                                _PGS.CurrentProfile.CreateTime = string.Format("{0:dd-MMM-yyyy HH:mm:ss}", DateTime.UtcNow);
                                _PGS.SaveLoginInformation();
                            }
                            if (statusCode == 101 || statusCode == 207)
                            {
                                _PGS.IsFBLoaded = true;
                                message = MultilingualManager.GetRegionalText("106", _PGS.Language).Message;
                                EtceteraAndroid.showAlert(_PGS.MLProfileMessageBoxTitle, message, "OK!");
                                EnterTheGame(firstName + " " + lastName, email);
                            }
                            else
                            {
                                message = statusCode.ToString();
                                message = MultilingualManager.GetRegionalText(statusCode.ToString(), _PGS.Language).Message;
                                EtceteraAndroid.showAlert(_PGS.MLProfileMessageBoxTitle, message, "OK!");
                            }
                            break;
                        case 207:
                            message = MultilingualManager.GetRegionalText("106", _PGS.Language).Message;
                            EtceteraAndroid.showAlert(_PGS.MLProfileMessageBoxTitle, message, "OK!");
                            EnterTheGame(firstName + " " + lastName, email);
                            break;
                        default:
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Signs in by e-mail and password. The account check reads CreateProfile.EMailID instead
        /// of the email argument; both callers pass that same field, trimmed, so the two agree.
        /// LoginUser is called only on 207, and it fills data by reference.
        /// </summary>
        void EnterLogin(string email, string password)
        {
            data = new Dictionary<string, string>();
            statusCode = _WebServiceManager.IsUserExists(CreateProfile.EMailID.Trim());
            message = MultilingualManager.GetRegionalText(statusCode.ToString(), _PGS.Language).Message;
            switch (statusCode)
            {
                case 207:
                    int flag = _WebServiceManager.LoginUser(email, password, ref data);
                    message = MultilingualManager.GetRegionalText(flag.ToString(), _PGS.Language).Message;
                    // On 100 the profile is built from data, which must hold UserID, EmailID,
                    // Firstname, Lastname, datetime and Verified. isFreshLogin is set before
                    // EnterTheGame so it can show the welcome text. isSignup is cleared only after
                    // EnterTheGame returns, so a login made straight after a sign-up shows none.
                    if (flag == 100)
                    {
                        _PGS.CurrentProfile.UserID = data["UserID"];
                        _PGS.CurrentProfile.EMailID = data["EmailID"];
                        _PGS.CurrentProfile.FirstName = data["Firstname"];
                        _PGS.CurrentProfile.LastName = data["Lastname"];
                        _PGS.CurrentProfile.CreateTime = data["datetime"];
                        _PGS.CurrentProfile.IsVerified = data["Verified"];
                        _PGS.CurrentProfile.OS = "iOS";
                        _PGS.CurrentProfile.RegType = "EMail";
                        _PGS.CurrentProfile.Status = "LOGIN";
                        _PGS.CurrentProfile.UniqueIDs = new List<string>();
                        regType = "EMail";
                        isFreshLogin = true;
                        _PGS.SaveLoginInformation();
                        EnterTheGame(data["Firstname"] + " " + data["Lastname"], data["EmailID"]);
                        isSignup = false;
                    }
                    else if (flag == 201)
                    {
                        isFreshLogin = false;
                        EtceteraAndroid.showAlert(_PGS.MLProfileMessageBoxTitle, message, "OK!");
                    }
                    break;
                // 204 shows the existence text; any other result from the account check does
                // nothing.
                case 204:
                    EtceteraAndroid.showAlert(_PGS.MLProfileMessageBoxTitle, message, "OK!");
                    break;
            }
        }

        /// <summary>
        /// Finishes any sign-in and loads _PGS.SceneToLoad, unless an unverified e-mail account
        /// stops it and returns to the login panel. The id argument only chooses the branch:
        /// "Guest" has no @ and stays unchanged, while any e-mail becomes a non-guest id. The
        /// profile data used afterwards comes from _PGS.CurrentProfile.
        /// </summary>
        public void EnterTheGame(string displayName, string id)
        {
            id = id.Replace("@", "+");
            if (id != "Guest")
            {
                if (GameEngine.IsInternetConnection())
                {
                    // When online, the device is registered against the current profile's e-mail
                    // before the verification check.
                    statusCode = _WebServiceManager.RegisterDevice(_PGS.CurrentProfile.EMailID, _PGS.BundleIdentifier, _PGS.DeviceToken, _PGS.MACAddress, _PGS.IPAddress, _PGS.Country, _PGS.SysLanguage);
                }
                if (_PGS.CurrentProfile.RegType == "EMail")
                {
                    // This local statusCode and data hide the fields of the same name. An already
                    // verified profile uses 120; an unverified one asks the server when online and
                    // uses 1 when offline. For example, IsVerified "No" with no connection gives
                    // 1, which logs out and returns to the login panel.
                    int statusCode;
                    IDictionary<string, string> data = new Dictionary<string, string>();
                    if (_PGS.CurrentProfile.IsVerified.ToLower() == "no")
                    {
                        if (GameEngine.IsInternetConnection())
                        {
                            statusCode = _WebServiceManager.IsUserVerified(_PGS.CurrentProfile.EMailID, ref data);
                        }
                        else
                        {
                            statusCode = 1;
                        }
                    }
                    else
                    {
                        statusCode = 120;
                    }

                    switch (statusCode)
                    {
                        case 120:
                            _PGS.CurrentProfile.IsVerified = "Yes";
                            _PGS.SaveLoginInformation();
                            break;
                        // 220 stops sign-in only when data holds TimeExceed equal to yes, in any
                        // letter case. The OK/Cancel alert is shown, and isResendVerification lets
                        // ResendVerification handle the button that is tapped; any other
                        // TimeExceed value lets sign-in go on.
                        case 220:
                            if (data["TimeExceed"].ToLower() == "yes")
                            {
                                message = MultilingualManager.GetRegionalText("220", _PGS.Language).Message;
                                EtceteraAndroid.showAlert(_PGS.MLProfileMessageBoxTitle, message, "OK!", "Cancel");
                                _PGS.CurrentProfile.Status = "logout";
                                SignUpParent.SetActive(false);
                                LoginParent.SetActive(true);
                                ScreenLayout.transform.localScale = new Vector3(1, 1, 1);
                                if (!IsCloseButton && CloseLogin)
                                {
                                    CloseLogin.SetActive(false);
                                }
                                isResendVerification = true;
                                _PGS.SaveLoginInformation();
                                return;
                            }
                            break;
                        // Offline and unverified: the login panel comes back without an alert, and
                        // isResendVerification is still set.
                        case 1:
                            _PGS.CurrentProfile.Status = "logout";
                            SignUpParent.SetActive(false);
                            LoginParent.SetActive(true);
                            ScreenLayout.transform.localScale = new Vector3(1, 1, 1);
                            if (!IsCloseButton && CloseLogin)
                            {
                                CloseLogin.SetActive(false);
                            }
                            isResendVerification = true;
                            _PGS.SaveLoginInformation();
                            return;
                        default:
                            break;
                    }
                }
            }
            else
            {
                // A guest is stored with the logged-out status, so the welcome check below never
                // applies to it.
                _PGS.CurrentProfile.EMailID = "Guest";
                _PGS.CurrentProfile.FirstName = "Guest";
                _PGS.CurrentProfile.LastName = string.Empty;
                _PGS.CurrentProfile.RegType = "Guest";
                _PGS.CurrentProfile.Status = "logout";
            }
            // The welcome text appears only for a password login this screen has just made. It is
            // skipped after a sign-up and for automatic sign-in from Start, where isFreshLogin is
            // still false.
            if(_PGS.CurrentProfile.RegType == "EMail" && _PGS.CurrentProfile.Status.ToLower() != "logout")
            {
                if (isFreshLogin && !isSignup)
                {
                    EtceteraAndroid.showAlert(_PGS.MLProfileMessageBoxTitle, MultilingualManager.GetRegionalText("100", _PGS.Language).Message, "OK!");
                }
            }            
            _PGS.FuseAPIData.Clear();
            _PGS.FuseAPIData.Add("Login", _PGS.CurrentProfile.RegType);
            FuseAPI.RegisterEvent("Profile", _PGS.FuseAPIData);
            MyDebug.Log("ProfileSettings::EnterTheGame => Updating Pofile Info");
            // The form fields are cleared so the next visit to this screen starts empty.
            CreateProfile.FirstName = string.Empty;
            CreateProfile.LastName = string.Empty;
            CreateProfile.EMailID = string.Empty;
            CreateProfile.Password = string.Empty;
            CreateProfile.RetypePassword = string.Empty;
            _PGS.SaveLoginInformation();
            MyDebug.Log("ProfileSettings::EnterTheGame => Save Login Info");
            _PGS.IsProfileChangeCall = false;
            MyDebug.Log("ProfileSettings::EnterTheGame => Loading User Info");
            // Preferences are loaded before the leaderboard, achievement and mission info from
            // LoadXML is appended, and are saved again after UserPrefrenceLoaded is posted.
            _PGS.LoadPlayerPreferences();
            MyDebug.Log("ProfileSettings::EnterTheGame => User Info Loaded");
            _PGS.PlayerProgress.Leaderboards.Add(LoadXML.LeaderBoardsInfo);
            _PGS.PlayerProgress.Achievements.Add(LoadXML.AchievementsInfo);
            _PGS.PlayerProgress.Missions.Add(LoadXML.MissionInfo);
            MyDebug.Log("ProfileSettings::EnterTheGame => Leaderboard Info Updated");
            NotificationCentre.PostNotification(this, "UserPrefrenceLoaded");
            MyDebug.Log("ProfileSettings::EnterTheGame => Updating Version Setting");
            _PGS.SavePlayerPreferences();
            MyDebug.Log("ProfileSettings::EnterTheGame => Reading Ads Settings");
            // The service settings are requested only when ads are on for this player.
            if (_PGS.PlayerProgress.IsShowAds)
            {
                NotificationCentre.PostNotification(this, "ReadXMLFromService");
            }
            MyDebug.Log("ProfileSettings::EnterTheGame => Ads Setting Reading Complete");
            MyDebug.Log("ProfileSettings::EnterTheGame => Updated Player info saved");
            // IsProfileOn is cleared and the target scene is loaded last, after every save.
            _PGS.IsProfileOn = false;
            Application.LoadLevel(_PGS.SceneToLoad);
        }

        /// <summary>
        /// Builds the Graph path by appending the field list to "me?fields=", for example
        /// "me?fields=id,name". IsFBLoaded is cleared before sending, so CompletionHandler treats
        /// the reply as a new sign-in.
        /// </summary>
        private void GetCustomInfo(Prime31.HTTPVerb type, string requireData)
        {
            string endPoint = "me?fields=" + requireData;
            _PGS.IsFBLoaded = false;
            Facebook.instance.graphRequest(endPoint, type, CompletionHandler);
        }

        /// <summary>
        /// Added on enable and removed on disable so the resend handler is hooked only while this
        /// screen is active. The Awake hooks are removed when the screen is destroyed.
        /// </summary>
        private void OnEnable()
        {
            EtceteraAndroidManager.alertButtonClickedEvent += ResendVerification;
        }

        private void OnDisable()
        {
            EtceteraAndroidManager.alertButtonClickedEvent -= ResendVerification;
        }

        private void OnDestroy()
        {
            EtceteraAndroidManager.alertButtonClickedEvent -= AlertButtonClicked;
            FacebookManager.sessionOpenedEvent -= FacebookLogInSuccessfull;
            FacebookManager.loginFailedEvent -= FacebookLogInFail;
        }

        /// <summary>
        /// Runs for every alert button while the screen is enabled, but acts only when EnterTheGame
        /// has armed it. An OK button in any of the four listed spellings asks the server to resend
        /// the verification mail for the current e-mail. 109 or 309 shows its text and returns to
        /// the login panel; any other code resets the profile flags.
        /// </summary>
        void ResendVerification(string text)
        {
            if (isResendVerification)
            {
                if (text == "OK" || text == "OK!" || text == "ok!" || text == "ok")
                {
                    if (!string.IsNullOrEmpty(_PGS.CurrentProfile.EMailID))
                    {
                        int statusCode = _WebServiceManager.ResendVerification(_PGS.CurrentProfile.EMailID);

                        switch(statusCode)
                        {
                            case 109:
                                message = MultilingualManager.GetRegionalText("109", _PGS.Language).Message;
                                EtceteraAndroid.showAlert(_PGS.MLProfileMessageBoxTitle, message, "OK!");
                                _PGS.CurrentProfile.Status = "logout";
                                SignUpParent.SetActive(false);
                                LoginParent.SetActive(true);
                                if (!IsCloseButton && CloseLogin)
                                {
                                    CloseLogin.SetActive(false);
                                }
                                _PGS.SaveLoginInformation();
                                isResendVerification = false;
                                break;
                            case 309:
                                message = MultilingualManager.GetRegionalText("309", _PGS.Language).Message;
                                EtceteraAndroid.showAlert(_PGS.MLProfileMessageBoxTitle, message, "OK!");
                                _PGS.CurrentProfile.Status = "logout";
                                SignUpParent.SetActive(false);
                                LoginParent.SetActive(true);
                                if (!IsCloseButton && CloseLogin)
                                {
                                    CloseLogin.SetActive(false);
                                }
                                _PGS.SaveLoginInformation();
                                isResendVerification = false;
                                break;
                            default:
                                CreateProfile.FirstName = string.Empty;
                                CreateProfile.LastName = string.Empty;
                                CreateProfile.EMailID = string.Empty;
                                CreateProfile.Password = string.Empty;
                                CreateProfile.RetypePassword = string.Empty;
                                _PGS.SaveLoginInformation();
                                _PGS.IsProfileChangeCall = false;
                                _PGS.IsProfileOn = false;
                                isResendVerification = false;
                                break;
                        }
                    }
                }
                // Whatever button was tapped, Cancel included, the form is cleared, the profile
                // flags are reset and isResendVerification is cleared, so one armed alert is
                // handled at most once.
                CreateProfile.FirstName = string.Empty;
                CreateProfile.LastName = string.Empty;
                CreateProfile.EMailID = string.Empty;
                CreateProfile.Password = string.Empty;
                CreateProfile.RetypePassword = string.Empty;
                _PGS.SaveLoginInformation();
                _PGS.IsProfileChangeCall = false;
                _PGS.IsProfileOn = false;
                isResendVerification = false;
            }
        }
    }
}
