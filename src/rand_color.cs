/*
 * A randomly tinted particle that drifts sideways, falls, and is destroyed on its third frame.
 */
using UnityEngine;

public class rand_color : MonoBehaviour {
	public int count;
	public float v_speed;
	public float h_speed;
	// Use this for initialization
	void Start () {
		// With integer arguments the fall speed is a whole number from 7 to 19.
		v_speed = Random.Range(7, 20);
		h_speed = Random.Range(-0.05f, 0.05f);
		count = 0;
		GetComponent<SpriteRenderer>().color = new Color(Random.Range(0,255)/255f,Random.Range(0,255)/255f,Random.Range(0,255)/255f, 1);
	}
	
	// Update is called once per frame
	void Update () {
		transform.Translate(Vector3.right * h_speed, Space.World);
		transform.Translate(Vector3.up * (-Time.deltaTime * v_speed), Space.World);
		count++;
		if( count > 2 ) {
			Destroy(transform.gameObject);
		}
	}
}
