using System.Collections.Generic;
using UnityEngine;

namespace IxlaVel.Gaming.Engine
{
	/// <summary>
	/// Magnet Effect atraction class, to attract child game object
	/// </summary>
	public abstract class _MagnetEffect : MonoBehaviour
	{		
		#region Vasrible
		/// <summary>
		/// Target, To which object parent want to attact
		/// </summary>
		public GameObject target;
		
		/// <summary>
		/// GroundDistance of parent from ground 
		/// </summary>
		public Vector3 GroundDistance = new Vector3(0,1.13f,0);

		/// <summary>
		/// DistanceFromCenter of object, none parent
		/// </summary>
		public float DistanceThreshold = 3.5f;
		
		/// <summary>
		/// All child is stored in this list
		/// </summary>		
		public List<Transform> childs;
		
		/// <summary>
		/// Attraction trigger
		/// </summary>
		public bool isVacume;
		
		private float posX;
		private float posY;
		private float posZ;
		
		private Vector3 nPos;
		private Vector3 nextPos;
		#endregion Variable

		/// <summary>
		/// Static, so one MagnetEffect call switches the effect for every instance.
		/// </summary>
		private static bool isVacumeEffect = false;
		private static string magnetObjectName = string.Empty;
		private static GameObject targetObject = null;

		// Use this for initialization
		void Start ()
		{			
			// GetComponentsInChildren includes this object's own Transform; the next step removes
			// it.
			childs.AddRange(gameObject.GetComponentsInChildren<Transform>());
			
			childs.Remove(transform);		

			// Applies the current shared setting again, so a fresh instance re-runs
			// GameObject.Find on the last name.
			MagnetEffect(magnetObjectName);		
		}
		
		// Update is called once per frame
		void Update ()
		{
			// A shared target found by name replaces the per-instance target each frame.
			if(targetObject) {
				target = targetObject; 
			}
			
			CheckDistance();			
			
			if(target != null && isVacume == true)
			foreach(var item in childs)
			{			
				if(item == null) {					
					continue;
				}
				// Children more than 150 units from the target are not pulled.
				if(Vector3.Distance(item.position, target.transform.position) > 150)
					continue;
				
				// Moves 8.5 times deltaTime of the gap per frame, e.g. about 14% at 60 fps, aiming
				// above the target by GroundDistance.
				nPos  = Vector3.Lerp(item.position, target.transform.position + GroundDistance, Time.deltaTime * 8.5f);
				item.position = nPos;
				// Within DistanceThreshold a child snaps onto the target itself, without
				// GroundDistance.
				if( Vector3.Distance(item.position, target.transform.position) < DistanceThreshold) {
					item.position = target.transform.position;
				}				
			}	
		}
		
		/// <summary>
		/// To Check parent distance from attraction target
		/// </summary>
		private void CheckDistance() {			
			if(isVacumeEffect == true && target != null && Vector3.Distance(transform.position, target.transform.position) < 150) {
				// Once set, isVacume is never cleared here, so turning the effect off does not
				// stop attraction already started.
				isVacume = true;
			}
		}				
		
		/// <summary>
		/// On/Off attraction effect by specifi target
		/// </summary>
		/// <param name="objectName">Attraction Target Game Object Name, To off effect pass "OFF" as string value</param>
		public static void MagnetEffect(string objectName)
		{		
			// Null, empty, "off" or "cancel" in any case turns the effect off.
			if(objectName == null || string.IsNullOrEmpty(objectName) || objectName.ToLower() == "off" || objectName.ToLower() == "cancel") {
				isVacumeEffect 		= false;
				magnetObjectName 	= string.Empty;	
				targetObject 		= null;			
			}
			else {
				isVacumeEffect 		= true;
				magnetObjectName 	= objectName;	
				// Only finds an active object; null if none has that name.
				targetObject 		= GameObject.Find(magnetObjectName);				
			}
		}
	}
}
