/*
 * A coroutine moves the object down 2.7 units after each rendered frame. Update lifts it 600 units
 * along its local y once its world y drops below 30, so it loops.
 */
using UnityEngine;
using System.Collections;

public class testMovement : MonoBehaviour {
	
	private float Y_SPEED = 2.7f;
	void Start () {
		StartCoroutine(startMovement());
	}
	
	IEnumerator startMovement(){
		while(true){
			yield return new WaitForEndOfFrame();
			gameObject.transform.Translate(new Vector3(0,-Y_SPEED,0));
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(transform.position.y < 30){
			gameObject.transform.Translate(new Vector3(0,600,0));
		}
	}
	
}
