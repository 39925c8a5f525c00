using UnityEngine;

public class InGameMusicScript : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		// Pauses the menu music before starting in-game music so the two never overlap.
		Constant.pauseMenuMusic(true);
		if(Constant.isMusicEnabled)
			audio.Play();
	}
	
	public void pauseInGameMusic(){
		audio.Pause();
	}
	
	public void playInGameMusic(){
		audio.Play();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
