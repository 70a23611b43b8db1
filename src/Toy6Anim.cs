/*
 * Plays the duck sound and squashes the object to a scale of (1, 0.7, 1) over 0.3 s. It then grows
 * it to 1.7 over 0.4 s and destroys it after holding 0.2 s more.
 */
using UnityEngine;
using System.Collections;

public class Toy6Anim : MonoBehaviour {

	SoundController soundController;
	// Use this for initialization
	void Start () 
	{
		soundController = GameObject.FindGameObjectsWithTag ("Sound") [0].GetComponent<SoundController> ();
		soundController.duckSound ();
		StartCoroutine (toyAnim ());
	}
	
	IEnumerator toyAnim()
	{
		TweenScale.Begin (this.gameObject, 0.3f, new Vector3 (1.0f, 0.7f, 1.0f));
		
		yield return new WaitForSeconds (0.3f);
		TweenScale.Begin (this.gameObject, 0.4f, new Vector3 (1.7f, 1.7f, 1.7f));
		
		yield return new WaitForSeconds (0.6f);
		Destroy (this.gameObject);
		
	}
}
