/*
 * Animates a bouncing ball through five hops of falling height: 0.7, 0.4, 0.3, 0.2 and 0.1 up,
 * then back down. Each hop is shorter in time and drifts right, with a bounce sound at the top of
 * the first four, before the object destroys itself.
 */
using UnityEngine;
using System.Collections;

public class Toy1Anim : MonoBehaviour
{
	SoundController soundController;

	// Use this for initialization
	void Start ()
	{
		soundController = GameObject.FindGameObjectsWithTag ("Sound") [0].GetComponent<SoundController> ();
		StartCoroutine (toyAnim ());
	}

	IEnumerator toyAnim ()
	{
		// Each tween target is built from the position after the previous wait, so offsets stack:
		// x moves 2.1 in total and y nominally ends where it began, over 1.5 s.
		Vector3 tmpPos = this.gameObject.transform.localPosition;
		TweenPosition.Begin (this.gameObject, 0.25f, new Vector3 (tmpPos.x + 0.35f, tmpPos.y + 0.7f, tmpPos.z));

		// Waiting the tween's own duration lets it finish before the next leg reads the position.
		yield return new WaitForSeconds (0.25f);

		// The sound plays as the ball turns from rising to falling.
		soundController.ballBounceSound ();
		tmpPos = this.gameObject.transform.localPosition;
		TweenPosition.Begin (this.gameObject, 0.25f, new Vector3 (tmpPos.x + 0.3f, tmpPos.y - 0.7f, tmpPos.z));

		yield return new WaitForSeconds (0.25f);
		tmpPos = this.gameObject.transform.localPosition;
		TweenPosition.Begin (this.gameObject, 0.2f, new Vector3 (tmpPos.x + 0.3f, tmpPos.y + 0.4f, tmpPos.z));

		yield return new WaitForSeconds (0.2f);

		soundController.ballBounceSound ();
		tmpPos = this.gameObject.transform.localPosition;
		TweenPosition.Begin (this.gameObject, 0.2f, new Vector3 (tmpPos.x + 0.25f, tmpPos.y - 0.4f, tmpPos.z));

		yield return new WaitForSeconds (0.2f);
		tmpPos = this.gameObject.transform.localPosition;
		TweenPosition.Begin (this.gameObject, 0.15f, new Vector3 (tmpPos.x + 0.2f, tmpPos.y + 0.3f, tmpPos.z));

		yield return new WaitForSeconds (0.15f);

		soundController.ballBounceSound ();
		tmpPos = this.gameObject.transform.localPosition;
		TweenPosition.Begin (this.gameObject, 0.15f, new Vector3 (tmpPos.x + 0.2f, tmpPos.y - 0.3f, tmpPos.z));

		yield return new WaitForSeconds (0.15f);
		tmpPos = this.gameObject.transform.localPosition;
		TweenPosition.Begin (this.gameObject, 0.1f, new Vector3 (tmpPos.x + 0.15f, tmpPos.y + 0.2f, tmpPos.z));

		yield return new WaitForSeconds (0.1f);

		soundController.ballBounceSound ();
		tmpPos = this.gameObject.transform.localPosition;
		TweenPosition.Begin (this.gameObject, 0.1f, new Vector3 (tmpPos.x + 0.15f, tmpPos.y - 0.2f, tmpPos.z));

		yield return new WaitForSeconds (0.1f);
		tmpPos = this.gameObject.transform.localPosition;
		TweenPosition.Begin (this.gameObject, 0.05f, new Vector3 (tmpPos.x + 0.1f, tmpPos.y + 0.1f, tmpPos.z));

		yield return new WaitForSeconds (0.05f);
		tmpPos = this.gameObject.transform.localPosition;
		TweenPosition.Begin (this.gameObject, 0.05f, new Vector3 (tmpPos.x + 0.1f, tmpPos.y - 0.1f, tmpPos.z));

		yield return new WaitForSeconds (0.05f);
		// Destroyed right after the last leg's 0.05 s wait.
		Destroy (this.gameObject);

	}
}
