/*
 * Stand-in for a third-party 2D sprite toolkit: a sprite animation player, a bordered sprite whose width scripts
 * change, and a bitmap font asset. Nothing is drawn; Play prints the animation it starts.
 */
using UnityEngine;

public class exSpriteAnimation : MonoBehaviour
{
	public void Play(string animationName)
	{
		System.Console.WriteLine("[anim] " + gameObject.name + " plays " + animationName);
	}

	public void Stop()
	{
	}
}

public class exSpriteBorder : MonoBehaviour
{
	public float width;
}

public class exBitmapFont : Object
{
}
