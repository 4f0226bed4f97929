/*
 * Swaps the attached renderer's sprite by a numeric code and moves the object to a given position.
 */
using UnityEngine;

public class background : MonoBehaviour {
	public Sprite crystal;
	public Sprite teeth;
	public Sprite basic;
	Transform my_transform;

	// Use this for initialization
	void Start () {
		my_transform = transform;
	}
	
	/// <summary>
	/// Code 3 gives teeth, 4 gives crystal, and any other value gives basic.
	/// </summary>
	public void setbackground(int code){
		switch (code){
			case 3:
				transform.gameObject.GetComponent<SpriteRenderer>().sprite = teeth;
				break;
			case 4:
				transform.gameObject.GetComponent<SpriteRenderer>().sprite = crystal;
				break;
			default:
				transform.gameObject.GetComponent<SpriteRenderer>().sprite = basic;
				break;
		}
	}
	
	/// <summary>
	/// Uses the transform cached in Start, so call this only after Start has run.
	/// </summary>
	public void set_position(Vector3 your_position){
		my_transform.position = your_position;
	}
}
