/*
 * Animates an explosion every 0.1 seconds on the physics step, playing frames 1 to 5 and back to 1
 * in a loop.
 */
using UnityEngine;

public class Explosion : MonoBehaviour 
{
	SpriteRenderer my_renderer;

	public Sprite explosion1;
	public Sprite explosion2;
	public Sprite explosion3;
	public Sprite explosion4;
	public Sprite explosion5;
	
	
	float timer;
	float time_margin;
	
	int sprite_swap;
	
	void Start() 
	{
		time_margin = 0.1f;
		timer = Time.time + time_margin;
		my_renderer = transform.gameObject.GetComponent<SpriteRenderer>();
		
		sprite_swap = 0;
	}
	
	void FixedUpdate() 
	{
		if(timer < Time.time)
		{
			// sprite_swap values 1 to 9 pick frames 1,2,3,4,5,4,3,2,1. The ticks at 10 and at the
			// first 0 change nothing, so one loop takes ten ticks, or one second.
			if(sprite_swap == 1){my_renderer.sprite = explosion1;}
			if(sprite_swap == 2){my_renderer.sprite = explosion2;}
			if(sprite_swap == 3){my_renderer.sprite = explosion3;}
			if(sprite_swap == 4){my_renderer.sprite = explosion4;}
			if(sprite_swap == 5){my_renderer.sprite = explosion5;}
			if(sprite_swap == 6){my_renderer.sprite = explosion4;}
			if(sprite_swap == 7){my_renderer.sprite = explosion3;}
			if(sprite_swap == 8){my_renderer.sprite = explosion2;}
			if(sprite_swap == 9){my_renderer.sprite = explosion1;}
			
			if(sprite_swap > 9){sprite_swap = 0;}
			
			sprite_swap++;
			timer = Time.time + time_margin;
		}
	}
}
