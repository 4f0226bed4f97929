using UnityEngine;

public class random_backward : MonoBehaviour {

	// Use this for initialization
	void Start () {
		rigidbody2D.AddForce(Vector2.right * -Random.Range(2000,4000));
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
