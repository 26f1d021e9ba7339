/*
 * Runs the game-over screen: it marks the game as over, registers for the menu and score
 * notifications, and slides itself to y = 0 over one second after a quarter-second delay. It also
 * listens for Android alert buttons and loads scene index 1 when "Login Now" is pressed.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using IxlaVel.Gaming.Engine;


public class GameOverScript : MonoBehaviour 
{
	public Material mat_Modi;
	public Material mat_Rahul;
	public Material mat_Arvind;

	public static Dictionary<string,string> LocalScores = new Dictionary<string, string>();

    private void alertClicked(string btnName)
    {
        if (btnName == "Login Now")
        {
            Application.LoadLevel(1);
        }
    }

    private void Awake()
    {
        // Subscribed in Awake and removed in OnDestroy, so a destroyed screen no longer receives
        // alert clicks.
        EtceteraAndroidManager.alertButtonClickedEvent += alertClicked;
        LocalScores = new Dictionary<string,string>();
    }

    private void OnDestroy()
    {
        EtceteraAndroidManager.alertButtonClickedEvent -= alertClicked;
    }
	
	void Start () 
	{
        GameLogic.IsGameOver = true;
		NotificationCentre.AddObserver(this, "Menu");
		NotificationCentre.AddObserver(this, "Local");
		NotificationCentre.AddObserver(this, "Global");
		StartCoroutine(BringToFront());
	}
	
	IEnumerator BringToFront()
	{
		yield return new WaitForSeconds(.25f);
		iTween.MoveTo(gameObject, iTween.Hash("y", 0f, "time", 1f));
		yield return new WaitForSeconds(1.75f);

        if (PlayerPrefs.GetInt("removeads", 0) == 0)
    	{
        }
		
		if(_PGS.NumberofReplays%10 == 0 && _PGS.NumberofReplays > 1)
		{
		}
	}
	
	void Menu()
	{
	}
}
