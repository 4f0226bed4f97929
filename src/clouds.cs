/*
 * Gives the cloud one leftward push with a random force of 50 to 99, then destroys it after 3000
 * frames.
 */
using UnityEngine;
 
public class Clouds : MonoBehaviour 
{
	public int count;
	
	void Start() 
	{
		count = 0;
		int min = 50;
		int max = 100;
		
		rigidbody2D.AddForce(-Vector2.right * Random.Range(min,max));
	}
	
	void Update() 
	{
		count++;
		if(count > 3000)
		{
			Destroy (transform.gameObject);
		}
	}	
}
