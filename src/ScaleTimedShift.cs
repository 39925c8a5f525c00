using UnityEngine;

public class ScaleTimedShift : MonoBehaviour {

// Use this for initialization
   public float startingScale;
   public float speed =.8f;


    void Start () {
	      this.transform.localScale = new Vector3(startingScale,startingScale,startingScale);
	}
	
	// Update is called once per frame
	void Update () {
	     // Stops once X reaches 1; the last step can pass 1 by up to speed times one frame.
	     if(transform.localScale.x < 1){
	      startingScale+= speed * Time.deltaTime;
	      this.transform.localScale = new Vector3(startingScale,startingScale,startingScale);
	     } 
	}
}
