/*
 * Runs an enemy's shooting cycle with two Timer clones. enemyFireTime waits between bursts, then
 * FiringTime ticks once per shot, flashing the muzzle effect and playing fire audio. When a burst
 * ends, a random roll may damage the player and the wait restarts. Both timers stop once the Enemy
 * is hit or blasted.
 */
using UnityEngine;
using System;
using System.Threading;

public class EnemyFiring : MonoBehaviour {
	private GameObject prefab_timer;
	public Timer enemyFireTime;
	/// <summary>
	/// Length of the first wait before shooting.
	/// </summary>
	public float StartBeginTime = 2;//Time begins between
	/// <summary>
	/// Wait used between later bursts.
	/// </summary>
	public float StartTimeDelay = 10; //End Time between fires
	public float FireTimeDelay = 1;
	public Timer FiringTime;
	/// <summary>
	/// With the default 10, a burst lasts 11 ticks: ticks at toggleCount 0 to 9 only count up, and
	/// the tick at 10 ends it.
	/// </summary>
	public int totalBulletToFire = 10;
	public int toggleCount;
	public GameObject prefab_fireEffect;
	public GameObject rightFireMuzzel;
	public GameObject leftFireMuzzel;
	public GameObject fireAudio;
	private Enemy enemyScript;
	private int selectedBullet;
	private FPS healthDec;
	// Use this for initialization
	void Start () {
		prefab_fireEffect.SetActive (false);
		// Timers are cloned from the object tagged "fireTimer", which must exist when Start runs.
		prefab_timer = GameObject.FindGameObjectWithTag("fireTimer");
		enemyScript = GetComponent <Enemy> ();
		enemyFireTime = CreateTimer(StartBeginTime);
		FiringTime = CreateTimer(FireTimeDelay);
	}
	
	// Update is called once per frame
	void Update () {
		if (enemyScript.isHit == true || enemyScript.killByBlast == true) {
			enemyFireTime.Stop();
			FiringTime.Stop();
			prefab_fireEffect.SetActive (false);
		} else{
			// Hidden every frame and shown only on a tick frame, so the muzzle effect flashes for
			// one frame per shot.
			prefab_fireEffect.SetActive (false);
			if (enemyFireTime.Toggle()) {
				enemyFireTime.Stop ();
				FiringTime.StartTimer();
			}

			if(FiringTime.Toggle ()){
				prefab_fireEffect.transform.LookAt (enemyScript.target_fps);
				prefab_fireEffect.SetActive (true);
				fireAudio.transform.GetComponent<AudioSource>().Play ();
				if(toggleCount >= totalBulletToFire){
					FiringTime.Stop ();
					// Range with ints yields 3 to 7; only 5, 6 or 7 damage the player, a 3-in-5
					// chance per burst.
					selectedBullet = UnityEngine.Random.Range (3, 8);
					if(selectedBullet > 4){
						healthDec = GameObject.Find(GameConstants.SelectedWeaponName).gameObject.GetComponent<FPS>();
						if (GameConstants.isFireEnabled)  {
							healthDec.DoDamage();
						}
					}
					enemyFireTime.StartTimer();
					// Replaces the StartBeginTime duration so later waits use StartTimeDelay.
					enemyFireTime.SetTimeDuration(StartTimeDelay);
					toggleCount = 0;
				}else{
					toggleCount ++;
				}
			}
		}
	}
	private Timer CreateTimer(float delay_)
	{
		GameObject timer_gO = (GameObject)Instantiate(prefab_timer, Vector3.zero, Quaternion.identity);
		Timer timer = (Timer)timer_gO.GetComponent("Timer");
		timer.SetTimeDuration(delay_);
		return timer;
	}
}
