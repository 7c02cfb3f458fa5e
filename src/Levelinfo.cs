/*
 * Loads the answer table and the level table as JSON from StreamingAssets at Awake, through a
 * coroutine. The level table is always parsed from the PlayerPrefs copy, never straight from the
 * file. Both fields stay null until the coroutine reaches each assignment.
 */
using UnityEngine;
using System.Collections;
using SimpleJSON;

public class Levelinfo : MonoBehaviour
{
	public static Levelinfo LevlInfoScrpt;
	public JSONNode AnswerObject;
	public JSONNode LvlInfoObject;

	void Awake () {
		LevlInfoScrpt = this;
		StartCoroutine ("loadData");
	}

	IEnumerator loadData ()
	{
		WWW answers = new WWW ("file:///" + Application.streamingAssetsPath + "/Answers.json");
		yield return answers;
		AnswerObject = JSON.Parse (answers.text);
		// The shipped level table is the player's until the first save.
		if (PlayerPrefs.GetString ("LvlInfo") == string.Empty) {
			WWW lvlinfo = new WWW ("file:///" + Application.streamingAssetsPath + "/LvlInfo.json");
			yield return lvlinfo;
			PlayerPrefs.SetString ("LvlInfo", lvlinfo.text);
		}
		FnForParsingLvlInfo ();
	}

	public void FnForParsingLvlInfo ()
	{
		LvlInfoObject = JSON.Parse (PlayerPrefs.GetString ("LvlInfo"));
	}
}
