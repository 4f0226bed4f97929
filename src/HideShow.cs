/*
 * Makes a sprite blink: every 0.6 seconds, checked on each physics step, the renderer flips
 * between its starting sprite and nullsprite.
 */
using UnityEngine;

public class hideshow : MonoBehaviour 
{
	private float mytime;
	private Sprite mysprite;
	/// <summary>
	/// Never assigned, so it stays null and nothing is drawn during the off phase.
	/// </summary>
	private Sprite nullsprite;
	
	
	// Use this for initialization
	void Start () 
	{
		mytime = Time.time + 0.6f;
		mysprite = transform.gameObject.GetComponent<SpriteRenderer>().sprite;
	}
	
	void FixedUpdate () 
	{
		if(mytime < Time.time)
		{
			if(transform.gameObject.GetComponent<SpriteRenderer>().sprite == mysprite)
			{
				transform.gameObject.GetComponent<SpriteRenderer>().sprite = nullsprite;
			}
			else
			{
				transform.gameObject.GetComponent<SpriteRenderer>().sprite = mysprite;
			}
			
			mytime = Time.time + 0.6f;
		}
	}
	
	
}
