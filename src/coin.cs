/*
 * A pickup that becomes a speed-up, a slow-down or a coin at start. When the player touches it, it
 * parks itself at x -99 and applies its effect through the WalrusDonkey set by assign_donkey.
 */
using UnityEngine;

public class Coin : MonoBehaviour 
{

	public int count;
	int type;
	public Sprite fast;
	public Sprite slow;
	public Sprite coin;
	
	
	
	public float main_timer;
	
	WalrusDonkey my_donkey;
	

	void Start () 
	{
		// Rolls 1 to 19: 1 is a speed-up, 2 a slow-down and 3 to 19 a coin. A roll of exactly 3
		// keeps the prefab's sprite.
		type = Random.Range(1,20);

		if(type == 1)
		{	
			transform.gameObject.GetComponent<SpriteRenderer>().sprite = fast;
		}
		else if(type == 2)
		{
			transform.gameObject.GetComponent<SpriteRenderer>().sprite = slow;
		}
		else if(type > 3)
		{
			transform.gameObject.GetComponent<SpriteRenderer>().sprite = coin;
			type = 3;
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
	void OnTriggerEnter2D(Collider2D other)
	{
		if (other.gameObject.tag == "Player") 
		{
			transform.position = new Vector3(-99, 0, 0);

			if(type == 1)
			{
				my_donkey.add_speed(50);
			}
			else if(type == 2)
			{
				my_donkey.add_speed(-20);
			}
			else if(type == 3)
			{	
				my_donkey.inc_coins();
			}
		}
	}
	
	
	public void assign_donkey(WalrusDonkey your_donkey)
	{
		my_donkey = your_donkey;
	}
} 
