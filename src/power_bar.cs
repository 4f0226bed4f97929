using UnityEngine;

public class power_bar : MonoBehaviour {
	public int count;
	// Use this for initialization
	void Start () {
		count = 0;
	}
	
	// Update is called once per frame
	void Update () {
		count++;
		if(count == 100)
			Destroy(transform.gameObject);
	}
}
