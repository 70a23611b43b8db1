using UnityEngine;

/// <summary>
/// Toggles the flag that timer and generateBalloons read; tweens are frozen separately by
/// pauseGameState.
/// </summary>
public class PauseController : MonoBehaviour {

	/// <summary>
	/// Must sit on the same GameObject as GamePlayController.
	/// </summary>
	GamePlayController gameplayScript;
	// Use this for initialization
	void Start () {
		gameplayScript = this.gameObject.GetComponent<GamePlayController> ();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void pauseGame()
	{
		if (!gameplayScript.isPause) {
			gameplayScript.isPause = true;
		} else {
			gameplayScript.isPause = false;
		}
	}
}
