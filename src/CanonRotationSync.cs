using UnityEngine;

public class CanonRotationSync : MonoBehaviour {

	private Cannon canon;
	public float offset;
	public float offset2;
	public float speed = -30;

	// Use this for initialization
	void Start () {
		canon = this.GetComponent<Cannon> ();
	}
	
	// Update is called once per frame
	void Update () {
		// Sweeps the aim by speed degrees per second. offset grows without bound.
		canon.angleOfFire = offset + offset2;
		offset += speed * Time.deltaTime;
	}
}
