/*
 * Posts the point total saved in PlayerPrefs, read at each call, to Facebook as the player's
 * score.
 */
using UnityEngine;
using System.Collections.Generic;
using Facebook.Unity;

public class facebookManager : MonoBehaviour
{
	public static facebookManager Instance;

	void Awake () {
		Instance = this;
	}

	public void SetScore ()
	{
		FB.API ("/me/scores", HttpMethod.POST, null, new Dictionary<string, string> { { "score", PlayerPrefs.GetInt ("totalpts").ToString () } });
	}
}
