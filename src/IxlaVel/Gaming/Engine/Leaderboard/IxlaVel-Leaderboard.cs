using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace IxlaVel.Gaming.Engine.Leaderboard
{
/// <summary>
/// To get class as result of XML from, use [XmlIncludeAttribute(typeof(<class type>))] top of your class 
/// eg, [XmlIncludeAttribute(typeof(Leaderboard))] For Leaderboards class
/// </summary>
[Serializable]
[XmlIncludeAttribute(typeof(Leaderboard))]
[XmlIncludeAttribute(typeof(Score))]
public class Leaderboards
{	
	/// <summary>
	/// Shared scratch field overwritten by each call; it holds no state between calls.
	/// </summary>
	private Leaderboard lBoard;
	
	public List<Leaderboard> MyLeaderboards	= new List<Leaderboard>();
	
	/// <summary>
	/// Constructors to create dynamic leaderboard object
	/// </summary>
	public Leaderboards () {}
	
	/// <summary>
	/// Create leaderboard object
	/// </summary>
	/// <param name="leaderboardID">Leaderboard ID</param>
	/// <param name="name">Leaderboard name</param>
	/// <param name="maxScores">MaxScores to store in Leaderboard</param>
	/// <param name="leaderboardType">Leaderboard type, score or time</param>
	/// <param name="shortMethod">Short method, ascending or descending</param>
	public void Add(string leaderboardID, string name, int maxScores, LeaderboardType leaderboardType, ShortMethod shortMethod)
	{
		// A duplicate ID is ignored silently, without logging.
		if(!IsContains(leaderboardID)) {
			lBoard 	= new Leaderboard(leaderboardID,
			                        name,
			                        maxScores,
			                        leaderboardType,
			                        shortMethod); 
			
			MyLeaderboards.Add(lBoard);
		}
	}
	
	/// <summary>
	/// Create leaderboard object with configuration
	/// </summary>
	/// <param name="configLeaderboard">Config list of leaderboard</param>
	public void Add(List<Config.Leaderboard> configLeaderboard)
	{
		foreach (var leaderboard in configLeaderboard) {
			if(IsContains(leaderboard.LeaderboardID) == false) {
				// Boards from config always keep 10 entries; Enum.Parse throws on a type or sort
				// name not in the enums.
				MyLeaderboards.Add(new Leaderboard(leaderboard.LeaderboardID, 
				                        leaderboard.RefName,
				                        10,
				                        (LeaderboardType)Enum.Parse(typeof(LeaderboardType), leaderboard.LeaderboardType),
				                        (ShortMethod)Enum.Parse(typeof(ShortMethod), leaderboard.ShortMethod))
				                  ); 
			}
		}		
	}	
	
	/// <summary>
	/// Report score to a specified leaderboard
	/// </summary>
	/// <param name="leaderboardID">Leaderboard ID</param>
	/// <param name="score">Score</param>
	public void Report(string leaderboardID, string userName, float score) {			
		if(IsContains(leaderboardID)) {
			lBoard = Get(leaderboardID);
		}
		else {
			MyDebug.LogError("Leaderboards::Report => leaderboard: "+leaderboardID+" does not exsits..");
			return;
		}			
		
		if(lBoard != null) {
			// AddBestScore sorts as a score and then trims to MaxScoresToStore.
			lBoard.AddBestScore(userName, score);						
		}		
	}

	/// <summary>
	/// Report score to a specified leaderboard
	/// </summary>
	/// <param name="leaderboardID">Leaderboard ID</param>
	/// <param name="timeDuration">Total time duration</param>
	public void Report(string leaderboardID, string userName, TimeSpan timeDuration) {			
		if(IsContains(leaderboardID)) {
			lBoard = Get(leaderboardID);
		}
		else {
			MyDebug.LogError("Leaderboards::Report => leaderboard: "+leaderboardID+" does not exsits..");
			return;
		}			
		
		if(lBoard != null) {
			// AddBestTime sorts as a time and then trims to MaxScoresToStore.
			lBoard.AddBestTime(userName, timeDuration);						
		}		
	}
	
	/// <summary>
	/// Gets the best score of specified leaderboard
	/// </summary>
	/// <returns>True if the leaderboard exists.</returns>
	/// <param name="leaderboardID">Leaderboard ID</param>     
	public bool GetScores(string leaderboardID, out string[] scoreDetail)
	{   	
		bool isSuccess 		= false;
		// Pre-filled with empty strings so callers get usable output even when the board is
		// missing.
		scoreDetail             = new string[2] {string.Empty, string.Empty};

		if(IsContains(leaderboardID)) {
			lBoard = Get(leaderboardID);			
			// Each line in both strings ends in a newline, including the last; names and values
			// line up by line.
			lBoard.GetBestScore(out scoreDetail);
			isSuccess = true;
		} else {
			MyDebug.LogError("Leaderboards::GetScores => leaderboard: "+leaderboardID+" does not exsits..");
			isSuccess = false;
		}		
		return isSuccess;
	}
	
	/// <summary>
	/// To reset specified leaderboard values
	/// </summary>
	/// <param name="leaderboardID">Leaderboard ID</param>
	public void ResetScores(string leaderboardID)
	{		
		if(IsContains(leaderboardID)) {
			lBoard = Get(leaderboardID);			
			lBoard.ResetScore();						
		} else {
			MyDebug.LogError("Leaderboards::ResetScores => leaderboard: "+leaderboardID+" does not exsits..");
		}		
	}
	
	/// <summary>
	/// To reset all leaderboard values
	/// </summary>
	public void ResetAllScores()
	{
		foreach (var MyLeaderboard in MyLeaderboards) {
			MyLeaderboard.ResetScore();
		}
	}
	
	/// <summary>
	/// To retrive leaderboard object
	/// </summary>
	/// <param name="leaderboardID">Leaderboard ID</param>
	/// <returns></returns>
	private Leaderboard Get(string leaderboardID) 
	{
		Leaderboard Leaderboard = null;

		foreach(var MyLeaderboard in MyLeaderboards) {			
			if(MyLeaderboard.ID == leaderboardID) {
				Leaderboard = MyLeaderboard;
				break;				
			}
		}
		
		return Leaderboard;
	}
	
	/// <summary>
	/// To check if leaderboard exists or not
	/// </summary>
	/// <param name="leaderboardID">Leaderboard ID</param>
	/// <returns>Returns true if exsits else false</returns>
	private bool IsContains(string leaderboardID) 
	{
		bool isExsist = false;		
		foreach (var MyLeaderboard in MyLeaderboards) {
			if(MyLeaderboard.ID == leaderboardID) {
				isExsist = true;
				break;
			}				
		}		
		return isExsist;
	}
}

[Serializable]
[XmlIncludeAttribute(typeof(Score))]
public class Leaderboard
{
	[XmlAttribute("ID")]
	public string ID;	

	[XmlAttribute("Name")]
	public string Name;
	
	[XmlAttribute("MaxScores")]
	public int MaxScoresToStore;
	
	[XmlAttribute("Type")]
	public LeaderboardType BoardType;
	
	[XmlAttribute("Short")]
	public ShortMethod ShortSystem;	
	
	/// <summary>
	/// Values are kept as strings and parsed again on every sort, so each must be a valid float or
	/// TimeSpan for its board type.
	/// </summary>
	public List<Score> Scores	= new List<Score>();
	
	public Leaderboard () { }
	public Leaderboard (string leaderboardID, int maxNoScoresToStore)
		: this(leaderboardID, string.Empty, maxNoScoresToStore, LeaderboardType.Score, ShortMethod.Ascending) { 	}

    public Leaderboard(string leaderboardID, int maxNoScoresToStore, LeaderboardType type, ShortMethod shortMethod)
		: this(leaderboardID, string.Empty, maxNoScoresToStore, type, shortMethod) { }

	public Leaderboard (string leaderboardID, string name, int maxNoScoresToStore, LeaderboardType type, ShortMethod shortMethod)
	{
		Scores			= new List<Score>();
		ID				= leaderboardID;
		Name 			= name;
		MaxScoresToStore= maxNoScoresToStore;		
		BoardType 		= type;
		ShortSystem 	= shortMethod;
	}

	public void SortScore() 
	{
		switch(BoardType) {
		case LeaderboardType.Score:
			ShortBestScore();
			break;
		case LeaderboardType.Time:
			ShortBestTime();
			break;
		}
		// Trimming after sorting keeps only the best MaxScoresToStore entries, e.g. an 11th entry
		// on a 10-slot board drops the worst.
		RemoveExtraScore(MaxScoresToStore);
	}
	
	/// <summary>
	/// Adds the best score.
	/// </summary>
	/// <param name="bestScore">Best score.</param>
	public void AddBestScore(string name, float bestScore)
	{				  
		// Stored with the current culture's number format; float.Parse later reads it back with
		// the same culture.
		Scores.Add(new Score(name, bestScore.ToString()));       
		SortScore();
	}
	
	/// <summary>
	/// Adds the best time.
	/// </summary>
	/// <param name="bestTime">Best time.</param>
	public void AddBestTime(string name, TimeSpan bestTime)
	{				  
		// Uses TimeSpan's invariant string form, e.g. 00:01:30, which TimeSpan.Parse reads back.
		Scores.Add(new Score(name, bestTime.ToString()));              
		SortScore();
	}
		
	/// <summary>
	/// Resets the best score
	/// </summary>
	public void ResetScore()
	{					  
		Scores.Clear();
	}
	
	/// <summary>
	/// Gets the best score details
	/// </summary>
	/// <returns>The best score with details.</returns>
	public void GetBestScore(out string[] scoreDetail) 
	{
		scoreDetail = new string[2] {string.Empty, string.Empty};
		
		foreach (var myScore in Scores) {
			scoreDetail[0] += myScore.Name + '\n';
			scoreDetail[1] += myScore.BestScore + '\n';         
		}
	}
	
	/// <summary>
	/// Shorts Time on best time score based on Short system Ascending or Descending
	/// </summary>
	private void ShortBestTime()
	{					  
		// Exchange sort, O(n squared) comparisons; Ascending puts the shortest time first.
		for (int j=0; j < Scores.Count; j++) {                	
			for (int k=j+1; k < Scores.Count; k++) {                    
				if(ShortMethod.Descending == ShortSystem 
				   && TimeSpan.Parse(Scores[j].BestScore) < TimeSpan.Parse(Scores[k].BestScore)) {					
					Score temp 	= Scores[j];
					Scores[j]	= Scores[k];
					Scores[k]	= temp;										
				}                    
				if(ShortMethod.Ascending == ShortSystem 
				   && TimeSpan.Parse(Scores[j].BestScore) > TimeSpan.Parse(Scores[k].BestScore)) {					
					Score temp 	= Scores[j];
					Scores[j]	= Scores[k];
					Scores[k]	= temp;										
				}                    
			}
		}    
	}
	
	/// <summary>
	/// Shorts Score on best time score based on Short system Ascending or Descending
	/// </summary>
	private void ShortBestScore()
	{					  
		// Ascending puts the lowest score first, Descending the highest.
		for (int j=0; j < Scores.Count; j++) {                	
			for (int k=j+1; k < Scores.Count; k++) {                    
				if(ShortMethod.Ascending == ShortSystem 
				   && float.Parse(Scores[j].BestScore) > float.Parse(Scores[k].BestScore)) {					
					Score temp 	= Scores[j];
					Scores[j]	= Scores[k];
					Scores[k]	= temp;										
				}                    
				if(ShortMethod.Descending == ShortSystem 
				   && float.Parse(Scores[j].BestScore) < float.Parse(Scores[k].BestScore)) {					
					Score temp 	= Scores[j];
					Scores[j]	= Scores[k];
					Scores[k]	= temp;										
				}                    
			}
		}        
	}
	
	/// <summary>
	/// Remove the extra scores
	/// </summary>
	/// <param name="maxItemsInList">MaxScores to store Items</param>
	private void RemoveExtraScore(int maxItemsInList)
	{
		if(Scores.Count > maxItemsInList) {
			// Removes everything from index maxItemsInList onward; a max of 0 empties the board.
			Scores.RemoveRange(maxItemsInList, (Scores.Count - maxItemsInList));
		}
	}
}

[Serializable]
public class Score 
{
	[XmlAttribute("Name")]
	public string Name; 
	
	[XmlAttribute("Value")]
	public string BestScore;
	
	public Score () {}
	public Score(string name, string bestScore)
	{
		Name 		= name;
		BestScore 	= bestScore;
	}
}
}
