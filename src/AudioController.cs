using UnityEngine;

public class AudioController : MonoBehaviour
{
	public static AudioController audioScrpt;
	// 0 wrong answer, 1 right answer, 2 level up.
	public AudioSource[] sounds;

	void Awake () {
		audioScrpt = this;
	}

	public void audioFn (int type)
	{
		sounds [type].Play ();
	}
}
