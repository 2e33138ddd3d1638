using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The player's rifle, on the object named GameConstants.SelectedWeaponName. A shot that kills flies
/// on as the slow-motion Bullet, which hands the view and firing back when it lands.
/// </summary>
public class FPS : MonoBehaviour {
	public GameObject playerCamera;
	public GameObject bulletPrefab;
	public Text kills;
	public int health = 100;
	public bool isGameEnd;
	public bool playerisfiring;

	// A new mission: every enemy gets this player.
	void Start () {
		GameConstants.isGameOver = false;
		SetFireEnable (true);
		foreach (Enemy enemy in FindObjectsOfType<Enemy> ()) {
			enemy.SetPlayer (this);
		}
	}

	/// <summary>
	/// The fire button. Enemy colliders sit on children of the enemy, and the one named Head makes
	/// a head shot.
	/// </summary>
	public void Fire () {
		if (!GameConstants.isFireEnabled || GameConstants.isGameOver)
			return;
		playerisfiring = true;
		RaycastHit hit;
		if (!Physics.Raycast (playerCamera.transform.position, playerCamera.transform.forward, out hit) || hit.collider.tag != "EnemyCollider")
			return;
		Enemy enemy = hit.transform.parent.GetComponent<Enemy> ();
		GameConstants.wasHeadShot = hit.collider.name == "Head";
		enemy.decreaseHealth ();
		if (enemy.GetHealth () > 0)
			return;
		if (GameConstants.wasHeadShot)
			enemy.isHitInHead = true;
		else
			enemy.isHitInBody = true;
		// The mission ends with this bullet when no other terrorist is alive.
		isGameEnd = true;
		foreach (Enemy other in FindObjectsOfType<Enemy> ()) {
			if (other != enemy && !other.isHit && other.enemycat == Enemy.Enemycategory.Terrorist)
				isGameEnd = false;
		}
		GameConstants.islastBUllet = isGameEnd;
		SetFireEnable (false);
		GameConstants.isSlowMotionBullet = true;
		GameObject bullet = (GameObject)Instantiate (bulletPrefab, playerCamera.transform.position, playerCamera.transform.rotation);
		bullet.GetComponent<Bullet> ().setTargetObject (hit.collider.gameObject);
		bullet.GetComponent<Bullet> ().showCamera ();
		playerCamera.GetComponent<Camera> ().enabled = false;
	}

	public void SetFireEnable (bool enable) {
		GameConstants.isFireEnabled = enable;
	}

	public void SetTotalKills (int total) {
		kills.text = total.ToString ();
	}

	public void DoDamage () {
		health -= 20;
		Debug.Log ("Player health " + health);
		if (health <= 0) {
			GameConstants.isGameOver = true;
			Debug.Log ("Mission failed");
		}
	}

	// Unlocks the next level: MyLevels is zero-based, so levelNo is the next level's index.
	public void MissionSuccessfull () {
		GameConstants.isGameOver = true;
		Debug.Log ("Mission successfull");
		PlayerPrefs.SetInt ("MyLevels", Mathf.Min (Mathf.Max (PlayerPrefs.GetInt ("MyLevels"), GameConstants.levelNo), 9));
		PlayerPrefs.Save ();
	}
}
