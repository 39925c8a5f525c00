using UnityEngine;

/// <summary>
/// One part of the episode 5 boss. It fights alone when the boss calls it, and at half health its
/// Boss5PartCollosion sends Retreat: the part stops, backs away and tells the boss. When the boss
/// combines, the part joins the body again.
/// </summary>
public class Boss5CenterPartController : MonoBehaviour {
	
	public Collider[] colliders;
	public Cannon[] cannons;
	public float retreatDistance = 150;
	private Vector3 startPosition;
	
	void Start () {
		startPosition = transform.localPosition;
	}
	
	public void FightAlone() {
		setFighting(true);
	}
	
	void Retreat() {
		setFighting(false);
		iTween.MoveTo(gameObject, transform.position + new Vector3(0, retreatDistance, 0), 1);
		transform.parent.SendMessage("PartRetreating");
	}
	
	void JoinParts() {
		iTween.MoveTo(gameObject, transform.parent.TransformPoint(startPosition), 1);
	}
	
	void CombinePhase1() {
		iTween.ShakePosition(gameObject, new Vector3(2, 2, 0), 2);
	}
	
	void CombinePhase2() {
		iTween.Stop(gameObject);
		transform.localPosition = startPosition;
	}
	
	private void setFighting(bool flag) {
		foreach (Collider col in colliders)
			col.enabled = flag;
		foreach (Cannon cannon in cannons) {
			if (!flag)
				cannon.triggerOff();
			else if (!cannon.isTriggerOn)
				cannon.triggerOn();
		}
	}
}
