/*
 * Precomputes a whole cave as a grid of block descriptions, one column per step, and shows one
 * column at a time by moving objects from a recycled pool. generate_wall fills the columns in
 * order through create_obstacle, which moves the shared vertical cursor obstacles_generated and
 * calls draw_wall for the floor, then the ceiling. offset, cave_area, narrow and rotation carry
 * over between columns, so the order of generation shapes the cave. draw_blocks and the getters
 * only read the finished grid.
 */
using UnityEngine;

public class CaveManager : MonoBehaviour 
{
	
	public Transform[] my_obstacle_transforms;
	public GameObject obstacles;
	
	/// <summary>
	/// One piece holds unscaled x and y, a depth z (-1 for edge pieces, 0 otherwise) and a rotation
	/// in degrees. Slots that are never written keep type 0 and are not drawn.
	/// </summary>
	public struct block_pos
	{
		public int type;
		public int rotation;
		public float x;
		public float y;
		public float z;
		
		public bool top;
		
		public block_pos(int tmp_type, int tmp_rotation, float tmp_x, float tmp_y, float tmp_z, bool tmp_top)
		{
			type = tmp_type;
			rotation = tmp_rotation;
			x = tmp_x;
			y = tmp_y;
			z = tmp_z;
			top = tmp_top;
		}
	}
	
	/// <summary>
	/// Indexed [column, slot]. A column fills its first slots in order: the floor base block at
	/// slot 0, then floor pieces, then the ceiling base block and ceiling pieces.
	/// </summary>
	block_pos[,] block_poss;
	
	
	Obstacle[] Obstacle_array;
	int pool_index;
	int block_array_size;
	
	float futuretime;
	
	int direction;
	int rotation;
	int obstacles_generated;
	float offset;
	int step;
	
	int cave_area; //to keep track of the area of the cave as it's going down and up
	
	float topspace;
	/// <summary>
	/// The ceiling starts 14 - round(narrow) above the floor's end, so the initial -5 gives a gap
	/// of 19; higher values narrow the gap.
	/// </summary>
	float narrow;
	
	
	void Start () 
	{
		block_array_size = 240;
		Obstacle_array = new Obstacle[block_array_size+1];
		my_obstacle_transforms = new Transform[block_array_size+1];

		for (int i=0; i<=block_array_size; i++) 
		{	
			Obstacle_array[i] = ((GameObject)Instantiate(obstacles, new Vector3(i-900, i-900, 0), Quaternion.Euler(0, 0, 0))).GetComponent<Obstacle>();	
			my_obstacle_transforms[i] = Obstacle_array[i].gameObject.transform;
		}
		rotation = 0;
		
		topspace = 0;
		direction = 0;
		futuretime = 0;
		narrow = -5;
		
		obstacles_generated = 2;
		cave_area = 0;
		
		offset = -7;
		generate_wall();
		
	}
	
	/// <summary>
	/// Assigns each filled slot of the column to the next pool object, wrapping pool_index. Once
	/// the pool wraps, the oldest shown blocks are moved to new places.
	/// </summary>
	public void draw_blocks(int tmp_step)
	{
		for(int i = 0; i < 45; i++)
		{
			if(block_poss[tmp_step, i].type != 0)
			{
				if(!block_poss[tmp_step, i].top)
				{
					Obstacle_array[pool_index].set_top(false);
				}
				else
				{
					Obstacle_array[pool_index].set_top(true);
				}
				
				Obstacle_array[pool_index].set_type(block_poss[tmp_step, i].type);
			
				Obstacle_array[pool_index].set_rotation(block_poss[tmp_step, i].rotation);
				
				// Only base blocks have exactly type 30 or 40. The floor base is slot 0 and the
				// ceiling base is slot 3 or 4, so the i <= 2 test lowers the floor block by 8.2
				// and raises the ceiling block by 7.7.
				if(block_poss[tmp_step, i].type == 40 || block_poss[tmp_step, i].type == 30)
				{
					if(i <= 2)
					{
						my_obstacle_transforms[pool_index].position =  new Vector3(block_poss[tmp_step, i].x*1.5f, block_poss[tmp_step, i].y-8.2f, block_poss[tmp_step, i].z);
					}
					else
					{
						my_obstacle_transforms[pool_index].position =  new Vector3(block_poss[tmp_step, i].x*1.5f, block_poss[tmp_step, i].y+7.7f, block_poss[tmp_step, i].z);
					}
				}
				else
				{
					my_obstacle_transforms[pool_index].position =  new Vector3(block_poss[tmp_step, i].x*1.5f, block_poss[tmp_step, i].y, block_poss[tmp_step, i].z);
				}
				
				
				pool_index++;
					
				if(pool_index >= block_array_size)
				{
					pool_index = 0;
				}
			}
		}
	}
	
	public void generate_wall()
	{
		 block_poss = new block_pos[5056, 45];
		
		for(int i = 0; i < 5055; i++)
		{
			// Types: 10 for columns 0-76, 30 for 77-699 (sloped 100-664), 10 for 700-769, 40 for
			// 770-1419 (sloped 820-1419), and 10 after that. Random.Range(-5, 5) gives -5 to 4, so
			// a sloped column climbs in 4 of 10 cases, stays flat in 1 of 10 and falls in 5 of 10.
			if(i < 77){  block_pos[] tmp_array = create_obstacle(10, 0); for(int ii = 0; ii < tmp_array.Length; ii++){block_poss[i, ii] = tmp_array[ii];}  }
			
			else if(i < 100){  block_pos[] tmp_array = create_obstacle(30, 0); for(int ii = 0; ii < tmp_array.Length; ii++){block_poss[i, ii] = tmp_array[ii];}  }
			
			else if(i < 665){   block_pos[] tmp_array = create_obstacle(30, Random.Range(-5, 5)); for(int ii = 0; ii < tmp_array.Length; ii++){block_poss[i, ii] = tmp_array[ii];}   }
			
			
			else if(i < 700){  block_pos[] tmp_array = create_obstacle(30, 0); for(int ii = 0; ii < tmp_array.Length; ii++){block_poss[i, ii] = tmp_array[ii];}  }
			
			else if(i < 770){  block_pos[] tmp_array = create_obstacle(10, 0); for(int ii = 0; ii < tmp_array.Length; ii++){block_poss[i, ii] = tmp_array[ii];}  }
			
			
			
			
			
			//Special areas
			else if(i < 820) //snake butt area
			{
				block_pos[] tmp_array = create_obstacle(40, 0); 
				
				for(int ii = 0; ii < tmp_array.Length; ii++){block_poss[i, ii] = tmp_array[ii];}
			}
			
			else if(i < 1420)
			{
				block_pos[] tmp_array = create_obstacle(40, Random.Range(-5, 5)); 
				
				for(int ii = 0; ii < tmp_array.Length; ii++){block_poss[i, ii] = tmp_array[ii];}
			}
			
			else if(i < 2500) //crystal cave 
			{
				block_pos[] tmp_array = create_obstacle(10, 0);
				for(int ii = 0; ii < tmp_array.Length; ii++){block_poss[i, ii] = tmp_array[ii];}
			}
			
			//end
			else
			{
				block_pos[] tmp_array = create_obstacle(10, 0);
				for(int ii = 0; ii < tmp_array.Length; ii++){block_poss[i, ii] = tmp_array[ii];}
			}
			
			
			// Column n gets x = n - 7, since offset starts at -7.
			offset += 1f;
		}
	}
	
	public block_pos[] create_obstacle(int type, int upordown)
	{
		int tmp_stepper = 0; 
		block_pos[] tmp_block_pos = new block_pos[45];
		
			futuretime = Time.time + 0.2f;

		if(upordown > 0)
		{
			direction = 1;
		}
		else if(upordown == 0)
		{
			direction = 0;
		}
		else
		{
			direction = -1;
		}
			cave_area += direction;
			rotation = 0;
			obstacles_generated = cave_area;
		
			tmp_stepper = draw_wall(topspace, type, true, tmp_block_pos, tmp_stepper);
		
			obstacles_generated += 14 - (int)Mathf.Round(narrow);
			draw_wall(topspace, type, false,  tmp_block_pos, tmp_stepper);
			// The ceiling's pieces start where the floor's end: 3 slots in a flat column, 4 on a slope.
			for(int ii = tmp_stepper; ii < tmp_block_pos.Length; ii++){tmp_block_pos[ii].top = true;}
		
			// Random.Range(1, 10) gives 1 to 9, so narrow falls by 0.01 in 3 of 9 columns and
			// rises in the other 6, shrinking the gap on average; the drift stops once narrow
			// reaches 15.
			if(narrow < 15)
			{
				if(Random.Range(1, 10) < 4)
				{
					narrow -= 0.01f;
				}
				else
				{
					narrow += 0.01f; 
				}
			}
			
		return tmp_block_pos;
	}
	
	/// <summary>
	/// Writes one wall into block starting at slot stepper and returns the next free slot. Each
	/// loop lets only one y through, so the floor base sits at cursor - 1.5 and the ceiling base at
	/// the cursor.
	/// </summary>
	public int draw_wall(float topspace, int type, bool bottom, block_pos[] block, int stepper)
	{
		if(bottom)
		{
			for (float y=obstacles_generated-6; y<obstacles_generated; y += 1.5f)
			{
				if(y>obstacles_generated-2)
				{	
					block[stepper].rotation = 0;
					block[stepper].type = type;
					block[stepper].x = offset;
					block[stepper].y = y-topspace;
					block[stepper].z = 0;
				
					stepper++;
				
		
				}
			}
			
			// In every direction the floor pass ends with the cursor one below where it began. A
			// slope adds two edge pieces one unit apart, while flat ground adds one.
			obstacles_generated--;
			if(direction == 0)
			{
				stepper = draw_special_obstacle(topspace, type+1, -1, rotation, block, stepper);

			}
			else if(direction > 0)
			{
				obstacles_generated--;
				
				stepper = draw_special_obstacle(topspace, type+2, -1, 0, block, stepper);
				
				obstacles_generated++;
				stepper = draw_special_obstacle(topspace, type+2, -1, 180, block, stepper);
				
				
				
				rotation = 10;

			}
			else if(direction < 0)
			{
				obstacles_generated++;
				stepper = draw_special_obstacle(topspace, type+2, -1, -270, block, stepper);

				obstacles_generated --;
				
				stepper = draw_special_obstacle(topspace, type+2, -1, -90, block, stepper);

			
				rotation = -10;
				
				obstacles_generated ++;
			}
			
		
			obstacles_generated ++;
			//generate special_wall
			stepper = draw_special_obstacle(topspace, Random.Range(type+3, type+10), 0, rotation, block, stepper);

			
		
			obstacles_generated--;

		
			if(rotation == -10)
			{
				obstacles_generated--;
			}
		
			rotation = 0;
		}
		else
		{
			for (float y=obstacles_generated; y<obstacles_generated + 7; y += 1.5f)
			{
				if(y < obstacles_generated+1)
				{
					block[stepper].rotation = 0;
					block[stepper].type = type;
					block[stepper].x = offset;
					block[stepper].y = y-topspace;
					block[stepper].z = 0;
				
					stepper++;
				}
			}
			obstacles_generated--;
			if(direction == 0)
			{
				stepper = draw_special_obstacle(topspace, type+1, -1, rotation, block, stepper);
				

					
				// Ceiling decor faces down at 180, or at 195 and 175 on slopes.
				rotation = 180;
			
			}
			else if(direction > 0)
			{
				obstacles_generated--;
				
				stepper = draw_special_obstacle(topspace, type+2, -1, 0, block, stepper);
				

				
				obstacles_generated++;
				stepper = draw_special_obstacle(topspace, type+2, -1, 180, block, stepper);
				

				obstacles_generated--;
				
				rotation = 195;
			}
			else if(direction < 0)
			{
				obstacles_generated++;
				
				stepper = draw_special_obstacle(topspace, type+2, -1, 90, block, stepper);
				

				
				obstacles_generated--;
				
				stepper = draw_special_obstacle(topspace, type+2, -1, -90, block, stepper);
				rotation = 175;
				
			
				
				
			}
			obstacles_generated--;
		    //generate special_wall
			stepper = draw_special_obstacle(topspace, Random.Range(type+3, type+10), 0, rotation, block, stepper);
			obstacles_generated++;
		}
		return stepper;
	}
	
	/// <summary>
	/// Puts one piece at the cursor height, 0.18 left of the column. The topspace and rotation
	/// parameters shadow the fields.
	/// </summary>
	public int draw_special_obstacle(float topspace, int type, int depth, int rotation, block_pos[] block, int stepper)
	{
		block[stepper].rotation = rotation;
		block[stepper].type = type;
		block[stepper].x = offset-0.18f;
		block[stepper].y = obstacles_generated-topspace;
		block[stepper].z = depth;
		
		
		
		stepper++;
		
		return stepper;
	}
	
	
	/// <summary>
	/// Return raw values, so callers scale x by 1.5 as draw_blocks does. Indices outside 5056 by 45
	/// throw.
	/// </summary>
	public float get_x(int temp_step, int temp_i)
	{
		return block_poss[temp_step, temp_i].x;
	}
	
	public float get_y(int temp_step, int temp_i)
	{
		return block_poss[temp_step, temp_i].y;
	}
	
	public float get_type(int temp_step, int temp_i)
	{
		return block_poss[temp_step, temp_i].type;
	}
}
