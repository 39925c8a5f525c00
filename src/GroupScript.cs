/*
 * Plays this object's default animation two seconds after Start; onMovementStart does nothing.
 */
using UnityEngine;

public class GroupScript : MonoBehaviour {
	
	[SerializeField] private Constant.GroupQuantity quantity;
	
	void Start () {
		Invoke("playAnim",2f);
	}
	
	public void  playAnim(){
		animation.Play();
	}
	
	public void onMovementStart(){
	}
	
	
}
