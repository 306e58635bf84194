/*
 * Drives the game's HUD and menus: at start it picks a random colour theme, shows a
 * cross-promotion ad button once an ad exists, and parks the game-over, rate-us and welcome panels
 * off screen so later calls can slide them in with DOTween. Scores live in the static saveManager,
 * which this class reads every GUI pass and updates and saves on game over and rating. OnGUI also
 * handles a two-press back key to quit. Awake publishes the instance so other scripts can reach it
 * from their own Start.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Timers;
using System.Collections.Generic;
using UnityEngine.Analytics;
using DG.Tweening;
using TQLib;

public class uiController : MonoBehaviour {

	public Text highscore;
	public Text score;
	public Text level;
	public GameObject gameOverPanel;
	public AudioClip beep;
	public AudioClip gameOver;
	public AudioClip laser;
	public AudioClip placed;
	public AudioClip tap;
	public Sprite block;

	/// <summary>
	/// Back presses counted inside the quit window; dismissQuitPanel resets it to zero.
	/// </summary>
	private int backKeyCount = 0;
	/// <summary>
	/// Debounce flag: OnGUI can run several times in one frame while GetKeyDown stays true, so a
	/// press is ignored until activateBackKey re-enables it 0.2 s later.
	/// </summary>
	private bool canPressBackKey = true;

	/// <summary>
	/// showGameOverPanel relies on fixed slots: [1] new-record notice, [2] score text, [3]
	/// best-score text, so at least four entries are required.
	/// </summary>
	public GameObject[] gameOverPanelObjects;
	public GameObject RateUsPanel;
	public GameObject[] rateUsYesPanel;
	public GameObject[] rateUsNoPanel;
	public GameObject[] rateUsPanelButtons;

	public GameObject quit;

	public GameObject WelcomePanel;
	public GameObject[] welcomeObjs;
	public GameObject tutorialTextPanel;

	public GameObject adbutton;
	public Text adbuttonText;

	/// <summary>
	/// Static, so listeners subscribe without a controller reference; Start raises it after storing
	/// a new colour index.
	/// </summary>
	public static event changeColord OnChangeColor;
	public static uiController instance {get; private set;}

	public delegate void changeColord();

	void Awake() {
		instance = this;
	}
	
	public void loginToTwitter(){
	}
	public void updateStatus(){
		Application.CaptureScreenshot("shot.png");
		Texture2D tex= Resources.Load("Texture") as Texture2D;

	Debug.Log("updating status");
	}



	/// <summary>
	/// Uses the first ad's title, so Ads must be non-empty; the button rises 85 local units over
	/// half a second.
	/// </summary>
	private void adReceived()
	{
		adbuttonText.text = TQ_CrossAdManager.instance.Ads[0].ButtonTitle;
		adbutton.SetActive(true);
		adbutton.transform.DOLocalMoveY(adbutton.transform.localPosition.y+85, 0.5f);
	}
	// Use this for initialization
	void Start () {
		// Subscribing and then checking Ads covers an ad that arrived before this scene started.
		TQ_CrossAdManager.OnAdReceived += adReceived;
		if (TQ_CrossAdManager.instance.Ads.Count > 0)
		{
			adReceived();
		}
		// The integer overload excludes the upper bound: with 5 colour codes the index is 0 to 4.
		int chosenOne = Random.Range(0, saveManager.colorCodes.Length);
		saveManager.selectedColor = chosenOne;
		if (OnChangeColor != null)
			OnChangeColor();
		// Zero-duration tweens snap panels to the right of the screen at multiples of its width,
		// so later slides start hidden.
		gameOverPanel.transform.DOMoveX(Screen.width*1.2f, 0);
		foreach(GameObject go in gameOverPanelObjects){
			// Each game-over element sits 550 local units right until gameOverObjAnim slides it to
			// zero.
			go.transform.DOLocalMoveX (550, 0);
		}
		foreach(GameObject go in welcomeObjs){
			go.SetActive(false);
		}
		RateUsPanel.transform.DOMoveX(Screen.width*2.0f, 0);
		WelcomePanel.transform.DOMoveX (Screen.width*1.0f, 0);
		saveManager.getData();
	}

	void OnDestroy () {
		// The event is static: a reloaded scene's controller must not stay subscribed.
		TQ_CrossAdManager.OnAdReceived -= adReceived;
	}

	public void showRateUsScreen(){

		// x is 0 to 9; values 0 to 3, about 40%, go straight to confirmLike and skip the in-game
		// panel.
		int x = Random.Range(0,10);
		if(x < 4){
			TQ_RateUs.instance.confirmLike();
			return;
		}
		// The in-game panel appears at most once while rateUsShown stays true.
		if(!saveManager.rateUsShown){
			saveManager.rateUsShown = true;
			// The answer handlers disable these buttons, so they are re-enabled on every showing.
			foreach(GameObject go in rateUsPanelButtons){
				go.GetComponent<Button>().interactable = true;
			}
			// Both answer panels are parked two screen widths right, leaving only the question
			// visible.
			foreach (GameObject go in rateUsYesPanel) {
				go.transform.DOLocalMoveX (Screen.width * 2, 0);
			}
			foreach (GameObject go in rateUsNoPanel) {
				go.transform.DOLocalMoveX (Screen.width * 2, 0);
			}
			// The true argument snaps the tweened position to whole values.
			RateUsPanel.transform.DOLocalMoveX (0, 0.8f, true).SetEase (Ease.OutQuad);
		}
	}

	/// <summary>
	/// Disabling the buttons stops a second answer from starting another slide-in; the other
	/// answer's objects are parked off screen first.
	/// </summary>
	public void yesEnjoyingGame(){
		foreach(GameObject go in rateUsPanelButtons){
			go.GetComponent<Button>().interactable = false;
		}
		foreach(GameObject go in rateUsNoPanel){
			go.transform.DOLocalMoveX (Screen.width*2, 0);
		}
		StartCoroutine(gameOverObjAnim(rateUsYesPanel));
	}
	public void noNotEnjoyingGame(){
		foreach(GameObject go in rateUsPanelButtons){
			go.GetComponent<Button>().interactable = false;
		}
		foreach(GameObject go in rateUsYesPanel){
			go.transform.DOLocalMoveX (Screen.width*2, 0);
		}
		StartCoroutine(gameOverObjAnim(rateUsNoPanel));
	}

	/// <summary>
	/// Two screen widths matches where Start parks this panel.
	/// </summary>
	public void closeRateUsScreen(){
		RateUsPanel.transform.DOLocalMoveX (Screen.width*2, 0.5f, true).SetEase (Ease.InQuad);
	}
	
	public void showGameOverPanel(){
		TQ_Ads.instance.showFullScreenAd();
		GetComponent<AudioSource>().PlayOneShot (gameOver);
		gameOverPanel.SetActive (true);
		// The record notice is hidden by default. Example: highscore 120, score 150 fails the >=
		// test, so the best-score line hides and the notice shows; then highscore becomes 150 and
		// is saved. With 120 and 120 the best line reads 120 and nothing is saved.
		gameOverPanelObjects [1].SetActive (false);
		gameOverPanelObjects[2].GetComponent<Text>().text = "You scored "+saveManager.score + " \n before you were out of space";
		if(saveManager.highscore >= saveManager.score){
			gameOverPanelObjects[3].GetComponent<Text>().text = "Your Best Score is "+saveManager.highscore;
		}else{
			gameOverPanelObjects[3].SetActive(false);
			gameOverPanelObjects [1].SetActive (true);
		}
		if(saveManager.highscore < saveManager.score){
			saveManager.highscore = saveManager.score;
			saveManager.saveData();
		}
		// Posted after the update above, so a new record is what gets sent.
		updateLeaderboard ();
		gameOverPanel.transform.DOLocalMoveX (0, 0.8f, true).SetEase (Ease.OutQuad);
		StartCoroutine (gameOverObjAnim (gameOverPanelObjects));
	}

	/// <summary>
	/// Waits 0.5 s, then starts each slide 0.1 s apart: with four objects the last begins 0.9 s
	/// after the call.
	/// </summary>
	IEnumerator gameOverObjAnim(GameObject[] x){
		yield return new WaitForSeconds (0.5f);
		foreach(GameObject go in x){
			yield return new WaitForSeconds (0.1f);
			go.transform.DOLocalMoveX (0, 0.5f).SetEase (Ease.OutQuad);
		}
	}
	public void hideGameOverPanel(){
		gameOverPanel.SetActive (false);
	}
	public void showWelcomePanel(){
		tutorialTextPanel.SetActive(true);
		WelcomePanel.transform.DOLocalMoveX (0, 0.5f).SetEase (Ease.OutQuad);
		StartCoroutine (welcomeNote ());
	}

	/// <summary>
	/// Each welcome object is switched on and raised 50 units, 1.5 s apart.
	/// </summary>
	IEnumerator welcomeNote(){
		yield return new WaitForSeconds (0.5f);
		foreach(GameObject go in welcomeObjs){
			go.SetActive(true);
			go.transform.DOLocalMoveY(go.transform.localPosition.y+50, 0.5f).SetEase (Ease.OutQuad);
			yield return new WaitForSeconds (1.5f);
		}
	}

	/// <summary>
	/// Slides the welcome panel 1.5 screen widths left before the Spawner shows its tutorial.
	/// </summary>
	public void showTutorial(){
		WelcomePanel.transform.DOLocalMoveX (-Screen.width * 1.5f, 0.5f).SetEase (Ease.InQuad);
		Spawner.Instance.showTutorial();
	}
	
	/// <summary>
	/// Score and level are reset before reloading scene 1 so the new run starts fresh; highscore is
	/// kept.
	/// </summary>
	public void restartgame(){
		GetComponent<AudioSource>().PlayOneShot (tap);
		saveManager.score = 0;
		saveManager.level = 1;
		Application.LoadLevel (1);
	}

	public void playStageFull(){
		GetComponent<AudioSource>().PlayOneShot (laser);
	}

	public void playBeep(){
		GetComponent<AudioSource>().PlayOneShot (beep);
	}

	public void playPlacedSound(){
		GetComponent<AudioSource>().PlayOneShot (placed);
	}

	void OnGUI(){
		updateScreen();
		// First press shows the quit panel and schedules its dismissal in 2 s; a second press at
		// least 0.2 s later but before dismissal reaches 2 and quits.
		if(Input.GetKeyDown(KeyCode.Escape) && canPressBackKey){
			backKeyCount++;
			Debug.Log(backKeyCount);
			canPressBackKey = false;
			// Invoke finds methods by name string, so renaming activateBackKey or dismissQuitPanel
			// silently breaks the back key.
			Invoke("activateBackKey", 0.2f);
			if(backKeyCount >= 2){
				Application.Quit();
			}else{
				quit.SetActive(true);
				Invoke("dismissQuitPanel", 2.0f);
			}
		}
	}

	public void openStroreLink()
	{
		TQ_CrossAdManager.instance.adButtonClicked();
	}
	private void dismissQuitPanel(){
		quit.SetActive(false);
		backKeyCount = 0;
	}
	
	void activateBackKey(){
		canPressBackKey = true;
	}

	void updateScreen(){
		// Shows the larger value so the best score climbs live before game over saves it:
		// highscore 80, score 95 shows 95.
		highscore.text = saveManager.highscore > saveManager.score ? saveManager.highscore.ToString() : saveManager.score.ToString();
		score.text = saveManager.score.ToString ();
	}

	public void showLeaderboard(){
		GetComponent<AudioSource>().PlayOneShot (tap);
		TQ_LeaderboardManager.instance.showLeaderboard (saveManager.highscore);
	}

	public void updateLeaderboard(){
		TQ_LeaderboardManager.instance.postScore (saveManager.highscore);
	}

	public void showMoreGames(){
		GetComponent<AudioSource>().PlayOneShot (tap);
	}

	/// <summary>
	/// Marking rateUsShown stops showRateUsScreen from opening the panel again.
	/// </summary>
	public void userDontWantToRate(){
		TQ_Analytics.instance.recordEvent("LoveApp", new Dictionary<string, object>(){
			{"Loved", false},
			{"GamesPlayed", saveManager.gamesPlayed},
			{"Type", "inGame"},
		});
		saveManager.rateUsShown = true;
		closeRateUsScreen();
	}
	public void likeUsOnFacebook(){
		// Data is saved before the app hands off to the external page.
		saveManager.saveData();
		Application.OpenURL("fb://page/000000000000000");
	}

	public void rateUs(){
		TQ_Analytics.instance.recordEvent("LoveApp", new Dictionary<string, object>(){
			{"Loved", true},
			{"GamesPlayed", saveManager.gamesPlayed},
			{"Type", "inGame"},
		});
		closeRateUsScreen();
		// userRated is set and saved before the store opens, in case the app is left there.
		saveManager.userRated = true;
		saveManager.saveData();
		Application.OpenURL(saveManager.rateURL);
	}

	public void share(){	
		TQ_ShareManager.instance.Share("I scored "+saveManager.highscore+" in colored boxes, Can you break my record ? http://link.example/game",true);
	}

}
