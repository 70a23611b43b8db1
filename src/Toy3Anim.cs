/*
 * Plays the bear sound once on start; it neither moves nor destroys itself.
 */
using UnityEngine;

public class Toy3Anim : MonoBehaviour {

	SoundController soundController;
	// Use this for initialization
	void Start ()
	{
		soundController = GameObject.FindGameObjectsWithTag("Sound")[0].GetComponent<SoundController>();
		soundController.bearSound();
	}
}
