using UnityEngine;

public class destroy30 : MonoBehaviour {
	float count;
	// Use this for initialization
	void Start () {
		count = Time.time + 5;
	}
	
	// Update is called once per frame
	void Update () {
		if( count < Time.time)
			Destroy(transform.gameObject);
	}
}
