/*
 * Holds an app's configuration as a tree of plain data classes read and written with
 * XmlSerializer. Configurations carries app identity strings plus an ad-network block, social
 * media entries, in-app products, game-center data and analytics data. The XmlInclude attributes
 * register the nested types with the serializer. Most classes call their reset method from the
 * public parameterless constructor, so a fresh or deserialized object starts with empty strings
 * and empty lists rather than nulls for the members that method sets. Mission has no such method
 * and keeps the C# defaults.
 */
using System.Collections.Generic;
using System;
using System.Xml.Serialization;

namespace IxlaVel.Gaming.Engine.Config
{

	[Serializable]
	[XmlInclude(typeof(Products))]
	[XmlInclude(typeof(Media))]
	[XmlInclude(typeof(AdType))]
	[XmlInclude(typeof(Network))]
	[XmlInclude(typeof(AdNetwork))]
	[XmlInclude(typeof(Event))]
	[XmlInclude(typeof(Leaderboard))]
	[XmlInclude(typeof(Achievement))]
	[XmlInclude(typeof(Mission))]
	[XmlInclude(typeof(AnalyticsData))]
	[XmlInclude(typeof(GameCenterData))]
	public class Configurations
	{
		/// <summary>
		/// SetDefult blanks Id, AppName, AppID, BundleID and OS; AppURL, SupportEMail and
		/// GoogleIABKey are not touched by it and start as null.
		/// </summary>
		public string Id;
		public string AppName;
		public string AppURL;
		public string SupportEMail;
		public string AppID;
		public string BundleID;
		public string OS;
		public string GoogleIABKey;
		
		public AdNetwork Ads;
        public List<Media> Social;
        public List<Products> InApps;
		public GameCenterData GameCenter;
		public AnalyticsData Analytics;

        public Configurations()
        {
            SetDefult();
        }

		/// <summary>
		/// Replaces each nested object and list with a new empty instance rather than clearing it
		/// in place, so earlier ads, social, in-app, game-center and analytics data are dropped,
		/// while other references to the old lists keep their contents.
		/// </summary>
		public void SetDefult()
		{
			Id = string.Empty;
			AppName = string.Empty;
			AppID = string.Empty;
			BundleID = string.Empty;
			OS = string.Empty;
			Ads = new AdNetwork();
			Social = new List<Media>();
			InApps = new List<Products>();
			GameCenter = new GameCenterData();
			Analytics = new AnalyticsData();
		}
	}
	
	/// <summary>
	/// Ad Network
	/// </summary>
	[Serializable]
	[XmlInclude(typeof(Network))]
	[XmlInclude(typeof(AdType))]
	public class AdNetwork
	{
		public string AppCode;
		public List<Network>Networks = new List<Network>();
		
        public AdNetwork()
        {
            SetDefult();
        }
		
		/// <summary>
		/// Networks gets a new list here even though the field initialiser already made one, so
		/// each reset drops every configured network.
		/// </summary>
		public void SetDefult()
		{
			AppCode = string.Empty;
			Networks = new List<Network>();
		}
	}
	
	[Serializable]
	[XmlInclude(typeof(AdType))]
	public class Network
	{
		
		/// <summary>
		/// The XmlElement names override the field names in the XML, so this flag is read and
		/// written as IsAllow, AppGUIID as GUIID and AdMobPublisherID as AdMobID; renaming a field
		/// keeps existing files readable, but changing an element string does not.
		/// </summary>
		[XmlElement("IsAllow", typeof(bool))]
		public bool IsInit;
		
		[XmlElement("Name", typeof(string))]
		public string Name;
		
		[XmlElement("PublisherKey", typeof(string))]
		public string PublisherKey;
		
		[XmlElement("AppID", typeof(string))]
		public string AppID;
		
		[XmlElement("GameID", typeof(string))]
		public string GameID;
		
		[XmlElement("AppToken", typeof(string))]
		public string AppToken;
		
		[XmlElement("AppSignature", typeof(string))]
		public string AppSignature;
		
		[XmlElement("Secret", typeof(string))]
		public string Secret;
		
		[XmlElement("GUIID", typeof(Guid))]
		public Guid AppGUIID;		
		
		[XmlElement("AdMobID", typeof(string))]
		public string AdMobPublisherID;
		
		[XmlElement("CampaignID", typeof(string))]
		public string CampaignID;
		
		[XmlElement("Version", typeof(string))]
		public string Version;
		
		[XmlElement("V4VCZone", typeof(string))]
		public string V4VCZone;
		
		[XmlElement("Zone", typeof(string))]
		public string Zone;
		
		/// <summary>
		/// Has no XmlElement attribute, so it uses the default element name AdTypes.
		/// </summary>
		public List<AdType> AdTypes = new List<AdType>();
		
        public Network()
        {
            SetDefult();
        }

        public void SetDefult()
		{
			IsInit = false;
			Name = string.Empty;
			PublisherKey = string.Empty;
			AppID = string.Empty;	
			GameID = string.Empty;
			AppToken = string.Empty;
			AppSignature = string.Empty;
			Secret = string.Empty;
			AppGUIID = Guid.Empty;
			AdMobPublisherID = string.Empty;
			CampaignID = string.Empty;
			Version = string.Empty;
			V4VCZone = string.Empty;
			Zone = string.Empty;                       
			AdTypes = new List<AdType>();
		}

	}
	
	/// <summary>
	/// Pairs a section identifier with an ad type string, both reset to empty by the constructor.
	/// </summary>
	public class AdType
	{
		public string SectionID;
		public string Type;
		
        public AdType()
        {
            SetDefult();
        }
		
		public void SetDefult()
		{
			SectionID = string.Empty;
			Type = string.Empty;
		}
	}
	
		/// <summary>
		/// Media Config
		/// </summary>
	[System.Serializable]
	public class Media
	{
	    /// <summary>
	    /// Per-platform social credentials; the constructor blanks all six strings.
	    /// </summary>
	    public string Plateform;
		public string DisplayName;
		public string AppID;
		public string AppSecret;
		public string ConsumerKey;
		public string ConsumerSecret;
		
        public Media()
        {
            SetDefult();
        }
		
		public void SetDefult()
		{
			Plateform = string.Empty;
			DisplayName = string.Empty;
			AppID = string.Empty;
			AppSecret = string.Empty;
			ConsumerKey = string.Empty;
			ConsumerSecret = string.Empty;
		}

	}
	
	[Serializable]
	public class Products
	{
		/// <summary>
		/// One purchasable item; the constructor blanks all four strings.
		/// </summary>
		public string RefName;
		public string ProductID;
		public string Type;
		public string AppID;
		
        public Products()
        {
            SetDefaults();
        }
		
        public void SetDefaults()
        {
            RefName = string.Empty;
            ProductID = string.Empty;
            Type = string.Empty;
            AppID = string.Empty;
        }
	}
	
		/// <summary>
		/// Achievements and Leaderboards Configration for GameCenter
		/// </summary>
	[Serializable]
	[XmlInclude(typeof(Leaderboard))]
	[XmlInclude(typeof(Achievement))]
	public class GameCenterData
	{
		/// <summary>
		/// The lists are created only by field initialisers, because GameCenterData has no
		/// constructor or reset method.
		/// </summary>
		public List<Leaderboard> Leaderboards = new List<Leaderboard>();
		public List<Achievement> Achievements = new List<Achievement>();
		public List<Mission> Missions = new List<Mission>();
	}
	
	[Serializable]
	public class Leaderboard
	{
		public string RefName;
		public string LeaderboardID;
		public string Type;
		public string LeaderboardType;
		public string ShortMethod;
		
        public Leaderboard()
        {
            SetDefaults();
        }
		
        public void SetDefaults()
        {
            RefName = string.Empty;
            LeaderboardID = string.Empty;
            Type = string.Empty;
            // These defaults are not empty, so a new leaderboard is a Score type with Descending
            // order until the XML sets other values.
            LeaderboardType = "Score";
            ShortMethod = "Descending";
        }
	}

	[Serializable]
	public class Achievement
	{
		public string RefName;
		public string AchievementID;
		public string Points;
		public bool IsAchieveMultiTime;
		public bool IsLocked;
		public string MasterAchievement;
		public int MasterAchievementTime;
	
        public Achievement()
        {
            SetDefaults();
        }
		
        public void SetDefaults()
        {
            RefName = string.Empty;
            AchievementID = string.Empty;
            // Points is kept as a string defaulting to "0", and MasterAchievementTime defaults to
            // 1 rather than 0.
            Points = "0";
            IsAchieveMultiTime = false;
            IsLocked = false;
            MasterAchievement = string.Empty;
            MasterAchievementTime = 1;    
        }
	}

	/// <summary>
	/// None of the fields has an initialiser, so a new Mission has Sequence 0, TargetValue 0,
	/// IsLocked false and null strings.
	/// </summary>
	public class Mission
	{
		public int Sequence;
		public string ID;
		public string Name;
		public float TargetValue;
		public bool IsLocked;
		public string MasterMission;
	}
}

	/// <summary>
	/// Analytics Config Data for Fusebox
	/// </summary>
[Serializable]
[XmlInclude(typeof(Event))]
public class AnalyticsData
{
	public string AppName;
	public string FuseBoxKey;
	/// <summary>
	/// AnalyticsData and Event lie outside the namespace block, in the global namespace, yet are
	/// still registered through XmlInclude.
	/// </summary>
	public List<Event>Events = new List<Event>();

    public AnalyticsData()
    {
        SetDefaults();
    }

	public void SetDefaults()
	{
		FuseBoxKey = string.Empty;
		AppName = string.Empty;
		Events = new List<Event>();
	}
}

[Serializable]
public class Event
{
	public string Name;
	public List<string> Parameters;
	
    public Event()
    {
        SetDefaults();
    }
	
    public void SetDefaults()
    {
        Name = string.Empty;
        // When the XML has no parameters, the result is an empty list rather than null.
        Parameters = new List<string>();
    }
}
