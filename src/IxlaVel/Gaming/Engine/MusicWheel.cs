/*
 * Maps a touch point around a circular control to a value from 0 to 1, and mirrors that value onto
 * a ring texture offset and a slider rotation. The constructor fixes the usable arc, which is 360
 * minus the bound angle, and the texture range. SetOffset turns either a touch or a direct value
 * into rotationValue. setRingBar then pushes that value to the material offset and sets the
 * slider's TextZero direction.
 */
using UnityEngine;

namespace IxlaVel.Gaming.Engine
{
	[System.Serializable]
	public class MusicWheel
	{
		private int boundAngle = 30;
		private int maxSet;		
		private Vector2 center = Vector2.zero;
		private Vector2 touchTopDirection = Vector2.zero;
		
		private Material material = null;
		private Vector2 textureOffsetValue;
		private Rect rect = new Rect();
		private Camera rectCam = null;
		
		private Transform offsetSlider = null;
		private GameObject sliderRing = null;
		
		private float touchAngle = 0;
		private float clampedAngle = 0;
		private float clampedValueSet = 0;
		private float offsetValue = 0;
		private Vector2 centerTouch;
		private float rotationValue;
		private float parentAngleOffset = 0;
		
		private RotaionDirection rotationmode;
		private float newAngleOffset = 0;
		private float lastAngle;
		
		/// <summary>
		/// Initializes a new instance of the <see cref="IxlaVel.Gaming.Engine.MusicWheel"/> class.
		/// </summary>
		/// <param name='parentAngle'>
		/// Parent angle.
		/// </param>
		/// <param name='offsetRing'>
		/// Offset ring.
		/// </param>
		/// <param name='slider'>
		/// Slider.
		/// </param>
		/// <param name='maxOffsetValue'>
		/// Max offset value.
		/// </param>
		/// <param name='boundAngle'>
		/// Bound angle.
		/// </param>
		/// <param name='touchRect'>
		/// Touch rect.
		/// </param>
		public MusicWheel(float parentAngle, GameObject offsetRing, GameObject slider, int maxOffsetValue, int boundAngle, Rect touchRect)
		{
			maxSet = maxOffsetValue;
			this.offsetSlider = offsetRing.transform;
			this.rect = touchRect;
			this.boundAngle = boundAngle;
			this.parentAngleOffset = parentAngle;
			this.sliderRing = slider;
			CalculateRectTopDirection();
			material = this.offsetSlider.renderer.material;
			textureOffsetValue = Vector2.zero;
			// Example: a boundAngle of 90 gives a 270 degree arc, and with a maxOffsetValue of 30
			// the texture range is 270*30/360 = 22.5.
			clampedAngle = 360 - this.boundAngle;
			clampedValueSet = (clampedAngle * maxSet)/360;
		}
		
		public float RotationValue
		{
			get{ return rotationValue;}
			set{rotationValue = value;}
		}
		
		public RotaionDirection RotationMode
		{
			get{return rotationmode;}
			set{rotationmode = value;}
		}
		
		public Rect TouchArea
		{
			get{return rect;}
			set
			{
				rect = value;
				CalculateRectTopDirection();
			}
		}
		
		/// <summary>
		/// Calculates the rect top direction.
		/// </summary>
		private void CalculateRectTopDirection()
		{
			// The reference vector runs from the rect centre to the middle of the edge at rect.y,
			// which gives (0, -height/2), and touch angles are measured from it.
			center.x = rect.x + (rect.width / 2);
			center.y = rect.y + (rect.height / 2);
			touchTopDirection.y = rect.y;
			touchTopDirection.x = center.x;
			touchTopDirection = touchTopDirection - center;
		}
		
		/// <summary>
		/// Sets the offset.
		/// </summary>
		/// <returns>
		/// The offset.
		/// </returns>
		/// <param name='touchPos'>
		/// Touch position.
		/// </param>
		public float SetOffset(Vector2 touchPos)
		{
			centerTouch = touchPos - center;
			touchAngle = Vector2.Angle(touchTopDirection, centerTouch);
			
			// Vector2.Angle is unsigned and runs from 0 to 180, so touches with a negative x
			// relative to the centre are mirrored into 180 to 360 to cover a full turn.
			if(centerTouch.x < 0)
			{
				touchAngle = 360 - touchAngle;
			}
			
			touchAngle = touchAngle - parentAngleOffset;
			if(touchAngle < 0)
			{
				touchAngle = 360 + touchAngle;
			}
			
			// This is read before rotationValue is overwritten below, so it uses the previous
			// value.
			lastAngle = this.rotationValue/clampedAngle;
			
			newAngleOffset =  touchAngle - lastAngle;
            sliderRing.transform.eulerAngles = new Vector3(0f, 0f, newAngleOffset);
			// Example: a touchAngle of 135 on a 270 degree arc gives 0.5, and any angle past the
			// arc clamps to 1.
			this.rotationValue = Mathf.Clamp01(touchAngle/clampedAngle);
			setRingBar();
			return this.rotationValue;
		}
		
		public float SetOffset(float rotation01)
		{
			this.rotationValue = Mathf.Clamp01(rotation01);
			setRingBar();
			return this.rotationValue;
		}
		
		private void setRingBar()
		{
			offsetValue = this.rotationValue * clampedValueSet;
			
			// The direction changes only when the offset changes; an equal value leaves the
			// TextZero mode as it was.
			if(textureOffsetValue.x > offsetValue)
			{
				sliderRing.GetComponent<TextZero>().RotationMode = RotaionDirection.Reverse;
			}
			else if(textureOffsetValue.x < offsetValue)
			{
				sliderRing.GetComponent<TextZero>().RotationMode = RotaionDirection.Forward;
			}
			textureOffsetValue.x = offsetValue;			
			material.mainTextureOffset = textureOffsetValue;
		}
	}
}
