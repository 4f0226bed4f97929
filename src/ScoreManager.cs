/*
 * Shows a number in three custom_score digits made from the digit prefab at start. setnumbertext
 * gives each digit one character of the text (anything but 0-9, such as the F of "FFF", shows
 * empty), and draw_text puts the digits side by side from a point.
 */
using UnityEngine;

public class ScoreManager : MonoBehaviour 
{
	public GameObject digit;
	public float spacing = 1;
	custom_score[] digits;
	
	void Start()
	{
		digits = new custom_score[3];
		for(int i = 0; i < digits.Length; i++)
		{
			digits[i] = ((GameObject)Instantiate(digit, new Vector3(0, -99, -4), Quaternion.Euler(0,0,0))).GetComponent<custom_score>();
		}
	}
	
	public void setnumbertext(string number)
	{
		for(int i = 0; i < digits.Length; i++)
		{
			digits[i].set_number(i < number.Length ? number[i] : ' ');
		}
	}
	
	public void draw_text(Vector3 position)
	{
		for(int i = 0; i < digits.Length; i++)
		{
			digits[i].transform.position = new Vector3(position.x + i*spacing, position.y, position.z);
		}
	}
}
