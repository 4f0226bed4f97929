/*
 * Jitters the object's horizontal scale toward a random target picked every 0.05 seconds.
 */
using UnityEngine;

public class wabble : MonoBehaviour {
	private float wait_time;
	private float newScale;
	private float ratio;
	// Use this for initialization
	void Start () {
		wait_time = Time.time + .05f;
		// The first frame's delta time becomes a fixed easing fraction applied on every fixed
		// step.
		ratio = Time.deltaTime;
		newScale = Random.Range (0f, 15f);
	}
	
	void FixedUpdate () {
		if (Time.time >= wait_time){
			newScale = Random.Range (0f, 2f);
			wait_time = Time.time + .05f;
		}
		float new_x = Mathf.Lerp(transform.localScale.x, newScale, ratio);
		transform.localScale = new Vector3(new_x, transform.localScale.y, transform.localScale.z);
	}
}
