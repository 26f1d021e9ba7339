/*
 * In the GamePlay scene, shows the last saved score and the best score from PlayerPrefs; each
 * shows 0 if never saved.
 */
using UnityEngine;

public class Graph : MonoBehaviour
{
    public TextMesh gui_contribution;

    public TextMesh gui_contribution_High;
	
	// Use this for initialization
	void Start ()    
	{
		GetVotes();
	}
	
	void GetVotes()
	{

        if (Application.loadedLevelName == "GamePlay")
        {
            gui_contribution.text = "Score : " + PlayerPrefs.GetInt("Score").ToString() + "";

            gui_contribution_High.text = "Best : " + PlayerPrefs.GetInt("BestScore").ToString() + "";
        }
	}
}
