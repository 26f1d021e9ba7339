/*
 * Each frame, places this object within 0.04 units of its parent's first child, offset toward the
 * Player-tagged object and held at z = -6. Even with the player 1 unit away, the offset stays
 * 0.04.
 */
using UnityEngine;

public class MoveEye : MonoBehaviour 
{
	GameObject target;
	GameObject eye;
	
	float radius = 0.04f;
	
	void Start()
	{
		target = GameObject.FindGameObjectWithTag("Player");
		eye = transform.parent.transform.GetChild(0).gameObject;
	}
	
	void Update ()
	{
		Vector3 offsetHeadToEye = target.transform.position - eye.transform.position;
		offsetHeadToEye = Vector3.ClampMagnitude(offsetHeadToEye, radius);
		Vector3 targetPosition = eye.transform.position + offsetHeadToEye;
		targetPosition.z = -6f;
		transform.position = targetPosition;
	}
}
