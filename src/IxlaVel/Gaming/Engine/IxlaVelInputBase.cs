/*
 * Touch input as a screen point: TouchPressed is where mouse button 0 is held.
 */
using UnityEngine;

namespace IxlaVel.Gaming.Engine
{
	public abstract class IxlaVelInputBase : MonoBehaviour
	{
		/// <summary>
		/// Off every screen, so no rectangle contains it.
		/// </summary>
		protected static readonly Vector2 noTouch = new Vector2(float.NegativeInfinity, float.NegativeInfinity);

		/// <summary>
		/// The press position while the button is held, else a point no rectangle contains.
		/// </summary>
		public static Vector2 TouchPressed
		{
			get
			{
				if (Input.GetMouseButton(0))
				{
					return new Vector2(Input.mousePosition.x, Input.mousePosition.y);
				}
				return noTouch;
			}
		}
	}
}
