/*
 * Controls one enemy character. Each frame, while play is active and the player is firing, it
 * turns the enemy toward the player. Depending on its EnemyType, it then stops its hoMove path
 * mover and starts the EnemyFiring timers, or switches it to running and fires after a delay.
 * HitMe processes a kill once: it raises the saved kill total, then either plays a death animation
 * or swaps a Prisoner for a physics body, and schedules removal. decreaseHealth shrinks the health
 * bar from the weapon's kill power. Pausing freezes animation speeds outside levels 9 and 10, and
 * the wasPaused flag restores them on resume.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

public class Enemy : MonoBehaviour
{
	public GameObject allEnemies;
	public GameObject myFPS;
	public Transform target_fps;
	public bool killByBlast;
	public FPS player;
	public GameObject weapon;
	public GameObject Blast_Prefeb;
	public bool isHit;
	public bool isHitInHead;
	public bool isHitInBody;
	public GameObject blastAudio;
	protected float nextFire;
	public float fireRate = 0.1f;
	protected GameObject prefab_timer;
	protected Timer shootingTimer;
	public float StartBeginTime = 2;
	private bool wasPaused;
	public GameObject enemyHealthBar;
	public float enemyTotalHealth = 6;
	public float enemyCurrentHealth;
	public float enemyLife;
	private bool isBulletHit;
	private float localScaleX = 1;
	public float speed = 0.0015F;
	/// <summary>
	/// Static, so it is shared by every Enemy; each Start overwrites it with its own child 0.
	/// </summary>
	private static Transform deer;
	private Vector3 deerPos;
	/// <summary>
	/// Captured when a hit lands; while isBulletHit is set, Update pins child 0 here so the model
	/// dies in place.
	/// </summary>
	private Vector3 deadEnemyPos;
	public bool firing = false;
	private int pointCount = 6;
	private float pathLength = 20;
	private float pointDeviation = 3;
	protected Component[] components;
	protected Component[] colliders;
	private Vector3[] path;
	private Vector3 rootPosition;
	private GameObject particle;




	public enum EnemyType{
		StandAndFire, RunAndFire, RunFireRun, Stand, Helicopter, Boat, Firing, none
	};
	public EnemyType enemyType;
	public enum Enemycategory{
		Terrorist, Prisoner
	};
	public Enemycategory enemycat;
	public enum CurrentAnimation {Walk, Idle, Death1, Death2, Hit, firEffect};
	public CurrentAnimation currentAnimation_;
	public string animationName;
	private RaycastHit hit = new RaycastHit();

	/// <summary>
	/// Seconds a RunAndFire enemy runs before fireIfRunning stops it to shoot.
	/// </summary>
	private int runAndFireDelay = 5;
	private Vector3 targetPosition;
	/// <summary>
	/// Starts at 1 and is bumped to 2, so the RunAndFire run setup in Update happens only once.
	/// </summary>
	private int walkingCount = 1;
	public GameObject headText;
	public GameObject deadBody;

	/// <summary>
	/// Caches scene objects, fills health and makes every child Rigidbody kinematic so physics does
	/// not move body parts while animation drives them.
	/// </summary>
	void Start ()
	{
		headText = GameObject.Find ("HeadshotText2").gameObject;
		enemyCurrentHealth = enemyTotalHealth;

		deer = this.transform.GetChild(0);
		prefab_timer = GameObject.FindGameObjectWithTag("Timer");
		weapon = GameObject.Find(GameConstants.SelectedWeaponName);
		components = gameObject.transform.GetComponentsInChildren<Rigidbody>();
		colliders = gameObject.transform.GetComponentsInChildren<SphereCollider>();
		// turn off the rigidbodies components of the this object child gameobjects
		for (int i = 0; i < components.Length; i++) {
			components[i].GetComponent<Rigidbody>().isKinematic = true;
		}
		// Seeds the name from the enum, e.g. Walk gives "Walk"; HitMe compares this against clip
		// names such as "Run Loop" and "Jump".
		animationName = currentAnimation_.ToString ();
	}
	public string GetAnimation ()
	{
		// Returns the default clip's name of the Animation on child 0, not the clip currently
		// playing.
		AnimationClip outClip = this.transform.GetChild(0).GetComponent<Animation>().clip;
		return outClip.name;
	}

	void PlaceCharacter ()
	{
		RaycastHit hit = new RaycastHit ();
		if (Physics.Raycast (this.transform.GetChild(0).position, -Vector3.up, out hit)) {
		}
	}

	public void EnableEnemyCamera ()
	{
		// Child 1 is expected to hold the enemy's camera object.
		this.transform.GetChild(1).gameObject.SetActive (true);
	}


	/// <summary>
	/// The isHit guard makes the kill count once, even if called again. The kill total is saved to
	/// PlayerPrefs and pushed to the player. A running or jumping enemy takes the first branch.
	/// Otherwise the headshot, body and blast flags are checked in that order. If none is set, only
	/// the kill count and isBulletHit change.
	/// </summary>
	public void HitMe ()
	{	
		if(isHit == false){
			isHit = true;
			GameConstants.totalKills++;
			PlayerPrefs.SetInt("TotalKills", GameConstants.totalKills);
			PlayerPrefs.Save();
			player.SetTotalKills(GameConstants.totalKills);
			if(animationName == "Run Loop" || animationName == "Jump"){
				GameConstants.isSlowMotionBullet = false;
				this.transform.GetChild(0).GetComponent<Animation>().Stop ();
				// Negating x mirrors the model, e.g. a scale of 1 becomes -1.
				this.transform.GetChild (0).localScale = 
					new Vector3 (-this.transform.GetChild (0).transform.localScale.x, 
					             this.transform.GetChild (0).transform.localScale.y,
					             this.transform.GetChild (0).transform.localScale.z);
				this.transform.GetChild (0).GetComponent<Animation> ().Play ("run_death");
				animationName =  "run_death";
				Debug.Log("Animation Name1"+this.transform.GetChild (0).GetComponent<Animation> ().clip.name );
				isBulletHit = true;
				// Only a non-headshot kill swaps the RedDeer texture for the wounded one loaded
				// from Resources.
				if(!GameConstants.wasHeadShot)
				{
					GameObject selectedModel = this.transform.GetChild (0).FindChild ("RedDeer").gameObject;
					selectedModel.transform.GetComponent<Renderer>().material.mainTexture = (Texture)Resources.Load("Images/deerwounded",typeof(Texture));
				}
			}else{
				GameConstants.isSlowMotionBullet = false;
				isBulletHit = true;
				if(this.isHitInHead == true){
					headText.transform.GetChild(0).gameObject.SetActive (true);
					if(enemyType != EnemyType.Stand){
						GetComponent<hoMove>().Stop ();
					}
					deadEnemyPos = this.transform.GetChild (0).position;
					this.gameObject.transform.Find ("enemyhealth").gameObject.SetActive (false);
					// Models whose name contains "03" play Death at 0.3 speed, slower than the 1
					// used elsewhere.
					if(this.transform.GetChild (0).gameObject.name.Contains ("03")){
						this.transform.GetChild (0).GetComponent<Animation> () ["Death"].speed = 0.3f;
					}
					else if (enemycat != Enemycategory.Prisoner) {
						this.transform.GetChild (0).GetComponent<Animation> () ["Death"].speed = 1f;
					}
					// A Prisoner is replaced by a deadBody copy with its Animator off and physics
					// on, removed after 3 seconds. Destroy takes effect after the current frame,
					// so the transform position is still readable here.
					if (enemycat == Enemycategory.Prisoner) {
						myTextShowFalse ();
						Destroy (this.transform.gameObject);
						GameObject deadBody1 = (GameObject)Instantiate (deadBody, new Vector3 (this.gameObject.transform.position.x,
						                                                                       this.gameObject.transform.position.y,
						                                                                       this.gameObject.transform.position.z), Quaternion.identity);
						deadBody1.GetComponent<Animator> ().enabled = false;
						deadBody1.GetComponent<Rigidbody>().isKinematic = false;
						Destroy (deadBody1, 3f);
					} else {
						this.transform.GetChild (0).GetComponent<Animation> ().Play ("Death");
						animationName = "Death";
						isHitInHead = false;
					}
					StartCoroutine(DisableHeadShotText());
					// The 3-second delay lets the Death animation play before removal.
					Destroy (this.transform.gameObject, 3f);
					GameConstants.wasHeadShot = false;
				}else if(this.isHitInBody == true){
					Debug.Log ("Hit On Body");
					// Unlike the headshot branch, this one checks that hoMove exists before
					// stopping it.
					if(enemyType != EnemyType.Stand && this.transform.GetComponent<hoMove>() != null){
						GetComponent<hoMove>().Stop ();
					}

					deadEnemyPos = this.transform.GetChild (0).position;
					this.gameObject.transform.Find ("enemyhealth").gameObject.SetActive (false);
					if(this.transform.GetChild (0).gameObject.name.Contains ("03")){
						this.transform.GetChild (0).GetComponent<Animation> () ["Death"].speed = 0.3f;
					}
					if(this.transform.GetChild (0).gameObject.name.Contains ("Rifle_Anims_Done")){
						this.transform.GetChild(0).GetComponent<Animation>()["Death"].speed = 1f;
					}
					if (enemycat == Enemycategory.Prisoner) {
						this.gameObject.SetActive (false);
						Destroy (this.gameObject);
						GameObject deadBody1 = (GameObject)Instantiate (deadBody, 
						                                                new Vector3 (this.gameObject.transform.position.x, 
						                                                             this.gameObject.transform.position.y,
						                                                             this.gameObject.transform.position.z), 
						                                                Quaternion.identity);
						deadBody1.GetComponent<Animator> ().enabled = false;
						deadBody1.GetComponent<Rigidbody>().isKinematic = false;
						Destroy (deadBody1, 3f);
					} else {
						this.transform.GetChild (0).GetComponent<Animation> ().Play ("Death");
						animationName = "Death";
						Destroy (this.transform.gameObject, 3f);
					}
					isHitInBody = false;
				}else if (killByBlast == true) {
					if (this.transform.GetComponent<hoMove> () != null) {
						GetComponent<hoMove> ().Stop ();
					}
					deadEnemyPos = this.transform.GetChild (0).position;
					this.gameObject.transform.Find ("enemyhealth").gameObject.SetActive (false);
					if (this.transform.GetChild (0).gameObject.name.Contains ("03")) {
						this.transform.GetChild (0).GetComponent<Animation> () ["Death"].speed = 0.3f;
					}
					if(this.transform.GetChild (0).gameObject.name.Contains ("Rifle_Anims_Done")){
						this.transform.GetChild(0).GetComponent<Animation>()["Death"].speed = 1f;
					}
					this.transform.GetChild (0).GetComponent<Animation> ().Play ("Death");
					animationName = "Death";
					killByBlast = false;
					Destroy (this.transform.gameObject, 3f);
				}
			}
		}

	}
	
	IEnumerator DisableHeadShotText ()
	{	
		// Hides the headshot text one second after it was shown.
		yield return new WaitForSeconds(1f);
		headText.transform.GetChild(0).gameObject.SetActive (false);
	}
	
	void myTextShowFalse ()
	{
		headText.transform.GetChild(0).gameObject.SetActive (false);
	}

	/// <summary>
	/// After mydelay seconds, unless a hit flag was set meanwhile, it stops movement, faces the
	/// player and starts the EnemyFiring wait timer; firing then makes Update keep aiming.
	/// </summary>
	IEnumerator fireIfRunning (int mydelay)
	{		
		yield return new WaitForSeconds(mydelay);
		if(isHitInHead==false && isHitInBody==false && killByBlast==false)
		{
			GetComponent<hoMove>().Stop ();			
			transform.LookAt (target_fps);
			this.transform.GetChild (0).GetComponent<Animation>().Play("Firing");
			animationName = "Firing";
			firing=true;
			GetComponent<EnemyFiring>().enemyFireTime.StartTimer();
			yield return true;
		}
	}
	
	IEnumerator enabledFiring ()
	{
		// Same as fireIfRunning with a fixed 3-second delay, but without the hit check or the
		// firing flag.
		yield return new WaitForSeconds(3f);
		GetComponent<hoMove>().Stop ();
		transform.LookAt (target_fps);
		this.transform.GetChild(0).GetComponent<Animation>().Play("Firing");
		GetComponent<EnemyFiring>().enemyFireTime.StartTimer();
	}
	
	// Update is called once per frame
	void Update () {
		// Space freezes global time and V restores it.
		if (Input.GetKeyDown (KeyCode.Space)) {
			Time.timeScale = 0;
		}
		if (Input.GetKeyDown (KeyCode.V)) {
			Time.timeScale = 1;
		}
		// Keeps the health bar facing the player.
		if(transform.Find("enemyhealth") != null){
			transform.Find("enemyhealth").LookAt (target_fps);
		}
		// The AI runs only while the enemy is alive and play is neither paused, over, nor showing
		// an objective.
		if (isHit == false && GameConstants.isGamePaused != true && GameConstants.isGameOver != true && GameConstants.isFireEnabled == true && !GameConstants.isShowingObjective)
		{
			
			if(currentAnimation_ == CurrentAnimation.Walk || currentAnimation_ == CurrentAnimation.Idle)
			{
				if(enemyType != EnemyType.Firing && enemyType != EnemyType.none)
				{
					if(player != null)
					{
						if(player.playerisfiring == true)
						{
							// On the first frame the player fires, a non-prisoner stops, aims and
							// starts shooting; the firing flag keeps this from restarting.
							if(enemyType == EnemyType.StandAndFire) 
							{
								if(firing == false)
								{
									GetComponent<hoMove>().Stop ();
									transform.LookAt (target_fps);
									if (enemycat != Enemycategory.Prisoner) {
										this.transform.GetChild(0).GetComponent<Animation>().Play("Firing");
										animationName = "Firing";
										GetComponent<EnemyFiring> ().enemyFireTime.StartTimer ();
										firing = true;
									}
									
								}
								// A blast kill stops both EnemyFiring timers before HitMe so no
								// shots continue during death.
								if(killByBlast == true){
									GetComponent<EnemyFiring>().enemyFireTime.Stop();
									GetComponent<EnemyFiring>().FiringTime.Stop();
									HitMe ();
								}else if(firing == true && isHitInBody == false && isHitInHead == false){
									transform.LookAt (target_fps);
								}
							}
							// Clears every stop point so the path is run without pauses, then sets
							// speed 10 and the RunLoop clip. Firing is scheduled after
							// runAndFireDelay, 5 seconds by default.
							if(enemyType == EnemyType.RunAndFire) 
							{
								if(walkingCount == 1)
								{
									walkingCount++;
									for(int i = 0; i < GetComponent<hoMove>().StopAtPoint.Length; i++)
									{
										GetComponent<hoMove>().StopAtPoint[i] = 0;
									}
									GetComponent<hoMove>().ChangeSpeed (10f);
									GetComponent<hoMove>().walkAnim = transform.GetChild(0).GetComponent<Animation>().GetClip ("RunLoop");
									StartCoroutine(fireIfRunning(runAndFireDelay));
								}
								if(killByBlast == true){
									GetComponent<EnemyFiring>().enemyFireTime.Stop();
									GetComponent<EnemyFiring>().FiringTime.Stop();
									HitMe ();
								}else if(firing == true && isHitInBody == false && isHitInHead == false){
									transform.LookAt (target_fps);
								}
							}
							
							// Unlike StandAndFire, this restarts the Firing animation and wait
							// timer on every frame the player fires.
							if(enemyType == EnemyType.Stand && isHitInBody == false && isHitInHead == false)
							{
								transform.LookAt (target_fps);
								if (enemycat != Enemycategory.Prisoner) {
									this.transform.GetChild(0).GetComponent<Animation>().Play("Firing");
									animationName = "Firing";
									GetComponent<EnemyFiring> ().enemyFireTime.StartTimer ();
								}
							}

							if(isHitInBody == false && isHitInHead == false){
								transform.LookAt (target_fps);
							}
						}
					}
				}
			}

			PlaceCharacter ();
		}else if(!GameConstants.isShowingObjective && GameConstants.isFireEnabled && GameConstants.isGamePaused)
		{	
			var anim = this.transform.GetChild(0).GetComponent<Animation>();
			if(GameConstants.levelNo != 9 &&  GameConstants.levelNo != 10){
				if (enemycat != Enemycategory.Prisoner) {
					foreach (AnimationState state in anim) {
						state.speed = 0f;
					}
				}
			}
			wasPaused = true;
		}
		// Runs once after a pause ends, resetting the same states to speed 1.
		if(wasPaused && !GameConstants.isGamePaused)
		{
			wasPaused = false;
			var anim = this.transform.GetChild(0).GetComponent<Animation>();
			if(GameConstants.levelNo != 9 &&  GameConstants.levelNo != 10){
				if (enemycat != Enemycategory.Prisoner) {
					foreach (AnimationState state in anim) {
						state.speed = 1f;
					}
				}
			}
		}
		
		if (isBulletHit) {
			GameObject deer = this.transform.GetChild(0).gameObject;
			deer.transform.position = new Vector3 (deadEnemyPos.x, 
			                                       deadEnemyPos.y, 
			                                       deadEnemyPos.z);
		}
	}
	
	public static void resumeAnimations()
	{
	}
	
	public void destroyDeer (){
		// Removes the enemy one second after the call.
		Destroy (this.gameObject, 1);
	}
	
	public void SetPlayer(FPS p)
	{
		player = p;
	}
	
	public FPS GetPlayer()
	{
		return player;
	}
	
	public float GetHealth()
	{
		return enemyCurrentHealth;
	}

	/// <summary>
	/// Worked example: total 6, kill power 2 leaves 4, so life = 1 - 4/6 ≈ 0.33 and bar width =
	/// 0.67; the third hit gives 0. Overkill drives health negative, but Clamp01 keeps the width at
	/// 0. A headshot empties health and hides the bar and its parent. This does not call HitMe
	/// itself.
	/// </summary>
	public void decreaseHealth()
	{
		if (!isHit && !GameConstants.wasHeadShot)
		{
			enemyCurrentHealth -= GameConstants.SelectedWeaponKillPower;
			enemyLife = 1 - (enemyCurrentHealth / enemyTotalHealth);
			enemyHealthBar.transform.localScale = new Vector3(Mathf.Clamp01(localScaleX -enemyLife), enemyHealthBar.transform.localScale.y, enemyHealthBar.transform.localScale.z);
		} 
		else if (GameConstants.wasHeadShot)
		{
			enemyCurrentHealth = 0;
			enemyLife = 1 - (enemyCurrentHealth / enemyTotalHealth);
			enemyHealthBar.transform.localScale = new Vector3(Mathf.Clamp01(localScaleX - enemyLife), enemyHealthBar.transform.localScale.y, enemyHealthBar.transform.localScale.z);
			enemyHealthBar.transform.parent.gameObject.SetActive (false);
			enemyHealthBar.SetActive (false);
		}
	}
	
	private Timer CreateTimer(int delay_)
	{
		// Clones the object tagged "Timer" found in Start and sets its duration in seconds.
		GameObject timer_gO = (GameObject)Instantiate(prefab_timer, Vector3.zero, Quaternion.identity);
		Timer timer = (Timer)timer_gO.GetComponent("Timer");
		timer.SetTimeDuration(delay_);
		return timer;
	}
	
}
