/*
 * Plays the helicopter sound and hovers 0.5 s, then flies 5 left and 9 up over 1.2 s and is
 * destroyed, 1.7 s after starting.
 */
using UnityEngine;
using System.Collections;

public class Toy7Anim : MonoBehaviour {

	SoundController soundController;
	// Use this for initialization
	void Start () 
	{
		soundController = GameObject.FindGameObjectsWithTag ("Sound") [0].GetComponent<SoundController> ();
		soundController.helicopterSound ();
		StartCoroutine (toyAnim ());
	}
	
	IEnumerator toyAnim()
	{
		yield return new WaitForSeconds (0.5f);
		
		Vector3 tmpPos = this.gameObject.transform.localPosition;
		TweenPosition.Begin (this.gameObject, 1.2f, new Vector3 (tmpPos.x - 5, tmpPos.y + 9, tmpPos.z));
		
		yield return new WaitForSeconds (1.2f);
		Destroy (this.gameObject);
		
	}
	
	
}
