/*
 * Starts loading the "newTesting4" scene asynchronously as soon as the object starts and logs when
 * it is done. load does the same after waiting the given number of seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
 

public class MyLoadingScreen : MonoBehaviour {
 
	private bool isLoad ;
	float timer=20.0f;
 
	// Use this for initialization
	IEnumerator Start () {
		AsyncOperation async = Application.LoadLevelAsync("newTesting4");
		yield return async;
		Debug.Log("Loading complete");
	}
		
	
	// Update is called once per frame
    void Update()
    {
    }

	IEnumerator load(float  wait)
	{
        yield return new WaitForSeconds(wait);
		AsyncOperation async = Application.LoadLevelAsync("newTesting4");
		yield return async;
		Debug.Log("Loading complete");

	}
}
