/*
 * Swings the object back and forth endlessly with iTween. Start moves it half the magnitude (and
 * half the vertical magnitude) in half the time, so later full-length swings stay centred on the
 * start. Each move's oncomplete calls Move, which flips direction every time.
 */
using UnityEngine;
using System.Collections;

public class BossTailOcilation : MonoBehaviour {

	public float magnitudeVertical = 0;
	public float magnitude = 1.0f;	
	public float time = 1.0f;
	public iTween.EaseType EaseType = iTween.EaseType.linear;
	void Start () {			
			Hashtable hash = new Hashtable();
			hash.Add ("position",new Vector3( transform.position.x + magnitude/2, transform.position.y+ magnitudeVertical/2, transform.position.z  ));
			hash.Add ("time",time/2);
			hash.Add ("easetype",EaseType);			
			hash.Add("oncomplete","Move");				
			iTween.MoveTo(this.gameObject, hash);

		// True because the first leg went in the positive direction, so the next Move heads back.
		comingBack = true;
	}
	
	bool comingBack = false;
	void Move () {
			
			Hashtable hash = new Hashtable();
		if(comingBack)
		{
			hash.Add ("position",new Vector3( transform.position.x - magnitude, transform.position.y - magnitudeVertical, transform.position.z  ));
		}else
		{
			hash.Add ("position",new Vector3( transform.position.x + magnitude, transform.position.y + magnitudeVertical, transform.position.z  ));
		}
		hash.Add ("time",time);
		hash.Add ("easetype",EaseType);		
		hash.Add("oncomplete","Move");		
		iTween.MoveTo(this.gameObject, hash);
		comingBack = !comingBack;
	}
	void Update () {
	
	}
}
