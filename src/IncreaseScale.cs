/*
 * An exhaust puff from WalrusDonkey's pool. reset moves it to a point and starts it small again;
 * from then it grows every frame.
 */
using UnityEngine;

public class IncreaseScale : MonoBehaviour 
{
	public float start_scale = 0.2f;
	public float growth = 0.05f;
	
	public void reset(Vector3 location)
	{
		transform.position = location;
		transform.localScale = new Vector3(start_scale, start_scale, 1);
	}
	
	void Update()
	{
		transform.localScale = new Vector3(transform.localScale.x + growth, transform.localScale.y + growth, 1);
	}
}
