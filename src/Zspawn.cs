using UnityEngine;

public class Zspawn : MonoBehaviour {

	public GameObject zombie;
	public GameObject player;
	float time;
	int random;
	
	// Use this for initialization
	void Start () {
		
		// The first spawn comes after 8 to 14 seconds, and later ones after 15 to 29 seconds.
		random = Random.Range(8, 15);

	}
	
	// Update is called once per frame
	void Update () {
		
		time += Time.deltaTime;		// timer for spawning
		
		// spawns the zombies just outside the view so they can run after the player
		if(time > random)
		{
			// Spawns only when the player is more than 10 units away on some axis. Otherwise the
			// timer keeps running and the check repeats every frame.
			if(!(Mathf.Abs(transform.position.x - player.transform.position.x) > 10) && !(Mathf.Abs(transform.position.y - player.transform.position.y) > 10))
			{
				return;
			}
			
			Instantiate(zombie, gameObject.transform.position, Quaternion.identity);
			time = 0;
			random = Random.Range(15, 30);
		}
	}
}
