using UnityEngine;
using System.Collections;

/// <summary>
/// Moves the object from point to point, the points being the children of source: in their order
/// when useSourceAsPath is set, else at random. The first leg goes to point i, or to point 0 with
/// startFromFirstPoint; each leg takes time seconds. Legs are iTween moves, unless
/// overrideUpdateCallBack is set: then Update moves the object and reads time every frame.
/// </summary>
public class RandomMovement : MonoBehaviour {
	
	public GameObject source;
	public float delay = 0;
	public float time = 1;
	public int i = 0;
	public bool loop = false;
	public bool useSourceAsPath = false;
	public bool startFromFirstPoint = false;
	public bool overrideUpdateCallBack = false;
	
	private bool isMoving = false;
	private Vector3 target;
	private float legLength;
	
	void Start () {
		if (startFromFirstPoint)
			i = 0;
		Invoke("nextLeg", delay);
	}
	
	void nextLeg() {
		int points = source.transform.childCount;
		if (points == 0 || i >= points) {
			if (!loop || points == 0) {
				isMoving = false;
				return;
			}
			i = 0;
		}
		target = source.transform.GetChild(i).position;
		i = useSourceAsPath ? i + 1 : Random.Range(0, points);
		if (overrideUpdateCallBack) {
			legLength = Vector3.Distance(transform.position, target);
			isMoving = true;
		} else {
			Hashtable hash = new Hashtable();
			hash.Add("position", target);
			hash.Add("time", time);
			hash.Add("easetype", iTween.EaseType.linear);
			hash.Add("oncomplete", "onLegComplete");
			iTween.MoveTo(gameObject, hash);
		}
	}
	
	void onLegComplete() {
		// A random walk without loop makes one leg only.
		if (loop || useSourceAsPath)
			nextLeg();
	}
	
	void Update () {
		if (!isMoving || Constant.GAME_TIMESCALE != 1)
			return;
		float step = time > 0 ? legLength / time * Time.deltaTime : legLength;
		Vector3 toTarget = target - transform.position;
		if (toTarget.magnitude <= step) {
			transform.position = target;
			isMoving = false;
			onLegComplete();
		} else {
			transform.position += toTarget / toTarget.magnitude * step;
		}
	}
}
