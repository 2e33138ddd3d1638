/*
 * Drives a homing projectile that turns toward its target every physics step and speeds up as it
 * goes. On impact it damages the enemy, plays sounds and a blood effect, and hides its own meshes.
 * It then swings its child camera round to look back, and after 1.5 seconds either hands control
 * back to the player or finishes the mission. setTargetObject must run before any impact, because
 * it fetches the player and player camera that the impact code uses. showCamera stores the
 * rotation that the impact restores, and isDestroyMe makes sure the impact runs only once.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class Bullet : MonoBehaviour {
	
	Camera cam;
	GameObject targetEnemy;
	float speed = 1f;
	bool isDestroyMe =false;
    AudioSource audio_fire;
    AudioClip sound_headHit;
    GameObject headHit;
    public GameObject bulletBloodImpactAudio;
    public GameObject enemyDeathAudio;
    public GameObject enemyCarJeep;
    Quaternion bulletPreviousRotation;
    Component[] components;
    int totalComponents;
    RaycastHit hit;
	
	
	void Start(){
		// Child index 1 holds the bullet camera; showCamera activates children 1 and 2, and the
		// impact destroys child 2.
		cam = transform.GetChild(1).GetComponent<Camera>();
        sound_headHit = (AudioClip)Resources.Load("Sound/head hit", typeof(AudioClip));
        audio_fire = gameObject.AddComponent<AudioSource>();
        audio_fire.clip = sound_headHit;
        audio_fire.playOnAwake = false;
        audio_fire.Stop();
        audio_fire.loop = false;
        audio_fire.volume = 1.0f;
        audio_fire.rolloffMode = AudioRolloffMode.Linear;
        // The first child of this object is the headshot banner, shown after a last-bullet
        // headshot and hidden 1.5 seconds later.
        headHit = GameObject.Find("HeadshotText2").gameObject;
	}
	
	
	void FixedUpdate(){
		
		if(!isDestroyMe && targetEnemy) {
			transform.LookAt(targetEnemy.transform);
			
			// While paused or game over, velocity is zeroed and speed stops growing, so flight
			// resumes at the same speed.
			if(GameConstants.isGamePaused || GameConstants.isGameOver)
				
			    GetComponent<Rigidbody>().velocity = transform.TransformDirection(new Vector3(0, 0, 0));		
			
			else{
				
				GetComponent<Rigidbody>().velocity = transform.TransformDirection(new Vector3(0, 0, speed));
				// Speed grows 0.06 per physics step from 1, so after 50 steps it is 4.
				speed+=0.06f;

				if(Physics.Raycast(transform.position, transform.TransformDirection(Vector3.forward), out hit)){
					// Truncating to int means any hit closer than 2 units counts: 1.9 becomes 1
					// and triggers, 2.0 becomes 2 and does not. The ray hits any collider, not
					// only enemies.
					int dist = (int)hit.distance;
					if(dist<=1f  && !isDestroyMe){
	                    CollisionDetected();	
					}
				}
			}
		}
	}
	
	public void showCamera() {
		transform.GetChild (2).gameObject.SetActive (true);
		transform.GetChild (1).gameObject.SetActive (true);
        bulletPreviousRotation = transform.rotation;

	}
	
	public void setTargetObject(GameObject obj){
		
		targetEnemy = obj;
        player = GameObject.Find(GameConstants.SelectedWeaponName).gameObject.GetComponent<FPS>();
        Playercam = player.playerCamera.transform.GetComponent<Camera>();
	}

    void CollisionDetected()
    {
        // Set first so the raycast and OnCollisionEnter paths cannot trigger a second impact.
        isDestroyMe = true;

        GetComponent<AudioSource>().PlayOneShot(sound_headHit);
        GetComponent<Rigidbody>().isKinematic = true;

        if (targetEnemy)
        {
            // Restores the rotation saved by showCamera, then moves back and down half a unit in
            // local space.
            transform.rotation = bulletPreviousRotation;
            transform.Translate(0f, -0.5f, -0.5f);
            transform.Rotate(0f, 0.0f, 0f);

            // The target is a child collider; the Enemy component sits on its parent.
            Enemy enemy = targetEnemy.transform.parent.GetComponent<Enemy>();
            if (enemy.enemyType != Enemy.EnemyType.Stand)
            {

                // Non-standing enemies have their path movement paused.
                enemy.transform.GetComponent<hoMove>().Pause();

            }

            if (enemy.enemycat == Enemy.Enemycategory.Prisoner)
            {

            }
            else
            {
                // Prisoners keep their animation; other enemies stop the animation on the parent's
                // first child.
                targetEnemy.transform.parent.GetChild(0).GetComponent<Animation>().Stop();
            }
            enemy.HitMe();
            bulletBloodImpactAudio.GetComponent<AudioSource>().Play();
            enemyDeathAudio.GetComponent<AudioSource>().Play();

            // The blood effect spawns at the target, faces the bullet and is destroyed after 9
            // seconds.
            GameObject bloodImpact = (GameObject)Instantiate(Resources.Load("3D/BulletImpacts/Resources/effects/impactBlood"), targetEnemy.transform.position, Quaternion.identity);
            bloodImpact.transform.GetChild(0).GetComponent<ParticleSystem>().playbackSpeed = 1;
            bloodImpact.transform.LookAt(transform);
            bloodImpact.GetComponent<ParticleSystem>().Play();
            Destroy(bloodImpact, 9.0f);
            // Both flags must be set; clearing wasHeadShot keeps the banner from showing again for
            // the same shot.
            if (GameConstants.islastBUllet && GameConstants.wasHeadShot)
            {
                Debug.Log("last bullet head shot");
                headHit.transform.GetChild(0).gameObject.SetActive(true);
                GameConstants.wasHeadShot = false;
            }
            GameConstants.isSlowMotionBullet = false;
        }

        // The bullet becomes invisible but its own object stays alive for the coroutines below.
        Destroy(transform.GetChild(2).gameObject);
        MeshRenderer[] renderer = transform.GetComponentsInChildren<MeshRenderer>();
        for (int i = 0; i < renderer.Length; i++)
        {
            Destroy(renderer[i].gameObject);
        }

        Debug.Log("LevelNo. " + GameConstants.levelNo);
        // Both branches move the camera's parent 2 down and 2 forward, then turn it 180 degrees to
        // look back.
        if (player.isGameEnd)
        {  
            Debug.Log("game is over");
            StartCoroutine(EnableFiring());
            cam.transform.parent.Translate(0, -2, 2);
            cam.transform.parent.Rotate(0, 180, 0);

        }
        else if (!player.isGameEnd)
        {
            Debug.Log("hi alex");
            cam.transform.parent.Translate(0, -2, 2);
            cam.transform.parent.Rotate(0, 180, 0);
            StartCoroutine(waitForMainPlayer());
        }
    }
	
	Camera Playercam;
	FPS player;
	void OnCollisionEnter(Collision collision){
		
		if(!isDestroyMe && collision.collider.tag == "EnemyCollider") {
            CollisionDetected();	
		}
		else if(!isDestroyMe){
		}
    }
	
    /// <summary>
    /// After 1.5 seconds it hides the banner, switches from the bullet camera to the player camera
    /// and turns firing back on.
    /// </summary>
    IEnumerator waitForMainPlayer()
    {
        yield return new WaitForSeconds(1.5f);
        headHit.transform.GetChild(0).gameObject.SetActive(false);       
        cam.enabled = false;
        player.SetFireEnable(true);
        Playercam.enabled = true;
    }
	
	/// <summary>
	/// End-of-game path: after 1.5 seconds it re-enables firing, reports mission success and
	/// destroys the bullet.
	/// </summary>
	IEnumerator EnableFiring()
    {
        yield return new WaitForSeconds(1.5f);
        headHit.transform.GetChild(0).gameObject.SetActive(false);
        if (player)
        {
            Debug.Log("going to call mission successfull");
            player.SetFireEnable(true);
            player.MissionSuccessfull();
        }
        Destroy(transform.gameObject);

    }
	
}
