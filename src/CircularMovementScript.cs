/*
 * Orbits the entity around a centre that sinks by Y_SPEED each frame until its Y drops below 610,
 * after which it circles in place. Out-of-bounds entities are recycled.
 */
using UnityEngine;
using System.Collections;

public class CircularMovementScript : Entity {

	float oX, oY;
	bool isMovingForward = true;
	public float Y_SPEED = 1;
	public float SPEED = 0.05f;
	public float RADIUS=100;
	float pAngle;
	Vector3 OrbitPos;
	void Start () {
		
		Invoke("letsMove",0f);
		OrbitPos = new Vector3(this.gameObject.transform.localPosition.x, this.gameObject.transform.localPosition.y, this.gameObject.transform.localPosition.z);
		
	}
	
	void letsMove()
	{
		StartCoroutine(startMovement());
	}
	
	IEnumerator startMovement()
	{
		while(true)
		{
			yield return new WaitForEndOfFrame();
			circularMotion();
			
			if(isEnemyOutOfBound())
			{
				this.Recycle();
				
			}
			if(getY()<610)
			{
				isMovingForward = false;
			}
		}
	}
	
	void circularMotion()
	{
		
		 // pAngle is in radians; at SPEED 0.05 one full circle takes about 126 frames (2π / 0.05).
		 pAngle = pAngle + SPEED;
		 oX = OrbitPos.x + RADIUS * Mathf.Cos(pAngle);
		 oY = OrbitPos.y + RADIUS * Mathf.Sin(pAngle);
		this.setPosition(oX, oY);
		OrbitPos = new Vector3(OrbitPos.x, OrbitPos.y - (isMovingForward==true?Y_SPEED:0), OrbitPos.z);


    }

}
