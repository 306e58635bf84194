using UnityEngine;

public class loadGame : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Loads build scene 1 after a 1.5 second delay.
		Invoke ("LoadGame" , 1.5f);
	}


	void LoadGame() {
		Application.LoadLevel (1);
	}
	// Update is called once per frame
	void Update () {
	
	}
}
