/*
 * Each frame the cloud shifts along local x by CloudSpeed times half of GameLogic.GameSpeed, and
 * once x falls below -9 it wraps to x = 9, keeping y and z.
 */
using UnityEngine;

public class CloudsMove : MonoBehaviour 
{
	public float CloudSpeed;
	
	// Update is called once per frame
	void Update () 
	{
		transform.localPosition+=new Vector3(Time.deltaTime * CloudSpeed * GameLogic.GameSpeed/2,0,0);
		if(transform.localPosition.x<-9)
		{
			transform.localPosition = new Vector3(9,transform.localPosition.y,transform.localPosition.z);
		}
	}
}
