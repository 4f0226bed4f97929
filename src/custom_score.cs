/*
 * Shows one character as a digit sprite on the attached renderer.
 */
using UnityEngine;

public class custom_score : MonoBehaviour {

	// Use this for initialization
	
	public Sprite one;
	public Sprite two;
	public Sprite three;
	public Sprite four;
	public Sprite five;
	public Sprite six;
	public Sprite seven;
	public Sprite eight;
	public Sprite nine;
	public Sprite zero;
	/// <summary>
	/// Shown for any character that is not a decimal digit.
	/// </summary>
	public Sprite empty;
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Maps the characters '0' to '9' to their sprites, and any other character, such as a space or
	/// a minus sign, to the empty sprite. The renderer is looked up on every call, so the object
	/// must have a SpriteRenderer when this runs.
	/// </summary>
	public void set_number(char num){
		if(num == '0')
			transform.gameObject.GetComponent<SpriteRenderer>().sprite = zero;
		else if( num == '1' )
			transform.gameObject.GetComponent<SpriteRenderer>().sprite = one;
		else if(  num == '2' )
			transform.gameObject.GetComponent<SpriteRenderer>().sprite = two;
		else if(  num == '3' )
			transform.gameObject.GetComponent<SpriteRenderer>().sprite = three;
		else if(  num == '4' )
			transform.gameObject.GetComponent<SpriteRenderer>().sprite = four;
		else if(  num == '5' )
			transform.gameObject.GetComponent<SpriteRenderer>().sprite = five;
		else if(  num == '6' )
			transform.gameObject.GetComponent<SpriteRenderer>().sprite = six;
		else if(  num == '7' )
			transform.gameObject.GetComponent<SpriteRenderer>().sprite = seven;
		else if(  num == '8' )
			transform.gameObject.GetComponent<SpriteRenderer>().sprite = eight;
		else if(  num == '9' )
			transform.gameObject.GetComponent<SpriteRenderer>().sprite = nine;
		else
			transform.gameObject.GetComponent<SpriteRenderer>().sprite = empty;
			
	}
}
