using UnityEngine;

/// <summary>
/// Moves one unit down per frame, so speed depends on frame rate.
/// </summary>
public class Ruff : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		transform.Translate(new Vector3(0,-1f,0));
	}
}
