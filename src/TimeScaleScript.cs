using UnityEngine;

public class TimeScaleScript : MonoBehaviour {

	public bool flag = true;
	
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Applied every frame, so any other script's timeScale change is overwritten while this is
		// active.
		if(flag){
			Time.timeScale = 1.0f;	
		}else{
			Time.timeScale = 0.0f;		
		}
	}
}
