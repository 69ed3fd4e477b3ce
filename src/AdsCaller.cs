/*
 * Forwards ad and store-link requests. The ad methods broadcast a message, by name, to a scene
 * object that is also found by name. The link methods open a URL that is stored in PlayerPrefs,
 * chosen by the saved "appstore" value.
 */
using UnityEngine;
using Tapjoy;

public class AdsCaller : MonoBehaviour {

	public void ShowChartBoost (){
		
		
		GameObject.Find("ChartboostPersistentObject").BroadcastMessage("ShowChartboostAd");
		
	}

	public void ShowChartBoostOnExit (){

		Debug.Log ("exit game tapped");
		GameObject.Find("ChartboostPersistentObject").BroadcastMessage("ShowChartboostAd_invoked");
		// The two-second delay lets the exit ad start before ExitGameNow quits the application.
		Invoke("ExitGameNow",2f);
		
	}

	private void ExitGameNow (){

		Debug.Log ("Exiting the game");
		Application.Quit();
		
	}

	public void ShowAppLovin (){
		
		
		GameObject.Find("ApplovinPersistentObject").BroadcastMessage("ShowAd");
		
	}

	public void MoreGame (){

		// "appstore" is read again for each branch. Any value other than google, amazon or ios
		// only logs that value and opens nothing.
		if (PlayerPrefs.GetString ("appstore") == "google") {

			Application.OpenURL(PlayerPrefs.GetString("moreGamesPage_googlePlay"));

		} else if(PlayerPrefs.GetString ("appstore") == "amazon"){

			Application.OpenURL(PlayerPrefs.GetString("moreGamesPage_amazon"));

		} else if(PlayerPrefs.GetString ("appstore") == "ios"){

			Application.OpenURL(PlayerPrefs.GetString("moreGamesPage_ios"));

		} else {
			
			Debug.Log(PlayerPrefs.GetString ("appstore"));

		}
		
	}

	public void RateGame(){
		
		if (PlayerPrefs.GetString ("appstore") == "google") {
			
			Application.OpenURL(PlayerPrefs.GetString("rateGameLink_googlePlay"));
			
		} else if(PlayerPrefs.GetString ("appstore") == "amazon"){
			
			Application.OpenURL(PlayerPrefs.GetString("rateGameLink_amazon"));
			
		} else if(PlayerPrefs.GetString ("appstore") == "ios"){
			
			Application.OpenURL(PlayerPrefs.GetString("rateGameLink_ios"));
			
		} else {
			
			Debug.Log(PlayerPrefs.GetString ("appstore"));
			
		}
		
	}

}
