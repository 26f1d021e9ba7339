/*
 * Engine-wide state and helpers: the current input layer, the message box flag, the network
 * check, XML (de)serialization, a range test, an object's screen rectangle and the flattening of
 * nested dictionaries.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using UnityEngine;

namespace IxlaVel.Gaming.Engine
{
	public enum SerializationType
	{
		XML
	}

	public static class GameEngine
	{
		/// <summary>
		/// Taps are handled only on the "Base" layer, so it starts there.
		/// </summary>
		public static string CurrentLayer = "Base";
		public static bool IsMessageOn = false;

		public static bool IsInternetConnection()
		{
			return Application.internetReachability != NetworkReachability.NotReachable;
		}

		public static object Deserialize(Type type, string data, SerializationType serializationType)
		{
			XmlSerializer serializer = new XmlSerializer(type);
			using (StringReader reader = new StringReader(data))
			{
				return serializer.Deserialize(reader);
			}
		}

		public static string Serialize(object data, SerializationType serializationType)
		{
			XmlSerializer serializer = new XmlSerializer(data.GetType());
			using (StringWriter writer = new StringWriter())
			{
				serializer.Serialize(writer, data);
				return writer.ToString();
			}
		}

		/// <summary>
		/// Inclusive at both ends.
		/// </summary>
		public static bool Between(float value, float min, float max)
		{
			return value >= min && value <= max;
		}

		/// <summary>
		/// Centred on the object's screen point, sized by its mesh bounds.
		/// </summary>
		public static Rect GetBoundingRect(Transform target, Camera cam)
		{
			Vector3 centre = cam.WorldToScreenPoint(target.position);
			Vector3 size = Vector3.zero;
			MeshFilter meshFilter = target.GetComponent<MeshFilter>();
			if (meshFilter != null && meshFilter.mesh != null)
			{
				size = meshFilter.mesh.bounds.size;
			}
			return new Rect(centre.x - size.x / 2, centre.y - size.y / 2, size.x, size.y);
		}

		/// <summary>
		/// Copies every value of source into destination; a nested dictionary's values get its key
		/// and "_" before their own, so with prefix "" the top-level keys stay as they are.
		/// </summary>
		public static void ReGenHashTableData(Dictionary<string, object> source, ref Dictionary<string, object> destination, string prefix)
		{
			foreach (KeyValuePair<string, object> item in source)
			{
				Dictionary<string, object> nested = item.Value as Dictionary<string, object>;
				if (nested != null)
				{
					ReGenHashTableData(nested, ref destination, prefix + item.Key + "_");
				}
				else
				{
					destination[prefix + item.Key] = item.Value;
				}
			}
		}
	}
}
