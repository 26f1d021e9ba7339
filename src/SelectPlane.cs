/*
 * Drives the plane-picking menu: a tap on a plane saves its number under "PlanerPlane" and loads
 * the gameplay scene a second later, while taps on named colliders open social pages, more games
 * or the Google Play Games leaderboard when a network is reachable. Each frame it also polls
 * "planepurchased" and, the first time it reads 1, hides the buy UI and starts every plane
 * animation. Press, hold and release handling shares lastHit, stopAnimBool and isPlaneChosen with
 * PlayAnim and StopAnim.
 */
using System.Collections;
using System.Collections.Generic;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class SelectPlane : MonoBehaviour
{
    public GameObject Plane1;
    public GameObject Plane2;
    public GameObject Plane3;
    public GameObject Plane3temp;

    private exSpriteAnimation PlaneAnim1;
    private exSpriteAnimation PlaneAnim2;
    private exSpriteAnimation PlaneAnim3;

    /// <summary>
    /// isPlaneChosen is set by a press on a plane and never cleared here, so releases stop no
    /// animation while the gameplay scene waits to load.
    /// </summary>
    private RaycastHit lastHit;
    private bool stopAnimBool;
    private bool isPlaneChosen;
    public GameObject BuyButton;
    public GameObject BuyTint1;
    public GameObject BuyTint2;
    public GameObject PlaneBG1;
    public GameObject PlaneBG2;
    /// <summary>
    /// onlyOnce keeps the unlock block in Update to one run per scene load.
    /// </summary>
    bool onlyOnce;

    // Use this for initialization
    void Start()
    {

        PlaneAnim1 = Plane1.GetComponent<exSpriteAnimation>();
        PlaneAnim2 = Plane2.GetComponent<exSpriteAnimation>();
        PlaneAnim3 = Plane3.GetComponent<exSpriteAnimation>();
        BuyButton.SetActive(false);
        BuyTint1.SetActive(false);
        BuyTint2.SetActive(false);
        PlaneAnim1.enabled = false; 
        PlaneAnim2.enabled = false;
        PlaneAnim3.enabled = false;     
        // Plane2's and both plane-three objects' colliders are switched on so taps on them
        // register; Plane1's collider keeps its scene setting.
        Plane2.GetComponent<BoxCollider>().enabled = true;
        Plane3.GetComponent<BoxCollider>().enabled = true;
        Plane3temp.GetComponent<BoxCollider>().enabled = true;
    }


    // Update is called once per frame
    void Update()
    {
        // Escape is the Android back key, so back quits from this menu.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.Quit();
        }

        // Polled every frame, so a purchase or restore saved by the store listener unlocks the
        // menu on the next frame; all three animations then play together.
        if (PlayerPrefs.GetInt("planepurchased", 0) == 1 && !onlyOnce)
        {
            BuyButton.SetActive(false);
            BuyTint1.SetActive(false);
            BuyTint2.SetActive(false);
            PlaneAnim1.enabled = true;
            PlaneAnim2.enabled = true;
            PlaneAnim3.enabled = true;
            Plane2.GetComponent<BoxCollider>().enabled = true;
            Plane3.GetComponent<BoxCollider>().enabled = true;
            Plane3temp.GetComponent<BoxCollider>().enabled = true;
            PlaneBG1.GetComponent<Button>().enabled = true;
            PlaneBG2.GetComponent<Button>().enabled = true;
            onlyOnce = true;
        }


        if (Input.GetMouseButtonDown(0))
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;
            if (Physics.Raycast(ray, out hit))
            {
                if (hit.collider.tag == Literals.TAG_PLANE_1 || hit.collider.tag == Literals.TAG_PLANE_2 || hit.collider.tag == Literals.TAG_PLANE_3 || hit.collider.tag == Literals.TAG_PLANE_3_TEST)
                {
                    isPlaneChosen = true;
                    PlayAnim(hit);
                    StartCoroutine(PlayGame(hit));
                }

                // Each link opens only when some network is reachable; offline, the tap only logs
                // the name.
                if (hit.collider.name == "Twitter")
                {
                    print("Twitter");
                    if (Application.internetReachability != NetworkReachability.NotReachable)
                    {
                        Application.OpenURL("https://twitter.com/melvavel");
                    }
                }

                if (hit.collider.name == "GPlus")
                {
                    print("GPlus");
                    if (Application.internetReachability != NetworkReachability.NotReachable)
                    {
                        Application.OpenURL("https://plus.google.com/100000000000000000001/about");
                    }
                }

                if (hit.collider.name == "Facebook")
                {
                    print("Facebook");
                    if (Application.internetReachability != NetworkReachability.NotReachable)
                    {
                        Application.OpenURL("https://www.facebook.com/melvavel");
                    }
                }

                if (hit.collider.name == "MoreGames")
                {
                    print("MoreGames");

                    if (Application.internetReachability != NetworkReachability.NotReachable)
                    {
                        ShowAdsNew._instance.ShowMoreGames();
                    }
                }
                if (hit.collider.name == "Leaderboard")
                {
                    print("Leaderboard");


                    if (Application.internetReachability != NetworkReachability.NotReachable)
                    {
                        // On each tap the platform is activated and sign-in started;
                        // ShowLeaderboardUI is called straight after, not from the sign-in
                        // callback, which only logs the result.
                        PlayGamesPlatform.DebugLogEnabled = true;
                        // Activate the Google Play Games platform
                        PlayGamesPlatform.Activate();
                        Social.localUser.Authenticate((bool success) =>
                        {
                            Debug.Log("success is " + success);
                        });
                        // show leaderboard UI
                        PlayGamesPlatform.Instance.ShowLeaderboardUI("YOUR_LEADERBOARD_ID");

                    }
                }
            }
        }
        // Also true on the press frame, when isPlaneChosen is already set, so a stop flag is
        // raised only if a press began off the planes and was dragged onto one.
        if (Input.GetMouseButton(0))
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;
            if (Physics.Raycast(ray, out hit))
            {
                if (hit.collider.tag == Literals.TAG_PLANE_1 || hit.collider.tag == Literals.TAG_PLANE_2 || hit.collider.tag == Literals.TAG_PLANE_3_TEST || hit.collider.tag == Literals.TAG_PLANE_3)
                {
                    PlayAnim(hit);
                    lastHit = hit;
                }
            }
        }
        else if (Input.GetMouseButtonUp(0))
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;
            if (Physics.Raycast(ray, out hit))
            {
                if (hit.collider.tag == Literals.TAG_PLANE_1 || hit.collider.tag == Literals.TAG_PLANE_2 || hit.collider.tag == Literals.TAG_PLANE_3_TEST || hit.collider.tag == Literals.TAG_PLANE_3)
                {
                    if (!isPlaneChosen)
                    {
                        StopAnim(hit);
                    }
                }
            }
        }
        else if (stopAnimBool)
        {
            // Reached after a release off every plane; lastHit holds the plane stored with the
            // flag, and StopAnim lowers the flag so the cleared lastHit is not read again.
            StopAnim(lastHit);
            lastHit = new RaycastHit();
        }
    }

    /// <summary>
    /// For TAG_PLANE_3_TEST it hides Plane3temp and shows the animated Plane3; the stop flag marks
    /// the animation as a preview only while no plane is chosen.
    /// </summary>
    void PlayAnim(RaycastHit hit)
    {
        if (hit.collider.tag == Literals.TAG_PLANE_1)
        {
            PlaneAnim1.enabled = true;
        }
        else if (hit.collider.tag == Literals.TAG_PLANE_2)
        {
            PlaneAnim2.enabled = true;
        }
        else if (hit.collider.tag == Literals.TAG_PLANE_3_TEST)
        {
            Plane3temp.SetActive(false);
            Plane3.SetActive(true);
            PlaneAnim3.enabled = true;
        }
        if (!isPlaneChosen)
        {
            stopAnimBool = true;

            print("innnnn");
        }
    }


    /// <summary>
    /// Handles planes one and two and the TAG_PLANE_3 object, restoring Plane3temp in place of
    /// Plane3, and lowers the stop flag in every case.
    /// </summary>
    void StopAnim(RaycastHit hit)
    {
        if (hit.collider.tag == Literals.TAG_PLANE_1)
        {
            PlaneAnim1.enabled = false;
        }
        else if (hit.collider.tag == Literals.TAG_PLANE_2)
        {
            PlaneAnim2.enabled = false;
        }
        else if (hit.collider.tag == Literals.TAG_PLANE_3)
        {
            Plane3temp.SetActive(true);
            Plane3.SetActive(false);
            PlaneAnim3.enabled = false;
        }
        stopAnimBool = false;
    }

    /// <summary>
    /// The chosen plane keeps animating through the 1-second wait; then the tag is saved as "1",
    /// "2" or "3", both plane-three tags giving "3", for the continue screen to read.
    /// </summary>
    IEnumerator PlayGame(RaycastHit hit)
    {
        yield return new WaitForSeconds(1);
        if (hit.collider.tag == Literals.TAG_PLANE_1)
        {
            PlayerPrefs.SetString("PlanerPlane", "1");

        }
        else if (hit.collider.tag == Literals.TAG_PLANE_2)
        {
            PlayerPrefs.SetString("PlanerPlane", "2");
        }
        else if (hit.collider.tag == Literals.TAG_PLANE_3)
        {
            PlayerPrefs.SetString("PlanerPlane", "3");
        }
        else if (hit.collider.tag == Literals.TAG_PLANE_3_TEST)
        {
            PlayerPrefs.SetString("PlanerPlane", "3");
        }

        Application.LoadLevel(Literals.LEVEL_GAMEPLAY);
    }
}
