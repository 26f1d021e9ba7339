/*
 * Unity component base that finds its RingOffset, SliderRing and Text children by path in Awake
 * and builds the MusicWheel in Start. Each frame it feeds touches that fall inside the slider's
 * screen rect into the wheel. Value uses a 0 to 100 scale and is converted to and from the wheel's
 * 0 to 1 value.
 */
using UnityEngine;

namespace IxlaVel.Gaming.Engine
{
	public abstract class MusicWheelRotationBase : MonoBehaviour
    {
		private MusicWheel trackerWheel = null;
		private Rect rectTouchArea = new Rect();
		private Camera camGUI = null;
		private Vector2 center = new Vector2();
		private Vector2 centerTopDir = new Vector2();
		private GameObject ringOffset;
		private GameObject sliderRing;
		private GameObject textObject;
		public string DisplayText = string.Empty;
		public bool IsDisplayValue = false;
		public int BoundDegres = 90;
		public int MaxParts = 30;
		
		public float Value = 0;
		private TextMesh text = null;
		private string objectName = string.Empty;
		
		private RotaionDirection rotationDirection;
		private TextZero sliderRingData;
		
		/// <summary>
		/// Awake this instance.
		/// </summary>
		void Awake()
		{
			objectName = gameObject.name;
			ringOffset = GameObject.Find(objectName+"/RingOffset");
			sliderRing = GameObject.Find(objectName+"/SliderRing");
			textObject = GameObject.Find(objectName+"/Text");
		}
		
		/// <summary>
		/// Start this instance.
		/// </summary>
		void Start()
		{
			camGUI = GameObject.FindWithTag("GUICamera").camera;
			rectTouchArea = GameEngine.GetBoundingRect(sliderRing.transform, camGUI);
			// The object's z rotation becomes the wheel's angle offset, so rotating the object
			// moves the wheel's zero point.
			trackerWheel = new MusicWheel(transform.eulerAngles.z, ringOffset, sliderRing,MaxParts,BoundDegres, rectTouchArea);
			text = textObject.GetComponent<TextMesh>();
			trackerWheel.SetOffset(Value/100);
		}
		
		/// <summary>
		/// Update this instance.
		/// </summary>
		void Update()
		{
			rectTouchArea = GameEngine.GetBoundingRect(sliderRing.transform, camGUI);
			
			if(rectTouchArea.Contains(IxlaVelInputBase.TouchPressed))
			{
				trackerWheel.TouchArea = rectTouchArea;				
				// Example: a wheel value of 0.333 becomes a Value of 33.
				Value = Mathf.RoundToInt(trackerWheel.SetOffset(IxlaVelInputBase.TouchPressed)*100);
			}
			if(IsDisplayValue)
			{
				text.text = DisplayText + "\n" + Value;
			}
			else
			{
				text.text = DisplayText;
			}
		}
		
		public void SetValue(float value)
		{
			// This needs Start to have run first, because trackerWheel is created there.
			Value = Mathf.RoundToInt(trackerWheel.SetOffset(value/100)*100);
		}
		
		
	}
}
