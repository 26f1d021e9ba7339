/*
 * Reads the device's location once and looks up the matching country by reverse geocoding. The
 * country code and name are stored in the static CountryData.
 */
using System.Collections;
using UnityEngine;
using System.Xml;
using System.Collections.Generic;
using System.Globalization;
using IxlaVel.Gaming.Plugins;

namespace IxlaVel.Gaming.Engine.Map
{
	public class RegionData {
		private static float latitude;
		private static float longitude;
		public static CountryInfo CountryData;
		
		/// <summary>
		/// Runs as a Unity coroutine. CountryData is reset to empty strings first, so every early
		/// exit leaves both fields empty.
		/// </summary>
		public static IEnumerator GetCountry() 
	    {	       
	        CountryData = default(CountryInfo);
	        CountryData.CountryCode = string.Empty;
		    CountryData.CountryName = string.Empty;
		
	        Input.location.Start();
	        int maximumWait = 20;	        
	       
	        // Waits for location services to start, at most about 20 one-second waits.
	        while (Input.location.status == LocationServiceStatus.Initializing && maximumWait > 0) {
		        yield return new WaitForSeconds(1);
		        maximumWait--;
	        }  
	        
			// A timeout or failure stops location services, so they are not left running.
			if (maximumWait < 1 || Input.location.status == LocationServiceStatus.Failed) {
				Input.location.Stop(); 	
				yield break;	
			}
			
			latitude 	= Input.location.lastData.latitude;
			longitude 	= Input.location.lastData.longitude;
			Input.location.Stop();
		
		
		    // Formatting with the invariant culture keeps a period as the decimal separator,
		    // whatever the device locale.
		    WWW www	= new WWW("https://maps.googleapis.com/maps/api/geocode/xml?latlng="+latitude.ToString(CultureInfo.InvariantCulture)+","+longitude.ToString(CultureInfo.InvariantCulture)+"&sensor=true");
		    yield return www;
		
		    if (www.error != null) {
			    yield break; // Error
		    }
		
		    XmlDocument reverseGeocodeResult = new XmlDocument();
		    // Without a resolver, the parser fetches no external resources named in the response.
		    reverseGeocodeResult.XmlResolver = null;
		    reverseGeocodeResult.LoadXml(www.text);
		
		    // Any status other than "OK" leaves CountryData empty.
		    if(reverseGeocodeResult.GetElementsByTagName("status").Item(0).ChildNodes.Item(0).Value != "OK") {
			    yield break; // Error
		    }
		
		    CountryData.CountryCode = GetDataFromXML.RetriveFromXML(reverseGeocodeResult, "GeocodeResponse/result/address_component[type='country']/short_name");        
		    CountryData.CountryName = GetDataFromXML.RetriveFromXML(reverseGeocodeResult, "GeocodeResponse/result/address_component[type='country']/long_name"); 			       
	    }
    }	
}
