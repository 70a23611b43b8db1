/*
 * Plays the train sound and slides the object 10 units left over 5 s, destroying it when the wait
 * of the same length ends.
 */
using UnityEngine;
using System.Collections;

public class Toy9Anim : MonoBehaviour {

	SoundController soundController;
	// Use this for initialization
	void Start () 
	{
		soundController = GameObject.FindGameObjectsWithTag ("Sound") [0].GetComponent<SoundController> ();
		soundController.trainSound ();
		StartCoroutine (toyAnim ());
	}
	
	IEnumerator toyAnim()
	{

		Vector3 tmpPos = this.gameObject.transform.localPosition;
		TweenPosition.Begin (this.gameObject, 5.0f, new Vector3 (tmpPos.x-10.0f, tmpPos.y, tmpPos.z));
		
		yield return new WaitForSeconds (5.0f);
		Destroy (this.gameObject);
		
	}
}
