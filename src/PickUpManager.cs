using UnityEngine;

public class PickUpManager : MonoBehaviour {
	
	public PickUpScript mPickUpPrefab;
	public Vector3 positionTopLeft;
	public Vector3 positionTopMiddle;
	private int count;
	
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

	}
	
	public void showPickUp(){
		
		
		// Fixed at 1, so the switch always takes the same case and the other branches never run.
		int randomNumber =1;
		// for testing
		PickUpScript pickUp = (PickUpScript)GameObject.Instantiate(mPickUpPrefab, this.transform.position, Quaternion.identity);
		// The bonus text is parented to the pickup so it moves along with it while the tutorial
		// runs. A collected pickup takes the text with it, so later pickups come without it.
		if(Constant.IS_TUTORIAL_ACTIVE && GameObject.FindGameObjectWithTag("BonusText") != null){
			GameObject.FindGameObjectWithTag("BonusText").SetActive(true);
			GameObject.FindGameObjectWithTag("BonusText").transform.localPosition = pickUp.transform.localPosition;
			GameObject.FindGameObjectWithTag("BonusText").transform.parent = pickUp.transform;	
		}
		
		switch((Constant.PICK_UP)randomNumber){
		case Constant.PICK_UP.BULLET_COUNT:
			pickUp.mPickUp = new  DTO.Pickup(Constant.PICK_UP.BULLET_COUNT,1);
			break;
		case Constant.PICK_UP.BULLET_SPEED:
			pickUp.mPickUp =new DTO.Pickup(Constant.PICK_UP.BULLET_SPEED,2);
			break;
		case Constant.PICK_UP.FIRE_PATTERN:
			pickUp.mPickUp =new DTO.Pickup(Constant.PICK_UP.FIRE_PATTERN,UnityEngine.Random.Range(0,6));
			break;
		case Constant.PICK_UP.RATE_OF_FIRE:
			pickUp.mPickUp = new DTO.Pickup(Constant.PICK_UP.RATE_OF_FIRE,2);
			break;
		case Constant.PICK_UP.WAVE_MAGNITUDE:
			// Wave magnitude and health refill both build a bullet count pickup, not their own
			// type.
			pickUp.mPickUp = new DTO.Pickup(Constant.PICK_UP.BULLET_COUNT,1);
			break;
		case Constant.PICK_UP.HEALTH_REFILL:
			pickUp.mPickUp = new DTO.Pickup(Constant.PICK_UP.BULLET_COUNT,1);
			break;
		}
		
		
		// Re-arms itself, so once called a pickup spawns every 5 seconds until the object is
		// destroyed or invokes are cancelled.
		Invoke("showPickUp",5);
		count++;
	}
	
}
