/*
 * A MonoBehaviour component whose Start and Update callbacks do nothing.
 */
using UnityEngine;

public class AudioScript : MonoBehaviour {

	void Start () {
	
	}
	

	void Update () {
	
	}
}
