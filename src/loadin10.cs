using UnityEngine;

public class loadin10 : MonoBehaviour {
	private float timer;
	// Use this for initialization
	void Start () {
		timer = Time.time + 3;
	}
	
	// Update is called once per frame
	void Update () {
		if (timer < Time.time ) {
			Application.LoadLevel("DonkeyWalrus_jetpack2");
		}
	}
}
