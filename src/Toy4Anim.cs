/*
 * Backs the car 1 unit right over 0.3 s with the reverse sound, then honks and drives it 10 left
 * over 0.7 s, destroying it after 1 s.
 */
using UnityEngine;
using System.Collections;

public class Toy4Anim : MonoBehaviour {

	SoundController soundController;
	// Use this for initialization
	void Start () 
	{
		soundController = GameObject.FindGameObjectsWithTag ("Sound") [0].GetComponent<SoundController> ();
		StartCoroutine (toyAnim ());
	}
	
	IEnumerator toyAnim()
	{
		soundController.carReverseSound ();
		Vector3 tmpPos = this.gameObject.transform.localPosition;
		TweenPosition.Begin (this.gameObject, 0.3f, new Vector3 (tmpPos.x+1.0f, tmpPos.y, tmpPos.z));

		yield return new WaitForSeconds (0.3f);
		// The horn shares the reverse sound's audio source, which cuts that clip off.
		soundController.carHornSound ();
		tmpPos = this.gameObject.transform.localPosition;
		TweenPosition.Begin (this.gameObject, 0.7f, new Vector3 (tmpPos.x-10.0f, tmpPos.y, tmpPos.z));

		yield return new WaitForSeconds (0.7f);
		Destroy (this.gameObject);
		
	}
	
	
}
