using UnityEngine;

public class WaitSceneScript : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		// Loads at once on start; this scene is only a pass-through.
		LoadEpisode();
	}
	
	

	
	public void LoadEpisode(){
		Application.LoadLevel("SceneEp"+Constant.CURRENT_EP);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
