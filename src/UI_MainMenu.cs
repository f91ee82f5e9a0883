using UnityEngine;

public class UI_MainMenu : MonoBehaviour {
	public Texture BackGround;

	// Use this for initialization
	void Start () {
		// Start loads the "game" scene at once, so this title screen never stays up and BackGround
		// is never drawn.
		Application.LoadLevel ("game");
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
