using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using UnityEngine;

namespace IxlaVel.Gaming.Engine.Leaderboard
{
/// <summary>
/// To get class as result of XML from, use [XmlIncludeAttribute(typeof(<class type>))] top of your class 
/// eg, [XmlIncludeAttribute(typeof(Mission))] For Missions class
/// </summary>
[Serializable]
[XmlIncludeAttribute(typeof(Mission))]
public class Missions
{	
	/// <summary>
	/// IDs are kept unique by the Add methods; lookups scan the list.
	/// </summary>
	public List<Mission> MyMission	= new List<Mission>();	

	/// <summary>
	/// Constructors to create dynamic missions object
	/// </summary>
	public Missions() {}	
	public Missions(List<Config.Mission> configMission)
	{
		Add(configMission);
	}
	
	/// <summary>
	/// To Check Mission Exsist or not
	/// </summary>
	/// <param name="id">Mission ID</param>
	/// <returns>True if exsits else false</returns>
	public bool IsContains(string id) 
	{
		bool isExsist = false;		
		foreach(Mission mission in MyMission) {
			if(mission.ID == id) {
				isExsist = true;
				break;
			}
		}		
		return isExsist;
	}	
	
	/// <summary>
	/// To get mission object by ID
	/// </summary>
	/// <param name="id">Mission ID</param>
	/// <returns>Mission object</returns>
	public Mission Get(string id) 
	{
		Mission myMission = null;

		// Logs and returns null when the ID is absent.
		if(IsContains(id)== false) {
			MyDebug.LogError("Missions::Get => Mission ID: "+id+" not exsits...");			
		}
		else {
			foreach(Mission mission in MyMission) {
				if(mission.ID == id) {
					myMission = mission;
					break;
				}
			}			
		}
		return myMission;
	}
	
	/// <summary>
	/// Add Mission object
	/// </summary>
	/// <param name="configMission">Config list of mission</param>
	public void Add(List<Config.Mission> configMission)
	{
		foreach (var mission in configMission) {
			if(IsContains(mission.ID) == false) {
				MyMission.Add(new Mission(
				                           mission.Sequence, 
				                           mission.ID, 
				                           mission.Name, 
				                           mission.TargetValue,
				                           mission.IsLocked,
				                           mission.MasterMission) 
				                 ); 
			}
		}		
	}	
	
	/// <summary>
	/// The last argument becomes TargetValue, not starting progress.
	/// </summary>
	public void Add(int sequence, string id, string name, float progress)
	{
		if(IsContains(id)== false) {			
			MyMission.Add(new Mission(sequence, id, name, progress)); 
		}
		else {
			MyDebug.LogError("Missions::Get => Mission ID: "+id+" already exsits...");				
		}
    }
	/// <summary>
	/// Report mission progrss
	/// </summary>
	/// <param name="id">Mission ID</param>
	/// <param name="progress">Mission progress</param>
	public void Report(string id, float progress) 
	{
		// Any non-negative increment is accepted; there is no upper limit here because the total
		// is clamped to the target.
		if(0 > progress) {
			MyDebug.LogError("Missions::Get => Invalid Complete percent for mission, allowed only positive value");	
			return;
		}
		
		if(IsContains(id) == false) {
			MyDebug.LogError("Missions::Get => Mission ID: "+id+" does not exsits...");
			return;
		}

		Mission myMission = Get(id);
		float newprogress = myMission.Progress + progress;
		
		// Caps the running total at the target, e.g. 8 + 5 with target 10 gives 10 and completes
		// the mission.
		newprogress = Mathf.Clamp(newprogress, 0, myMission.TargetValue);
		
		MissionReturn data = myMission.Achived(newprogress);
		
		UnlockSubMission(data);		
	}
	
	/// <summary>
	/// Unlock Sub Missions
	/// </summary>
	/// <param name="arData">Mission return data</param>
	/// <returns>List of unlocked Mission</returns>
	public List<UnloackMission> UnlockSubMission(MissionReturn arData) 
	{
		List<UnloackMission> unlockMission = new List<UnloackMission>();
		
		foreach(Mission myMission in MyMission) {
			if(arData.ID != null && myMission.MasterMission == arData.ID) {

				myMission.IsLocked = false;
				unlockMission.Add(new UnloackMission(myMission.ID, myMission.Name));
				// Logged at error level although this is not a failure.
				MyDebug.LogError("Missions::Get => Mission: "+myMission.ID+" is Unlocked....");
			}
		}		
		return unlockMission;
	}	
}

[Serializable]
public class Mission
{
	#region Variables
	[XmlAttribute("Sequence")]
	public int Sequence;
	
	[XmlAttribute("ID")]
	public string ID;
	
	[XmlAttribute("Name")]
	public string Name;
	
	[XmlAttribute("Progress")]
	public float Progress;
	
	[XmlAttribute("Target")]
	public float TargetValue;
	
	[XmlAttribute("Completed")]
	public bool IsCompleted;
	
	[XmlAttribute("Locked")]
	public bool IsLocked;
	
	[XmlAttribute("MasterMission")]
	public string MasterMission;
	#endregion Variables

	public Mission()
	{
		SetDefault();
	}
	
	/// <summary>
	/// To create Mission object
	/// </summary>
	/// <param name="secuence">Mission Sequence</param>
	/// <param name="id">Mission ID</param>
	/// <param name="name">Mission Name</param>
	/// <param name="target">Mission Target</param>
	public Mission(int secuence, string id, string name, float target)
	{	
		SetDefault();	
		
		Sequence 	= secuence;
		Name 		= name;
		ID 			= id; 
		TargetValue = target; 
	}
	
	public Mission(int secuence, string id, string name, float target, bool isLocked)
	{	
		SetDefault();	
		
		Sequence 	= secuence;
		Name 		= name;
		ID 			= id; 
		TargetValue = target;
		IsLocked 	= isLocked;
	} 
	
	public Mission(int secuence, string id, string name, float target, bool isLocked, string masterMission)
	{	
		SetDefault();	
		
		Sequence 	= secuence;
		Name 		= name;
		ID 			= id; 
		TargetValue = target;
		IsLocked 	= isLocked;
		MasterMission = masterMission;
	}

	/// <summary>
	/// IsCompleted and Sequence keep their C# defaults, false and 0.
	/// </summary>
	private void SetDefault() 
	{
		Name 		= string.Empty;
		ID 			= string.Empty;
		Progress 	= 0f;
		TargetValue = 0;
		IsLocked 	= false;
		MasterMission = string.Empty;
	}

	/// <summary>
	/// Achieve Mission with progress
	/// </summary>
	/// <param name="progress">Mission progress</param>
	public MissionReturn Achived(float progress) 
	{	
		if(IsLocked == true) {
			MyDebug.LogError("Mission::Achived => Mission is Locked, you can't make progress on this Mission right now");
			return new MissionReturn();
		}
		
		// Missions complete only once; further progress is ignored.
		if(IsCompleted == true) {
			MyDebug.LogError("Mission::Achived => You cant achieve it more-than once...");
			return new MissionReturn();
		}
		
		// With TargetValue 0 any report completes the mission at once.
		Progress = Mathf.Clamp(progress, 0, TargetValue);
		
		if(Progress >= TargetValue) {
			IsCompleted = true;
		}
		
		return new MissionReturn(IsCompleted ? ID : null);
	}
}

public class UnloackMission {
	public string ID;
	public string Name;
	
	public UnloackMission () {}
	public UnloackMission(string id, string name)
	{
		ID = id;
		Name = name;
	}	
}
public class MissionReturn {
	public string ID;
	
	public MissionReturn () {}
	public MissionReturn(string id)
	{
		ID = id;
	}	
}
}
