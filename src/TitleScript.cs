/*
 * Draws the title screen with the immediate-mode GUI: a title label, a Play button that loads
 * level 1, a controls help box and an attribution box along the bottom edge.
 */
using UnityEngine;

public class TitleScript : MonoBehaviour {
	
	public GUIStyle myStyle;
	public GUIStyle playStyle;
	public GUIStyle helpStyle;
	
	// Use this for initialization
	void Start () {
		
		
		
		
	}
	
	// Update is called once per frame
	void Update () {
		
		
		
	}
	
	void OnGUI()
	{
	
		GUI.Label(new Rect(Screen.width /2, Screen.height *0, 500, 40), "Endless Infection", myStyle);
		
		// The button's top sits 400 pixels above the bottom edge, so on a 600-pixel-tall screen it
		// is drawn at y 200.
		if (GUI.Button (new Rect((Screen.width /2), (Screen.height - 400),50,25), "Play")){
        Application.LoadLevel(1);
		}
		
		GUI.Box(new Rect(50, Screen.height *0, 500, 500), "Controls:" +
														"\nWASD: move" +
														"\nSpace: shoot" +
														"\nR: reload",
														helpStyle);
														
														
		GUI.Box(new Rect(50, Screen.height - 75, 450, 75), "Created by Sam Rivers of Nova Studio" +
															"\nContact me at sam.rivers@mail.example" +
															"\nThe music and title screen image are not owned by me and are royalty free");
	}
}
