/*
 * The player's profile as _PGS.CurrentProfile holds it and SaveLoginInformation stores it. A new
 * one is logged out, and none of its strings is null.
 */
using System.Collections.Generic;

namespace IxlaVel.Gaming.Engine
{
	public class ProfileInfo
	{
		public string Status = "logout";
		public string RegType = string.Empty;
		public string FirstName = string.Empty;
		public string LastName = string.Empty;
		public string EMailID = string.Empty;
		public string UserID = string.Empty;
		public string IsVerified = string.Empty;
		public string CreateTime = string.Empty;
		public string OS = string.Empty;
		public string PhotoUrl = string.Empty;
		public bool IsPhotoDownloaded;
		public List<string> UniqueIDs = new List<string>();
	}
}
