/*
 * Tracks play time and sends banded play-time events to an analytics API. Update counts seconds of
 * scaled frame time into the static playerTimer and exposes them in whole seconds through time.
 * The static reporting methods map a seconds value to a band label and register one event, and
 * leaderPlayCount sets playerTimer back to zero after sending.
 */
using UnityEngine;
using System.Collections;
using IxlaVel.Gaming.Engine;

public class FuseBoxxAnalytics : MonoBehaviour
{
    float timer;
    int roundTimer;

    #region Player Timer variable
    public static float playerTimer;
    int playerroundTimer;
    public static int time;
    #endregion

    // Use this for initialization
    void Start()
    {
        timer = 0;
        playerTimer = 0;
    }

    // Update is called once per frame
    void Update()
    {
        // Real time since launch, unaffected by time scale. It is only truncated into roundTimer.
        timer = Time.realtimeSinceStartup;
        roundTimer = (int)timer;

        // Adds scaled frame time, so the count stops while timeScale is 0. Truncation means 59.9
        // seconds reads as 59.
        playerTimer += Time.deltaTime;
        playerroundTimer = (int)playerTimer;
        time = playerroundTimer;
    }

    void OnGUI()
    {
    }

	/// <summary>
	/// The bands are in seconds with inclusive lower and exclusive upper bounds: [0,300),
	/// [300,600), [600,1200), and 1200 or more. For example, 450 is sent as "5-10". A negative time
	/// matches no band and sends nothing.
	/// </summary>
	public static void OverAllPlayTime(int time)
	{
		if(time >= 0 && time < 300)
		{
			Debug.Log("1 to 5 min");
			
			Hashtable OverAll = new Hashtable();
			OverAll.Clear();
			OverAll.Add("Min","1-5");
			
			FuseAPI.RegisterEvent("Overall play time", OverAll);
		}
		else if(time >= 300 && time < 600)
		{
			Debug.Log("5 to 10 min");
			
			Hashtable OverAll1 = new Hashtable();
			OverAll1.Clear();
			OverAll1.Add("Min","5-10");
			
			FuseAPI.RegisterEvent("Overall play time", OverAll1);
		}
		else if(time >= 600 && time < 1200)
		{
			Debug.Log("10 to 20 min");
			
			Hashtable OverAll2 = new Hashtable();
			OverAll2.Clear();
			OverAll2.Add("Min","10-20");
			
			FuseAPI.RegisterEvent("Overall play time", OverAll2);
		}
		else if(time >= 1200)
		{
			Debug.Log("20+ min");
			
			Hashtable OverAll3 = new Hashtable();
			OverAll3.Clear();
			OverAll3.Add("Min","20+");
			
			FuseAPI.RegisterEvent("Overall play time", OverAll3);
		}
	}

#region Leader Play Count time
    /// <summary>
    /// Builds one event with an entry for each of three leaders whose play-time field is positive.
    /// Here the bounds are exclusive below and inclusive above, so exactly 300 lands in the first
    /// band, whereas OverAllPlayTime puts 300 in the second. A time of 0 or less adds no entry for
    /// that leader, but the event is still sent, possibly empty.
    /// </summary>
    public static void leaderPlayCount()
    {

        Hashtable leaderPlayTime = new Hashtable();
        leaderPlayTime.Clear();
        if (_PGS.M_Time > 0 && _PGS.M_Time <= 300)
        {
            leaderPlayTime.Add("Modi", "1-5 min");
        }
        else if (_PGS.M_Time > 300 && _PGS.M_Time <= 600)
        {
            leaderPlayTime.Add("Modi", "5-10 min");
        }
        else if (_PGS.M_Time > 600 && _PGS.M_Time <= 1200)
        {
            leaderPlayTime.Add("Modi", "10-20 min");
        }
        else if (_PGS.M_Time > 1200)
        {
            leaderPlayTime.Add("Modi", "20+ min");
        }


        if (_PGS.R_Time > 0 && _PGS.R_Time <= 300)
        {
            leaderPlayTime.Add("Rahul", "1-5 min");
        }
        else if (_PGS.R_Time > 300 && _PGS.R_Time <= 600)
        {
            leaderPlayTime.Add("Rahul", "5-10 min");
        }
        else if (_PGS.R_Time > 600 && _PGS.R_Time <= 1200)
        {
            leaderPlayTime.Add("Rahul", "10-20 min");
        }
        else if (_PGS.R_Time > 1200)
        {
            leaderPlayTime.Add("Rahul", "20+ min");
        }


        if (_PGS.K_Time > 0 && _PGS.K_Time <= 300)
        {
            leaderPlayTime.Add("Arvind", "1-5 min");
        }
        else if (_PGS.K_Time > 300 && _PGS.K_Time <= 600)
        {
            leaderPlayTime.Add("Arvind", "5-10 min");
        }
        else if (_PGS.K_Time > 600 && _PGS.K_Time <= 1200)
        {
            leaderPlayTime.Add("Arvind", "10-20 min");
        }
        else if (_PGS.K_Time > 1200)
        {
            leaderPlayTime.Add("Arvind", "20+ min");
        }

        FuseAPI.RegisterEvent("Leader Play time", leaderPlayTime);


        // Resets the shared frame-time counter after the report, so the next count starts from
        // zero.
        playerTimer = 0;
    }

    /// <summary>
    /// Sends one event for a single leader name; any other name sends nothing. Within a name, the
    /// last else catches everything not matched above, including negative times, as the
    /// over-20-minute band. The event name differs in case from the one in leaderPlayCount, so the
    /// two are registered as separate strings.
    /// </summary>
    public static void leaderPlayTime(string leaderName, int time)
    {
        if (leaderName == "Modi")
        {
            if (time >= 0 && time < 300)
            {
                Debug.Log("1 to 5 min");

                Hashtable leaderPlayTime = new Hashtable();
                leaderPlayTime.Clear();
                leaderPlayTime.Add("1 to 5 Min", "Modi");

                FuseAPI.RegisterEvent("Leader play time", leaderPlayTime);

            }
            else if (time >= 300 && time < 600)
            {
                Debug.Log("5 to 10 min");

                Hashtable leaderPlayTime = new Hashtable();
                leaderPlayTime.Clear();
                leaderPlayTime.Add("5 to 10 Min", "Modi");

                FuseAPI.RegisterEvent("Leader play time", leaderPlayTime);
            }
            else if (time >= 600 && time < 1200)
            {
                Debug.Log("10 to 20 min");

                Hashtable leaderPlayTime = new Hashtable();
                leaderPlayTime.Clear();
                leaderPlayTime.Add("10 to 20 Min", "Modi");

                FuseAPI.RegisterEvent("Leader play time", leaderPlayTime);
            }
            else
            {
                Debug.Log("20+ min");

                Hashtable leaderPlayTime = new Hashtable();
                leaderPlayTime.Clear();
                leaderPlayTime.Add("More than 20 min", "Modi");

                FuseAPI.RegisterEvent("Leader play time", leaderPlayTime);
            }
        }
        else if (leaderName == "RG")
        {
            if (time >= 0 && time < 300)
            {
                Debug.Log("1 to 5 min");

                Hashtable leaderPlayTime = new Hashtable();
                leaderPlayTime.Clear();
                leaderPlayTime.Add("1 to 5 Min", "RG");

                FuseAPI.RegisterEvent("Leader play time", leaderPlayTime);
            }
            else if (time >= 300 && time < 600)
            {
                Debug.Log("5 to 10 min");

                Hashtable leaderPlayTime = new Hashtable();
                leaderPlayTime.Clear();
                leaderPlayTime.Add("5 to 10 Min", "RG");

                FuseAPI.RegisterEvent("Leader play time", leaderPlayTime);
            }
            else if (time >= 600 && time < 1200)
            {
                Debug.Log("10 to 20 min");

                Hashtable leaderPlayTime = new Hashtable();
                leaderPlayTime.Clear();
                leaderPlayTime.Add("10 to 20 Min", "RG");

                FuseAPI.RegisterEvent("Leader play time", leaderPlayTime);
            }
            else
            {
                Debug.Log("20+ min");

                Hashtable leaderPlayTime = new Hashtable();
                leaderPlayTime.Clear();
                leaderPlayTime.Add("More than 20 min", "RG");

                FuseAPI.RegisterEvent("Leader play time", leaderPlayTime);
            }
        }
        else if (leaderName == "AK")
        {
            if (time >= 0 && time < 300)
            {
                Debug.Log("1 to 5 min");

                Hashtable leaderPlayTime = new Hashtable();
                leaderPlayTime.Clear();
                leaderPlayTime.Add("1 to 5 Min", "AK");

                FuseAPI.RegisterEvent("Leader play time", leaderPlayTime);
            }
            else if (time >= 300 && time < 600)
            {
                Debug.Log("5 to 10 min");

                Hashtable leaderPlayTime = new Hashtable();
                leaderPlayTime.Clear();
                leaderPlayTime.Add("5 to 10 Min", "AK");

                FuseAPI.RegisterEvent("Leader play time", leaderPlayTime);
            }
            else if (time >= 600 && time < 1200)
            {
                Debug.Log("10 to 20 min");

                Hashtable leaderPlayTime = new Hashtable();
                leaderPlayTime.Clear();
                leaderPlayTime.Add("10 to 20 Min", "AK");

                FuseAPI.RegisterEvent("Leader play time", leaderPlayTime);
            }
            else
            {
                Debug.Log("20+ min");

                Hashtable leaderPlayTime = new Hashtable();
                leaderPlayTime.Clear();
                leaderPlayTime.Add("More than 20 min", "AK");

                FuseAPI.RegisterEvent("Leader play time", leaderPlayTime);
            }
        }
    }
#endregion
}
