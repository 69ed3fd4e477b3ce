// Stand-ins for the ad services' persistent objects ("ChartboostPersistentObject", "ApplovinPersistentObject"):
// no ad network is reached; each only prints that an ad was asked for. Like the real ones they keep themselves
// across scene loads.
using UnityEngine;

public class ChartboostAds : MonoBehaviour {

	void Start () {
		DontDestroyOnLoad(gameObject);
	}

	void ShowChartboostAd () {
		Debug.Log("[ad] chartboost");
	}

	void ShowChartboostAd_invoked () {
		Debug.Log("[ad] chartboost");
	}
}

public class ApplovinAds : MonoBehaviour {

	void Start () {
		DontDestroyOnLoad(gameObject);
	}

	void ShowAd () {
		Debug.Log("[ad] applovin");
	}
}
