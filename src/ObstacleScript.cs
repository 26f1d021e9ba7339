/*
 * Moves one spawned obstacle leftward at the game speed it was created with, diagonally for the
 * two enemy plane tags, and removes it after 7 seconds. Once the player has crashed, the obstacle
 * stops moving and its colliders are switched off.
 */
using UnityEngine;

public class ObstacleScript : MonoBehaviour
{
	public CapsuleCollider Lower;
	public CapsuleCollider Upper;
	
	public float GameSpeed = 2;
	
	float Timer;
	
	void Awake()
	{
		GameSpeed = GameLogic.GameSpeed;
	}
	
    void Update()
    {
        if (GameLogic.isLoose)
        {
            if (Lower != null)
            {
                Lower.enabled = false;
            }
            if (Upper != null)
            {
                Upper.enabled = false;
            }
            return;
        }

        // The timer only advances while the run is live, so frozen obstacles stay. At speed 2, a
        // straight-moving obstacle covers 14 units in its 7 s.
        Timer += Time.deltaTime;

        if (Timer > 7)
            DestroyGameObject();


        if (transform.tag == "EnemyPlane1")
        {
            // EnemyPlane1 sinks and EnemyPlane2 climbs, each moving at 1.2 times the speed on both
            // axes.
            transform.position = transform.position - new Vector3((Time.deltaTime) * GameSpeed * 1.2f, (Time.deltaTime * GameSpeed) * 1.2f, 0);
        }
        else if (transform.tag == "EnemyPlane2")
        {
            transform.position = transform.position - new Vector3((Time.deltaTime) * GameSpeed * 1.2f, (Time.deltaTime * GameSpeed) * (-1.2f), 0);
        }
        else
        {
            transform.position = transform.position - new Vector3((Time.deltaTime) * GameSpeed, 0, 0);
        }
    }
	
	void DestroyGameObject()
	{
		if (GameLogic.isLoose == false)
			Destroy(gameObject);
	}
}
