/*
 * Adds each frame's delta time, rolls whole seconds into minutes at 60, and draws the result at
 * (x, y), e.g. 1:5 after 65 seconds.
 */
using UnityEngine;

public class TimerScript : MonoBehaviour {

    public GUIStyle textStyle;
	
	float time = 0.0f;
	int seconds = 0;
	int mins = 0;
	
	public float x=10,y=50;
	
	
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		time += 	Time.deltaTime;
		
		
		seconds = (int)time;
		if(seconds > 59){
			time = 0.0f;
			seconds = 0;
			mins++;	
		}
		
		
	}
	
	
	void OnGUI()
	{
		GUI.Label(new Rect(x,y,100,30), "Time = "+mins+":"+seconds, textStyle);
	}
}
