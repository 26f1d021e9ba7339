/*
 * Runs a timed continue screen: the saved plane choice decides which plane is shown, a coroutine
 * shrinks the timer sprite, and tapping a plane spends 5 coins and loads the gameplay scene.
 * Update checks the timer every frame and swaps this object for the game-over object once the
 * width reaches 64. Press, hold and release handling shares lastHit, stopAnimBool and
 * isPlaneChosen with PlayAnim and StopAnim to play a preview animation and undo it when no plane
 * is chosen.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SaveMe : MonoBehaviour
{
    public GameObject Plane1;
    public GameObject Plane2;
    public GameObject Plane3;
    public GameObject Plane3temp;
    public GameObject GameOverObj;

    private exSpriteAnimation PlaneAnim1;
    private exSpriteAnimation PlaneAnim2;
    private exSpriteAnimation PlaneAnim3;

    /// <summary>
    /// isPlaneChosen is set only by a press on a plane and never cleared in this class, so after
    /// that, releases leave animations running.
    /// </summary>
    private RaycastHit lastHit;
    private bool stopAnimBool;
    private bool isPlaneChosen;

    public exSpriteBorder timer;

    // Use this for initialization
    void Start()
    {
        PlaneAnim1 = Plane1.GetComponent<exSpriteAnimation>();
        PlaneAnim2 = Plane2.GetComponent<exSpriteAnimation>();
        PlaneAnim3 = Plane3.GetComponent<exSpriteAnimation>();

        PlaneAnim1.enabled = false;
        PlaneAnim2.enabled = false;
        PlaneAnim3.enabled = false;

        // Written by the plane picker; defaults to "1", and any value other than "1", "2" or "3"
        // leaves plane visibility as set in the scene.
        string pl = PlayerPrefs.GetString("PlanerPlane", "1");

        switch (pl)
        {
            case "1":
                Plane1.SetActive(true);
                Plane2.SetActive(false);
                Plane3temp.SetActive(false);
                break;

            case "2":
                Plane2.SetActive(true);
                Plane1.SetActive(false);
                Plane3temp.SetActive(false);

                break;

            // Plane three idles as Plane3temp; only PlayAnim swaps in the animated Plane3.
            case "3":
                Plane3temp.SetActive(true);
                Plane2.SetActive(false);
                Plane1.SetActive(false);
                break;
        }
        StartCoroutine(DecreaseTimer());
    }

    /// <summary>
    /// The first step is immediate, then one unit per 2 seconds: from width 74 it reaches 64 at 18
    /// seconds and the loop ends, which GameOver then detects.
    /// </summary>
    IEnumerator DecreaseTimer()
    {
        while (timer.width > 64)
        {
            timer.width--;
            yield return new WaitForSeconds(2f);
        }
    }

    // Update is called once per frame
    void Update()
    {
        GameOver();

        if (Input.GetMouseButtonDown(0))
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;
            if (Physics.Raycast(ray, out hit))
            {
                if (hit.collider.tag == Literals.TAG_PLANE_1 || hit.collider.tag == Literals.TAG_PLANE_2 || hit.collider.tag == Literals.TAG_PLANE_3_TEST || hit.collider.tag == Literals.TAG_PLANE_3)
                {
                    isPlaneChosen = true;
                    PlayAnim(hit);
                    StartCoroutine(PlayGame());
                }
            }
        }
        // Also true on the press frame; isPlaneChosen is already set then, so PlayAnim raises no
        // stop flag.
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
            // Reached after a release off every plane. The flag is raised only in the held branch
            // just before lastHit is stored, so lastHit has a collider here; StopAnim lowers the
            // flag, so the cleared lastHit is not read.
            StopAnim(lastHit);
            lastHit = new RaycastHit();
        }
    }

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
        else if (hit.collider.tag == Literals.TAG_PLANE_3_TEST)
        {
            Plane3temp.SetActive(true);
            Plane3.SetActive(false);
            PlaneAnim3.enabled = false;
        }
        stopAnimBool = false;
    }

    /// <summary>
    /// With 12 coins, 5 are taken and 7 saved before the gameplay scene loads after a zero-second
    /// wait; with fewer than 5, GameOver acts only if the timer has already run out.
    /// </summary>
    IEnumerator PlayGame()
    {
        if (PlayerPrefs.GetInt("Coins", 0) >= 5)
        {
            PlayerPrefs.SetInt("SaveMe", 1);
            PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins", 0) - 5);
            yield return new WaitForSeconds(0f);

            Application.LoadLevel(Literals.LEVEL_GAMEPLAY);
        }
        else
        {
            GameOver();
        }
    }

    /// <summary>
    /// Destroying this object also stops DecreaseTimer; the "DisableObject" notification goes to
    /// NotificationCentre observers.
    /// </summary>
    void GameOver()
    {
        if (timer.width <= 64)
        {
            Instantiate(GameOverObj);
            NotificationCentre.PostNotification(this, "DisableObject");
            Destroy(gameObject);
        }     
    }
}
