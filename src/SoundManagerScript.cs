/*
 * Maps Constant.Sounds values to audio sources assigned in the Inspector and plays the matching
 * one. Nothing plays while Constant.isMusicEnabled is false.
 */
using UnityEngine;

public class SoundManagerScript: MonoBehaviour {
	public AudioSource PlayerHit;
	public AudioSource PlayerShieldHit;
	public AudioSource PlayerDie;
	public AudioSource PlayerDropBomb;
	public AudioSource PlayerPickUpSound;
	public AudioSource Fire1;
	public AudioSource Fire2;
	public AudioSource Fire3;
	public AudioSource Fire4;
	public AudioSource FireLazer;
	public AudioSource EnemyDie;
	
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	public void playSound(Constant.Sounds soundName){
		
		// Effects share the music flag, so turning music off also silences every effect played
		// here.
		if(!Constant.isMusicEnabled)
			return;
		
		// Boss hits and boss explosions reuse the player hit and death sources; any value without
		// a case falls to default and plays nothing.
		switch(soundName){
		case Constant.Sounds.PLAYERHIT:
		case Constant.Sounds.BOSSHIT:
			PlayerHit.Play();
			break;
		case Constant.Sounds.PLAYERSHIELDHIT:
			PlayerShieldHit.Play();
			break;
		case Constant.Sounds.PLAYERDIE:
		case Constant.Sounds.BOSSEXPLODE:
			PlayerDie.Play();
			break;
		case Constant.Sounds.PLAYERDROPBOMB:
			PlayerDropBomb.Play();
			break;
		case Constant.Sounds.PLAYERPICKUPSOUND:
			// Writes a console line on each pickup sound.
			print("pick up sound playing");
			PlayerPickUpSound.Play();
			break;
		case Constant.Sounds.FIRE1:
			Fire1.Play();
			break;
		case Constant.Sounds.FIRE2:
			Fire2.Play();
			break;
		case Constant.Sounds.FIRE3:
			Fire3.Play();
			break;
		case Constant.Sounds.FIRE4:
			Fire4.Play();
			break;
		case Constant.Sounds.FIRELAZER:
			FireLazer.Play();
			break;
		case Constant.Sounds.ENEMYDIE:
			EnemyDie.Play();
			break;
		default:
			break;
			
		}
	}
	
	
}
