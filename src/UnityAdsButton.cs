/*
 * Shows a Unity Ads ad; Awake publishes the instance in a static field.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class UnityAdsButton : MonoBehaviour
{
	public static UnityAdsButton unityads_scrpt;

	void Awake () {
		unityads_scrpt = this;
	}

	public void Show_SimpleUnityAd (int type)
	{
		Advertisement.Show ();
	}
}
