/*
 * Stand-in for a third-party tweening library: MoveTo moves an object in a straight line to the given "x"/"y"
 * (an axis not given stays) over "time" seconds of scaled time; Hash builds its argument table.
 */
using System.Collections;
using UnityEngine;

public class iTween
{
	public static void MoveTo(GameObject target, Hashtable args)
	{
		iTweenMove move = target.AddComponent<iTweenMove>();
		Vector3 from = target.transform.position;
		move.from = from;
		move.to = new Vector3(args.ContainsKey("x") ? System.Convert.ToSingle(args["x"]) : from.x,
			args.ContainsKey("y") ? System.Convert.ToSingle(args["y"]) : from.y, from.z);
		move.duration = System.Convert.ToSingle(args["time"]);
	}

	public static Hashtable Hash(params object[] args)
	{
		Hashtable table = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2)
		{
			table[args[i]] = args[i + 1];
		}
		return table;
	}
}

// Moves its object each frame and removes itself on arrival.
internal sealed class iTweenMove : MonoBehaviour
{
	public Vector3 from, to;
	public float duration, elapsed;

	void Update()
	{
		elapsed += Time.deltaTime;
		float t = Mathf.Clamp01(elapsed / duration);
		transform.position = Vector3.Lerp(from, to, t);
		if (t >= 1f)
		{
			Destroy(this);
		}
	}
}
