/*
 * Counts Update calls over windows of about one second of level time and shows the last finished
 * window's count, plus one, as a label.
 */
using UnityEngine;

public class FPSScript:MonoBehaviour{
	
	float timeA;
	public int fps;
	public int lastFPS;
	public GUIStyle textStyle;
	
	void Start(){
		
		timeA = Time.timeSinceLevelLoad;
		
	}
	void Update(){
		
		if(Time.timeSinceLevelLoad - timeA <= 1){
				fps++;
		}
		else{
			
			lastFPS = fps+1;
			timeA = Time.timeSinceLevelLoad;
			fps = 0;
			
		}
		
		
	}
	
	
	void OnGUI()
	{
		GUI.Label(new Rect(10,10,30,30), "FPS : "+lastFPS, textStyle);
	}
	
	
	
	
}
