using UnityEngine;
using System.Collections;
using GooglePlayGames;
using System.Collections.Generic;
using IxlaVel.Gaming.Engine;

public class CharacterSelect : MonoBehaviour {

	public GameObject go_Modi;
	public GameObject go_Rahul;
	public GameObject go_Arvind;
	public GameObject go_JayLalitha;
	public GameObject go_Mamta;
	public GameObject go_Nitish;
	public GameObject go_Mulayam;

	public GameObject light_Modi;
	public GameObject light_Rahul;
	public GameObject light_Arvind;
	public GameObject light_JayLalitha;
	public GameObject light_Mamta;
	public GameObject light_Nitish;
	public GameObject light_Mulayam;

	public Material red_Light;

	public GameObject LeaderBoardPrefab;
	public GameObject developerInfoObject;
	bool isLeaderBoardActive = false;
	bool CanTouch;
	GameObject leaderboardObj;
	void Start () 
	{
		NotificationCentre.AddObserver(this,"Sharing");
		NotificationCentre.AddObserver(this,"OpenLeaderBoardGlobal");
		NotificationCentre.AddObserver(this,"CloseLeaderBoard");
		developerInfoObject.SetActive(false);
		Invoke("EnableTouch", 1);
#if	UNITY_ANDROID
		AdMobAndroid.createBanner(AdMobAndroidAd.smartBanner, AdMobAdPlacement.BottomCenter);
		AdMobAndroid.hideBanner (true);
#endif
	}

	void EnableTouch()
	{
		CanTouch = true;
	}
	void Update () 
	{
#if	UNITY_ANDROID
		AdMobAndroid.hideBanner (true);
#endif
		if(CanTouch == false)
			return;
		if(!isLeaderBoardActive)
		{
			if(Input.GetKeyDown(KeyCode.Escape))
			{
				Application.Quit();
			}
		}
		else
		{
			if(Input.GetKeyDown(KeyCode.Escape))
			{
				CloseLeaderBoard();
			}
		}

		if (Input.GetMouseButtonDown(0))
		{
			Ray r = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;
			if (Physics.Raycast(r, out hit))
			{
				if(hit.collider.tag=="developerInfo")
				{
					GameEngine.CurrentLayer = "Dev";
					developerInfoObject.SetActive(true);
				}
				else if(hit.collider.tag=="CloseDeveloperInfo")
				{
					GameEngine.CurrentLayer = "Base";
					developerInfoObject.SetActive(false);
				}
				else if(hit.collider.tag=="SuppoortClicked")
				{
		 			EtceteraAndroid.showEmailComposer ("support@studio.example", "Red Sputter support", string.Empty, false);
				}
				else if(hit.collider.tag=="garvizoclick")
				{
					Application.OpenURL("http://www.studio.example");
				}
				else
					ChangeMatColor(hit.collider);
			}	
		}
	}
	
	void ChangeMatColor(Collider col)
	{
		if(GameEngine.CurrentLayer != "Base")
			return;
		if(isLeaderBoardActive == true)
			return;
		
		Hashtable data = new Hashtable();
		switch(col.tag)
		{
		case "Modi":
			go_Modi.renderer.material.color = Color.grey;
			go_Rahul.renderer.material.color = Color.white;
			go_Arvind.renderer.material.color = Color.white;
			go_JayLalitha.renderer.material.color = Color.white;
			go_Mamta.renderer.material.color = Color.white;
			go_Nitish.renderer.material.color = Color.white;
			go_Mulayam.renderer.material.color = Color.white;

			PlayerPrefs.SetString("Player","Modi");
			light_Modi.renderer.material = red_Light;

			data.Clear();
			data.Add("Leader","Modi");
			FuseAPI.RegisterEvent("LeaderWise Play Count",data);
			break;
		case "Arvind":
			go_Modi.renderer.material.color = Color.white;
			go_Rahul.renderer.material.color = Color.white;
			go_Arvind.renderer.material.color = Color.green;
			go_JayLalitha.renderer.material.color = Color.white;
			go_Mamta.renderer.material.color = Color.white;
			go_Nitish.renderer.material.color = Color.white;
			go_Mulayam.renderer.material.color = Color.white;

			PlayerPrefs.SetString("Player","Arvind");
			light_Arvind.renderer.material = red_Light;
			
			data.Clear();
			data.Add("Leader","Arvind");
			FuseAPI.RegisterEvent("LeaderWise Play Count",data);
			break;
		case "Rahul":
			data.Clear();
			data.Add("Leader","Rahul");
			FuseAPI.RegisterEvent("LeaderWise Play Count",data);

			go_Modi.renderer.material.color = Color.white;
			go_Rahul.renderer.material.color = Color.green;
			go_Arvind.renderer.material.color = Color.white;
			go_JayLalitha.renderer.material.color = Color.white;
			go_Mamta.renderer.material.color = Color.white;
			go_Nitish.renderer.material.color = Color.white;
			go_Mulayam.renderer.material.color = Color.white;
		
			PlayerPrefs.SetString("Player","Rahul");
			light_Rahul.renderer.material = red_Light;
			break;
		case "JayLalitha":
			data.Clear();
			data.Add("Leader","JayLalitha");
			FuseAPI.RegisterEvent("LeaderWise Play Count",data);

			go_Modi.renderer.material.color = Color.white;
			go_Rahul.renderer.material.color = Color.white;
			go_Arvind.renderer.material.color = Color.white;
			go_JayLalitha.renderer.material.color = Color.green;
			go_Mamta.renderer.material.color = Color.white;
			go_Nitish.renderer.material.color = Color.white;
			go_Mulayam.renderer.material.color = Color.white;

			PlayerPrefs.SetString("Player","JayLalitha");
			light_JayLalitha.renderer.material = red_Light;
			break;
		case "Mamta":
			data.Clear();
			data.Add("Leader","Mamta");
			FuseAPI.RegisterEvent("LeaderWise Play Count",data);

			go_Modi.renderer.material.color = Color.white;
			go_Rahul.renderer.material.color = Color.white;
			go_Arvind.renderer.material.color = Color.white;
			go_JayLalitha.renderer.material.color = Color.white;
			go_Mamta.renderer.material.color = Color.green;
			go_Nitish.renderer.material.color = Color.white;
			go_Mulayam.renderer.material.color = Color.white;

			PlayerPrefs.SetString("Player","Mamta");
			light_Mamta.renderer.material = red_Light;
			break;
		case "Nitish":

			data.Clear();
			data.Add("Leader","Nitish");
			FuseAPI.RegisterEvent("LeaderWise Play Count",data);

			go_Modi.renderer.material.color = Color.white;
			go_Rahul.renderer.material.color = Color.white;
			go_Arvind.renderer.material.color = Color.white;
			go_JayLalitha.renderer.material.color = Color.white;
			go_Mamta.renderer.material.color = Color.white;
			go_Nitish.renderer.material.color = Color.green;
			go_Mulayam.renderer.material.color = Color.white;

			PlayerPrefs.SetString("Player","Nitish");
			light_Nitish.renderer.material = red_Light;
			break;
		case "Mulayam":
			data.Clear();
			data.Add("Leader","Mulayam");
			FuseAPI.RegisterEvent("LeaderWise Play Count",data);

			go_Modi.renderer.material.color = Color.white;
			go_Rahul.renderer.material.color = Color.white;
			go_Arvind.renderer.material.color = Color.white;
			go_JayLalitha.renderer.material.color = Color.white;
			go_Mamta.renderer.material.color = Color.white;
			go_Nitish.renderer.material.color = Color.white;
			go_Mulayam.renderer.material.color = Color.green;

			PlayerPrefs.SetString("Player","Mulayam");
			light_Mulayam.renderer.material = red_Light;
			break;
		default:
			return;
		}
		StartCoroutine(StartLevel());
	}
	
	IEnumerator StartLevel()
	{
		yield return new WaitForSeconds(0.5f);
		Application.LoadLevel("GamePlay");
	}

	void OpenLeaderBoardGlobal()
	{
		isLeaderBoardActive = true;
		leaderboardObj = Instantiate(LeaderBoardPrefab) as GameObject;
	}

	void CloseLeaderBoard()
	{
		isLeaderBoardActive = false;
		Destroy(leaderboardObj);
	}

	void Sharing()
	{
		_PGS.NativeSharingOnAndroid("Vote for your favourite PM Candidate", "Whilst others cast a single vote, the leaders collect zillions. Play the game and be a part of the revolution. http://bit.ly/1n0Xkix","Share with friends");

		Hashtable data = new Hashtable();
		data.Add("post","NativeSharingOpened");
		FuseAPI.RegisterEvent("ShareData",data);
	}
}
