/*
 * One piece of CaveManager's pool. set_type shows the sprite of its type (10, 30 and 40 are base
 * blocks; +1 a flat edge, +2 a slope edge, +3 to +9 decor), set_rotation turns it about z, and top
 * marks a ceiling piece, which WalrusDonkey bumps the player down from.
 */
using UnityEngine;

public class Obstacle : MonoBehaviour 
{
	/// <summary>
	/// Indexed by type, so 50 long; the slots that no type uses stay empty.
	/// </summary>
	public Sprite[] sprites;
	public bool top;
	
	public void set_type(int type)
	{
		transform.gameObject.GetComponent<SpriteRenderer>().sprite = sprites[type];
	}
	
	public void set_rotation(int rotation)
	{
		transform.rotation = Quaternion.Euler(0, 0, rotation);
	}
	
	public void set_top(bool tmp_top)
	{
		top = tmp_top;
	}
}
