/*
 * Displays the level's time and target score, which GamePlayController passes in as ready-made
 * strings through setValues, and plays the popup sound 0.4 s after Start.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class TargetPopupController : MonoBehaviour
{
	public Text time, score;
	private SoundController soundController;
	// Use this for initialization
	void Start ()
	{
		soundController = GameObject.FindGameObjectsWithTag ("Sound") [0].GetComponent<SoundController> ();
		StartCoroutine (popupSound ());
	}

	private IEnumerator popupSound(){
		yield return new WaitForSeconds (0.4f);
		soundController.popupAppearSound ();
	}
	
	public void setValues(string tTime, string tScore) {
		time.text = tTime;
		score.text = tScore;
	}
}
