using UnityEngine;

public class PopupView : MonoBehaviour
{
	public static PopupView popUPScrpt;
	public GameObject RatePopUp;

	void Awake () {
		popUPScrpt = this;
	}

	public void OnRatePopUp ()
	{
		RatePopUp.SetActive (true);
	}

	// The pop-up's rate button: once rated, the pop-up never comes back.
	public void OnRateBtn ()
	{
		Application.OpenURL ("market://details?id=" + Application.identifier);
		PlayerPrefs.SetInt ("rateus", 1);
	}
}
