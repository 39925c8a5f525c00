/*
 * Scatters its children with looping RandomMovement, then after 5 seconds tweens them back to
 * their starting positions and lets the parent move as one, swapping which colliders are on.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CombinerScript : MonoBehaviour {
	
	ArrayList positions;
	public float combineTime = 1;
	
	// Use this for initialization
	void Start () {
		positions = new ArrayList();
		collider.enabled = false;
		
		for (int i=0; i<transform.GetChildCount(); i++) {	
			GameObject g = transform.GetChild(i).gameObject;
			// positions is matched to children by index, so child order and count must not change
			// before Combine.
			positions.Add(g.transform.position);
			
			g.collider.enabled = true;
			RandomMovement r = g.AddComponent<RandomMovement>();
			r.delay = 0.0f;
			r.time = 1.0f;
			r.source = GameObject.Find("Source");
			r.i = i;	
			r.loop = true;
		}
		
		StartCoroutine(combineAfterDelay());
	}
	
	IEnumerator combineAfterDelay() {
		yield return new WaitForSeconds(5.0f);
		Combine();
	}
	
	public void Combine() {
		for (int i=0; i<transform.GetChildCount(); i++) {	
			GameObject g = transform.GetChild(i).gameObject;
			iTween.Stop(g);
			// Removed so only the tween moves the child.
			destroyAllMovementScripts(g);
			iTween.MoveTo(g, (Vector3)positions[i], combineTime);
			g.collider.enabled = false;
		}
		
		collider.enabled = true;
		StartCoroutine(StartMoving());
		
	}
	
	IEnumerator StartMoving() {
		// Waits for the tween to finish before the combined object starts its own movement.
		yield return new WaitForSeconds(combineTime);
		RandomMovement ran = gameObject.AddComponent<RandomMovement>();
		ran.delay = 0.0f;
		ran.time = 1.0f;
		ran.source = GameObject.Find("Source");
		ran.i = 0;
		ran.loop = true;
	}
	
	private void destroyAllMovementScripts(GameObject obj) {
		Destroy(obj.GetComponent<RandomMovement>());
		Destroy(obj.GetComponent<TeleportScript>());
	}
}
