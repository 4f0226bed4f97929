/*
 * Cycles three sprites on the attached renderer, advancing at most once every 0.15 seconds,
 * checked on fixed steps.
 */
using UnityEngine;

public class threespriteswap : MonoBehaviour {
	
	private SpriteRenderer my_renderer;
	private int sprite_swap;
	public Sprite sprite1;
	public Sprite sprite2;
	public Sprite sprite3;
	private float timer;
	private float time_margin;
	
	// Use this for initialization
	void Start () {
		time_margin = 0.15f;
		timer = Time.time + time_margin;
		my_renderer = transform.gameObject.GetComponent<SpriteRenderer>();
		sprite_swap = 0;
	}
	
	void FixedUpdate () {
		if(timer < Time.time){
			// Starting from 0, the first tick only increments. Later ticks show sprite1, sprite2
			// and sprite3, and the reset at 3 makes the next tick show sprite1 again.
			if(sprite_swap == 1)
				my_renderer.sprite = sprite1;
			if(sprite_swap == 2)
				my_renderer.sprite = sprite2;
			if(sprite_swap == 3)
				my_renderer.sprite = sprite3;
			if(sprite_swap >= 3)
				sprite_swap = 0;
			sprite_swap++;
			timer = Time.time + time_margin;
		}
	}
}
