using UnityEngine;

public class PupSpawn : MonoBehaviour {

	private int random;			// random number for item
	private float time;			// timer for spawning
	private int randomTime;		// random time between 30 and 45 seconds
	private bool isOut;			// used to see if it should spawn
	
	
	
	public GameObject player;
	public GameObject ammo;
	public GameObject HealthL;
	public GameObject HealthS;
	
	
	
	// Use this for initialization
	void Start () {
		
		time = 0;
		// An integer Range excludes its max, so this gives 1 to 5: 4 or 5 spawns small health, 2
		// or 3 ammo, and 1 large health. It is picked once, so this spawner always spawns the same
		// item.
		random = Random.Range(1, 6);
		isOut = false;
		// An integer range, so this gives 30 to 44 seconds.
		randomTime = Random.Range(30, 45);
		
	}
	
	
	void Update()
	{
		
		// sees if the player is near the area
		if(Mathf.Abs(player.gameObject.transform.position.x - transform.position.x) < 3 && 
			(Mathf.Abs(player.gameObject.transform.position.y - transform.position.y) < 3))
		{
			isOut = false;
		}
		
		// spawns a power up at a certain time
		if(!isOut)
		{
			time += Time.deltaTime;
			
			if(time > randomTime)
			{
				if(random > 3)
				{
					Instantiate(HealthS, transform.position, Quaternion.identity);
					isOut = true;
				}
				else if(random > 1)
				{
					Instantiate(ammo, transform.position, Quaternion.identity);
					isOut = true;
				}
				else
				{
					Instantiate(HealthL, transform.position, Quaternion.identity);
					isOut = true;
				}
				
				time = 0;
			}
		}
		
	}
	
}
