/*
 * Drives a level-select screen: Awake hides the banner ad and loads an interstitial, which Start
 * then shows. Start also reads the saved level count and gun from PlayerPrefs and fills the title,
 * description, gun model and cash text. Each frame, Update enables only the buttons up to that
 * count. UI buttons call buttonEvents with a name: a level name updates the text and
 * current_level, and "select" records the choice and loads the loading scene.
 */
using UnityEngine;
using UnityEngine.UI;
public class newLevelSelection : MonoBehaviour {
	public string [] level_title;
	public string [] level_description;
	public Text title ,description ;
	public GameObject [] Buttons;
	bool is_level_selected = false;
	int level_count;
	/// <summary>
	/// Static, so the chosen index outlives this scene; Start resets it to the saved count.
	/// </summary>
	public static int current_level=0;
	public GameObject[] guns;
	int gun;
	public Text cash;
	// Use this for initialization
	void Awake () {
		MoPubAds.hideBanner (true);
		MoPubAds.loadAd (MoPubAds._interstitialOnSelectionId, MoPubAds._locSelectionScene);
	}

	void Start () {
		MoPubAds.showAd (MoPubAds._interstitialOnSelectionId, MoPubAds._locSelectionScene);

		// GetInt returns 0 when the key is absent, so a first run shows level index 0.
		level_count = PlayerPrefs.GetInt("MyLevels");
		current_level = level_count;
		// Only index level_count matches; if the count reaches level_title.Length, the texts keep
		// their scene values.
		for (int i = 0; i < level_title.Length; i++) {
			if(level_count==i)
			{
				title.text = level_title[i];
				description.text = level_description[i];
			}		
		}
		gun = PlayerPrefs.GetInt("MyGun");
		currentGunShow();
		cash.text = GameConstants.totalCash.ToString ();
	}
	
	// Update is called once per frame
	void Update () {
		for (int i = 0; i < Buttons.Length; i++) {
			// With level_count 2, buttons 0, 1 and 2 are active and the rest hidden.
			if (level_count >= i)
						Buttons [i].SetActive (true);
				else
						Buttons [i].SetActive (false);
			}
		
	}
	void currentGunShow()
	{
		// Only the gun whose index equals MyGun is shown; an out-of-range value hides every gun.
		for(int i=0;i<guns.Length;i++ )
		{
			if(gun==i)
			{
				guns[i].SetActive(true);
			}
			else{
				guns[i].SetActive(false);
				
			}
		}
	}
	public void buttonEvents(string name)
	{
		if (name == "level1") {
			title.text = level_title [0];
			description.text = level_description [0];
			current_level = 0;
		}
		else if (name == "level2") {
			title.text = level_title [1];
			description.text = level_description [1];
			current_level = 1;
		} 
		else if (name == "level3") {
			title.text = level_title [2];
			description.text = level_description [2];
			current_level = 2;
		} 
		else if (name == "level4") {
			title.text = level_title [3];
			description.text = level_description [3];
			current_level = 3;
		} 
		else if (name == "level5") {
			title.text = level_title [4];
			description.text = level_description [4];
			current_level = 4;
		} 
		else if (name == "level6") {
			title.text = level_title [5];
			description.text = level_description [5];
			current_level = 5;
		} 
		else if (name == "level7") {
			title.text = level_title [6];
			description.text = level_description [6];
			current_level = 6;
		} 
		else if (name == "level8") {
			title.text = level_title [7];
			description.text = level_description [7];
			current_level = 7;
		}else if (name == "level9") {
			title.text = level_title [8];
			description.text = level_description [8];
			current_level = 8;
		}else if (name == "level10") {
			title.text = level_title [9];
			description.text = level_description [9];
			current_level = 9;
		}
		else if(name =="dailyBonus")
		{
		
		}
		else if (name == "select") {
						Debug.Log ("CURRENR LEVEL = " + current_level);
			// levelNo is one-based: "level3" sets current_level 2, so levelNo becomes 3.
			GameConstants.levelNo = current_level + 1;
						PlayerPrefs.SetInt ("CurrentLevel", current_level);
						 
						loadLevel ();
		}
		else if(name=="Back")
		{
		
			Application.LoadLevel("Menu");
		}
		else if(name=="GunStore")
		{
		
			Application.LoadLevel("MyGunStore");
		}
 
		}
	void loadLevel()
	{
		Application.LoadLevel("LoadingScreen");
	}
}
