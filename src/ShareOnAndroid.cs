/*
 * Draws two buttons that pass the Inspector-set strings and the current activity to a Java class's
 * static methods, logging each returned string, and quits on Escape.
 */
using UnityEngine;


public class ShareOnAndroid : MonoBehaviour 
{
	AndroidJavaClass unityPlayer;
	AndroidJavaObject bridge;
	AndroidJavaObject currentActivity;
	public string titleOfPost = string.Empty;
	public string text = string.Empty;
	public string dialogTitle = string.Empty;
	public string imagePath = string.Empty;

	void OnGUI()
	{		
		if(GUI.Button(new Rect(100,100,100,100), "Share Text"))
		{
			Debug.Log("Share text pressed");

			// Each press rebuilds the Java handles and fetches the current activity again, so the
			// fields only hold objects from the latest press.
			unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			bridge = new AndroidJavaObject("com.example.sharingtest.Bridge");

		 	currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
			Debug.Log(bridge.CallStatic<string>("ShowTextSharingDialog",currentActivity,titleOfPost,text,dialogTitle));
		}

		if(GUI.Button(new Rect(100,300,100,100), "Share Image"))
		{
			Debug.Log("Share image pressed");
			
			unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			bridge = new AndroidJavaObject("com.example.sharingtest.Bridge");
			
		 	currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
			Debug.Log(bridge.CallStatic<string>("ShowImageSharingDialog",currentActivity,imagePath,dialogTitle));
		}

	}
	
	// Update is called once per frame
	void Update () {
	// On Android the back key arrives as KeyCode.Escape.
	if (Input.GetKeyDown(KeyCode.Escape))
		{
			Application.Quit();
		}
	}
}
