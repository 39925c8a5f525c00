using UnityEngine;

public class RotateSpinner : MonoBehaviour {
public float speed=1;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// Speed is in degrees per second around Z, independent of frame rate.
		transform.Rotate(0,0,speed *Time.deltaTime);
	}
}
