/*
 * Carries four mutable values that the constructor sets together and matching properties read or
 * replace without range checks.
 */
using UnityEngine;

public class ClusterDTO {
	
	private float explosionTime;
	private float bulletSpeed;
	private float clusterSpeed;
	/// <summary>
	/// Stored as given, so a zero or negative count passes through unchanged.
	/// </summary>
	private int clusterCount;
	
	public ClusterDTO(float pExpTime,float pBulletSpeed,float pClusterSpeed,int pClusterCount) {
		explosionTime = pExpTime;	
		bulletSpeed = pBulletSpeed;	
		clusterSpeed = pClusterSpeed;
		clusterCount = pClusterCount;
	}
		
	public float ExplosionTime {
		get {return explosionTime;}
		set {explosionTime = value;}
	}
	
	public float BulletSpeed {
		get {return bulletSpeed;}		
		set {bulletSpeed = value;}
	}
	
	public float ClusterSpeed {
		get {return clusterSpeed;}		
		set {clusterSpeed = value;}
	}
	
	public int ClusterCount {
		get {return clusterCount;}		
		set {clusterCount = value;}
	}	
}
