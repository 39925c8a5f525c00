using UnityEngine;

/// <summary>
/// A bullet made by the BulletFactory, that shoots as its MetaInfo says.
/// </summary>
public class SecondryEmo : PlayerBullet {
	
	public float followShotTolerance = 2;
	
	public void fire() {
		DAMAGE = MetaInfo.demage;
		SpriteName = MetaInfo.spriteName;
		switch (MetaInfo.pattern) {
		case Constant.Bullet_Pattern.FOLLOW:
			startFollowShot(GameObject.FindGameObjectWithTag("enemy"));
			break;
		case Constant.Bullet_Pattern.LASER:
			setAngleAndShootLaser(90);
			break;
		default:
			setAngleAndShoot(MetaInfo.Speed, 90);
			break;
		}
	}
	
	public void startFollowShot(GameObject target) {
		startFollowShot(target, MetaInfo.Speed, followShotTolerance);
	}
}
