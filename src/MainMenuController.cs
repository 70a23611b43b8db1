/*
 * Runs the main menu: Start logs a load event, turns on the balloons object after 0.1 s and starts
 * background music, and the play button shows an interstitial ad and loads gameplay.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;

public class MainMenuController : MonoBehaviour
{
	public GameObject balloons;
	private SoundController soundController;
	// Use this for initialization
	void Start ()
	{
		GVAnalyticsManager.instance.LogEvent ("MainMenu-Scene-Loaded");
		StartCoroutine (enableBalloons());
		soundController = GameObject.FindGameObjectsWithTag ("Sound") [0].GetComponent<SoundController> ();
		soundController.playBGSound ();
	}
	
	IEnumerator enableBalloons() {
		yield return new WaitForSeconds(0.1f);
		balloons.SetActive (true);
	}

	public void playBtnClick ()
	{
		GVAdsManager.instance.ShowInterstitial ();
		soundController.playBtnSound ();
		SceneManager.LoadScene ("gameplay");// go to gameplay scene
	}
    
    public void rateUs()
    {
		// Only logs the click and plays a pop sound; nothing else happens here.
		GVAnalyticsManager.instance.LogEvent ("RateUs-Clicked");
        soundController.balloonPopSound();
	}
}
