using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Each test boots the splash through example/Scenes.cs as `dotnet run` does and plays as a player
/// would, with Run and Click; what the stand-ins print is read from the console.
/// </summary>
public class GameTests
{
	static readonly string[] ToyNames = { "ball", "basketball", "bear", "car", "drums", "duck", "helicopter", "train" };
	readonly StringWriter output = new StringWriter ();

	public GameTests ()
	{
		Console.SetOut (output);
		PlayerPrefs.DeleteAll ();
		Scenes.Register ();
	}

	string Printed {
		get { return output.ToString (); }
	}

	void Clear ()
	{
		output.GetStringBuilder ().Clear ();
	}

	static void Menu ()
	{
		Engine.Boot ("splash");
		Engine.Run (1.1f);
	}

	static void Gameplay ()
	{
		Menu ();
		Engine.Click ("playBtn");
		Engine.Run (0.1f);
	}

	static void Play ()
	{
		Gameplay ();
		Engine.Click ("startBtn");
	}

	static GameObject Find (string name)
	{
		return GameObject.Find (name);
	}

	static string Text (string name)
	{
		return Find (name).GetComponent<Text> ().text;
	}

	static string Background ()
	{
		return Find ("GamePlay").GetComponent<SpriteRenderer> ().sprite.name;
	}

	static AudioSource Source (string name)
	{
		return Find (name).GetComponent<AudioSource> ();
	}

	static void Plays (string clip, string source)
	{
		Assert.Equal (clip, Source (source).clip.name);
		Assert.True (Source (source).isPlaying);
	}

	static void Near (Vector3 expected, Vector3 actual)
	{
		Assert.True (Math.Abs (expected.x - actual.x) < 0.01f && Math.Abs (expected.y - actual.y) < 0.01f, $"expected ({expected.x}, {expected.y}), was ({actual.x}, {actual.y})");
	}

	static List<GameObject> Balloons ()
	{
		List<GameObject> balloons = new List<GameObject> ();
		foreach (Transform child in Find ("tempObjs").transform) {
			if (child.GetComponent<NormalBalloon> () != null) {
				balloons.Add (child.gameObject);
			}
		}
		return balloons;
	}

	/// <summary>
	/// A balloon wholly on the screen, which a tap by its name reaches: no older one has that name.
	/// </summary>
	static bool Tappable (GameObject balloon)
	{
		return Math.Abs (balloon.transform.position.y) < 4.4f && GameObject.Find (balloon.name) == balloon;
	}

	/// <summary>
	/// Waits frame by frame for a tappable balloon that matches.
	/// </summary>
	static GameObject Visible (Predicate<GameObject> match)
	{
		for (int i = 0; i < 1000; i++) {
			GameObject balloon = Balloons ().Find (b => match (b) && Tappable (b));
			if (balloon != null) {
				return balloon;
			}
			Engine.Run (0.02f);
		}
		Assert.Fail ("no balloon came on the screen");
		return null;
	}

	static void PopUntil (int score)
	{
		for (int taps = 0; Text ("scoreText") != score.ToString (); taps++) {
			Assert.True (taps < 100, "the score stayed at " + Text ("scoreText"));
			Engine.Click (Visible (b => true).name);
		}
	}

	/// <summary>
	/// Pops toy balloons of each type not yet seen, replaying a failed level, until all eight toys
	/// have been released; watch gets each toy as it appears. A toy starts low on the screen, so that
	/// its flight ends below the finish line, and with time left to watch it before the level ends.
	/// </summary>
	static void PlayEveryToy (Action<int, GameObject> watch)
	{
		Play ();
		HashSet<int> left = new HashSet<int> { 0, 1, 2, 3, 4, 5, 6, 7 };
		for (int i = 0; left.Count > 0; i++) {
			Assert.True (i < 20000, "not every toy was released");
			if (Find ("targetFailPannel") != null) {
				Engine.Click ("replayBtn");
				Engine.Run (0.1f);
				Engine.Click ("startBtn");
			}
			bool timeLeft = string.CompareOrdinal (Text ("timeText"), "00:10") > 0;
			GameObject balloon = Balloons ().Find (b => left.Contains (b.GetComponent<NormalBalloon> ().balloonType) && b.transform.position.y < 0 && Tappable (b));
			if (timeLeft && balloon != null) {
				int type = balloon.GetComponent<NormalBalloon> ().balloonType;
				left.Remove (type);
				Engine.Click (balloon.name);
				watch (type, Find (ToyNames [type] + "(Clone)"));
			}
			Engine.Run (0.1f);
		}
	}

	[Fact]
	public void SplashOpensTheMainMenuAndKeepsTheOneSoundObject ()
	{
		Engine.Boot ("splash");
		Engine.Run (0.9f);
		GameObject sound = Assert.Single (GameObject.FindGameObjectsWithTag ("Sound"));
		Assert.NotNull (sound.GetComponent<SoundController> ());
		Assert.NotNull (Find ("SplashScreen"));
		Engine.Run (0.2f);
		Assert.Null (Find ("SplashScreen"));
		Assert.NotNull (Find ("MainMenu"));
		Engine.Click ("playBtn");
		Engine.Run (0.1f);
		Assert.NotNull (Find ("GamePlay"));
		Assert.Same (sound, Assert.Single (GameObject.FindGameObjectsWithTag ("Sound")));
	}

	[Fact]
	public void MainMenuLogsPlaysMusicAndShowsTheBalloonsAfterATenthOfASecond ()
	{
		Engine.Boot ("splash");
		Engine.Run (1.02f);
		Engine.Run (0.04f);
		Assert.Contains ("analytics: MainMenu-Scene-Loaded", Printed);
		Plays ("bg", "bgAudioSource");
		Assert.Null (Find ("balloons"));
		Engine.Run (0.1f);
		Assert.NotNull (Find ("balloons"));
	}

	[Fact]
	public void PlayAsksForAnInterstitialAndLoadsGameplay ()
	{
		Menu ();
		Clear ();
		Engine.Click ("playBtn");
		Assert.Contains ("ads: interstitial asked for", Printed);
		Plays ("playBtn", "Sound");
		Assert.Contains ("scene: gameplay", Printed);
		Assert.NotNull (Find ("GamePlay"));
	}

	[Fact]
	public void RateUsLogsAndPlaysAPop ()
	{
		Menu ();
		Engine.Click ("rateBtn");
		Assert.Contains ("analytics: RateUs-Clicked", Printed);
		Assert.StartsWith ("balloonPop", Source ("Sound").clip.name);
		Assert.True (Source ("Sound").isPlaying);
	}

	[Fact]
	public void GameplayOpensOnTheStoredLevelAndBackground ()
	{
		PlayerPrefs.SetInt ("current_target", 1);
		PlayerPrefs.SetInt ("current_bg", 1);
		Menu ();
		Clear ();
		Engine.Click ("playBtn");
		Engine.Run (0.3f);
		Assert.Contains ("analytics: Gameplay-Scene-Loaded", Printed);
		Assert.Contains ("sound: bg on bgAudioSource", Printed);
		Assert.Equal ("0", Text ("scoreText"));
		Assert.Equal ("background1", Background ());
		Assert.Equal (2, PlayerPrefs.GetInt ("current_bg", 0));
		Assert.Equal ("01:00", Text ("time"));
		Assert.Equal ("15", Text ("score"));
		Assert.Equal ("playBtn", Source ("Sound").clip.name);
		Engine.Run (0.2f);
		Plays ("popupAppear", "Sound");
	}

	[Fact]
	public void StartRunsTheTimerAndSendsBalloonsUpEverySevenTenths ()
	{
		PlayerPrefs.SetInt ("current_target", 2);
		Gameplay ();
		Engine.Click ("startBtn");
		Plays ("normalClick", "Sound");
		Assert.Null (Find ("targetGamePannel"));
		Assert.Equal ("00:45", Text ("timeText"));
		Engine.Run (0.98f);
		Assert.Empty (Balloons ());
		Engine.Run (0.02f);
		Assert.Equal ("00:44", Text ("timeText"));
		GameObject first = Assert.Single (Balloons ());
		Vector3 start = first.transform.localPosition;
		Assert.Equal (-6.5f, start.y);
		Assert.Contains (start.x, new[] { -2f, 0f, 2f });
		Engine.Run (0.7f);
		Assert.Equal (2, Balloons ().Count);
		// 14 up to the end points, over 3 to 6 s at this level, and the times spread over that range
		Assert.InRange (first.transform.localPosition.y - start.y, 14 * 0.7f / 6 - 0.01f, 14 * 0.7f / 3 + 0.01f);
		List<float> durations = new List<float> ();
		for (int i = 0; i < 20; i++) {
			List<GameObject> balloons = Balloons ();
			durations.Add (balloons [balloons.Count - 1].GetComponent<TweenPosition> ().duration);
			Engine.Run (0.7f);
		}
		Assert.All (durations, d => Assert.InRange (d, 3, 6));
		Assert.Contains (durations, d => d < 5);
	}

	[Fact]
	public void PoppingScoresAndAToyBalloonReleasesItsToyAndAnExtraBalloon ()
	{
		Play ();
		GameObject balloon = Visible (b => true);
		Vector3 at = balloon.transform.position;
		Engine.Click (balloon.name);
		Assert.StartsWith ("balloonPop", Source ("Sound").clip.name);
		Assert.Equal ("1", Text ("scoreText"));
		Assert.DoesNotContain (balloon, Balloons ());
		GameObject score = Find ("score(Clone)");
		Assert.Equal ("+1", score.GetComponent<TextMesh> ().text);
		Near (at, score.transform.position);
		Near (at, Find ("smashNormal(Clone)").transform.position);
		Engine.Run (1);
		Near (at + new Vector3 (1.5f, 0.8f, 0), score.transform.position);
		Engine.Run (0.04f);
		Assert.Null (Find ("score(Clone)"));

		GameObject toyBalloon = Visible (b => b.GetComponent<NormalBalloon> ().balloonType >= 0);
		int count = Balloons ().Count;
		Engine.Click (toyBalloon.name);
		Assert.NotNull (Find (ToyNames [toyBalloon.GetComponent<NormalBalloon> ().balloonType] + "(Clone)"));
		Assert.NotNull (Find ("smash(Clone)"));
		Assert.Equal (count, Balloons ().Count);
		Assert.Equal ("2", Text ("scoreText"));
	}

	[Fact]
	public void EachToyPlaysItsOwnClipMovesAndRemovesItself ()
	{
		// By type: clip and source, a time after release, how far it has moved by then (the duck: how
		// its scale has changed), and when it is gone (0: it stays).
		var toys = new (string clip, string source, float at, float dx, float dy, float life)[] {
			("ballBounce", "toy0", 0.26f, 0.35f, 0.7f, 1.6f),
			("basketBall", "toy1", 0.1f, 0, -1, 1.3f),
			("bear", "toy2", 1, 0, 0, 0),
			("carHorn", "toy3", 0.3f, 1, 0, 1),
			("drums", "toy4", 1, 0, 0, 0),
			("duck", "toy5", 0.3f, 0, -0.3f, 0.9f),
			("helicopter", "toy6", 1.12f, -2.5f, 4.5f, 1.7f),
			("train", "toy8", 2.5f, -5, 0, 5)
		};
		PlayEveryToy ((type, toy) => {
			var expected = toys [type];
			Vector3 start = toy.transform.position + toy.transform.localScale;
			Engine.Run (expected.at);
			Near (new Vector3 (expected.dx, expected.dy, 0), toy.transform.position + toy.transform.localScale - start);
			Engine.Run (Math.Max (expected.life, 1) + 0.1f - expected.at);
			Plays (expected.clip, expected.source + "AudioSource");
			Assert.Equal (expected.life == 0, Find (toy.name) != null);
			if (type == 2) {
				string score = Text ("scoreText");
				Engine.Click (toy.name);
				Assert.Null (Find (toy.name));
				Assert.Equal (int.Parse (score) + 1, int.Parse (Text ("scoreText")));
			}
		});
	}

	[Fact]
	public void MissedBalloonMeetsTheFinishLineAndScoresNothing ()
	{
		Play ();
		Engine.Run (1);
		GameObject balloon = Assert.Single (Balloons ());
		float y = 0;
		for (int i = 0; i < 600 && Balloons ().Contains (balloon); i++) {
			y = balloon.transform.position.y;
			Engine.Run (0.02f);
		}
		Assert.DoesNotContain (balloon, Balloons ());
		Assert.InRange (y, 5, 6);
		Assert.Equal ("0", Text ("scoreText"));
	}

	[Fact]
	public void LevelClearsOnTheScoreThatReachesTheTarget ()
	{
		Play ();
		PopUntil (9);
		Assert.Null (Find ("targetClearPannel"));
		Clear ();
		PopUntil (10);
		Plays ("levelClear", "successAudioSource");
		Assert.NotNull (Find ("targetClearPannel"));
		Assert.NotNull (Find ("touchBlocker"));
		Assert.Contains ("ads: interstitial asked for", Printed);
		Assert.Contains ("analytics: Level-Clear-0", Printed);
		string time = Text ("timeText");
		List<GameObject> balloons = Balloons ();
		Engine.Run (2);
		Assert.Equal (time, Text ("timeText"));
		Assert.All (Balloons (), b => Assert.Contains (b, balloons));
	}

	[Fact]
	public void LevelFailsWhenTheTimeRunsOutBelowTheTarget ()
	{
		Play ();
		Clear ();
		Engine.Run (59);
		Assert.Null (Find ("targetFailPannel"));
		Engine.Run (1);
		Assert.Equal ("00:00", Text ("timeText"));
		Plays ("levelFail", "successAudioSource");
		Assert.NotNull (Find ("targetFailPannel"));
		Assert.NotNull (Find ("touchBlocker"));
		Assert.Contains ("ads: interstitial asked for", Printed);
		Assert.Contains ("analytics: Level-Fail-0", Printed);
	}

	[Fact]
	public void NextStoresTheNextLevelAndReloadsGameplay ()
	{
		Play ();
		PopUntil (10);
		Clear ();
		Engine.Click ("nextBtn");
		Plays ("normalClick", "Sound");
		Assert.Equal (1, PlayerPrefs.GetInt ("current_target", 0));
		Assert.Contains ("scene: gameplay", Printed);
		Engine.Run (0.1f);
		Assert.Equal ("01:00", Text ("time"));
		Assert.Equal ("15", Text ("score"));
	}

	[Fact]
	public void ReplayReloadsTheSameLevelAndHomeLoadsTheMainMenu ()
	{
		PlayerPrefs.SetInt ("current_target", 2);
		Play ();
		Engine.Run (45);
		Clear ();
		Engine.Click ("replayBtn");
		Assert.Contains ("sound: normalClick on Sound", Printed);
		Assert.Contains ("scene: gameplay", Printed);
		Engine.Run (0.1f);
		Assert.Equal ("00:45", Text ("time"));
		Assert.Equal ("20", Text ("score"));
		Engine.Click ("startBtn");
		Engine.Run (45);
		Clear ();
		Engine.Click ("homeBtn");
		Assert.Contains ("sound: normalClick on Sound", Printed);
		Assert.Contains ("scene: mainmenu", Printed);
		Assert.NotNull (Find ("MainMenu"));
	}

	[Fact]
	public void PauseFreezesThePlayAndResumeUndoesIt ()
	{
		Play ();
		Engine.Click (Visible (b => true).name);
		GameObject score = Find ("score(Clone)");
		Clear ();
		Engine.Click ("pauseBtn");
		Assert.Contains ("ads: interstitial asked for", Printed);
		Assert.NotNull (Find ("pausePanel"));
		Assert.NotNull (Find ("touchBlocker"));
		Assert.False (Source ("bgAudioSource").isPlaying);
		List<GameObject> balloons = Balloons ();
		GameObject balloon = balloons [0];
		Vector3 at = balloon.transform.position, scoreAt = score.transform.position;
		Engine.Run (0.5f);
		Assert.Equal (at, balloon.transform.position);
		Assert.Equal (scoreAt, score.transform.position);
		// the time shown when paused was written before the last decrement; it shows once more
		Engine.Run (0.6f);
		string time = Text ("timeText");
		Engine.Run (1);
		Assert.Equal (time, Text ("timeText"));
		Assert.Equal (balloons, Balloons ());

		Engine.Click ("resumeBtn");
		Assert.Null (Find ("pausePanel"));
		Assert.Null (Find ("touchBlocker"));
		Plays ("bg", "bgAudioSource");
		Engine.Run (2.1f);
		Assert.NotEqual (at, balloon.transform.position);
		Assert.NotEqual (time, Text ("timeText"));
		Assert.True (Balloons ().Count > balloons.Count);
	}

	[Fact]
	public void SoundSettingsSilenceTheMusicAndEveryEffect ()
	{
		PlayerPrefs.SetInt ("sound", 0);
		PlayerPrefs.SetInt ("music", 0);
		Menu ();
		Engine.Click ("rateBtn");
		PlayEveryToy ((type, toy) => Engine.Run (2));
		Engine.Run (60);
		Engine.Click ("replayBtn");
		Engine.Run (0.5f);
		Engine.Click ("startBtn");
		Engine.Click ("pauseBtn");
		Engine.Click ("resumeBtn");
		PopUntil (10);
		Engine.Click ("nextBtn");
		Assert.Contains ("analytics: Level-Fail-0", Printed);
		Assert.Contains ("analytics: Level-Clear-0", Printed);
		Assert.DoesNotContain ("sound:", Printed);
	}

	[Fact]
	public void TimeTextCountsDownAcrossTheMinuteAndTenSeconds ()
	{
		Play ();
		Assert.Equal ("01:00", Text ("timeText"));
		Engine.Run (1);
		Assert.Equal ("00:59", Text ("timeText"));
		Engine.Run (49);
		Assert.Equal ("00:10", Text ("timeText"));
		Engine.Run (1);
		Assert.Equal ("00:09", Text ("timeText"));
	}

	[Fact]
	public void BalloonsComeInRunsOfTwoNormalAndOneToy ()
	{
		Play ();
		Engine.Run (1);
		List<string> kinds = new List<string> ();
		for (int i = 0; i < 6; i++) {
			List<GameObject> balloons = Balloons ();
			kinds.Add (balloons [balloons.Count - 1].GetComponent<NormalBalloon> ().balloonType < 0 ? "normal" : "toy");
			Engine.Run (0.7f);
		}
		Assert.Equal (new[] { "normal", "normal", "toy", "normal", "normal", "toy" }, kinds);
	}

	[Fact]
	public void LevelAndBackgroundGoBackToTheFirstAfterTheLast ()
	{
		PlayerPrefs.SetInt ("current_target", 2);
		PlayerPrefs.SetInt ("current_bg", 2);
		Play ();
		Assert.Equal ("background2", Background ());
		Assert.Equal (0, PlayerPrefs.GetInt ("current_bg", -1));
		PopUntil (20);
		Engine.Click ("nextBtn");
		Assert.Equal (0, PlayerPrefs.GetInt ("current_target", -1));
		Engine.Run (0.1f);
		Assert.Equal ("background0", Background ());
		Assert.Equal ("01:00", Text ("time"));
		Assert.Equal ("10", Text ("score"));
	}

	[Fact]
	public void TheBlockerTakesTapsWhilePausedAndAfterTheLevelEnds ()
	{
		Play ();
		GameObject balloon = Visible (b => true);
		Engine.Click ("pauseBtn");
		Engine.Click (balloon.name);
		Assert.Contains (balloon, Balloons ());
		Engine.Click ("resumeBtn");
		Engine.Run (60);
		Assert.NotNull (Find ("targetFailPannel"));
		balloon = Visible (b => true);
		Engine.Click (balloon.name);
		Assert.Contains (balloon, Balloons ());
		Assert.Equal ("0", Text ("scoreText"));
	}
}
