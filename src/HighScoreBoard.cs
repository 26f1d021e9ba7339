/*
 * Shows the five-place table that GameLogic keeps, best score first. playerScores needs at least
 * five entries, and missing keys show 0.
 */
using UnityEngine;

public class HighScoreBoard : MonoBehaviour 
{
	public TextMesh[] playerScores;
	
	void Start()
	{
		playerScores[0].text = "" + PlayerPrefs.GetInt("BestScore", 0);
		playerScores[1].text = "" + PlayerPrefs.GetInt("HighScore1", 0);
		playerScores[2].text = "" + PlayerPrefs.GetInt("HighScore2", 0);
		playerScores[3].text = "" + PlayerPrefs.GetInt("HighScore3", 0);
		playerScores[4].text = "" + PlayerPrefs.GetInt("HighScore4", 0);
	}
}
