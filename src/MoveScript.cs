/*
 * Moves the player with WASD, adding a force of 100 per held key each frame, and sets the
 * Animator's Direction, isPlaying and IsMoving parameters from the keys held. isMoving counts the
 * keys held this frame and is cleared at the end of Update. didMove remembers which of eight key
 * patterns was held last frame. The static score appears in the top-left label and is also changed
 * by other components.
 */
using UnityEngine;

public class MoveScript : MonoBehaviour {
	
	private Animator anim;		// animator for player
	private int isMoving;		// used to see if player is moving
	private int didMove;		// used to see if player was moving left/right/up/down last
	public static int score;		// score

	// Use this for initialization
	void Start () {
		
		anim = GetComponent<Animator>();	// setting animator
		
	}
	
	// Update is called once per frame
	void Update () {
		
		// movement
		if (Input.GetKey("w"))
    	{
        	rigidbody2D.AddForce(Vector2.up * 100);
			isMoving++;

    	}
		if (Input.GetKey("s"))
    	{
    		rigidbody2D.AddForce(-Vector2.up * 100);
			isMoving++;

    	}
		if (Input.GetKey("a"))
    	{
    		rigidbody2D.AddForce(-Vector2.right * 100);
			isMoving++;

    	}
		if (Input.GetKey("d"))
    	{
    		rigidbody2D.AddForce(Vector2.right * 100);
			isMoving++;

    	}
		
		
		// With one key held, the single-direction branch runs. Two keys go to the diagonal branch,
		// where opposite pairs such as W and S match no case. Three or more keys reach neither
		// branch.
		if(isMoving < 2)
		{
			
			// animations for 1 directional movement
			if(Input.GetKey("w"))
				{
					// Direction values run 0 to 7 around the compass: 0 down, 2 right, 4 up, 6
					// left, and the odd values are the diagonals between them.
					anim.SetFloat("Direction", 4);
					// On the first frame of a new pattern, isPlaying is false and the pattern is
					// recorded; from the second frame on it is true.
					if(didMove > 0 && didMove == 1)
					{
						anim.SetBool("isPlaying", true);
					}
					else
					{
						anim.SetBool("isPlaying", false);
						didMove = 1;
					}
				}
				if(Input.GetKey("s"))
				{
					anim.SetFloat("Direction", 0);
					if(didMove > 0 && didMove == 2)
					{
						anim.SetBool("isPlaying", true);
					}
					else
					{
						anim.SetBool("isPlaying", false);
					didMove = 2;
					}
				}
				if(Input.GetKey("a"))
				{
					anim.SetFloat("Direction", 6);
					if(didMove > 0 && didMove == 3)
					{
						anim.SetBool("isPlaying", true);
					}
					else
					{
						anim.SetBool("isPlaying", false);
						didMove = 3;
					}
				}
				if(Input.GetKey("d"))
				{
					anim.SetFloat("Direction", 2);
					if(didMove > 0 && didMove == 4)
					{
						anim.SetBool("isPlaying", true);
					}
					else
					{
						anim.SetBool("isPlaying", false);
						didMove = 4;
					}
				}					
		}
		
		
		// animations for 2 directional movement
		else if(isMoving == 2)
		{	
				if(Input.GetKey("w") && Input.GetKey("d"))
				{
					anim.SetFloat("Direction", 3);
					if(didMove > 0 && didMove == 5)
					{
						anim.SetBool("isPlaying", true);
					}
					else
					{
						anim.SetBool("isPlaying", false);
						didMove = 5;
					}
				}
				
				if(Input.GetKey("s") && Input.GetKey("a"))
				{
					anim.SetFloat("Direction", 7);
					if(didMove > 0 && didMove == 6)
					{
						anim.SetBool("isPlaying", true);
					}
					else
					{
						anim.SetBool("isPlaying", false);
						didMove = 6;
					}
				}
				
				if(Input.GetKey("w") && Input.GetKey("a"))
				{
					anim.SetFloat("Direction", 5);
					if(didMove > 0 && didMove == 7)
					{
						anim.SetBool("isPlaying", true);
					}
					else
					{
						anim.SetBool("isPlaying", false);
						didMove = 7;
					}
				}
				
				 if(Input.GetKey("s") && Input.GetKey("d"))
				{
					anim.SetFloat("Direction", 1);
					if(didMove > 0 && didMove == 8)
					{
						anim.SetBool("isPlaying", true);
					}
					else
					{
						anim.SetBool("isPlaying", false);
						didMove = 8;
					}
				}
				
				
		}
		
		// reset animator
		if(isMoving > 0)
		{
			anim.SetBool("IsMoving", true);
			isMoving = 0;
		}
		else
		{
			// With no key held, didMove is cleared, so the next key press gives one frame with
			// isPlaying false.
			anim.SetBool("IsMoving", false);
			isMoving = 0;
			didMove = 0;
		}
		
		
	}
	
	void OnGUI()
	{
	
		GUI.Label(new Rect(10, 10, 150, 30), "Score: " + score);
	
	}
}
