/*
 * Runs a session. Start spawns the player, cave, score manager, coin pool, life bars and
 * backgrounds, and Update keeps the camera on the player while the start field drives play: 0
 * waits for a click, 1 resets and launches the run, 2 advances step as the player nears each cave
 * column, and 3 shows the end menu drawn in OnGUI, while 99 shows a start menu. Each step advance
 * flags FixedUpdate to draw that column, and LateUpdate sets the zoom by step.
 */
using UnityEngine;

public class GameRunner : MonoBehaviour 
{

	public GameObject taptostart;
	
	public GameObject scoremanager;
	ScoreManager my_scoremanager;
	
	public GameObject snakebutt;
	public GameObject crystal_entrance;
	public GameObject crystal_exit;

	public GameObject[] lifebarlist;
	public GameObject lifebar;

	public GameObject cave_manager;
	
	public GameObject life_background;
	public bool draw_next;
	int draw_from;
	
	public GameObject cloud_portal;
	
	/// <summary>
	/// Starts as a prompt. The end-menu text field edits it, up to 25 characters, and submit posts
	/// it.
	/// </summary>
	string name;
	string goldscore;
	
	public GUIStyle guistyle;  
	public GUIStyle guistyle2;  
	
	public int step;
	
	public GameObject background;
	public background[] background_array;
	int backgroundtimer;
	
	public GameObject TitleHeader;
	public GameObject obj_Score;
	public GameObject DonkeyWalrus;
	WalrusDonkey my_donkey;
	Transform DonkeyTransform;
	public GameObject TapStart;

	public GameObject coin_manager;
	CoinManager my_coin_manager;
	
	public int start;

	public GameObject Temp;
	

	private Vector3 location;

	
	
	CaveManager my_cave_manager;
	
	float starttime;
	float final_time;
	GameObject cam;
	Transform cam_transform;
	void Start () 
	{
		name = "enter name here";
		Application.targetFrameRate = 300;

		draw_next = false;
		backgroundtimer = 0;
		step = 0;
		start = 0;
		final_time = 0;
		
		location = new Vector3(-10, 10, 0);
		my_donkey = ((GameObject)Instantiate(DonkeyWalrus, location, Quaternion.Euler(0, 0, 0))).GetComponent<WalrusDonkey>();
		DonkeyTransform = my_donkey.transform;
		
			
		life_background = (GameObject)Instantiate(life_background, new Vector3(0, -99, 0), Quaternion.Euler(0,0,0));
		
		my_cave_manager = ((GameObject)Instantiate(cave_manager, new Vector3(0,0,0), Quaternion.Euler(0,0,0))).GetComponent<CaveManager>();
		
		
		
		my_scoremanager = ((GameObject)Instantiate(scoremanager, new Vector3(0,0,0), Quaternion.Euler(0,0,0))).GetComponent<ScoreManager>();
		
		
		my_coin_manager = ((GameObject)Instantiate(coin_manager, new Vector3(0,0,0), Quaternion.Euler(0,0,0))).GetComponent<CoinManager>();
		my_coin_manager.generate_coins(my_donkey);
		
		lifebarlist = new GameObject[2];
		
		for(int i = 0; i < lifebarlist.Length; i++)
		{
			lifebarlist[i] = (GameObject)Instantiate(lifebar, new Vector3(90, -99, 0), Quaternion.Euler(0,0,0));
		}
		
		

		
		location = new Vector3(0, 14, 0);
		Instantiate(TitleHeader, location, Quaternion.Euler(0,0,0));
		
		location = new Vector3(3.16f, 6.84f, -2);
		
		cam = GameObject.Find("Main Camera");
		cam_transform = cam.transform;
		background_array = new background[5];
		
		

		for(int i = 0; i < background_array.Length; i++)
		{
			background_array[i] = ((GameObject)Instantiate(background, new Vector3(100,-99, 10), Quaternion.Euler(0,0,0))).GetComponent<background>();
		}
	}
	
	
	void FixedUpdate()
	{
		// Draws the columns from the one after the column that set the flag to the current step, as
		// Update may advance the step on several frames between physics steps.
		if(draw_next)
		{
			for(int i = draw_from; i <= step; i++)
			{
				my_cave_manager.draw_blocks(i);
			}
			draw_next = false;
		}
	}
	
	void camera_work()
	{
		// Zoom by step: out toward 30 over steps 51-69 and back to 11 over 70-89, then out toward
		// 20 over 726-744 and back over 755-784. Lerp only approaches its target, so steps 91 and
		// 786 set 11 exactly.
		if(step > 50 && step < 70)
		{
			cam.camera.orthographicSize = Mathf.Lerp(cam.camera.orthographicSize, 30, 0.01f);
		}
		else if(step >= 70 && step < 90)
		{
			cam.camera.orthographicSize = Mathf.Lerp(cam.camera.orthographicSize, 11, 0.1f);
		}
		
		if(step > 725 && step < 745)
		{
			cam.camera.orthographicSize = Mathf.Lerp(cam.camera.orthographicSize, 20, 0.01f);
		}
		else if(step >= 755 && step < 785)
		{
			cam.camera.orthographicSize = Mathf.Lerp(cam.camera.orthographicSize, 11, 0.05f);
		}
		
		if(step == 91 || step == 786)
		{
			cam.camera.orthographicSize = 11;
		}
	}
	
	void specific_step_actions()
	{
		if(step == 90)
		{
			my_donkey.set_gravity(3.5f);
			my_donkey.set_jump_force(100);

		}
		// From step 690 to 790 the player is locked and moves at a fixed 17 units per second with
		// no gravity or jump. Step 790 restores the values set at step 90.
		if(step == 690)
		{
			Debug.Log("SETTING DONKEY TO LOCKED");
			my_donkey.set_jump_force(0);
			my_donkey.rigidbody2D.velocity = new Vector3(17, 0, 0);

			my_donkey.set_gravity(0);
			my_donkey.set_locked(true);
		}
		if(step == 790)
		{
			my_donkey.set_locked(false);
				my_donkey.set_gravity(3.5f);
			my_donkey.set_jump_force(100);
		}

		if(step == 600)
		{
			// Places set pieces ahead of the drawn columns by reading slot 4 of the precomputed
			// columns 706 to 1421, scaling x by 1.5 like the blocks.
			location = new Vector3(my_cave_manager.get_x(545+169, 4)*1.5f, my_cave_manager.get_y(545+161, 4)-6.5f, -4);
			Instantiate(snakebutt, location, Quaternion.Euler(0,0,0));
			
			location = new Vector3(my_cave_manager.get_x(545+207, 4)*1.5f, my_cave_manager.get_y(545+215, 4)-3f, 1);
			Instantiate(crystal_entrance, location, Quaternion.Euler(0,0,0));
			
			location = new Vector3(my_cave_manager.get_x(545+876, 4)*1.5f, my_cave_manager.get_y(545+876, 4)-5f, 1);
			Instantiate(cloud_portal, location, Quaternion.Euler(0,0,0));
		}
	}
	
	void LateUpdate()
	{
		camera_work();
	}
	// Update is called once per frame
	void Update () 
	{
		
		// Unity objects test false once destroyed, so the camera stops following a destroyed
		// player. It otherwise sits 11 units ahead of the player and 5 back on z.
		if(my_donkey)
		{
			cam_transform.position = new Vector3(DonkeyTransform.position.x+11, DonkeyTransform.position.y, DonkeyTransform.position.z-5);
		}
		
		switch(start)
		{	
			case 0:
				if(Input.GetMouseButtonDown(0))
				{
					start = 1;
				}
				break;
			case 1:
				starttime = Time.time;
				final_time = 0;
				
				my_donkey.audio.clip = (AudioClip)Resources.Load("Music/CPU"); 
				my_donkey.audio.Play();
				
				
				step = 0;
				my_donkey.add_speed(900);
				start = 2;
				break;
			case 2:
				
				if(step > 95)
				{
					// The score and life display follows the player only from step 96 on, and
					// stays where it is during steps 714-790.
					if(step < 714 || step > 790)
					{
						my_scoremanager.draw_text(new Vector3((DonkeyTransform.position.x - 7), cam.transform.position.y + 8.5f, -4));
						
						life_background.transform.position = new Vector3(DonkeyTransform.position.x + 6, cam.transform.position.y + 8.5f, -3);
						
						// Only the first life bar is moved, and its width is life times 0.8.
						lifebarlist[0].transform.localScale = new Vector3(my_donkey.life*0.8f, 1, 1);
						lifebarlist[0].transform.position = new Vector3(DonkeyTransform.position.x - 5.5f, cam.transform.position.y + 9.7f, -4);
					}
				}
				// Advances at most one column per frame, once the player is within 33 units of it.
				// Example: column 100 has world x (100 - 7) * 1.5 = 139.5, so step advances once
				// player x exceeds 106.5.
				if(DonkeyTransform.position.x + 33 > my_cave_manager.get_x(step, 0)*1.5)
				{
					goldscore = my_donkey.coins.ToString();
					my_scoremanager.setnumbertext(goldscore);
					if(step > 1438)
					{
						my_donkey.life = -1;
						
						start = 0;
					}
					// 55 of the 100 values qualify, giving a coin 35 units ahead and 5 to 11 above
					// slot 2 of column step + 5. && binds first, so this covers steps 96-723 or
					// any step above 835.
					if(Random.Range(0, 100) < 55)
					{
						if(step > 95 && step < 724 || step > 835)
						{
							my_coin_manager.place(new Vector3(DonkeyTransform.position.x+35, my_cave_manager.get_y(step+5, 2)+Random.Range(5, 12), 0));
						}
					
					}
					
					
					// Every 9th step the next of five backgrounds moves 50 units ahead. Its kind
					// is the base type of column step + 10 divided by 10, so 40 gives 4.
					if(step % 9 == 0)
					{
						background_array[backgroundtimer].setbackground((int)Mathf.Floor(my_cave_manager.get_type(step+10, 0)/10)); 
						background_array[backgroundtimer].set_position(new Vector3(DonkeyTransform.position.x+50, my_cave_manager.get_y(step+10, 2)+9, 10));
						if(backgroundtimer <= 3)
						{
							backgroundtimer++;
						}
						else
						{
							backgroundtimer = 0;
						}
					}
					
					

					specific_step_actions();
					if(!draw_next)
					{
						draw_from = step + 1;
					}
					draw_next = true;
					step++;
				}
				break;
			case 3:
				// Records the run length on entering state 3, and keeps updating it only while it
				// is under one second.
				if(final_time < 1)
				{
					final_time = Time.time - starttime;
				}
				
				
				
				break;
			default: break;
		}
	}
	
	
	
	public void setStart(int set) 
	{
		start = set;
	}
	
	public void set_state(int state)
	{
		start = state;
	}
	
	void OnGUI()
	{
		if(start == 3)
		{
			if(GUI.Button(new Rect(Screen.width/2,Screen.height*0.75f, Screen.width/2,Screen.height*0.25f),"[EXIT]", guistyle))
			{
				Application.Quit();
			}

			
			// Retry keeps the existing cave and score manager. It spawns a new player, binds a
			// fresh coin pool to it, returns to state 0 and posts the typed name with the last
			// coin count, passing this runner along.
			if(GUI.Button(new Rect(0,Screen.height*0.75f, Screen.width/2,Screen.height*0.25f),"[SUBMIT SCORE & RETRY]", guistyle))
			{
				cam.transform.position = new Vector3(0, 10, 0);
				cam.camera.orthographicSize = 8;
								
				location = new Vector3(-10, 10, 0);
			
				my_donkey = ((GameObject)Instantiate(DonkeyWalrus, location, Quaternion.Euler(0, 0, 0))).GetComponent<WalrusDonkey>();
				DonkeyTransform = my_donkey.transform;
				
				my_coin_manager.generate_coins(my_donkey);
				
				my_scoremanager.setnumbertext("FFF");
					
					
				start = 0;
			
				HighscoreSaver.postScore(name, goldscore, this);
			}	
			
			if(GUI.Button(new Rect(0,0, Screen.width,Screen.height*0.25f),"SCORE: " + goldscore + " - TRY AGAIN?", guistyle2))
			{
				Application.LoadLevel(0);
			}
			
			name = GUI.TextField(new Rect(0,Screen.height*0.25f, Screen.width, Screen.height*0.25f), name , 25, guistyle);
		}
		else if(start == 99)
		{
			if(GUI.Button(new Rect(Screen.width * 0.6f, Screen.height/2 + 120, 300, 100),"EXIT", guistyle))
			{
				Application.Quit();
			}
			
			if(GUI.Button(new Rect(Screen.width * 0.6f, Screen.height/2, 300, 100),"COIN RUN", guistyle))
			{
				start = 1;
			}
		}
	}
	
	public void OnHighscorePosted()
	{
		Debug.Log("Post successful, updating scores!");
	}
}
