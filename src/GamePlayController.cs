/*
 * Runs one timed round of a balloon-popping level. Start loads the level's settings and background
 * from PlayerPrefs and shows a target popup. startGame then launches a countdown coroutine and a
 * balloon spawner; both loop while isGamePlaying holds and skip their work while isPause is set.
 * Popped balloons call back into createScoreFly, createSmash and runToyAnim, and the score lives
 * only in scoreText. A round ends when the score reaches the target or the countdown reaches zero,
 * and the buttons then reload a scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using UnityEngine.UI;

/// <summary>
/// Per-level settings read by setTarget: round length in seconds, score needed, and the range each
/// balloon's travel time is drawn from.
/// </summary>
[System.Serializable]
public class TargetInfo
{
	public	int timeSeconds;
	public int score;
	public float minDuration;
	public float maxDuration;
}

public class GamePlayController : MonoBehaviour {

	public GameObject targetGamePannel, targetClearPannel, targetFailPannel;
		
	public GameObject[] balloonPosesStart, balloonPosesEnd;
		
	public int remainingTime = 90;
	public GameObject[] normalBalloonsPrefeb, toyBalloonsPrefeb;
	public GameObject[] toysAnimationsPrefeb;
	/// <summary>
	/// Spawning alternates eachToyBalloonAfter normal balloons with toyBalloonsCount toy balloons,
	/// and the cur counters track what is left of the current phase.
	/// </summary>
	public int eachToyBalloonAfter = 2;
	private int curEachToyBalloonAfter;
	public int toyBalloonsCount = 1;
	private int curToyBalloonsCount;
	bool isCurrentNormalBalloon = true;
	public float delayBetweenNewBalloon = 0.7f;
	public float normalBalloonDurationMin = 5, normalBalloonDurationMax = 10;
	public GameObject scorePrefeb;
	public float scoreFlyDuration = 1;
	public GameObject smashPrefeb, smashNormalPrefeb;
	public Sprite boomSprite;
	public GameObject touchBlocker, tempObjs;
	public Sprite[] backgrounds;
	public TargetInfo[] targets;
	
	public Text scoreText;
	public Text timeText;
		
	public int currentBG;
	public bool isGamePlaying, isPause;
	
	/// <summary>
	/// PlayerPrefs keys for the level and background indexes, so both survive scene reloads.
	/// </summary>
	private const string CURRENT_TARGET = "current_target";
	private const string CURRENT_BG = "current_bg";
	
	TargetPopupController targetPopupScript;
	private SoundController soundController;
	private int targetScore;
	/// <summary>
	/// Kept so StopCoroutine stops exactly the instances that startGame started.
	/// </summary>
	private IEnumerator timerRoutine;
	private IEnumerator generateBalloonsRoutine;
	
	// Use this for initialization
	void Start ()
	{
		GVAnalyticsManager.instance.LogEvent ("Gameplay-Scene-Loaded");
		soundController = GameObject.FindGameObjectsWithTag ("Sound") [0].GetComponent<SoundController> ();
		soundController.playBGSound ();
		scoreText.text = "0";
		
		// Fetched before setTarget, which writes the level's values into this popup.
		targetPopupScript = targetGamePannel.GetComponent<TargetPopupController> ();
		setNewBg ();// set bg image to  background 
		setTarget ();// set target timer and score
		targetGamePannel.SetActive (true);// open popup of game
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}
	
	private void setTarget ()
	{
		// A negative stored index yields null, which keeps the inspector defaults and leaves
		// targetScore at 0.
		TargetInfo value = getTargetClass (PlayerPrefs.GetInt (CURRENT_TARGET, 0));
		if (value != null) {
			remainingTime = value.timeSeconds;
			targetScore =  value.score;
			normalBalloonDurationMin = value.minDuration;
			normalBalloonDurationMax = value.maxDuration;
			targetPopupScript.setValues(secondToFormat(remainingTime),targetScore.ToString());// set values in popup of game
		}
	}
	
	private TargetInfo getTargetClass(int classIndex){
		if(classIndex >= 0){
			return targets[classIndex];
		}
		return null;
	}
	
	public void startGame ()// start game
	{
		soundController.normalClickSound ();
		targetGamePannel.SetActive (false);
		isGamePlaying = true;
		// The spawner first waits a second, so the counters below are set before any balloon
		// appears.
		timerRoutine = timer ();
		StartCoroutine (timerRoutine);// start gameplay timer
		generateBalloonsRoutine = generateBalloons ();
		StartCoroutine (generateBalloonsRoutine);// start balloon creating
		curEachToyBalloonAfter = eachToyBalloonAfter;
		curToyBalloonsCount = toyBalloonsCount;
	}
	
	public void setNewBg() {
		// Shows the stored background, then saves the next index, wrapping after the last: with 3
		// backgrounds, stored 2 is shown and 0 is saved.
		this.gameObject.GetComponent<SpriteRenderer>().sprite = backgrounds[PlayerPrefs.GetInt (CURRENT_BG, 0)];
		PlayerPrefs.SetInt (CURRENT_BG, backgrounds.Length-1 > PlayerPrefs.GetInt (CURRENT_BG, 0)? PlayerPrefs.GetInt (CURRENT_BG, 0)+1:0);
	}
		
	private IEnumerator generateBalloons ()
	{
		yield return new WaitForSeconds(1);
		while (isGamePlaying) {
			if (!isPause) {
				createNewBalloon ();
			}
			yield return new WaitForSeconds(delayBetweenNewBalloon);
		}
		
	}
	
	/// <summary>
	/// With eachToyBalloonAfter 2 and toyBalloonsCount 1, successive calls give normal, normal,
	/// toy, normal, normal, toy; runToyAnim also calls this, which steps the sequence once more.
	/// </summary>
	public void createNewBalloon() {
		if (isCurrentNormalBalloon) {
			if (curEachToyBalloonAfter > 0) {
				createNewNormalBalloon ();
				curEachToyBalloonAfter--;
				if (curEachToyBalloonAfter <= 0) {
					curEachToyBalloonAfter = eachToyBalloonAfter;
					isCurrentNormalBalloon = false;
				}
			}
		} else {
			if (curToyBalloonsCount > 0) {
				createNewToyBalloon ();
				curToyBalloonsCount--;
				if (curToyBalloonsCount <= 0) {
					curToyBalloonsCount = toyBalloonsCount;
					isCurrentNormalBalloon = true;
				}
			}
		}
	}
	
	public void createNewToyBalloon ()// create toy balloon
	{
		int index = Random.Range (0, toyBalloonsPrefeb.Length);
		// Parented under tempObjs so pauseGameState reaches its tweens; start and end points are
		// picked independently, and travel time comes from the level's duration range.
		GameObject bal = Instantiate (toyBalloonsPrefeb [index]) as GameObject;// create balloon from prefab
		bal.transform.parent = tempObjs.transform;
		bal.transform.localPosition = balloonPosesStart [Random.Range (0, balloonPosesStart.Length)].transform.localPosition;// set position of balloon
		Vector3 endPos = balloonPosesEnd [Random.Range (0, balloonPosesEnd.Length)].transform.localPosition;
		TweenPosition.Begin (bal, Random.Range (normalBalloonDurationMin, normalBalloonDurationMax), endPos);// balloon animation of UP to END point 
		bal.GetComponent<NormalBalloon> ().gameplayScript = this;// runToyAnim of GamePlayController
		bal.SetActive (true);// start balloon animation
	}
	
	public void createNewNormalBalloon ()// create normal balloon
	{
		GameObject bal = Instantiate (normalBalloonsPrefeb [Random.Range (0, normalBalloonsPrefeb.Length)]) as GameObject;
		bal.transform.parent = tempObjs.transform;
		bal.transform.localPosition = balloonPosesStart [Random.Range (0, balloonPosesStart.Length)].transform.localPosition;
		Vector3 endPos = balloonPosesEnd [Random.Range (0, balloonPosesEnd.Length)].transform.localPosition;
		TweenPosition.Begin (bal, Random.Range (normalBalloonDurationMin, normalBalloonDurationMax), endPos);
		bal.GetComponent<NormalBalloon> ().gameplayScript = this;
	}
	
	public void createScoreFly (Vector3 bPos, int bScore)// create fly score fly from balloon position to up
	{
		GameObject scoreInst = Instantiate (scorePrefeb) as GameObject;
		scoreInst.transform.parent = tempObjs.transform;
		scoreInst.transform.localPosition = bPos;
		// The label drifts 1.5 right and 0.8 up, and ScoreOnBalloon destroys it after the same
		// duration.
		Vector3 endPos = new Vector3 (bPos.x + 1.5f, bPos.y + 0.8f, bPos.z);
		TweenPosition.Begin (scoreInst, scoreFlyDuration, endPos);
		scoreInst.GetComponent<ScoreOnBalloon> ().destroyAfter = scoreFlyDuration;
		// A score of 5 shows "+5", -3 shows "-3", and 0 shows "-0".
		scoreInst.GetComponent<TextMesh> ().text = (bScore > 0)? "+" + bScore.ToString () : "-" + Mathf.Abs (bScore).ToString ();
		// The running score exists only as this text, so it must stay an integer string; Start
		// seeds it with "0".
		scoreText.text = (int.Parse (scoreText.text) + bScore).ToString ();
		
		checkLevelClear ();
	}
	
	public void checkLevelClear ()
	{
		if (int.Parse (scoreText.text) >= targetScore)// if user's score is more than target score
		{
			soundController.levelClearSound();
			// Stopping both stored coroutines here keeps the timer's own end-of-round branch from
			// also running.
			StopCoroutine (timerRoutine);
			StopCoroutine (generateBalloonsRoutine);
			targetClearPannel.SetActive(true);
			touchBlocker.SetActive(true);
			GVAdsManager.instance.ShowInterstitial ();
			GVAnalyticsManager.instance.LogEvent ("Level-Clear-" + PlayerPrefs.GetInt (CURRENT_TARGET, 0).ToString ());
		}
	}
	
	public void createSmash (Vector3 bPos, int sType)// create balloon smash animation
	{
		if (sType == 0) {
			GameObject smashInst = Instantiate (smashNormalPrefeb) as GameObject;// create smash effect 1
			smashInst.transform.localPosition = bPos;
		} else if (sType == 1) {
			GameObject smashInst = Instantiate (smashPrefeb) as GameObject;// create smash effect 2
			smashInst.transform.localPosition = bPos;
		}
	}
	
	public void runToyAnim (Vector3 bPos, int toyType)
	{
		// A balloonType of -1, the NormalBalloon default, means no toy; any other value indexes
		// toysAnimationsPrefeb.
		if (toyType >= 0) {
			GameObject toy = Instantiate (toysAnimationsPrefeb [toyType]) as GameObject;
			toy.transform.localPosition = bPos;
			toy.SetActive (true);
			toy.GetComponent<NormalBalloon> ().gameplayScript = this;
			// Spawns one extra balloon now, outside the spawner's interval.
			createNewBalloon ();
		}
	}
	
	/// <summary>
	/// Pads to mm:ss: 5 gives 00:05, 75 gives 01:15, and 605 gives 10:05.
	/// </summary>
	private string secondToFormat(int seconds) {
		if (seconds < 60) {
			if (seconds < 10) {
				return "00:0" + seconds;	
			}
			return "00:" + seconds;
		} else {
			int minutes = (int)Mathf.Floor (seconds / 60f);
			int extraSeconds = seconds - minutes * 60;
			if (minutes < 10) {
				return "0" + minutes + ":" + (extraSeconds < 10 ? "0" + extraSeconds : extraSeconds.ToString ());
			} else {
				return "" + minutes + ":" + (extraSeconds < 10 ? "0" + extraSeconds : extraSeconds.ToString ());
			}
		}
	}
	
	
	/// <summary>
	/// Each tick shows the time, then subtracts a second unless paused: from 90 the display runs
	/// down to 1, the value reaches 0 on tick 90, and after one more wait 00:00 is shown.
	/// </summary>
	private IEnumerator timer ()
	{
		while (isGamePlaying) {
			timeText.text = secondToFormat(remainingTime);// set time text
			if (!isPause) {
				remainingTime--;
			}
			if (remainingTime <= 0) {
				// This also ends the spawner loop after its current wait.
				isGamePlaying = false;
			}
			yield return new WaitForSeconds(1);
		}
		timeText.text = secondToFormat(remainingTime);// set time text finally when time's over
		// Reached only when time ran out, since an early clear stops this coroutine.
		if (int.Parse (scoreText.text) >= targetScore) {
			GVAnalyticsManager.instance.LogEvent ("Level-Clear-" + PlayerPrefs.GetInt (CURRENT_TARGET, 0).ToString ());
			soundController.levelClearSound ();
			targetClearPannel.SetActive (true);
		} else {
			GVAnalyticsManager.instance.LogEvent ("Level-Fail-" + PlayerPrefs.GetInt (CURRENT_TARGET, 0).ToString ());
			soundController.levelFailSound ();
			targetFailPannel.SetActive (true);// if the user did not reach the target score
		}
		GVAdsManager.instance.ShowInterstitial ();
		touchBlocker.SetActive (true);
	}
	
	public void replayBtnClick ()
	{
		soundController.normalClickSound ();
		SceneManager.LoadScene ("gameplay");// replay game
	}
	
	public void homeBtnClick ()
	{
		soundController.normalClickSound ();
		SceneManager.LoadScene ("mainmenu");// go to main menu
	}
	
	public void nexBtnClick ()// go to next target
	{
		soundController.normalClickSound ();
		// Advances the stored level, wrapping to 0: with 5 targets, index 4 becomes 0.
		PlayerPrefs.SetInt (CURRENT_TARGET, targets.Length-1 > PlayerPrefs.GetInt (CURRENT_TARGET, 0) ? PlayerPrefs.GetInt (CURRENT_TARGET, 0) + 1 : 0);
		SceneManager.LoadScene ("gameplay");
	}

	private IEnumerator popupSound(){
		yield return new WaitForSeconds (0.4f);
		soundController.popupAppearSound ();
	}
	
	public void pauseGame ()// pause game
	{
		GVAdsManager.instance.ShowInterstitial ();
		// Passing false freezes the tweens and raises the touch blocker; the timer and spawner
		// stop only through isPause, which PauseController toggles.
		pauseGameState (false);
	}
	
	public void resumeGame ()// resume game
	{
		pauseGameState (true);
	}
	
	private void pauseGameState (bool state)// set pause state
	{
		// GetComponentInChildren<Transform> returns tempObjs' own Transform, whose enumeration
		// yields its direct children, so only the balloons and score labels parented there freeze.
		foreach (Transform child in tempObjs.GetComponentInChildren<Transform> ()) {
			if (child.gameObject.GetComponent<TweenPosition> () != null) {
				child.gameObject.GetComponent<TweenPosition> ().enabled = state;
			}
			if (child.gameObject.GetComponent<TweenRotation> () != null) {
				child.gameObject.GetComponent<TweenRotation> ().enabled = state;
			}
		}
		touchBlocker.SetActive (!state);
	}
}
