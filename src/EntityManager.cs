using UnityEngine;

/// <summary>
/// Both Unity callbacks are empty, so attaching this has no runtime effect.
/// </summary>
public class EntityManager : MonoBehaviour {
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
