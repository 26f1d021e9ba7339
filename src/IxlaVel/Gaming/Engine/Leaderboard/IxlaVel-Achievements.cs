/*
 * Keeps a list of achievements, each found by its ID string, and applies progress reports to them.
 * The list is filled from config entries or from single adds. A report adds a progress amount to
 * the achievement's stored value and clamps the total to 0–100. Achievement.Achived then updates
 * completion state and returns the ID with a completion count. UnlockSubAchievements uses that
 * result to unlock every achievement whose master is that ID and whose required count has been
 * reached. Achievement, AchieveReturn and UnloackAchivements are the data carriers passed between
 * these steps.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using UnityEngine;

namespace IxlaVel.Gaming.Engine.Leaderboard
{
/// <summary>
/// To get class as result of XML from, use [XmlIncludeAttribute(typeof(<class type>))] top of your class 
/// eg, [XmlIncludeAttribute(typeof(Achievement))] For Achievements class
/// </summary>
[XmlIncludeAttribute(typeof(Achievement))]
public class Achievements
{		
	/// <summary>
	/// Every lookup searches this list in order. Only the Add methods keep IDs unique, so items
	/// added to the public list directly can create duplicates, and lookups then find the first
	/// one.
	/// </summary>
	public List<Achievement> MyAchivement	= new List<Achievement>();	

	/// <summary>
	/// Constructors to create dynamic achievements object
	/// </summary>
	public Achievements() {}	
	/// <summary>
	/// Goes through the config Add, so the same duplicate skipping and point parsing apply.
	/// </summary>
	public Achievements(List<Config.Achievement> configAchivement)
	{
		Add(configAchivement);
	}
	
	/// <summary>
	/// To Check Achievement Exsist or not
	/// </summary>
	/// <param name="id">Achievement ID</param>
	/// <returns>True if exsits else false</returns>
	public bool IsContains(string id) 
	{
		bool isExsist = false;		
		// IDs are compared with string ==, which is ordinal and case-sensitive, so "A1" and "a1"
		// are different achievements.
		foreach(Achievement achivement in MyAchivement) {
			if(achivement.ID == id) {
				isExsist = true;
				break;
			}
		}		
		return isExsist;
	}	
	
	/// <summary>
	/// To get achievement object by ID
	/// </summary>
	/// <param name="id">Achievement ID</param>
	/// <returns>Achievement object</returns>
	public Achievement Get(string id) 
	{
		Achievement myAchivement = null;

		// A missing ID is logged and null is returned, so callers must check for null.
		if(IsContains(id)== false) {
			MyDebug.LogError("Achievements::Achievement => Achievement ID: "+id+" not exsits...");			
		}
		else {
			foreach(Achievement achivement in MyAchivement) {
				if(achivement.ID == id) {
					myAchivement = achivement;
					break;
				}
			}			
		}
		return myAchivement;
	} 

	/// <summary>
	/// Get all created achievements
	/// </summary>
	/// <returns>List of achievements</returns>
	public List<Achievement> GetAll() 
	{
		List<Achievement> myAchivements = new List<Achievement>();

		// An empty list logs an error and returns a new empty list. Otherwise the live
		// MyAchivement reference is returned, so changes made by the caller alter this collection.
		if(MyAchivement.Count <= 0) {
			MyDebug.LogError("Achievements::Achievement => There are no achievements");			
		}
		else {
			myAchivements = MyAchivement;	
		}
		
		return myAchivements;
	}
	
	/// <summary>
	/// Add Achievement object
	/// </summary>
	/// <param name="configAchivement">Config list of achievement</param>
	public void Add(List<Config.Achievement> configAchivement)
	{
		foreach (var achivement in configAchivement) {
			if(IsContains(achivement.AchievementID) == false) {
				// Duplicate IDs are skipped without logging. float.Parse throws on a Points string
				// it cannot parse, which stops the loop with earlier entries already added.
				MyAchivement.Add(new Achievement(
				                           achivement.AchievementID, 
				                           achivement.RefName, 
				                           float.Parse(achivement.Points),
				                           achivement.IsAchieveMultiTime,
				                           achivement.IsLocked,
				                           achivement.MasterAchievement,
				                           achivement.MasterAchievementTime)
				                 );
			}
		}		
	}	
	
	public void Add(string id, string name, float points)
	{
		// Unlike the config overload, a duplicate ID here is logged as an error.
		if(IsContains(id)== false) {			
			MyAchivement.Add(new Achievement(id, name, points)); 
		}
		else {
			MyDebug.LogError("Achievements::Add => Achievement ID: "+id+" already exsits...");				
		}
	}
	
	/// <summary>
	/// Report achievement progrss
	/// </summary>
	/// <param name="id">Achievement ID</param>
	/// <param name="progress">Achievement progress</param>
	public void Report(string id, float progress) 
	{
		// The reported amount must pass GameEngine.Between against 0 and 100 before anything
		// changes.
		if(GameEngine.Between(progress, 0f, 100f) == false) {
			MyDebug.LogError("Achievements::Report => Invalid Complete percent for achivement, allowed between [0-100]");	
			return;
		}
		
		if(IsContains(id) == false) {
			MyDebug.LogError("Achievements::Report => Achievement ID: "+id+" does not exsits...");
			return;
		}

		Achievement myAchivement = Get(id);
		// Progress accumulates, because the reported value is added to the stored one. For
		// example, a stored 60 plus 50 gives 110, which is clamped to 100 and completes the
		// achievement.
		float newprogress = myAchivement.Progress + progress;
		
		newprogress = Mathf.Clamp(newprogress, 0f, 100f);
		
		// When Achived refuses a locked or already completed achievement, it returns an empty
		// AchieveReturn (ID null, Time 0). That result still goes to the unlock scan.
		AchieveReturn data = myAchivement.Achived(newprogress);
		
		UnlockSubAchievements(data);		
	}
	
	/// <summary>
	/// Unlock Sub Achievements
	/// </summary>
	/// <param name="arData">Achievement return data</param>
	/// <returns>List of unlocked achievement</returns>
	public List<UnloackAchivements> UnlockSubAchievements(AchieveReturn arData) 
	{
		List<UnloackAchivements> unlockAchivements = new List<UnloackAchivements>();
		
		foreach(Achievement myAchivement in MyAchivement) {
			// A child unlocks once its master's completion count reaches MasterAchievementTime,
			// which defaults to 1. For example, a master completed a second time returns Time 2
			// and unlocks children that need 1 or 2. Children that are already unlocked match
			// again and appear in the returned list on later reports.
			if(myAchivement.MasterAchievement == arData.ID &&
			   arData.Time >= myAchivement.MasterAchievementTime) {

				myAchivement.IsLocked = false;
				unlockAchivements.Add(new UnloackAchivements(myAchivement.ID, myAchivement.Name));
				MyDebug.Log("Achievements::UnlockSubAchievements => Achievement: "+myAchivement.ID+" is Unlocked....");
			}
		}		
		return unlockAchivements;
	}	
}


/// <summary>
/// A public parameterless constructor plus public fields let XmlSerializer read and write this
/// type. The XmlAttribute names are what the saved XML uses, so changing them breaks reading
/// existing data.
/// </summary>
[Serializable]
public class Achievement
{
	#region Variables
	[XmlAttribute("Name")]
	public string Name;
	
	[XmlAttribute("ID")]
	public string ID;
	
	[XmlAttribute("Point")]
	public float Points;
	
	[XmlAttribute("Progress")]
	public float Progress;
	
	[XmlAttribute("IsCompleted")]
	public bool IsCompletedOnce;
	
	[XmlAttribute("Can Achieve Multipletime")]
	public bool IsAchieveMultiTime;
	
	/// <summary>
	/// Counts completions. The value is returned as AchieveReturn.Time and compared with each
	/// child's MasterAchievementTime.
	/// </summary>
	[XmlAttribute("Achieved Time")]
	public int NoAchieves;
	
	[XmlAttribute("Locked")]
	public bool IsLocked;
	
	[XmlAttribute("Master Achievement")]
	public string MasterAchievement;
	
	[XmlAttribute("Master Achievement Time")]
	public int MasterAchievementTime;
	#endregion Variables

	public Achievement()
	{
		SetDefault();
	}
	
	/// <summary>
	/// To create achievement object
	/// </summary>
	/// <param name="id">Achievement ID</param>
	/// <param name="name">Achievement Name</param>
	/// <param name="points">Achievement Points</param>
	public Achievement(string id, string name, float points)
	{	
		SetDefault();	
		
		Name 	= name;
		ID 		= id; 
		Points 	= points; 
	}

	public Achievement(string id, string name, float points, bool isMultiTime)
	{	
		SetDefault();	
		
		Name 	= name;
		ID 		= id; 
		Points 	= points; 
		IsAchieveMultiTime = isMultiTime;
	}
	
	public Achievement(string id, string name, float points, bool isMultiTime, bool isLocked)
	{	
		SetDefault();	
		
		Name 		= name;
		ID 			= id; 
		Points 		= points; 
		IsAchieveMultiTime 	= isMultiTime;
		IsLocked 	= isLocked;
	}
	
	public Achievement(string id, string name, float points, bool isMultiTime, bool isLocked, string masterAchievement, int masterAchievementTtime)
	{	
		SetDefault();	
		
		Name 		= name;
		ID 			= id; 
		Points 		= points; 
		IsAchieveMultiTime  = isMultiTime;
		IsLocked 	= isLocked;
		MasterAchievement       = masterAchievement;
		MasterAchievementTime   = masterAchievementTtime;
	}

	/// <summary>
	/// Every constructor calls this first, so any field not passed in keeps these defaults.
	/// </summary>
	private void SetDefault() 
	{
		Name 		= string.Empty;
		ID 			= string.Empty;
		Points 		= 0;
		Progress 	= 0;
		IsCompletedOnce 	= false;
		IsAchieveMultiTime 	= false;
		NoAchieves 	= 0;
		IsLocked 	= false;
		MasterAchievement 	= string.Empty;
		MasterAchievementTime = 1;
	}

	/// <summary>
	/// Achieve achievement with progress
	/// </summary>
	/// <param name="progress">Achievement progress</param>
	public AchieveReturn Achived(float progress) 
	{	
		// Locked and already completed single-time achievements are refused without changing any
		// state.
		if(IsLocked == true) {
			MyDebug.LogError("Achievement::Achived => Achievement is Locked, you can't Achieve this Achievement right now");
			return new AchieveReturn();
		}
		
		if(IsAchieveMultiTime == false && IsCompletedOnce == true) {
			MyDebug.LogError("Achievement::Achived => You cant achieve it more-than once...");
			return new AchieveReturn();
		}
		
		Progress = Mathf.Clamp(progress, 0f, 100f);
		
        if(Progress >= 100f)
        {
            // Multi-time achievements go back to 0 after each completion. Single-time ones stay at
            // 100, and the guard above blocks further reports.
            IsCompletedOnce = true;
            ++NoAchieves;
            
            if(IsAchieveMultiTime == true)
				Progress = 0f;
        }
		
		// The ID and count are returned even when progress stayed below 100, so the unlock scan
		// still runs with the current count.
		return new AchieveReturn(ID, NoAchieves);
	}	
}

/// <summary>
/// Holds the ID and name of one achievement unlocked by a report.
/// </summary>
public class UnloackAchivements {
	public string ID;
	public string Name;
	
	public UnloackAchivements () {}
	public UnloackAchivements(string id, string name)
	{
		ID = id;
		Name = name;
	}	
}
/// <summary>
/// The default constructor leaves ID null and Time 0, which is how a refused report is marked.
/// </summary>
public class AchieveReturn {
	public string ID;
	public int Time;
	
	public AchieveReturn () {}
	public AchieveReturn(string id, int time)
	{
		ID = id;
		Time = time;
	}	
}
}
