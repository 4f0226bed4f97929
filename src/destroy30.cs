using UnityEngine;

public class destroy30 : MonoBehaviour {
	float timer;
	// Use this for initialization
	void Start () {
		timer = Time.time + 5;
	}
	
	// Update is called once per frame
	void Update () {
		if( timer < Time.time)
			Destroy(transform.gameObject);
	}
}
