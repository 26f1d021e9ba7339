/*
 * A debug component that draws one button at the top left. Each click sends a fixed support
 * message through _PGS.AskForSupport.
 */
using UnityEngine;
using IxlaVel.Gaming.Engine;

public class TestScript : MonoBehaviour {
    
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
    }

    void OnGUI()
    {
        if (GUI.Button(new Rect(0, 35, 100, 30), "Send FeedBack"))
        {
            _PGS.AskForSupport("This is test message from Unity Editor, Please ignore this... ;)");
        }
    }
}
