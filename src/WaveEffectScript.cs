/*
 * Sways each tail segment around its starting local position on sine waves with 2 s periods on x
 * and 4 s on y. Amplitudes come from each segment's TailDTO. Each segment is phase-shifted by its
 * index fraction, so the wave travels along the tail.
 */
using UnityEngine;

public class WaveEffectScript : MonoBehaviour {
	
	[SerializeField] private GameObject[] TailSegments;
	private Vector2[] TailPos;
	float totalTime = 0.0f;
	bool isMoving = true;
	
	float timer = 0;
	int randomCounter = 0;
	float RANDOM_MULTIPLIER = 1f;
	
	void Start () {
		TailPos = new Vector2[TailSegments.Length];
		for(int i=0;i<TailSegments.Length;++i)
		{
			// Update offsets from these rest positions rather than the current ones, so the motion
			// does not drift.
			TailPos[i]=new Vector2(TailSegments[i].transform.localPosition.x,TailSegments[i].transform.localPosition.y);
		}
	}
	
	// Update is called once per frame
	void Update () {
		
		if(!isMoving)
			return;
		
		for(int i =0;i < TailSegments.Length;++i)
		{
			Vector3 pos = TailSegments[i].transform.localPosition;
			float xMag =(TailSegments[i].GetComponent("TailDTO") as TailDTO).XMAGNITUDE * RANDOM_MULTIPLIER;
			float yMag = (TailSegments[i].GetComponent("TailDTO") as TailDTO).YMAGNITUDE * RANDOM_MULTIPLIER;
		
			float xPos = wave(2 * RANDOM_MULTIPLIER, TailPos[i].x, TailPos[i].x + xMag, (float)i/TailSegments.Length);
			float yPos = wave(4 * RANDOM_MULTIPLIER, TailPos[i].y, TailPos[i].y + yMag, (float)i/TailSegments.Length);
			
			TailSegments[i].transform.localPosition = new Vector3(xPos, yPos, pos.z);
		}	
	}
	
	float wave(float time, float posFrom, float posTo, float offsetPercent)
	{
		float range = (posTo - posFrom)/2;
		// Oscillates between posFrom and posTo. For example, from 0 to 4 with time 2, offset 0.25
		// and Time.time 0, the phase is π/2, giving 2 + 2 = 4.
		return posFrom + range + Mathf.Sin((Time.time + time*offsetPercent)/time * 2*Mathf.PI)  *range;
		
	}
	
	
	
	/// <summary>
	/// False makes Update return early, freezing segments where they are.
	/// </summary>
	public void setMoving(bool flag){
		isMoving = flag;
	}
	
}
