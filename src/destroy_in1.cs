using UnityEngine;

public class destroy_in1 : MonoBehaviour {
	float timer;
	// Use this for initialization
	void Start () {
		timer = Time.time + .7f;
	}
	
	// Update is called once per frame
	void Update () {
		if( timer < Time.time)
			Destroy(transform.gameObject);
	}
}
