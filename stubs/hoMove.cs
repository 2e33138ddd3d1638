// Small working replacement for the path-following component (hoMove): walks its object along its
// waypoints, facing each, and waits StopAtPoint seconds at each one.
using UnityEngine;

public class hoMove : MonoBehaviour {
	public Vector3[] waypoints;
	public float speed = 1;
	public float[] StopAtPoint;
	// Played on the first child's Animation while moving.
	public AnimationClip walkAnim;
	int next;
	float waitUntil;
	bool halted;

	void Update () {
		if (halted || next >= waypoints.Length || Time.time < waitUntil)
			return;
		if (walkAnim != null)
			transform.GetChild (0).GetComponent<Animation> ().Play (walkAnim.name);
		transform.LookAt (waypoints [next]);
		transform.position = Vector3.MoveTowards (transform.position, waypoints [next], speed * Time.deltaTime);
		if ((waypoints [next] - transform.position).sqrMagnitude == 0) {
			waitUntil = Time.time + StopAtPoint [next];
			next++;
		}
	}

	public void Pause () {
		halted = true;
	}

	public void Stop () {
		halted = true;
	}

	public void ChangeSpeed (float s) {
		speed = s;
	}
}
