/*
 * Stand-in for a third-party 2D sprite toolkit: a sprite animation player, a bordered sprite whose width scripts
 * change, and a bitmap font asset. Nothing is drawn.
 */
using UnityEngine;

public class exSpriteAnimation : MonoBehaviour
{
	public void Play(string animationName)
	{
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
