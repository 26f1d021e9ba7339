/*
 * Touch input for the message box: TouchUp is where mouse button 0 was released.
 */
using UnityEngine;

namespace IxlaVel.Gaming.Engine
{
	public abstract class IxlaVelInputMBoxBase : IxlaVelInputBase
	{
		/// <summary>
		/// The release position, only in the frame of the release; else a point no rectangle
		/// contains.
		/// </summary>
		public static Vector2 TouchUp
		{
			get
			{
				if (Input.GetMouseButtonUp(0))
				{
					return new Vector2(Input.mousePosition.x, Input.mousePosition.y);
				}
				return noTouch;
			}
		}
	}
}
