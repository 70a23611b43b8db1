using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the three scenes from the game's scripts with the values that the scenes hold, and wires
/// their buttons. The screen spans x -3 to 3 and y -5 to 5; a lower z is nearer the player. Art and
/// audio are blank placeholders that carry only a name.
/// </summary>
public static class Scenes
{
	public static void Register ()
	{
		Engine.Register ("splash", Splash);
		Engine.Register ("mainmenu", MainMenu);
		Engine.Register ("gameplay", Gameplay);
	}

	static void Splash ()
	{
		Make ("SplashScreen", null, 0, 0, 0).AddComponent<SplashScreen> ();
		GameObject sound = Make ("Sound", null, 0, 0, 0);
		sound.tag = "Sound";
		sound.AddComponent<AudioSource> ();
		SoundController controller = sound.AddComponent<SoundController> ();
		foreach (FieldInfo field in typeof (SoundController).GetFields ()) {
			if (field.FieldType == typeof (AudioClip)) {
				field.SetValue (controller, new AudioClip { name = field.Name });
			} else if (field.FieldType == typeof (AudioSource)) {
				field.SetValue (controller, Make (field.Name, sound.transform, 0, 0, 0).AddComponent<AudioSource> ());
			}
		}
		controller.balloonPop = new AudioClip[] { new AudioClip { name = "balloonPop1" }, new AudioClip { name = "balloonPop2" } };
	}

	static void MainMenu ()
	{
		MainMenuController menu = Make ("MainMenu", null, 0, 0, 10).AddComponent<MainMenuController> ();
		menu.balloons = Make ("balloons", null, 0, 2, 1);
		menu.balloons.AddComponent<SpriteRenderer> ().sprite = new Sprite { name = "menuBalloons" };
		menu.balloons.SetActive (false);
		MakeButton ("playBtn", null, 0, -1, menu.playBtnClick);
		MakeButton ("rateBtn", null, 0, -2.5f, menu.rateUs);
	}

	static void Gameplay ()
	{
		GameObject prefabs = Make ("prefabs", null, 0, 0, 0);
		prefabs.SetActive (false);
		GameObject game = Make ("GamePlay", null, 0, 0, 10);
		game.AddComponent<SpriteRenderer> ();
		GamePlayController gameplay = game.AddComponent<GamePlayController> ();
		PauseController pause = game.AddComponent<PauseController> ();
		PausePanelController pausePanel = game.AddComponent<PausePanelController> ();
		gameplay.targets = new TargetInfo[] { Target (60, 10, 5, 10), Target (60, 15, 4, 8), Target (45, 20, 3, 6) };
		gameplay.backgrounds = new Sprite[] { new Sprite { name = "background0" }, new Sprite { name = "background1" }, new Sprite { name = "background2" } };
		gameplay.balloonPosesStart = Poses ("start", -6.5f);
		gameplay.balloonPosesEnd = Poses ("end", 7.5f);
		GameObject finish = Make ("finishLine", null, 0, 6, 0);
		finish.tag = "Finish";
		finish.AddComponent<Collider2D> ().size = new Vector3 (20, 0.5f, 0);

		gameplay.normalBalloonsPrefeb = new GameObject[] { Balloon (prefabs, "redBalloon", 0, -1), Balloon (prefabs, "blueBalloon", 0, -1) };
		gameplay.toyBalloonsPrefeb = new GameObject[8];
		for (int i = 0; i < 8; i++) {
			gameplay.toyBalloonsPrefeb [i] = Balloon (prefabs, "toyBalloon" + i, 1, i);
		}
		gameplay.toysAnimationsPrefeb = new GameObject[] {
			Toy<Toy1Anim> (prefabs, "ball"), Toy<Toy2Anim> (prefabs, "basketball"), Toy<Toy3Anim> (prefabs, "bear"), Toy<Toy4Anim> (prefabs, "car"),
			Toy<Toy5Anim> (prefabs, "drums"), Toy<Toy6Anim> (prefabs, "duck"), Toy<Toy7Anim> (prefabs, "helicopter"), Toy<Toy9Anim> (prefabs, "train")
		};
		gameplay.scorePrefeb = Make ("score", prefabs.transform, 0, 0, 0);
		gameplay.scorePrefeb.AddComponent<TextMesh> ();
		gameplay.scorePrefeb.AddComponent<ScoreOnBalloon> ();
		gameplay.smashNormalPrefeb = Make ("smashNormal", prefabs.transform, 0, 0, 0);
		gameplay.smashNormalPrefeb.AddComponent<SpriteRenderer> ().sprite = new Sprite { name = "smashNormal" };
		gameplay.smashPrefeb = Make ("smash", prefabs.transform, 0, 0, 0);
		gameplay.smashPrefeb.AddComponent<SpriteRenderer> ().sprite = new Sprite { name = "smash" };

		gameplay.scoreText = Label ("scoreText", null, -2, 4.5f);
		gameplay.timeText = Label ("timeText", null, 0, 4.5f);
		gameplay.tempObjs = Make ("tempObjs", null, 0, 0, 0);
		gameplay.touchBlocker = Make ("touchBlocker", null, 0, 0, -1);
		gameplay.touchBlocker.AddComponent<Collider2D> ().size = new Vector3 (6, 10, 0);
		gameplay.touchBlocker.SetActive (false);

		gameplay.targetGamePannel = Panel ("targetGamePannel");
		TargetPopupController popup = gameplay.targetGamePannel.AddComponent<TargetPopupController> ();
		popup.time = Label ("time", popup.transform, 0, 1);
		popup.score = Label ("score", popup.transform, 0, 0);
		MakeButton ("startBtn", popup.transform, 0, -1.5f, gameplay.startGame);
		gameplay.targetClearPannel = Panel ("targetClearPannel");
		MakeButton ("nextBtn", gameplay.targetClearPannel.transform, 0, 0, gameplay.nexBtnClick);
		MakeButton ("replayBtn", gameplay.targetClearPannel.transform, -1.5f, -1.5f, gameplay.replayBtnClick);
		MakeButton ("homeBtn", gameplay.targetClearPannel.transform, 1.5f, -1.5f, gameplay.homeBtnClick);
		gameplay.targetFailPannel = Panel ("targetFailPannel");
		MakeButton ("replayBtn", gameplay.targetFailPannel.transform, -1.5f, -1.5f, gameplay.replayBtnClick);
		MakeButton ("homeBtn", gameplay.targetFailPannel.transform, 1.5f, -1.5f, gameplay.homeBtnClick);

		SoundController sound = GameObject.FindGameObjectsWithTag ("Sound") [0].GetComponent<SoundController> ();
		MakeButton ("pauseBtn", null, 2.5f, 4.5f, gameplay.pauseGame, pause.pauseGame, pausePanel.showPausePanel, sound.pauseBGSound);
		pausePanel.pausePanel = Panel ("pausePanel");
		MakeButton ("resumeBtn", pausePanel.pausePanel.transform, 0, 0, gameplay.resumeGame, pause.pauseGame, pausePanel.hidePausePanel, sound.resumeBGSound);
	}

	static GameObject Make (string name, Transform parent, float x, float y, float z)
	{
		GameObject go = new GameObject (name);
		go.transform.parent = parent;
		go.transform.localPosition = new Vector3 (x, y, z);
		return go;
	}

	static Text Label (string name, Transform parent, float x, float y)
	{
		return Make (name, parent, x, y, 0).AddComponent<Text> ();
	}

	static void MakeButton (string name, Transform parent, float x, float y, params Action[] handlers)
	{
		Button button = Make (name, parent, x, y, 0).AddComponent<Button> ();
		foreach (Action handler in handlers) {
			button.onClick.AddListener (handler);
		}
	}

	/// <summary>
	/// Panels stand in front of the touch blocker and start hidden.
	/// </summary>
	static GameObject Panel (string name)
	{
		GameObject panel = Make (name, null, 0, 0, -2);
		panel.SetActive (false);
		return panel;
	}

	static TargetInfo Target (int timeSeconds, int score, float minDuration, float maxDuration)
	{
		return new TargetInfo { timeSeconds = timeSeconds, score = score, minDuration = minDuration, maxDuration = maxDuration };
	}

	static GameObject[] Poses (string name, float y)
	{
		GameObject[] poses = new GameObject[3];
		for (int i = 0; i < poses.Length; i++) {
			poses [i] = Make (name + i, null, 2 * i - 2, y, 0);
		}
		return poses;
	}

	static GameObject Balloon (GameObject prefabs, string name, int smashType, int balloonType)
	{
		GameObject balloon = Make (name, prefabs.transform, 0, 0, 0);
		balloon.AddComponent<SpriteRenderer> ().sprite = new Sprite { name = name };
		balloon.AddComponent<Collider2D> ().size = new Vector3 (1, 1.2f, 0);
		NormalBalloon script = balloon.AddComponent<NormalBalloon> ();
		script.smashType = smashType;
		script.balloonType = balloonType;
		return balloon;
	}

	static GameObject Toy<T> (GameObject prefabs, string name) where T : MonoBehaviour, new ()
	{
		GameObject toy = Balloon (prefabs, name, 1, -1);
		toy.AddComponent<T> ();
		return toy;
	}
}
