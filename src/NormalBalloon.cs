/*
 * Handles a clickable balloon or toy. A click plays a pop and reports score, smash effect and toy
 * index to the gameplay controller, then destroys the object; touching a trigger tagged "Finish"
 * destroys it without sound.
 */
using UnityEngine;

public class NormalBalloon : MonoBehaviour
{
	public GamePlayController gameplayScript;
	public int score = 1;
	public int smashType; // 0 -> smashNormal, 1 -> smash
	/// <summary>
	/// -1 means no toy animation follows the pop.
	/// </summary>
	public int balloonType = -1;
	private SoundController soundController;
	
	// Use this for initialization
	void Start ()
	{
		soundController = GameObject.FindGameObjectsWithTag ("Sound") [0].GetComponent<SoundController> ();
	}

	void OnMouseDown ()
	{
		soundController.balloonPopSound ();
		gameplayScript.createScoreFly (this.gameObject.transform.localPosition, score);
		gameplayScript.createSmash (this.gameObject.transform.localPosition, smashType);
		gameplayScript.runToyAnim (this.gameObject.transform.localPosition, balloonType);
		Destroy (this.gameObject);
	}

	void OnTriggerEnter2D (Collider2D other)
	{
		if (other.gameObject.tag == "Finish") {
			Destroy (this.gameObject);
		}
	}
}
