/*
 * Plays all game audio from one object that is kept across scene loads, which the other scripts
 * find by the "Sound" tag. The "sound" preference gates background music and the "music"
 * preference gates every effect, each defaulting to 1, which means on. Clicks, pops and the popup
 * share one AudioSource, so a new one cuts off the last. Toy sounds use separate sources and can
 * overlap these, while level clear and fail share successAudioSource.
 */
using UnityEngine;

public class SoundController : MonoBehaviour {

	public AudioClip bg, playBtn, basketBall, ballBounce, duck, bear, carReverse, carHorn, train, drums, helicopter, popupAppear, normalClick, levelFail, levelClear;
	public AudioClip[] balloonPop;
	public AudioSource bgAudioSource, toy0AudioSource, toy1AudioSource, toy2AudioSource, toy3AudioSource, toy4AudioSource, toy5AudioSource, toy6AudioSource, toy8AudioSource, successAudioSource;
	
	private AudioSource audioSource;
	
	// Use this for initialization
	void Start () {
		// Passing the component keeps its whole GameObject alive across scene loads; audioSource
		// is set only here, so the effects that share it need Start to have run.
		DontDestroyOnLoad (this);
		audioSource = this.gameObject.GetComponent<AudioSource> ();
	}
	
	public void playBGSound() {
		if (PlayerPrefs.GetInt ("sound", 1) == 1) {
			bgAudioSource.clip = bg;
			bgAudioSource.Play ();
		}
	}
	public void pauseBGSound() {
		// Pauses regardless of the preference, while resume plays only if "sound" is 1.
		bgAudioSource.Pause ();
	}
	public void resumeBGSound() {
		if (PlayerPrefs.GetInt ("sound", 1) == 1) {
			bgAudioSource.Play ();
		}
	}
	
	public void playBtnSound() {
		if (PlayerPrefs.GetInt ("music", 1) == 1) {
			audioSource.clip = playBtn;
			audioSource.Play ();
		}
	}
	
	public void balloonPopSound() {
		if (PlayerPrefs.GetInt ("music", 1) == 1) {
			// Picks a pop clip at random; integer Random.Range excludes the upper bound, so the
			// index runs 0 to Length-1.
			audioSource.clip = balloonPop[Random.Range (0, balloonPop.Length)];
			audioSource.Play ();
		}
	}
	
	public void basketBallSound() {
		if (PlayerPrefs.GetInt ("music", 1) == 1) {
			toy1AudioSource.clip = basketBall;
			toy1AudioSource.Play ();
		}
	}

	public void ballBounceSound() {
		if (PlayerPrefs.GetInt ("music", 1) == 1) {
			toy0AudioSource.clip = ballBounce;
			toy0AudioSource.Play ();
		}
	}

	public void duckSound() {
		if (PlayerPrefs.GetInt ("music", 1) == 1) {
			toy5AudioSource.clip = duck;
			toy5AudioSource.Play ();
		}
	}

	public void bearSound() {
		if (PlayerPrefs.GetInt ("music", 1) == 1) {
			toy2AudioSource.clip = bear;
			toy2AudioSource.Play ();
		}
	}
	
	public void carReverseSound() {
		if (PlayerPrefs.GetInt ("music", 1) == 1) {
			toy3AudioSource.clip = carReverse;
			toy3AudioSource.Play ();
		}
	}

	public void carHornSound() {
		if (PlayerPrefs.GetInt ("music", 1) == 1) {
			// Shares toy3AudioSource with carReverseSound, so the horn replaces a reverse clip
			// that is still playing.
			toy3AudioSource.clip = carHorn;
			toy3AudioSource.Play ();
		}
	}

	public void trainSound() {
		if (PlayerPrefs.GetInt ("music", 1) == 1) {
			toy8AudioSource.clip = train;
			toy8AudioSource.Play ();
		}
	}

	public void drumsSound() {
		if (PlayerPrefs.GetInt ("music", 1) == 1) {
			toy4AudioSource.clip = drums;
			toy4AudioSource.Play ();
		}
	}

	public void helicopterSound() {
		if (PlayerPrefs.GetInt ("music", 1) == 1) {
			toy6AudioSource.clip = helicopter;
			toy6AudioSource.Play ();
		}
	}
	
	public void popupAppearSound() {
		if (PlayerPrefs.GetInt ("music", 1) == 1) {
			audioSource.clip = popupAppear;
			audioSource.Play ();
		}
	}
	
	public void normalClickSound() {	
		if (PlayerPrefs.GetInt ("music", 1) == 1) {
			audioSource.clip = normalClick;
			audioSource.Play ();
		}
	}
    
    public void levelFailSound() {	
		if (PlayerPrefs.GetInt ("music", 1) == 1) {
			successAudioSource.clip = levelFail;
			successAudioSource.Play ();
		}
	}
	public void levelClearSound() {	
		if (PlayerPrefs.GetInt ("music", 1) == 1) {
			successAudioSource.clip = levelClear;
			successAudioSource.Play ();
		}
	}
}
