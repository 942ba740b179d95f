/*
 * Tracks the player's health and ammo and draws them in a box near the top-right corner. When
 * health runs out, it saves the score to PlayerPrefs, resets MoveScript.score and loads level 2.
 * Space spends a round unless a reload is running. ShootScript also reads the static isReloading
 * flag, so no bullets fire during a reload. Collisions handle zombie damage and the pickups.
 */
using UnityEngine;

public class HealthScript : MonoBehaviour {

	private int health;
	private int ammo;
	private Animator anim;
	private float reloadTime;
	public static bool isReloading;
	public AudioSource audio2;
	public AudioSource audio3;
	public static AudioSource audio4;
	
	// Use this for initialization
	void Start () {
		
		health = 100;
		anim = gameObject.GetComponent<Animator>();
		ammo = 12;
		reloadTime = 0;
		isReloading = false;
		
	}
	
	// Update is called once per frame
	void Update () {
	
		if(!isReloading && Input.GetKeyDown(KeyCode.Space))
		{
			ammo--;
		}
	
		// Several hits in one physics step can take health past 0, so anything at or below 0 ends
		// the game.
		if(health <= 0)
		{
			PlayerPrefs.SetInt("Score", MoveScript.score);
			MoveScript.score = 0;
			Application.LoadLevel(2);
		}
		
		// A reload starts when the magazine is empty or R is pressed, but never while one is
		// already running.
		if(!isReloading && ammo == 0 || (!isReloading && Input.GetKeyDown(KeyCode.R)))
		{
			isReloading = true;
		}
		
		if(isReloading)
		{
			reloadTime += Time.deltaTime;
			// Once the reload timer passes two seconds, the magazine refills to 12 and the timer
			// restarts from zero.
			if(reloadTime > 2)
			{
				audio2.Play();
				ammo = 12;
				isReloading = false;
				reloadTime = 0;
			}
		}
		
		
		
	}
	

	void OnCollisionEnter2D(Collision2D other) {
		
		if(other.gameObject.name == "zombie" || other.gameObject.name == "Zombie(Clone)")
		{
			health -= 5;	
			audio3.Play();
			// The push is the offset from zombie to player times 1000, so a zombie 0.5 units to
			// the left pushes the player right with 500.
			rigidbody2D.AddForce(new Vector2((transform.position.x - (other.gameObject.transform.position.x)) * 1000, (transform.position.y - (other.gameObject.transform.position.y)) * 1000));
			Debug.Log("ow");
		}
		
		if(other.gameObject.name == "HealthLarge" || other.gameObject.name == "HealthLarge(Clone)")
		{
			Destroy(other.gameObject);
			// The large pickup caps health at 100: 70 would become 120, so it is set to 100
			// instead, while 40 becomes 90.
			if(health > 50)
			{
				health = 100;
			}
			else
			{
				health += 50;
			}
		}
		
		
		if(other.gameObject.name == "HealthSmall" || other.gameObject.name == "HealthSmall(Clone)")
		{
			Destroy(other.gameObject);
			if(health > 90)
			{
				health = 100;
			}
			else
			{
				health += 10;
			}
		}
		
		if(other.gameObject.name == "AmmoUp" || other.gameObject.name == "AmmoUp(Clone)")
		{
			Destroy(other.gameObject);
			ammo = 24;
		}
		
		
	}

	
	void OnGUI(){
	
		GUI.Box(new Rect(Screen.width - 100, 10, 75, 50), "health: " + health + "\nAmmo: " + ammo);
		
		
	}
}
