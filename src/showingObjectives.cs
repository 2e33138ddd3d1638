using UnityEngine;

public class showingObjectives : MonoBehaviour {

	 public int level ;
	// Use this for initialization
	void Awake () {
		Debug.Log ("GAME CONSTANT = " + GameConstants.levelNo);
		// Stays active only when level equals the one-based GameConstants.levelNo.
		if (GameConstants.levelNo == level)
						this.gameObject.SetActive (true);
				else
						this.gameObject.SetActive (false);
	
	}
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
