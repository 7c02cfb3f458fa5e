using UnityEngine;
using SimpleJSON;
using UnityEngine.UI;
using GooglePlayGames;
using UnityEngine.SocialPlatforms;


public class gPlayServicesScrpt : MonoBehaviour
{
	public static gPlayServicesScrpt GplayScrpt;

	// Use this for initialization
	void Start ()
	{
		GplayScrpt = this;
		authenticatelogin ();
	}

	void Update ()
	{
	}

	#region periodicValuesSentTo_gPlayServices
	public void callForAchievmnts (int ch)
	{
		//to show lvl achievmnt
		switch (ch) {
		case 0:
			{
				Social.ReportProgress ("ACHIEVEMENT_ID_LEVEL_1", 100.0f, (bool success) => {	//lvl 1
					return;
				});			
		
			}
			break;
		case 1:
			{
				Social.ReportProgress ("ACHIEVEMENT_ID_LEVEL_2", 100.0f, (bool success) => {    //lvl 2
					return;
				});		
			}
			break;
		case 2:
			{
				Social.ReportProgress ("ACHIEVEMENT_ID_LEVEL_3", 100.0f, (bool success) => {	//lvl 3
					return;
				});		
			}
			break;
		case 3:
			{
				Social.ReportProgress ("ACHIEVEMENT_ID_LEVEL_4", 100.0f, (bool success) => {	//lvl 4
					return;
				});
			}
			break;
		case 4:
			{
				Social.ReportProgress ("ACHIEVEMENT_ID_LEVEL_5", 100.0f, (bool success) => {	//lvl 5
					return;
				});		
			}
			break;
		}
	}

	public void callForScrUpdtn (int scr)
	{
		Social.ReportScore (scr, "LEADERBOARD_ID", (bool success) => {    //for leaderboard
			return;
		});
	}
	#endregion

	#region gplay_services
	public void showLeadrBrd ()
	{
		if (Social.localUser.authenticated) {
			Social.ShowLeaderboardUI ();
		}
		else{
			authenticatelogin();
		}
	}

	void authenticatelogin ()
	{
#if UNITY_ANDROID || UNITY_EDITOR
		PlayGamesPlatform.Activate ();
		Social.localUser.Authenticate ((bool success) => {
			// handle success or failure
			if (success) {
				AndroidDialogAndToastBinding.instance.toastLong ("Login Successfull");
				Debug.Log ("play login success");
			} else {
				AndroidDialogAndToastBinding.instance.toastLong ("Connection Error.Cant Login");
				Debug.Log ("play login failed");
			}
			return;
		});
#endif
	}
	#endregion
}
