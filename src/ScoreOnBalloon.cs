using UnityEngine;

public class ScoreOnBalloon : MonoBehaviour
{
	public float destroyAfter = 1;
	// Use this for initialization
	void Start ()
	{
		// createScoreFly overwrites destroyAfter before Start runs, so the text lives as long as
		// its fly tween.
		Destroy (this.gameObject, destroyAfter);
	}
}
