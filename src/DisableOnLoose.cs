/*
 * Listens for the DisableObject notification; the DisableObject routine waits 0.2 seconds and then
 * hides this object if GameLogic.isLoose is set.
 */
using UnityEngine;
using System.Collections;

public class DisableOnLoose : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{
		NotificationCentre.AddObserver(this, "DisableObject");	
	}
	
	IEnumerator DisableObject()
	{
		yield return new WaitForSeconds(0.2f);
		if(GameLogic.isLoose)
		{
			gameObject.SetActive(false);
		}
			
	}
}
