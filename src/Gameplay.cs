/*
 * Runs the logo-quiz screen: loads a level's ten logo images, checks typed answers against the
 * answer table, and on a first solve awards points, counts the solve and may open the next level.
 * Progress lives in Levelinfo's LvlInfoObject, indexed by level key: [0] is the flag set to "1"
 * when a level opens, [1..10] are per-logo solved flags, [11] is the solved count, [12] is points
 * per logo, and [13] is the count needed to open the next level. The current level is kept both in
 * levelSelected and in the PlayerPrefs key "lvlselected"; the current logo index is read from
 * "qstnslctd". gameplaystart must run before any answer check, because the lookups use
 * levelSelected as their key. Focus changes keep a saved timestamp that decides when a free-hint
 * popup appears.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.IO;

public class Gameplay : MonoBehaviour
{

	/// <summary>
	/// Set to this instance in Start, so it stays null until Start has run.
	/// </summary>
	public static Gameplay gmeplyscrpt;
	private Sprite [] SelectedLevelLogos;
	/// <summary>
	/// LoadImages writes indices 0 to 9, so this array needs at least ten buttons.
	/// </summary>
	public Button [] EachLogoBtns; 
	public Image LogoShow;

	public Text EnterAnswerText,WrongAnswerText;
	public InputField AnswerField;
	[HideInInspector]
	public int levelSelected;
	public Text Answer_wnpnl,Points_wnpnl;
	public Button prev_wnpnl,next_wnpnl;
	public Image prevlogo_wnpnl,nextlogo_wnpnl;
	/// <summary>
	/// Indexed 0 to 9 against solved flags [1..10] of the current level.
	/// </summary>
	public GameObject[] compltdTag_array;
	[HideInInspector]
	public int total_points;
	[HideInInspector]
	public int total_hints;
	public Text TotlPnt_text;
	public Text TotlHint_text;
	public Text HintCount_inappPanel;

	private DateTime currentDate;
	private DateTime oldDate;

	public GameObject LoadingImg;
	public GameObject SolvedTag;

	void Awake () {
	    
	}

	/// <summary>
	/// Restores the hint and point counters from PlayerPrefs and runs Timdiff once, so a long
	/// absence before launch can also trigger the free-hint popup.
	/// </summary>
	void Start () {
		gmeplyscrpt = this;
		total_hints = PlayerPrefs.GetInt ("totalhints");
		TotlHint_text.text = HintCount_inappPanel.text  = total_hints.ToString ();
			
		Timdiff ();

		// Hides the native text box shown above the on-screen keyboard; Update sets it again each
		// frame the field has focus.
		TouchScreenKeyboard.hideInput = true;
		total_points = PlayerPrefs.GetInt ("totalpts");
		TotlPnt_text.text = total_points.ToString ();
	}

	void Update () {
		if (AnswerField.isFocused) {
			TouchScreenKeyboard.hideInput = true;
		}
	}
		
	#region GamePlayButtons_Actions

	/// <summary>
	/// Only type 0, submitting an answer, does anything; any other value falls through to an empty
	/// default.
	/// </summary>
	public void gameplaybtnactions(int type)
	{
		switch (type) {
		case 0:
			{
				// Reloaded first so the award below builds on the stored total rather than a stale
				// copy.
				total_points = PlayerPrefs.GetInt ("totalpts");
				// An empty answer shows the wrong-answer message without touching progress.
				if (AnswerField.text == string.Empty) {
					print ("hh");
					EnterAnswerText.gameObject.SetActive (false);
					WrongAnswerText.gameObject.SetActive (true);
					AudioController.audioScrpt.audioFn (0);
					StartCoroutine ("waitfn", 0);
				} else {
					print ("df");	

					print (Levelinfo.LevlInfoScrpt.AnswerObject [ "" + levelSelected + "" ] [0][PlayerPrefs.GetInt ("qstnslctd")].Value);

					// Player input and the stored answer below both lose hyphens, commas,
					// semicolons, periods, underscores, colons, apostrophes and all whitespace.
					// The comparison then ignores case, so "coca-cola" and "Coca Cola" both
					// become "cocacola".
					AnswerField.text = Regex.Replace(AnswerField.text, @"[-,;._:'\s]", "");

					string answerString = Levelinfo.LevlInfoScrpt.AnswerObject [ "" + levelSelected + "" ] [0][PlayerPrefs.GetInt ("qstnslctd")].Value;
					answerString = Regex.Replace(answerString, @"[-,;._:'\s]", "");
					print (AnswerField.text);
					print (answerString);
					if (AnswerField.text.ToLower () == answerString.ToLower ()) {
						print ("correct");
						AudioController.audioScrpt.audioFn (1);
						ButtonClickActions.ButnClckActnScrpt.makeactive_prev_nextBtns (false);
						StartCoroutine ("thumbnailSettng_wnpanl");
						AnswerField.text = string.Empty;
						Answer_wnpnl.text = Levelinfo.LevlInfoScrpt.AnswerObject [ "" + levelSelected + "" ] [0][PlayerPrefs.GetInt ("qstnslctd")].Value;
						SolvedTag.SetActive(true);
						// The solved flag for logo q sits at q + 1, so logo 3 uses [4]; "0" means
						// this is the first solve, and only then are points added.
						if (Levelinfo.LevlInfoScrpt.LvlInfoObject [ "" + levelSelected + "" ] [PlayerPrefs.GetInt ("qstnslctd") + 1].Value == "0") {
							Points_wnpnl.gameObject.SetActive (true);
							Points_wnpnl.text = "Points  +" + Levelinfo.LevlInfoScrpt.LvlInfoObject [ "" + levelSelected + "" ] [12].Value;
							total_points = total_points + Levelinfo.LevlInfoScrpt.LvlInfoObject [ "" + levelSelected + "" ] [12].AsInt;
							gPlayServicesScrpt.GplayScrpt.callForScrUpdtn (total_points);

							Levelinfo.LevlInfoScrpt.LvlInfoObject [ "" + levelSelected + "" ] [PlayerPrefs.GetInt ("qstnslctd") + 1] = "1";

							// The count is stored as a string, so it is read with AsInt, increased
							// and written back as text.
							Levelinfo.LevlInfoScrpt.LvlInfoObject [ "" + levelSelected + "" ] [11] = (Levelinfo.LevlInfoScrpt.LvlInfoObject [ "" + levelSelected + "" ] [11].AsInt + 1).ToString ();
							// Worked case: if [13] is 6 and this solve makes [11] equal to 6 while
							// the next level's [0] is still 0, the next level gets "1" and the
							// level-up coroutine starts; otherwise an ad is shown.
							if (Levelinfo.LevlInfoScrpt.LvlInfoObject ["" + (levelSelected + 1) + ""] [0].AsInt == 0) {
								if (Levelinfo.LevlInfoScrpt.LvlInfoObject [ "" + levelSelected + "" ] [11].AsInt >= Levelinfo.LevlInfoScrpt.LvlInfoObject [ "" + levelSelected + "" ] [13].AsInt) {
									Levelinfo.LevlInfoScrpt.LvlInfoObject ["" + (levelSelected + 1) + ""] [0] = "1";
									
									StartCoroutine ("levelUP_wait",levelSelected);
								} else {
									UnityAdsButton.unityads_scrpt.Show_SimpleUnityAd (0);

								}
							} else {
								UnityAdsButton.unityads_scrpt.Show_SimpleUnityAd (0);

							}
							// The whole updated table is written to "LvlInfo" before
							// FnForParsingLvlInfo is called.
							PlayerPrefs.SetString ("LvlInfo", Levelinfo.LevlInfoScrpt.LvlInfoObject.ToString ());
							Levelinfo.LevlInfoScrpt.FnForParsingLvlInfo ();
						
						} else {
							Points_wnpnl.gameObject.SetActive (false);

						}
						// Saved on every correct answer, including repeat solves where the total
						// did not change.
						PlayerPrefs.SetInt ("totalpts", total_points);
						PlayerPrefs.Save ();
						facebookManager.Instance.SetScore ();
						TotlPnt_text.text = total_points.ToString ();
						ButtonClickActions.ButnClckActnScrpt.WinPanel.SetActive (true);
						// While "rateus" is 0, every correct answer adds one to "rateuscount";
						// when it reaches 15 the rating popup opens and the count goes back to 0.
						if (PlayerPrefs.GetInt ("rateus") == 0) {//just to rateus pop
							PlayerPrefs.SetInt ("rateuscount", PlayerPrefs.GetInt ("rateuscount") + 1);
							if (PlayerPrefs.GetInt ("rateuscount") == 15 && PlayerPrefs.GetInt ("rateus") == 0) {
								PopupView.popUPScrpt.OnRatePopUp ();
								PlayerPrefs.SetInt ("rateuscount", 0);
							}
						}
					} else {
						EnterAnswerText.gameObject.SetActive (false);
						WrongAnswerText.gameObject.SetActive (true);
						AudioController.audioScrpt.audioFn (0);
						AnswerField.text = string.Empty;
						StartCoroutine ("waitfn", 0);
					}
				}
			}
			break;
		default:
			{

			}
			break;
		}
	}

	/// <summary>
	/// Started by name through StartCoroutine(string), so renaming this method breaks the call with
	/// no compile error; after 1.5 seconds it swaps the wrong-answer text back to the prompt.
	/// </summary>
	IEnumerator waitfn(int type)
	{
		switch (type) {
		case 0:
			{
				yield return new WaitForSeconds (1.5f);
				WrongAnswerText.gameObject.SetActive (false);
				EnterAnswerText.gameObject.SetActive (true);
			}
			break;
		default:
			{

			}
			break;
		}

	}

	/// <summary>
	/// Builds the logo path from the PlayerPrefs keys, not from levelSelected: on mobile a jar:file
	/// URL into the APK's assets folder, elsewhere a file URL under StreamingAssets.
	/// LoadImageIntoTexture resizes the 1024 placeholder to the real image, so the sprite rect uses
	/// the loaded size.
	/// </summary>
	public IEnumerator logosetting ()
	{
		string fullFilename;
		if (Application.isMobilePlatform) {
			fullFilename = "jar:file://" + Application.dataPath + "!/assets/Logos/" + PlayerPrefs.GetInt ("lvlselected") + "/" + PlayerPrefs.GetInt ("qstnslctd") + ".png";
		} else {
			fullFilename = "file:///" + Application.streamingAssetsPath + "/Logos/" + PlayerPrefs.GetInt ("lvlselected") + "/" + PlayerPrefs.GetInt ("qstnslctd") + ".png";
		}
		WWW wwf = new WWW (fullFilename);
		yield return wwf;
		Texture2D texTmp = new Texture2D (1024, 1024, TextureFormat.RGB24, false);
		wwf.LoadImageIntoTexture (texTmp);
		Sprite tstsprte = Sprite.Create (texTmp, new Rect (0, 0, texTmp.width, texTmp.height), new Vector2 (0.5f, 0.5f));
		LogoShow.sprite = tstsprte;
	}
		
	/// <summary>
	/// Loads the thumbnails of the neighbouring logos for the win panel; the previous one only
	/// exists above index 0 and the next only below 9, matching ten logos per level. The next load
	/// waits for the previous one to finish.
	/// </summary>
	public IEnumerator thumbnailSettng_wnpanl ()
	{
		if (PlayerPrefs.GetInt ("qstnslctd") > 0) {
			prev_wnpnl.gameObject.SetActive (true);
			string fullFilename;
			if (Application.isMobilePlatform) {
				fullFilename = "jar:file://" + Application.dataPath + "!/assets/Logos/" + PlayerPrefs.GetInt ("lvlselected") + "/" + (PlayerPrefs.GetInt ("qstnslctd") - 1) + ".png";
			} else {
				fullFilename = "file:///" + Application.streamingAssetsPath + "/Logos/" + PlayerPrefs.GetInt ("lvlselected") + "/" + (PlayerPrefs.GetInt ("qstnslctd") - 1) + ".png";
			}
			WWW prv_wwf = new WWW (fullFilename);
			yield return prv_wwf;
			Texture2D prv_texTmp = new Texture2D (1024, 1024, TextureFormat.RGB24, false);
			prv_wwf.LoadImageIntoTexture (prv_texTmp);
			Sprite prv_tstsprte = Sprite.Create (prv_texTmp, new Rect (0, 0, prv_texTmp.width, prv_texTmp.height), new Vector2 (0.5f, 0.5f));
			prevlogo_wnpnl.sprite = prv_tstsprte;
		} else {
			prev_wnpnl.gameObject.SetActive (false);
		}
		if (PlayerPrefs.GetInt ("qstnslctd") < 9) {
			next_wnpnl.gameObject.SetActive (true);
			string fullFilename;
			if (Application.isMobilePlatform) {
				fullFilename = "jar:file://" + Application.dataPath + "!/assets/Logos/" + PlayerPrefs.GetInt ("lvlselected") + "/" + (PlayerPrefs.GetInt ("qstnslctd") + 1) + ".png";
			} else {
				fullFilename = "file:///" + Application.streamingAssetsPath + "/Logos/" + PlayerPrefs.GetInt ("lvlselected") + "/" + (PlayerPrefs.GetInt ("qstnslctd") + 1) + ".png";
			}
			WWW nxt_wwf = new WWW (fullFilename);
			yield return nxt_wwf;
			print ("comingg");
			Texture2D nxt_texTmp = new Texture2D (1024, 1024, TextureFormat.RGB24, false);
			nxt_wwf.LoadImageIntoTexture (nxt_texTmp);
			Sprite nxt_tstsprte = Sprite.Create (nxt_texTmp, new Rect (0, 0, nxt_texTmp.width, nxt_texTmp.height), new Vector2 (0.5f, 0.5f));
			nextlogo_wnpnl.sprite = nxt_tstsprte;
		} else {
			next_wnpnl.gameObject.SetActive (false);
		}
	}
		
	#endregion
		
	#region  levelstart
	/// <summary>
	/// Storing the level in both the field and "lvlselected" keeps the answer lookups and the
	/// image-path builders pointing at the same level.
	/// </summary>
	public void gameplaystart (int lvlslctd)
	{
		levelSelected = lvlslctd;
		PlayerPrefs.SetInt ("lvlselected", lvlslctd);

		StartCoroutine ("LoadImages", levelSelected);
	}

	/// <summary>
	/// Loads the ten logos one after another, showing the loading image until the last one is set,
	/// and updates each logo's completed tag from its solved flag.
	/// </summary>
	IEnumerator LoadImages (int lvl)
	{
		LoadingImg.SetActive(true);
		for (int i = 0; i < 10; i++) {
			if (Levelinfo.LevlInfoScrpt.LvlInfoObject ["" + lvl + ""] [i + 1].AsInt == 1) {
				compltdTag_array [i].SetActive (true);
			} else {
				compltdTag_array [i].SetActive (false);
			}
			string fullFilename;
			if (Application.isMobilePlatform) {
				fullFilename = "jar:file://" + Application.dataPath + "!/assets/Logos/" + lvl + "/" + i + ".png";
			} else {
				fullFilename = "file:///" + Application.streamingAssetsPath + "/Logos/" + lvl + "/" + i + ".png";
			}

			WWW www = new WWW (fullFilename);
			yield return www;
			Texture2D texTmp = new Texture2D (1024, 1024, TextureFormat.RGB24, false);
			www.LoadImageIntoTexture (texTmp);
			Sprite tstsprte = Sprite.Create (texTmp, new Rect (0, 0, texTmp.width, texTmp.height), new Vector2 (0.5f, 0.5f));
			EachLogoBtns [i].image.sprite = tstsprte;
		}
		LoadingImg.SetActive(false);
	}


	/// <summary>
	/// Refreshes only the completed tags from flags [1..10], without reloading images.
	/// </summary>
	public void cmpldTagSetting_lvldetlpage_Fn ()
	{
		for (int a = 0; a < 10; a++) {
			if (Levelinfo.LevlInfoScrpt.LvlInfoObject [ "" + levelSelected + "" ] [a + 1].AsInt == 1) {
				compltdTag_array [a].SetActive (true);
			} else {
				compltdTag_array [a].SetActive (false);
			}
		}
	}

	/// <summary>
	/// Receives the level just finished, waits two seconds, shows the level-up panel, and reports
	/// an achievement only for levels 1, 29, 49, 74 and 99, mapped to indices 0 to 4.
	/// </summary>
	IEnumerator levelUP_wait (int lvl)
	{

		yield return new WaitForSeconds (2);
		ButtonClickActions.ButnClckActnScrpt.LevelUpPanel.SetActive (true);
		AudioController.audioScrpt.audioFn (2);

		switch (lvl) {
		case 1:
			{
				gPlayServicesScrpt.GplayScrpt.callForAchievmnts (0);
			}
			break;
		case 29:
			{
				gPlayServicesScrpt.GplayScrpt.callForAchievmnts (1);
			}
			break;
		case 49:
			{
				gPlayServicesScrpt.GplayScrpt.callForAchievmnts (2);
			}
			break;
		case 74:
			{
				gPlayServicesScrpt.GplayScrpt.callForAchievmnts (3);
			}
			break;
		case 99:
			{
				gPlayServicesScrpt.GplayScrpt.callForAchievmnts (4);
			}
			break;
		}

	}

	#endregion


	#region solveit button
	/// <summary>
	/// Reveals the answer without typing and awards progress the same way as a correct answer, but
	/// total_points is not reloaded from PlayerPrefs first and SolvedTag is not shown.
	/// </summary>
	public void solveit_Fn ()
	{
		ButtonClickActions.ButnClckActnScrpt.makeactive_prev_nextBtns (false);
		StartCoroutine ("thumbnailSettng_wnpanl");
		AnswerField.text = string.Empty;
		Answer_wnpnl.text = Levelinfo.LevlInfoScrpt.AnswerObject [ "" + levelSelected + "" ] [0][PlayerPrefs.GetInt ("qstnslctd")].Value;
		Points_wnpnl.text = "Points  +" + Levelinfo.LevlInfoScrpt.LvlInfoObject [ "" + levelSelected + "" ] [12].Value;
		// Must be evaluated before the solved flag is set to "1" below; otherwise the points label
		// would always be hidden.
		Points_wnpnl.gameObject.SetActive (Levelinfo.LevlInfoScrpt.LvlInfoObject [ "" + levelSelected + "" ] [PlayerPrefs.GetInt ("qstnslctd") + 1].Value == "0");
		ButtonClickActions.ButnClckActnScrpt.WinPanel.SetActive (true);
		AudioController.audioScrpt.audioFn (1);
		// As on the answer path, points are only added, and shown, the first time a logo is solved.
		if (Levelinfo.LevlInfoScrpt.LvlInfoObject [ "" + levelSelected + "" ] [PlayerPrefs.GetInt ("qstnslctd") + 1].Value == "0") {
			total_points = total_points + Levelinfo.LevlInfoScrpt.LvlInfoObject [ "" + levelSelected + "" ] [12].AsInt;
			PlayerPrefs.SetInt ("totalpts", total_points);
			facebookManager.Instance.SetScore ();
			PlayerPrefs.Save ();
			gPlayServicesScrpt.GplayScrpt.callForScrUpdtn (total_points);
			TotlPnt_text.text = total_points.ToString ();
			Levelinfo.LevlInfoScrpt.LvlInfoObject [ "" + levelSelected + "" ] [PlayerPrefs.GetInt ("qstnslctd") + 1] = "1";

			Levelinfo.LevlInfoScrpt.LvlInfoObject [ "" + levelSelected + "" ] [11] =  (Levelinfo.LevlInfoScrpt.LvlInfoObject [ "" + levelSelected + "" ] [11].AsInt + 1).ToString ();

			if (Levelinfo.LevlInfoScrpt.LvlInfoObject ["" + (levelSelected + 1) + ""] [0].AsInt == 0) {
				// The threshold is the level's own [13], as on the answer path.
				if (Levelinfo.LevlInfoScrpt.LvlInfoObject [ "" + levelSelected + "" ] [11].AsInt >= Levelinfo.LevlInfoScrpt.LvlInfoObject [ "" + levelSelected + "" ] [13].AsInt) {
					Levelinfo.LevlInfoScrpt.LvlInfoObject ["" + (levelSelected + 1) + ""] [0] = "1";
					
					StartCoroutine ("levelUP_wait",levelSelected);
				} else {
					UnityAdsButton.unityads_scrpt.Show_SimpleUnityAd (0);

				}
			} else {
				UnityAdsButton.unityads_scrpt.Show_SimpleUnityAd (0);

			}
			PlayerPrefs.SetString ("LvlInfo", Levelinfo.LevlInfoScrpt.LvlInfoObject.ToString ());
			Levelinfo.LevlInfoScrpt.FnForParsingLvlInfo ();
		}
		if (PlayerPrefs.GetInt ("rateus") == 0) {//just to rateus pop
			PlayerPrefs.SetInt ("rateuscount", PlayerPrefs.GetInt ("rateuscount") + 1);
			if (PlayerPrefs.GetInt ("rateuscount") == 15 && PlayerPrefs.GetInt ("rateus") == 0) {
				PopupView.popUPScrpt.OnRatePopUp ();
				PlayerPrefs.SetInt ("rateuscount", 0);
			}
		}
	}
	#endregion
		
	/// <summary>
	/// On losing focus it schedules notification id 1 for 43200 seconds (12 hours) later and saves
	/// the current time as a binary long in "sysString"; on regaining focus it checks the elapsed
	/// time and cancels the notification if one was marked as scheduled.
	/// </summary>
	private void OnApplicationFocus(bool focusStatus) {
		if (!focusStatus) {
			LocalNotification.SendNotification (1, 43200, "Free Hint For You", "Hi Come Back And Collect Your Free Hints", new Color32 (0xff, 0x44, 0x44, 255),true,true,true,"",LocalNotification.NotificationExecuteMode.Inexact);
			PlayerPrefs.SetInt ("localnotfcn", 1);
			PlayerPrefs.SetString("sysString", System.DateTime.Now.ToBinary().ToString());
		}
		else{
			Timdiff();
			if (PlayerPrefs.GetInt ("localnotfcn") == 1) {
				LocalNotification.CancelNotification (1);
				PlayerPrefs.SetInt ("localnotfcn", 0);
			}
		}
	}

	/// <summary>
	/// Returns early when "sysString" is missing or cannot be parsed. Example: leaving at 20:00 and
	/// returning at 08:00 gives 12 hours, which is over 11, so the free-hint popup opens with
	/// argument 4.
	/// </summary>
	public void Timdiff ()
	{
		currentDate = System.DateTime.Now;
		long temp;
		if (!long.TryParse (PlayerPrefs.GetString("sysString"), out temp)) {
			return;
		}
		oldDate = DateTime.FromBinary(temp);
		print ("oldDate: "+ oldDate);
		TimeSpan difference = currentDate.Subtract(oldDate);
		print ("Difference: " + difference);
		if (difference.TotalHours > 11) {
			ButtonClickActions.ButnClckActnScrpt.Show_freehintPopup(4);
		}
	}
}
