/*
 * Keeps a single persistent instance across scene loads and loads saved data, then opens the Game
 * scene after three seconds for players with fewer than two games played, or at once otherwise.
 */
using UnityEngine;
using UnityEngine.Analytics;
public class nonDestruct : MonoBehaviour {
	private static bool created = false;
	// Use this for initialization
	public static nonDestruct instance{get; private set;}
	void Awake () {
		
		if(!created)
		{
			created = true;
			DontDestroyOnLoad(this.gameObject);
		}
		else
		{
			Destroy(this.gameObject);
			return;
		}

		instance = this;


	}
	void Start () {







	
		
		saveManager.getData ();
		if (saveManager.gamesPlayed < 2) {
			Invoke ("loadGame" , 3);
		} else {
			Application.LoadLevel ("Game");
		}
	
	}

	void loadGame() {
		Application.LoadLevel ("Game");
	}
	
	
}
