using UnityEngine;

public class ZombieScript : MonoBehaviour {

	// zombie variables
	private int health;					// zombie health 
	private int both;					// how many directions used in moving
	private int lor;					// zombie moving right or left
	private int uod;					// zombie moving up or down
	private int speed;					// zombie movement speed
	private int dir;					// what direction it is moving
	private int prevDir;				// what direction it used to move
	public AudioSource sound;			// zombie sound for when idle
	private GameObject shoot;			// for when zombie dies and makes a noise
	private bool isStuck;				// for when zombie gets stuck
	private bool stuckX;				// x axis getting stuck
	private bool stuckY;				// y axis getting stuck
	private bool shouldMoveX;			// x axis movement
	private bool shouldMoveY;			// y axis movement
	private Animator anim;				// zombie animator
	private float time;					// time used to see how long zombie is stuck
	private GameObject player;			// can just find the player instead of accessing it
	
	// Use this for initialization
	void Start () {
		
		// zombie variables
		health = 100;
		both = 0;
		lor = 0;
		uod = 0;
		speed = 30;
		dir = 0;
		prevDir = 0;
		// The death sound plays from the object named "shootloc", looked up by name once at start.
		shoot = GameObject.Find("shootloc");
		isStuck = false;
		sound = GetComponent<AudioSource>();
		// The player is looked up by the name "Player" once at start.
		player = GameObject.Find("Player");
		anim = gameObject.GetComponent<Animator>();
		stuckX = false;
		stuckY = false;
	}
	
	// Update is called once per frame
	void Update () {
		
		if(!isStuck)
		{
			// movement
			if(player.gameObject.transform.position.x - transform.position.x > .1)
			{
			    // move right
				both++;
				lor = 1;
				rigidbody2D.AddForce(new Vector2(speed, 0));
				shouldMoveX = true;
			}
			else if(player.gameObject.transform.position.x - transform.position.x < -.1)
			{
				// move left
				both++;
				lor = -1;
				rigidbody2D.AddForce(new Vector2(-speed, 0));
				shouldMoveX = true;
			}
			else
			{
				lor = 0;
				shouldMoveX = false;
			}
			
			if(player.gameObject.transform.position.y - transform.position.y > .1)
			{
				// move up
				both++;
				uod = 1;
				rigidbody2D.AddForce(new Vector2(0, speed));
				shouldMoveY = true;
			}
			else if(player.gameObject.transform.position.y - transform.position.y < -.1)
			{
				// move down
				both++;
				uod = -1;
				rigidbody2D.AddForce(new Vector2(0, -speed));
				shouldMoveY = true;
			}
			else
			{
				uod = 0;
				shouldMoveY = false;
			}
		}
		else
		{
			// see if the enemy is stuck trying to move around an obstacle
			if(stuckX)
			{
				// While stuck, the zombie pushes at double speed along its last direction until
				// that axis moves faster than 0.02.
				rigidbody2D.AddForce(new Vector2(lor * speed * 2, uod * speed * 2));
				
				if(Mathf.Abs(rigidbody2D.velocity.x) > .02)
				{
					isStuck = false;
					stuckX = false;
				}
			}
			else if(stuckY)
			{
				rigidbody2D.AddForce(new Vector2(lor * speed * 2, uod * speed * 2));
				
				if(Mathf.Abs(rigidbody2D.velocity.y) > .02)
				{
					isStuck = false;
					stuckY = false;
				}
			}
		}
		
		//animations follow directions enemy is travelling
		if(both > 1)
		{
			//diagonal movement
			if(lor == 1 && uod == 1)
			{
				// up right
				dir = 3;
				anim.SetFloat("Direction", 3);
			}
			else if(lor == 1 && uod == -1)
			{
				//down right
				dir = 1;
				anim.SetFloat("Direction", 1);
			}
			else if(lor == -1 && uod == 1)
			{
				// up left
				dir = 5;
				anim.SetFloat("Direction", 5);
			}	
			else if(lor == -1 && uod == -1)
			{
				// down left
				dir = 7;
				anim.SetFloat("Direction", 7);
			}
		}
		else if(both == 1)
		{
			// single direction movement
			if(lor == 1 && uod == 0)
			{
				//right
				dir = 2;
				anim.SetFloat("Direction", 2);
			}
			else if(lor == -1 && uod == 0)
			{
				//left
				dir = 6;
				anim.SetFloat("Direction", 6);
			}
			else if(lor == 0 && uod == 1)
			{
				//up
				dir = 4;
				anim.SetFloat("Direction", 4);
			}
			else if(lor == 0 && uod == -1)
			{
				//down
				dir = 0;
				anim.SetFloat("Direction", 0);
				
			}
		}
		
		
		// just animation things
		if(dir == prevDir)
		{
			anim.SetBool("isPlaying", true);
		}
		else
		{
			anim.SetBool("isPlaying", false);
		}
		
		prevDir = dir;
		
		both = 0;
		
		
		// sees if zombie is stuck around an obstacle
		if(shouldMoveX && Mathf.Abs(rigidbody2D.velocity.x) < .1)
		{
			isStuck = true;
			stuckX = true;
		}
		else if(shouldMoveY)
		{
			if(Mathf.Abs(rigidbody2D.velocity.y) < .1)
			{
				isStuck = true;
				stuckY = true;
			}
		}
		
		
	}
	
	void OnCollisionEnter2D(Collision2D other) {
		
		// if bullet hits zombie, zombie takes damage, is moved back, and the bullet is destroyed
		if(other.gameObject.name == "Bullet(Clone)")
		{
			// Knockback opposes the current chase direction, not the bullet's path, and is zero
			// when lor and uod are both 0.
			rigidbody2D.AddForce(new Vector2(-lor * 1000, -uod * 1000));
			health -= 20;
			Destroy(other.gameObject);
			// Five hits of 20 bring 100 down to exactly 0.
			if(health == 0)
			{
				// if zombie dies it plays a noise, gives player score, and is removed
				shoot.audio.Play();
				// Each kill is worth 100 points.
				MoveScript.score += 100;
				Destroy(gameObject);
			}
		}
		
	}
}
