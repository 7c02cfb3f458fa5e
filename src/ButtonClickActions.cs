/*
 * Handles presses on the level and play pages by reaching into the shared Gameplay script's
 * fields. Awake publishes the instance through a static field that other scripts call through.
 */
using UnityEngine;

public class ButtonClickActions : MonoBehaviour
{
	public static ButtonClickActions ButnClckActnScrpt;
	public GameObject WinPanel, LevelUpPanel, FreeHintPopup;
	public GameObject prevBtn_playpage, nextBtn_playpage;

	void Awake () {
		ButnClckActnScrpt = this;
	}

	public void makeactive_prev_nextBtns (bool state)
	{
		prevBtn_playpage.SetActive (state);
		nextBtn_playpage.SetActive (state);
	}

	public void Show_freehintPopup (int hints)
	{
		FreeHintPopup.SetActive (true);
		// The new hints are added to the running total, saved under the same key, then written to
		// both hint displays in one chain.
		Gameplay.gmeplyscrpt.total_hints += hints;
		PlayerPrefs.SetInt ("totalhints", Gameplay.gmeplyscrpt.total_hints);
		Gameplay.gmeplyscrpt.TotlHint_text.text = Gameplay.gmeplyscrpt.HintCount_inappPanel.text = Gameplay.gmeplyscrpt.total_hints.ToString ();
	}

	// Each of the level page's ten logo buttons calls this with its index.
	public void eachLogoBtn_Fn (int qstn)
	{
		PlayerPrefs.SetInt ("qstnslctd", qstn);
		// Logo n's solved flag sits at index n + 1 of its level's row, so logo 0 reads index 1.
		Gameplay.gmeplyscrpt.SolvedTag.SetActive (Levelinfo.LevlInfoScrpt.LvlInfoObject ["" + Gameplay.gmeplyscrpt.levelSelected + ""] [qstn + 1].AsInt == 1);
		Gameplay.gmeplyscrpt.StartCoroutine ("logosetting");
	}
}
