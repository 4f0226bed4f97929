/*
 * Drives the player character. Holding the mouse thrusts it up and places exhaust puffs from a
 * pool of twenty reused objects. Hitting an obstacle costs life and pushes it away. When life
 * falls below one it explodes, freezes, and after a delay destroys itself and its pool and sets
 * the GameRunner to state 3. Input is ignored until set_gravity or add_speed unlocks it, and
 * thrust only lifts once set_jump_force has given a nonzero force.
 */
using UnityEngine;

public class WalrusDonkey : MonoBehaviour {

	// Use this for initialization

	public int sprite_swap;
	public GameObject explosion;
	private bool death_countdown;
	private float death_timer;
	public float jumps;
	public int jump_timer;
	private Vector3 location;
	public GameObject RandColor;
	public GameObject RunDonkey;
	private IncreaseScale[] smoke_array;
	public GameObject forward_obj;
	public bool mouse_down;
	public float jump_force;
	public Sprite Donkey1;
	public Sprite Donkey2;
	public Sprite Donkey3;
	public int coins;
	/// <summary>
	/// Starts at 50 and each obstacle costs 2.5, so the twentieth hit leaves 0 and starts the death
	/// sequence.
	/// </summary>
	public float life;
	public float start_pos;
	private float main_timer;
	/// <summary>
	/// While true, mouse presses and releases are not read in Update.
	/// </summary>
	private bool locked;
	private GameObject cam;
	private int smoke_array_count;
	private SpriteRenderer my_renderer;
	void Start () {
		death_countdown = false;
		death_timer = 3.5f;
		my_renderer = transform.gameObject.GetComponent<SpriteRenderer>();
		smoke_array = new IncreaseScale[20];
		smoke_array_count = 0;
		for (int i = 0; i < smoke_array.Length; i++) {
			// Puffs start at y -99 and stay there until draw_rocket_exhaust moves them.
			smoke_array[i] = ((GameObject) Instantiate(RunDonkey, new Vector3(1,-99,-1), Quaternion.Euler(0, 0, 0))).GetComponent<IncreaseScale>();
		}
		coins = 0;
		location = new Vector3(transform.position.x-0.9f, transform.position.y-.5f, 2);
		main_timer = Time.time;
		mouse_down = false;
		jumps = 2;
		locked = true;
		sprite_swap = 0;
		jump_force = 0;
		life = 50;
		cam = GameObject.Find("Main Camera");
	}
	
	// Update is called once per frame
	void Update () {
		if (!locked) {
			if( Input.GetMouseButtonDown(0)) {
				mouse_down = true;
			}
			if( Input.GetMouseButtonUp(0) ) {
				transform.rotation = Quaternion.Euler(0, 0, 0);
				mouse_down = false;
			}
		}
		if ( life < 1 && (!death_countdown) ) {
			// Here death_timer still holds the 3.5 second duration, so each explosion lives that
			// long. It becomes a deadline only afterwards, so this order must stay.
			Destroy(Instantiate(explosion, new Vector3(transform.position.x + Random.Range(-1.5f,1.5f), transform.position.y + Random.Range(-.5f, .5f), 0), Quaternion.Euler(0, 0, 0)), death_timer);
			Destroy(Instantiate(explosion, new Vector3(transform.position.x + Random.Range(-1.5f,1.5f), transform.position.y + Random.Range(-.5f, .5f), 0), Quaternion.Euler(0, 0, 0)), death_timer);
			Destroy(Instantiate(explosion, new Vector3(transform.position.x + Random.Range(-1.5f,1.5f), transform.position.y + Random.Range(-.5f, .5f), 0), Quaternion.Euler(0, 0, 0)), death_timer);
			death_countdown = true;
			// Turns the duration into a deadline: a death at time 10 gives 13.5, which the check
			// below compares each frame.
			death_timer = Time.time + death_timer;
			rigidbody2D.Sleep();
			set_locked(true);
		}
		if( death_countdown && death_timer < Time.time ) {
			kill();
		}
	}
	/// <summary>
	/// Reached from a Respawn trigger or when the death deadline passes.
	/// </summary>
	public void kill(){
		Destroy(transform.gameObject);
		GameObject.Find("GameRunner").GetComponent<GameRunner>().set_state(3);
		for (int i = 0; i < smoke_array.Length; i++) {
			Destroy(smoke_array[i].gameObject);
		}
	}
	void FixedUpdate(){
		// Counts fixed steps 1 to 8 and wraps. Donkey1 shows on steps 1 and 2, Donkey2 on 3 and 4,
		// and Donkey3 on 5 through 8, because the reset at 8 runs before the increment.
		if(sprite_swap == 1)
			my_renderer.sprite = Donkey1;
		if(sprite_swap == 3)
			my_renderer.sprite = Donkey2;
		if(sprite_swap == 5)
			my_renderer.sprite = Donkey3;
		if(sprite_swap > 7)
			sprite_swap = 0;
		sprite_swap++;
		if( mouse_down ) {
			transform.rotation = Quaternion.Euler(0, 0, 20);
			// Force is added on every fixed step while the button is held, so the lift grows with
			// hold time.
			rigidbody2D.AddForce(Vector2.up * jump_force);
			draw_rocket_exhaust();
		}
	}
	public void inc_coins(){
		coins++;
	}
	void draw_rocket_exhaust(){
		location = new Vector3(transform.position.x-0.9f, transform.position.y-.5f, 0);
		smoke_array[smoke_array_count].reset(location);
		// Ring index over the twenty puffs: after index 19 it returns to 0 and reuses the oldest
		// puff.
		if( smoke_array_count >= smoke_array.Length-1 ){
			smoke_array_count = 0;
		}
		else {
			smoke_array_count++;
		}
	}
	void draw_forward_anim(){
		location = new Vector3(transform.position.x+3, transform.position.y+(Random.Range(-1,1)/2), -4);
		Instantiate(forward_obj, location, Quaternion.Euler(0, 0, 0));

	}
	void OnTriggerEnter2D(Collider2D other) {
		if ( other.gameObject.tag == "Respawn" ) {
			kill();
		}
		if ( other.gameObject.tag == "Obstacle") {
			life -= 2.5f;
			// A bottom obstacle moves the donkey up one unit and a top obstacle moves it down one
			// unit. Vertical speed is zeroed either way, while horizontal speed is kept.
			if(!other.GetComponent<Obstacle>().top){
				transform.position = new Vector3(transform.position.x, transform.position.y + 1, transform.position.z);
				rigidbody2D.velocity = new Vector3(rigidbody2D.velocity.x, 0, 0);
			}
			else {
				transform.position = new Vector3(transform.position.x, transform.position.y - 1, transform.position.z);
				rigidbody2D.velocity = new Vector3(rigidbody2D.velocity.x, 0, 0);
			}
		}
	}
	public void set_gravity(float grav){
		locked = false;
		rigidbody2D.gravityScale = grav;
	}
	public void add_speed(float speed){
		// A negative speed is ignored while horizontal velocity is under 15. Any force that is
		// applied also unlocks input.
		if(speed < 0 && rigidbody2D.velocity.x < 15)
			return;
		else {
			locked = false;
			rigidbody2D.AddForce(Vector2.right * speed);
		}
	}
	public void set_jump_force(float force){
		jump_force = force;
	}
	
	// Drops a held button as a release would, as no release is read while locked.
	public void set_locked(bool temp_locked){
		locked = temp_locked;
		transform.rotation = Quaternion.Euler(0, 0, 0);
		mouse_down = false;
	}
}
