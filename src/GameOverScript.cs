using UnityEngine;

public class GameOverScript : MonoBehaviour {

	public GUIStyle gameStyle;
	
	// Use this for initialization
	void Start () {
		
		
		
		
	}
	
	// Update is called once per frame
	void Update () {
		
		
		
	}
	
	void OnGUI()
	{
	
		// Shows the score that HealthScript saved in PlayerPrefs under "Score" just before it
		// loaded this scene.
		GUI.Label(new Rect((Screen.width /2) - 25, Screen.height * 0, 100, 100), "GAME OVER\n\nScore: " + PlayerPrefs.GetInt("Score"), gameStyle);
		
		if (GUI.Button (new Rect((Screen.width /2) -25,(Screen.height -100),100,25), "Play again?")){
        // Scene index 1 is the game scene, which the title screen also loads.
        Application.LoadLevel(1);
    }
	
	}
}
