/*
 * Drives the pause menu that PauseButtonScript spawns. Escape (while paused and not over) or a tap
 * on a resume-tagged collider resumes the game. A tap on an exit-tagged collider quits the
 * application.
 */
using UnityEngine;
using System.Collections;

public class PauseMenu : MonoBehaviour 
{
	public GameObject go_pause;
	public GameObject resumeLight;
	public GameObject mainMenuLight;

	void Start ()
	{	
		// The pause button is found by tag so that Resume can hand back to its PauseButtonScript.
		go_pause = GameObject.FindGameObjectWithTag("go_pause");
		
		NotificationCentre.AddObserver(this, "Menu");
		NotificationCentre.AddObserver(this, "Resume");
		NotificationCentre.AddObserver(this, "Restart");
	}
	
	void Update () 
	{
		if (Input.GetKeyDown(KeyCode.Escape) && GameLogic.IsGamePaused && !GameLogic.IsGameOver)
        {
           Resume();
        }
		
		if (Input.GetMouseButtonDown(0))
        {
        	Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);

            RaycastHit hit;
            if (Physics.Raycast(ray, out hit))
			{
				if (hit.collider.tag == "exit")
				{
					Menu();
				}
				if (hit.collider.tag == "resume")
				{
					Resume();
				}
			}
		}
	}
	
	IEnumerator BringToFront()
	{
		yield return new WaitForSeconds(.7f);
		iTween.MoveTo(gameObject, iTween.Hash("x", 0f, "time", 1f));
	}
	
	void Menu()
	{
		print("exit");
		Time.timeScale = 1;
		Application.Quit();
	}
	
	void Resume()
	{
		
		print("resume");
		// The menu stays for 0.3 s before it is destroyed, while the countdown starts at once.
		Destroy(gameObject, 0.3f);
		
		go_pause.GetComponent<PauseButtonScript>().Resume();
	}
}
