/*
 * Drops the toy 1 unit in 0.1 s and plays the basketball sound, then throws it 3 left and 9 up
 * over 1.2 s and destroys it, 1.3 s in all.
 */
using UnityEngine;
using System.Collections;

public class Toy2Anim : MonoBehaviour {

	SoundController soundController;
	// Use this for initialization
	void Start () 
	{
		soundController = GameObject.FindGameObjectsWithTag ("Sound") [0].GetComponent<SoundController> ();
		StartCoroutine (toyAnim ());
	}
	
	IEnumerator toyAnim()
	{
		Vector3 tmpPos = this.gameObject.transform.localPosition;
		TweenPosition.Begin (this.gameObject, 0.1f, new Vector3 (tmpPos.x, tmpPos.y - 1, tmpPos.z));
		
		yield return new WaitForSeconds (0.1f);
		
		soundController.basketBallSound ();
		// Re-read so the throw starts from the dropped spot.
		tmpPos = this.gameObject.transform.localPosition;
		TweenPosition.Begin (this.gameObject, 1.2f, new Vector3 (tmpPos.x - 3, tmpPos.y + 9, tmpPos.z));
		
		yield return new WaitForSeconds (1.2f);
		Destroy (this.gameObject);
		
	}
}
