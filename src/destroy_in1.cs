using UnityEngine;

public class destroy_in1 : MonoBehaviour {
	float count;
	// Use this for initialization
	void Start () {
		count = Time.time + .7f;
	}
	
	// Update is called once per frame
	void Update () {
		if( count < Time.time)
			Destroy(transform.gameObject);
	}
}
