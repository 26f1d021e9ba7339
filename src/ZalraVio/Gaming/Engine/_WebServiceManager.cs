using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net;
using IxlaVel.Gaming.Engine;
using JsonServiceParser;

namespace ZalraVio.Gaming.Engine
{
	public abstract class _WebServiceManager : MonoBehaviour
    {
		[SerializeField]
		public WebServiceMode Service = default(WebServiceMode);
		
		[SerializeField]
		public string ServiceKey = string.Empty;
		
		private string serviceBaseURL = string.Empty;
		
		private static string curPlatform = string.Empty;

		
		private static string userExists = string.Empty;
		private static string userVerification = string.Empty;
		private static string resendVerificationLink = string.Empty;
		private static string userLogin = string.Empty;
		private static string userRegistration = string.Empty;
		private static string userUpdateProfile = string.Empty;
		private static string userForgetPassword = string.Empty;
		private static string userChangePassword = string.Empty;
		private static string userDeviceDetail = string.Empty;
		private static string countryAndIpDetail = string.Empty;
		private static string userSupportRequest = string.Empty;
		private static string getGlobalScoring = string.Empty;
		
		private static string getURL = string.Empty;

        void Awake()
        {
			if (Service == WebServiceMode.Development)
			{
                serviceBaseURL = "http://dev.gameservice.example/webservices/api.php";
			}
			else if (Service == WebServiceMode.Live)
			{
				serviceBaseURL = "http://api.gameservice.example/api.php"; 
			}
			
			userExists = serviceBaseURL + "?Key="
				+ ServiceKey
				+ "&Action="
				+ "{0}"
				+ "&EmailID="
				+ "{1}";
			
			userVerification = serviceBaseURL + "?Key="
				+ ServiceKey
				+ "&Action="
				+ "{0}"
				+ "&EmailID="
				+ "{1}";		
			
			userVerification = serviceBaseURL + "?Key="
				+ ServiceKey
				+ "&Action="
				+ "{0}"
				+ "&EmailID="
				+ "{1}";	
			
			resendVerificationLink = serviceBaseURL + "?Key="
				+ ServiceKey
				+ "&Action="
				+ "{0}"
				+ "&EmailID="
				+ "{1}";
			
			userLogin = serviceBaseURL + "?Key="
				+ ServiceKey
				+ "&Action="
				+ "{0}"
				+ "&EmailID="
				+ "{1}"
				+ "&Passcode="
				+ "{2}";
			
			userRegistration = serviceBaseURL + "?Key="
				+ ServiceKey
				+ "&Action="
				+ "{0}"
				+ "&EmailID="
				+ "{1}"
				+ "&Passcode="
				+ "{2}"
				+ "&Firstname="
				+ "{3}"
				+ "&Lastname="
				+ "{4}"
				+ "&ProfileType="
				+ "{5}";
			
			userUpdateProfile = serviceBaseURL + "?Key="
				+ ServiceKey
				+ "&Action="
				+ "{0}"
				+ "&EmailID="
				+ "{1}"
				+ "&Firstname="
				+ "{2}"
				+ "&Lastname="
				+ "{3}"
				+ "&UserID="
				+ "{4}";
			
			userForgetPassword = serviceBaseURL + "?Key="
				+ ServiceKey
				+ "&Action="
				+ "{0}"
				+ "&EmailID="
				+ "{1}";
			
			userChangePassword = serviceBaseURL + "?Key="
				+ ServiceKey
				+ "&Action="
				+ "{0}"
				+ "&EmailID="
				+ "{1}"
				+ "&Current="
				+ "{2}"
				+ "&New="
				+ "{3}"
				+ "&UserID="
				+ "{4}";

			userDeviceDetail = serviceBaseURL + "?Key="
				+ ServiceKey
				+ "&Action="
				+ "{0}"
				+ "&EmailID="
				+ "{1}"
				+ "&Language="
				+ "{2}"
				+ "&Country="
				+ "{3}"
				+ "&UDID="
				+ "{4}"
				+ "&Platform="
				+ "{5}"
				+ "&GameID="
				+ "{6}"
				+ "&MacAddress="
				+ "{7}"
				+ "&IP="
				+ "{8}";

            userSupportRequest = serviceBaseURL + "?Key="
				+ ServiceKey
				+ "&Action="
				+ "{0}"
				+ "&EmailID="
				+ "{1}"
				+ "&Fullname="
				+ "{2}"
				+ "&Comments="
				+ "{3}"
				+ "&GameName="
				+ "{4}"
				+ "&Platform="
				+ "{5}";
					
			countryAndIpDetail = serviceBaseURL + "?Key="
				+ ServiceKey
				+ "&Action="
				+ "{0}";
			
			getGlobalScoring= "http://api.gameservice.example/client.php?" + "Key=" + ServiceKey + "&method=GetStatistics";

#if UNITY_ANDROID
			curPlatform= "Android";
#elif UNITY_IPHONE
			curPlatform= "iPhone";
#endif
		}
		
		static public int IsUserExists(string eMail)
		{
			int resultCode = -1;

			eMail = WWW.EscapeURL(eMail);
			
			getURL = string.Format(userExists, "check_user", eMail);
			MyDebug.Log("WebServiceManager::IsUserExists => URL: " + getURL);
			IDictionary<string, string> result = ServiceResult.GetData(getURL);
			
			if(result.ContainsKey("code"))
			{
				resultCode = int.Parse(result["code"]);
			}
			else if(result.ContainsKey("message"))
			{
				resultCode = int.Parse(result["message"]);
			}
			
			getURL = string.Empty;
			return resultCode;
            
		}
		
		static public int IsUserVerified(string eMail,ref IDictionary<string, string> result)
		{
			int resultCode = -1;
			
			eMail = WWW.EscapeURL(eMail);
			
			getURL = string.Format(userVerification, "user_verification", eMail);
			MyDebug.Log("WebServiceManager::IsUserVerified => URL: " + getURL);
			
			IDictionary<string, string> dict = ServiceResult.GetData(getURL);
			
			if(dict.ContainsKey("code"))
			{
				resultCode = int.Parse(dict["code"]);
			}
			else if(dict.ContainsKey("message"))
			{
				resultCode = int.Parse(dict["message"]);
			}
			
			result = dict;
			
			getURL = string.Empty;
			
			return resultCode;
		}
		
		static public int ResendVerification(string eMail)
		{
			int resultCode = -1;
			
			eMail = WWW.EscapeURL(eMail);
			
			getURL = string.Format(resendVerificationLink, "resend_verifcation", eMail);
			MyDebug.Log("WebServiceManager::ResendVerification => URL: " + getURL);
			
			IDictionary<string, string> result = ServiceResult.GetData(getURL);
			
			if(result.ContainsKey("code"))
			{
				resultCode = int.Parse(result["code"]);
			}
			else if(result.ContainsKey("message"))
			{
				resultCode = int.Parse(result["message"]);
			}
			
			getURL = string.Empty;
			return resultCode;
		}
		
		static public int LoginUser(string eMail, string password, ref IDictionary<string, string> result)
		{
			int resultCode = -1;
			
			eMail = WWW.EscapeURL(eMail);
			password = Encryption.PHPMd5Sum(password);
			
			getURL = string.Format(userLogin, "authentication", eMail, password);
			MyDebug.Log("WebServiceManager::LoginUser => URL: " + string.Format(userLogin, "authentication", eMail, "****"));
			
			IDictionary<string, string> dict = ServiceResult.GetData(getURL);
			result = dict;

            if (dict.ContainsKey("code"))
            {
                resultCode = int.Parse(dict["code"]);
            }
            else if (dict.ContainsKey("UserID"))
            {
                resultCode = 100;
            }
			
			getURL = string.Empty;
			return resultCode;
		}
		
		static public int CreateProfile(string firstName, string lastName, string eMail, string password, string profileType)
		{
			int resultCode = -1;
			
			firstName = WWW.EscapeURL(firstName);
			lastName = WWW.EscapeURL(lastName);
			eMail = WWW.EscapeURL(eMail);
			password = Encryption.PHPMd5Sum(password);
			profileType = WWW.EscapeURL(profileType);
			
			getURL = string.Format(userRegistration, "registration", eMail, password, firstName, lastName, profileType);
			MyDebug.Log("WebServiceManager::CreateProfile => URL: " + string.Format(userRegistration, "registration", eMail, "****", firstName, lastName, profileType));
			
			IDictionary<string, string> result = ServiceResult.GetData(getURL);
			
			if(result.ContainsKey("code"))
			{
				resultCode = int.Parse(result["code"]);
			}
			else if(result.ContainsKey("message"))
			{
				resultCode = int.Parse(result["message"]);
			}
			
			getURL = string.Empty;
			return resultCode;
		}
		
		static public int UpdateProfile(string firstName, string lastName, string eMail, string userID)
		{
			int resultCode = -1;
			
			firstName = WWW.EscapeURL(firstName);
			lastName= WWW.EscapeURL(lastName);
			eMail= WWW.EscapeURL(eMail);
			userID= WWW.EscapeURL(userID);
			
			getURL = string.Format(userUpdateProfile, "profile_update", eMail, firstName, lastName, userID);
			MyDebug.Log("WebServiceManager::UpdateProfile => URL: " + getURL);
			
			IDictionary<string, string> result = ServiceResult.GetData(getURL);
			
			if(result.ContainsKey("code"))
			{
				resultCode = int.Parse(result["code"]);
			}
			else if(result.ContainsKey("message"))
			{
				resultCode = int.Parse(result["message"]);
			}
				
			getURL = string.Empty;
			return resultCode;
		}
		
		static public int ForgetPassword(string eMail)
		{
			int resultCode = -1;
			
			eMail = WWW.EscapeURL(eMail);
			
			getURL = string.Format(userForgetPassword, "forgot_password", eMail);
			MyDebug.Log("WebServiceManager::ForgetPassword => URL: " + getURL);
			
			IDictionary<string, string> result = ServiceResult.GetData(getURL);
			
			if(result.ContainsKey("code"))
			{
				resultCode = int.Parse(result["code"]);
			}
			else if(result.ContainsKey("message"))
			{
				resultCode = int.Parse(result["message"]);
			}
			
			getURL = string.Empty;
			return resultCode;
		}
		
		static public int ChangePassword(string eMail, string oldPassword, string newPassword, string userID)
		{
			int resultCode = -1;
			
			eMail = WWW.EscapeURL(eMail);
			oldPassword = Encryption.PHPMd5Sum(oldPassword);
			newPassword = Encryption.PHPMd5Sum(newPassword);
			userID = WWW.EscapeURL(userID);
			
			getURL = string.Format(userChangePassword, "change_password", eMail, oldPassword, newPassword, userID);
			MyDebug.Log("WebServiceManager::ChangePassword => URL: " + string.Format(userChangePassword, "change_password", eMail, "****", "****", userID));
			
			IDictionary<string, string> result = ServiceResult.GetData(getURL);
			
			if(result.ContainsKey("code"))
			{
				resultCode = int.Parse(result["code"]);
			}
			else if(result.ContainsKey("message"))
			{
				resultCode = int.Parse(result["message"]);
			}
			
			getURL = string.Empty;
			return resultCode;
		}
		
		static public int RegisterDevice(string email, string gameID, string uniqueID, string mac, string ip, string country, string language)
		{
			int resultCode = -1;
			IDictionary<string, string> result;
            string platform = WWW.EscapeURL(curPlatform);
			
			email = WWW.EscapeURL(email);
			gameID = WWW.EscapeURL(gameID);
			uniqueID = WWW.EscapeURL(uniqueID);
			mac = WWW.EscapeURL(mac);
			ip = WWW.EscapeURL(ip);
			country = WWW.EscapeURL(country);
			language = WWW.EscapeURL(language);
			
			getURL = string.Format(userDeviceDetail, "device_details", email, language, country, uniqueID, platform, gameID, mac, ip);
			MyDebug.Log("WebServiceManager::RegisterDevice => URL: " + getURL);
			result = ServiceResult.GetData(getURL);
			
			if(result.ContainsKey("code"))
			{
				resultCode = int.Parse(result["code"]);
			}
			else if(result.ContainsKey("message"))
			{
				resultCode = int.Parse(result["message"]);
			}
			
			getURL = string.Empty;
			return resultCode;
		}
		
		static public int UserSupport(string email, string fullName, string comments, string gameName)
		{
			int resultCode = -1;
			IDictionary<string, string> result;
			string platform= WWW.EscapeURL(curPlatform);
			
			email = WWW.EscapeURL(email);
			fullName = WWW.EscapeURL(fullName);
			comments = WWW.EscapeURL(comments);
			gameName = WWW.EscapeURL(gameName);
			
			getURL = string.Format(userSupportRequest, "user_support", email, fullName, comments, gameName, platform);
			MyDebug.Log("WebServiceManager::UserSupport => URL: " + getURL);
			result = ServiceResult.GetData(getURL);
			
			if(result.ContainsKey("code"))
			{
				resultCode = int.Parse(result["code"]);
			}
			else if(result.ContainsKey("message"))
			{
				resultCode = int.Parse(result["message"]);
			}
			
			getURL = string.Empty;
			return resultCode;
		}
		
		static public string IPAddressFromURL(string url, string key)
		{
			string strAdd = string.Empty;
			WebClient wc = new WebClient();
			
			MyDebug.Log("WebServiceManager::IPAddressFromURL => URL: " + url);
			string json = wc.DownloadString(url);
			MyDebug.Log("WebServiceManager::IPAddressFromURL => json: " + json);
			
			System.Collections.IDictionary jsonDict = new System.Collections.Generic.Dictionary<string, string>();
			try
			{
				jsonDict = (System.Collections.IDictionary)IxlaVelMiniJSON.Json.Deserialize(json) ?? jsonDict;
				MyDebug.Log("Ditionary count : " + jsonDict.Count);
				
			}
			catch
			{
				MyDebug.Log("Dictonary parsien eror");
			}
			
			if(key == "ip")
			{
				if(jsonDict.Contains("query"))
				{
					strAdd = jsonDict["query"].ToString();
				}
			}
			else if(key == "country")
			{
				if(jsonDict.Contains("country"))
				{
					strAdd = jsonDict["country"].ToString();
				}
			}			
			return strAdd;
		}
		
		static public System.Collections.IDictionary GetCountryAndIPDetail()
		{
			IDictionary result = null;
			
			WebClient wb = new WebClient();
			
			getURL = string.Format(countryAndIpDetail, "ip2details");
						
			MyDebug.Log("WebServiceManager::GetCountryAndIPDetail => URL: " + getURL);
			
			string json = wb.DownloadString(getURL);
			result = (System.Collections.IDictionary)IxlaVelMiniJSON.Json.Deserialize(json);
			getURL = string.Empty;
			
			return result;
		}
		
		static public IDictionary<string, string> GetGlobalScoring()
		{
			MyDebug.Log("URL: " + getGlobalScoring);
			IDictionary<string, string> resultDict = ServiceResult.GetData(getGlobalScoring);
			Prime31.Utils.logObject(resultDict);
			return resultDict;		
		}
	}
}
