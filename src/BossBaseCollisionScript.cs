using UnityEngine;

public class BossBaseCollisionScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}



    /// <summary>
    /// Deals 1 damage for every physics step the player stays inside the body trigger.
    /// </summary>
    public void OnTriggerStay(Collider colObject)
    {
        if (colObject.gameObject.tag.Equals(Constant.TAG_PLAYER))
        {
            print("colliding with BODY");
            PlayerCollisionScript mPlayerScript = colObject.gameObject.GetComponent<PlayerCollisionScript>();
            mPlayerScript.damagePlayer(1);
        }
    }
}
