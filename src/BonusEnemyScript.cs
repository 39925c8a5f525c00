/*
 * When the bonus enemy's animation ends, resumes the linked spawner, hides the optional
 * arrow-and-text object and shows this object's pickup.
 */
using UnityEngine;

public class BonusEnemyScript : MonoBehaviour {
	
	public EnemyContaierHandler spawner;
	void Start () {
	
	}
	
	
    [SerializeField]
    GameObject ArrowAndText;
	void Update () {
	
	}
	
	public void AnimationEnded()
	{
		if(spawner!=null)
		{
			spawner.pauseSpawning = false;
		}
		if(ArrowAndText!=null)
		{
			ArrowAndText.SetActive(false);
		}
		GetComponent<PickUpManager>().showPickUp();
	}
}
