using UnityEngine;

public class ShootScript : MonoBehaviour {

	private Animator anim;
	public GameObject bullet;
	public GameObject shootLoc;
	public static float dir;
	public AudioSource audio1;

	// Use this for initialization
	void Start () {
		
		anim = gameObject.GetComponent<Animator>();
		
	}
	
	// Update is called once per frame
	void Update () {
		
		
		// Mirrors the animator Direction set by MoveScript, so bullets fly the way the player last
		// faced.
		dir = anim.GetFloat("Direction");	// used to see which way the player is facing so the bullet knows what way to go
		
		// Uses the same condition HealthScript uses to spend ammo, so the two must stay in step.
		if(!HealthScript.isReloading && Input.GetKeyDown(KeyCode.Space))
		{
			
			audio1.Play();
			
			//instantiates bullet to shoot at specific location
			GameObject bul = Instantiate(bullet, shootLoc.gameObject.transform.position, Quaternion.identity) as GameObject;
			// Diagonal forces are 50 on each axis, so diagonal bullets travel about 1.41 times
			// faster than straight ones.
			if(dir == 0)
			{
				bul.rigidbody2D.AddForce(new Vector2(0, -50f));
				
			}
			if(dir == 1)
			{
				bul.rigidbody2D.AddForce(new Vector2(50, -50f));
				
			}
			if(dir == 2)
			{
				bul.rigidbody2D.AddForce(new Vector2(50f, 0f));
				
			}
			if(dir == 3)
			{
				bul.rigidbody2D.AddForce(new Vector2(50f, 50f));
				
			}
			if(dir == 4)
			{
				bul.rigidbody2D.AddForce(new Vector2(0, 50f));
				
			}
			if(dir == 5)
			{
				bul.rigidbody2D.AddForce(new Vector2(-50, 50f));
				
			}
			if(dir == 6)
			{
				bul.rigidbody2D.AddForce(new Vector2(-50f, 0f));
				
			}
			if(dir == 7)
			{
				bul.rigidbody2D.AddForce(new Vector2(-50f, -50f));
				
			}
			
			
		}
		
		
	}
}
