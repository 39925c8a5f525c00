using UnityEngine;

/// <summary>
/// Empty Start and Update; the component only marks its object and does nothing each frame.
/// </summary>
public class LevelController : MonoBehaviour {
	
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
