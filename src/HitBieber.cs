/*
 * When a tap lands on a collider named eyes, restarts the eyesreturn animation on the assigned
 * sprite and posts an AudioPlaySFX notification carrying 2. Other taps do nothing.
 */
using UnityEngine;

public class HitBieber : MonoBehaviour 
{
	Ray ray; 
	RaycastHit hit;
	
	public exSpriteAnimation eyes;
	
	void Start () 
	{
	}
	
	void Update ()
	{
		if (Input.GetMouseButtonDown(0))
        {
        	ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			

            if (Physics.Raycast(ray, out hit))
			{
				if (hit.collider.name == "eyes")
				{
					eyes.Stop();
					eyes.Play("eyesreturn");
					
					NotificationCentre.PostNotification(new IxlaVel.Gaming.Engine.Notification(this, "AudioPlaySFX", 2));
				}
			}
		}
	}
}
