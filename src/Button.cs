/*
 * A tappable scene button. Releasing the mouse over its own collider posts the notification named
 * FunctionName, with a MenuEventArgs carrying the button's name. DisableButtons and EnableButtons
 * switch it off and on.
 */
using UnityEngine;
using IxlaVel.Gaming.Engine;

public class Button : MonoBehaviour
{
	public string FunctionName;

	Ray ray;
	RaycastHit hit;

	void Awake()
	{
		NotificationCentre.AddObserver(this, "DisableButtons");
		NotificationCentre.AddObserver(this, "EnableButtons");
	}

	void Update()
	{
		if (Input.GetMouseButtonUp(0))
		{
			ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			if (Physics.Raycast(ray, out hit) && hit.collider.gameObject == gameObject)
			{
				NotificationCentre.PostNotification(new Notification(this, FunctionName,
					new MenuEventArgs(gameObject.name, FunctionName, MenuExecutation.SelectionTap)));
			}
		}
	}

	void DisableButtons()
	{
		enabled = false;
	}

	void EnableButtons()
	{
		enabled = true;
	}
}
