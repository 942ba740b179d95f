/*
 * Removes a fired bullet object four seconds after it appears, or sooner when it collides with an
 * object named building or barricade.
 */
using UnityEngine;

public class BulletScript : MonoBehaviour {

	public GameObject player;
	private Animator anim;
	private Component script;
	private float time = 0f;
	
	// Use this for initialization
	void Start () {
		
		anim = player.gameObject.GetComponent<Animator>();
		script = player.GetComponent<ShootScript>();
		
	}
	
	// Update is called once per frame
	void Update () {
	
		// Frame time adds up here, so the lifetime check counts seconds, not frames.
		time += Time.deltaTime;
		if(time > 4f)
		{
			Destroy(gameObject);
		}
		
	}
	
	void OnCollisionEnter2D(Collision2D other) {
		
		if(other.gameObject.name == "building" || other.gameObject.name == "barricade")
		{
			Destroy(this.gameObject);
		}
		
	}
}
