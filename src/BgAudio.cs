/*
 * Only the first instance ever awakened survives scene loads and starts its audio.
 */
using UnityEngine;

public class BgAudio : MonoBehaviour {
    private static int objectCounts = 0;
	// Use this for initialization
	void Awake () {

        objectCounts++;
        if (objectCounts == 1)
        {
		    DontDestroyOnLoad(gameObject);
		    audio.Play();
        }
	}
}
