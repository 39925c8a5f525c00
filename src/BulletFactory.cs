/*
 * Creates bullet and secondary projectile instances from prefabs and attaches their metadata. The
 * metadata is looked up by id in a dictionary parsed from the JSON in Constant.bullets.
 */
using UnityEngine;
using System.Collections.Generic;

public class BulletFactory : MonoBehaviour {

    public PlayerBullet playerBullet;
    public SecondryEmo secondryEmo;
    public AnimationClip[] mAnimationsList;
    private Dictionary<int, DTO.BulletMetaInfo> bulletInfoList;

	// Use this for initialization
	void Start () {
        bulletInfoList = Constant.parseJsonToBulletsData(Constant.bullets);		
	}

    public PlayerBullet getBullet(int bulletMetaId, bool isEnemy)
    {
        // The dictionary is parsed again on each call, so the lookup reflects Constant.bullets at
        // that moment; an unknown id throws KeyNotFoundException.
        bulletInfoList = Constant.parseJsonToBulletsData(Constant.bullets);

        PlayerBullet mBullet = (PlayerBullet)Instantiate(playerBullet, new Vector3(0.0f, 0.0f, 0.0f),
                new Quaternion(0.0f, 0.0f, 0.0f, 0.0f));
        mBullet.MetaInfo = bulletInfoList[bulletMetaId];
        mBullet.IsEnemyBullet = isEnemy;        
        return mBullet;

    }


    public SecondryEmo getSecondryEmo(int bulletMetaId)
    {
        bulletInfoList = Constant.parseJsonToBulletsData(Constant.bullets);

        SecondryEmo mBullet = (SecondryEmo)Instantiate(secondryEmo, new Vector3(0.0f, 0.0f, 0.0f), new Quaternion(0.0f, 0.0f, 0.0f, 0.0f));
        mBullet.MetaInfo = bulletInfoList[bulletMetaId];
        // The clip is picked by the metadata's own id, which must be a valid index into
        // mAnimationsList, and is registered under the name "Default".
        mBullet.animation.AddClip(mAnimationsList[mBullet.MetaInfo.id], "Default");
        return mBullet;


    }


}
