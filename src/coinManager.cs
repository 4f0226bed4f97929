/*
 * Keeps a pool of 25 coins bound to one player. generate_coins creates them parked at x -99, place
 * moves the next one into position, and Update wraps the index back to 0 after the last coin.
 */
using UnityEngine;

public class CoinManager : MonoBehaviour 
{
	public GameObject coin;
	
	GameObject[] coin_array;
	int amount_of_coins;
	
	public int index;
	
	// Use this for initialization
	void Start () 
	{
		index = 0;
		
	}
	
	public void generate_coins(WalrusDonkey your_donkey)
	{
		amount_of_coins = 25;
		// A retry's new player gets a new pool, so the old one goes with its player.
		if(coin_array != null)
		{
			foreach(GameObject old_coin in coin_array)
			{
				Destroy(old_coin);
			}
		}
		coin_array = new GameObject[amount_of_coins];
		
		for(int i = 0; i < coin_array.Length; i++)
		{
			coin_array[i] = (GameObject)Instantiate(coin, new Vector3(-99, i, 0), Quaternion.Euler(0,0,0));

			coin_array[i].GetComponent<Coin>().assign_donkey(your_donkey);
		}
	}
	
	public void place(Vector3 pos)
	{
		coin_array[index].transform.position = pos; 
		
		index++;
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(index >= amount_of_coins)
		{
			index = 0;
		}
	}
}
