/*
 * Checks the game through what the stubs print: objects shown or hidden, texts as "name: value",
 * sounds, service calls and "[n s]" clock jumps, plus the saved PlayerPrefs values. The
 * constructor points the console at a fresh buffer and wipes the prefs, so a test starts from only
 * what it sets before Start.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

// Each test builds the scene as the example does and plays the player's actions through it. The
// scripts share static state, so all tests stay in this one class and run one at a time.
public class GameTests
{
	/// <summary>
	/// xUnit makes a new class instance for each test, so each test gets its own buffer.
	/// </summary>
	StringWriter output = new StringWriter ();

	public GameTests () {
		Console.SetOut (output);
		// Replacing the dictionary also keeps the stub from loading playerprefs.txt, so saves from
		// earlier runs never leak in.
		PlayerPrefs.DeleteAll ();
	}

	string Start () {
		Scene.Build ();
		return output.ToString ();
	}

	/// <summary>
	/// The buffer is cleared first, so the result holds only what these actions printed; Scene.Act
	/// runs Update and every waiting coroutine after each action, so delayed steps land here too.
	/// </summary>
	string Play (params string [] actions) {
		output.GetStringBuilder ().Clear ();
		foreach (string action in actions) {
			Scene.Act (action);
		}
		return output.ToString ();
	}

	/// <summary>
	/// The typed route: open the logo, fill AnswerField, then call gameplaybtnactions with 0, which
	/// these tests use to submit the answer.
	/// </summary>
	string Answer (int logo, string text) {
		return Play ("ButtonClickActions.eachLogoBtn_Fn " + logo, "Gameplay.AnswerField " + text, "Gameplay.gameplaybtnactions 0");
	}

	string Solve (int logo) {
		return Play ("ButtonClickActions.eachLogoBtn_Fn " + logo, "Gameplay.solveit_Fn");
	}

	static string Level (string level, int index) {
		return Levelinfo.LevlInfoScrpt.LvlInfoObject [level] [index].Value;
	}

	[Fact]
	public void StartShowsStoredPointsAndHintsAndSignsIn () {
		PlayerPrefs.SetInt ("totalpts", 40);
		PlayerPrefs.SetInt ("totalhints", 3);
		// It is set false first, so the last assertion proves that starting sets it.
		TouchScreenKeyboard.hideInput = false;
		string shown = Start ();
		Assert.Contains ("TotlPnt_text: 40", shown);
		Assert.Contains ("TotlHint_text: 3", shown);
		Assert.Contains ("Play Games activated", shown);
		Assert.Contains ("toast: Login Successfull", shown);
		Assert.True (TouchScreenKeyboard.hideInput);
	}

	[Fact]
	public void OpeningALevelLoadsItsTenLogosBehindTheLoadingImage () {
		Start ();
		// Index 3 of level 2's row is logo 2's solved flag (logo n sits at n + 1), so tag 2 must
		// show and tag 3 stay hidden.
		Levelinfo.LevlInfoScrpt.LvlInfoObject ["2"] [3] = "1";
		string shown = Play ("Gameplay.gameplaystart 2");
		Assert.Equal (2, PlayerPrefs.GetInt ("lvlselected"));
		Assert.StartsWith ("LoadingImg shown", shown);
		// The loading image is hidden only after the tenth button gets its logo; 64x64 is the size
		// the WWW stub reads from the PNG header.
		Assert.EndsWith ("EachLogoBtns[9]: Logos/2/9.png 64x64\nLoadingImg hidden\n", shown);
		Assert.Contains ("compltdTag_array[2] shown", shown);
		Assert.Contains ("compltdTag_array[3] hidden", shown);
	}

	[Fact]
	public void OpeningALogoShowsItWithItsSolvedTag () {
		Start ();
		Play ("Gameplay.gameplaystart 1");
		Solve (2);
		string shown = Play ("ButtonClickActions.eachLogoBtn_Fn 3");
		Assert.Equal (3, PlayerPrefs.GetInt ("qstnslctd"));
		Assert.Equal ("SolvedTag hidden\nLogoShow: Logos/1/3.png 64x64\n", shown);
		Assert.StartsWith ("SolvedTag shown", Play ("ButtonClickActions.eachLogoBtn_Fn 2"));
	}

	[Fact]
	public void ARightAnswerOpensTheWinPanelAndScores () {
		Start ();
		Play ("Gameplay.gameplaystart 1");
		string shown = Answer (0, "coca cola");
		Assert.Contains ("sound sounds[1]", shown);
		Assert.Contains ("prevBtn_playpage hidden", shown);
		Assert.Contains ("prev_wnpnl hidden", shown);
		Assert.Contains ("nextlogo_wnpnl: Logos/1/1.png 64x64", shown);
		Assert.Contains ("Answer_wnpnl: Coca-Cola", shown);
		Assert.Contains ("SolvedTag shown", shown);
		Assert.Contains ("Points_wnpnl: Points  +10", shown);
		Assert.Contains ("Play Games: score 10 to LEADERBOARD_ID", shown);
		Assert.Contains ("Facebook: POST /me/scores score=10", shown);
		Assert.Contains ("WinPanel shown", shown);
		Assert.Equal (10, PlayerPrefs.GetInt ("totalpts"));
		// After one win, level 1's row has index 0 still 1, index 1 (logo 0's flag) now 1, and
		// index 11, the solved count, now 1.
		Assert.Contains ("\"1\":[\"1\",\"1\",\"0\",\"0\",\"0\",\"0\",\"0\",\"0\",\"0\",\"0\",\"0\",\"1\"", PlayerPrefs.GetString ("LvlInfo"));
	}

	[Theory]
	[InlineData ("")]
	[InlineData ("pepsi")]
	public void AnEmptyOrWrongAnswerShowsTheWrongTextForASecondAndAHalf (string text) {
		Start ();
		Play ("Gameplay.gameplaystart 1");
		string shown = Answer (0, text);
		// The expected order is the wrong text, the wrong sound, the field cleared only for a
		// non-empty answer, a clock jump from the wait, then the prompt back.
		Assert.Matches ("WrongAnswerText shown\nsound sounds\\[0\\]\n(AnswerField: \n)?\\[[0-9.]+ s\\]\nWrongAnswerText hidden\nEnterAnswerText shown\n$", shown);
		Assert.Equal (text != "", shown.Contains ("sounds[0]\nAnswerField: \n"));
		Assert.DoesNotContain ("WinPanel", shown);
		Assert.Equal (0, PlayerPrefs.GetInt ("totalpts"));
	}

	[Fact]
	public void AnAnswerMatchesWhateverItsCaseSpacesAndPunctuation () {
		Start ();
		Play ("Gameplay.gameplaystart 1");
		Assert.Contains ("Answer_wnpnl: McDonald's", Answer (1, "MC DONALDS"));
		Assert.Contains ("Answer_wnpnl: Coca-Cola", Answer (0, "coca-cola."));
	}

	[Fact]
	public void SolvingALogoAgainAddsNothing () {
		Start ();
		Play ("Gameplay.gameplaystart 1");
		Answer (0, "Coca-Cola");
		// A logo already solved answers again with the points line hidden; the count at index 11
		// ends at 2, from two distinct logos worth 10 points each.
		Assert.Contains ("Points_wnpnl hidden", Answer (0, "Coca-Cola"));
		string shown = Solve (0);
		Assert.DoesNotContain ("score", shown);
		Assert.Contains ("Points_wnpnl hidden", shown);
		Solve (1);
		Assert.DoesNotContain ("score", Solve (1));
		Assert.Equal (20, PlayerPrefs.GetInt ("totalpts"));
		Assert.Equal ("2", Level ("1", 11));
	}

	[Fact]
	public void ReachingTheThresholdUnlocksTheNextLevelAndOpensTheLevelUpPanel () {
		Start ();
		Play ("Gameplay.gameplaystart 1");
		// With 5 solved before this win, the next level unlocks; the theory below shows 4 is not
		// enough.
		Levelinfo.LevlInfoScrpt.LvlInfoObject ["1"] [11] = "5";
		string shown = Answer (0, "coca cola");
		Assert.Equal ("1", Level ("2", 0));
		Assert.Contains ("WinPanel shown\n[", shown);
		Assert.EndsWith (" s]\nLevelUpPanel shown\nsound sounds[2]\nPlay Games: achievement ACHIEVEMENT_ID_LEVEL_1 100%\n", shown);
		Assert.DoesNotContain ("ad shown", shown);
	}

	// Both ways of solving unlock at the level's own threshold; the last level has no next one.
	[Theory]
	[InlineData (false, "1", "4", "0", false)]
	[InlineData (false, "1", "5", "1", false)]
	[InlineData (true, "1", "5", "0", true)]
	[InlineData (true, "1", "4", "0", false)]
	[InlineData (true, "3", "0", "0", false)]
	public void TheNextLevelUnlocksOnlyAtTheThreshold (bool solveit, string level, string solved, string nextUnlocked, bool levelUp) {
		Start ();
		Play ("Gameplay.gameplaystart " + level);
		// A count of 5 before the win unlocks, 4 does not, and a level 2 that is already unlocked
		// brings no level-up panel.
		Levelinfo.LevlInfoScrpt.LvlInfoObject [level] [11] = solved;
		Levelinfo.LevlInfoScrpt.LvlInfoObject ["2"] [0] = nextUnlocked;
		Levelinfo.LevlInfoScrpt.LvlInfoObject ["2"] [13] = "9";
		// Logo 9 is answered with the text stored for it in the answer table, so the answer is
		// right whatever the level.
		string shown = solveit ? Solve (9) : Answer (9, Levelinfo.LevlInfoScrpt.AnswerObject [level] [0] [9].Value);
		Assert.Equal (levelUp, shown.Contains ("LevelUpPanel shown"));
		// An ad is shown on exactly the wins without a level-up.
		Assert.Equal (!levelUp, shown.Contains ("ad shown"));
	}

	[Fact]
	public void SolveItRevealsTheAnswerAndScores () {
		Start ();
		Play ("Gameplay.gameplaystart 1");
		string shown = Solve (9);
		Assert.Contains ("Answer_wnpnl: Shell", shown);
		Assert.Contains ("Points_wnpnl: Points  +10\nPoints_wnpnl shown", shown);
		// Logo 9 is the last, so the win panel previews logo 8 and hides its next arrow.
		Assert.Contains ("prevlogo_wnpnl: Logos/1/8.png 64x64", shown);
		Assert.Contains ("next_wnpnl hidden", shown);
		Assert.Contains ("WinPanel shown\nsound sounds[1]", shown);
		Assert.Contains ("Play Games: score 10 to LEADERBOARD_ID", shown);
		Assert.Equal (10, PlayerPrefs.GetInt ("totalpts"));
		Assert.Equal ("1", Level ("1", 10));
	}

	[Fact]
	public void EveryFifteenthWinAsksForARatingUntilRated () {
		// From 13, the first win makes 14 and shows nothing; the second reaches 15, shows the
		// pop-up and resets to 0; once rated, a win leaves the count at 0.
		PlayerPrefs.SetInt ("rateuscount", 13);
		Start ();
		Play ("Gameplay.gameplaystart 1");
		Assert.DoesNotContain ("RatePopUp", Solve (0));
		Assert.Contains ("RatePopUp shown", Solve (1));
		Assert.Equal (0, PlayerPrefs.GetInt ("rateuscount"));
		Assert.Contains ("open market://", Play ("PopupView.OnRateBtn"));
		Assert.Equal (1, PlayerPrefs.GetInt ("rateus"));
		Solve (2);
		Assert.Equal (0, PlayerPrefs.GetInt ("rateuscount"));
	}

	[Fact]
	public void LeavingSchedulesTheFreeHintNotificationAndComingBackCancelsIt () {
		Start ();
		// 43200 seconds is 12 hours.
		Assert.Contains ("notification 1 in 43200 s: Free Hint For You", Play ("Gameplay.OnApplicationFocus false"));
		string shown = Play ("Gameplay.OnApplicationFocus true");
		Assert.Contains ("notification 1 cancelled", shown);
		Assert.DoesNotContain ("FreeHintPopup", shown);
		Assert.Equal (0, PlayerPrefs.GetInt ("localnotfcn"));
	}

	[Fact]
	public void AfterMoreThanElevenHoursAwayTheFreeHintPopUpCreditsHints () {
		PlayerPrefs.SetInt ("totalhints", 3);
		// The last visit, stored as DateTime.ToBinary text, is 12 hours back; Start credits 4
		// hints, taking 3 to 7.
		PlayerPrefs.SetString ("sysString", DateTime.Now.AddHours (-12).ToBinary ().ToString ());
		string shown = Start ();
		Assert.Contains ("FreeHintPopup shown", shown);
		Assert.Contains ("TotlHint_text: 7", shown);
		Assert.Equal (7, PlayerPrefs.GetInt ("totalhints"));
	}

	[Fact]
	public void TheLeaderboardShowsWhenSignedInElseSignsIn () {
		Start ();
		Assert.Equal ("Play Games: leaderboard shown\n", Play ("gPlayServicesScrpt.showLeadrBrd"));
		// Forcing the user signed out makes the call sign in instead; the stub's sign-in always
		// succeeds.
		Social.localUser.authenticated = false;
		Assert.Contains ("Play Games: signed in", Play ("gPlayServicesScrpt.showLeadrBrd"));
	}

	[Fact]
	public void TheLevelPageTagsFollowTheSavedFlags () {
		Start ();
		Play ("Gameplay.gameplaystart 1");
		// Solving logo 4 sets its flag, so the level page shows tag 4 while tag 3, never solved,
		// stays hidden.
		Answer (4, "google");
		string shown = Play ("Gameplay.cmpldTagSetting_lvldetlpage_Fn");
		Assert.Contains ("compltdTag_array[4] shown", shown);
		Assert.Contains ("compltdTag_array[3] hidden", shown);
	}
}
