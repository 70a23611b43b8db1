/*
 * Waits one second after the scene starts, then loads the main menu scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;

public class SplashScreen : MonoBehaviour {

	// Use this for initialization
	void Start () {
		StartCoroutine (changeScene ());
	}
	
	IEnumerator changeScene() {
		yield return new WaitForSeconds(1.0f);
		SceneManager.LoadScene ("mainmenu");
	}
}
