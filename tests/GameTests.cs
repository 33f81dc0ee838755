using System.Linq;
using UnityEngine;
using Xunit;

// One class, so the tests run one at a time: the scripts share static state. Each starts a fresh program
// with cleared prefs and drives it with the start's own commands.
public class GameTests
{
	public GameTests () {
		PlayerPrefs.DeleteAll ();
		Game.Boot ();
	}

	static void Run (params string[] lines) {
		foreach (var line in lines) {
			Game.Command (line);
		}
	}

	static string Shown (string key) {
		var status = " " + Game.Status ();
		var value = status.Substring (status.IndexOf (" " + key + "=") + key.Length + 2);
		return key == "notice" ? value : value.Split (' ') [0];
	}

	static GameObject[] Balls () {
		return Engine.objects.Where (o => o.tag == "Ball").ToArray ();
	}

	// Dodges the first two balls, then stands still until the next one hits: a run of 2.
	static void DodgeTwiceThenDie () {
		Run ("Play", "wait 0.6", "down RightRun", "wait 0.5", "up RightRun", "wait 1.5");
		Assert.Equal ("2", Shown ("score"));
		Run ("wait 1.2");
	}

	[Fact]
	public void StartShowsTheFrozenMenuWithTheSavedBestAndSound () {
		Assert.Equal ("0", Shown ("score"));
		PlayerPrefs.SetInt ("HighestScore", 4);
		PlayerPrefs.SetInt ("Sound", 0);
		Game.Boot ();
		Assert.Equal (("Menu", "4", "off", "0"), (Shown ("panel"), Shown ("score"), Shown ("sound"), Shown ("time")));
	}

	[Fact]
	public void PlayLoadsTheLevelAndRunsTime () {
		Run ("Play");
		Assert.Equal (("HUD", "1", "0.00", "7"), (Shown ("panel"), Shown ("time"), Shown ("x"), Shown ("speed")));
	}

	[Fact]
	public void HoldButtonsWalkAndRunThePlayer () {
		Run ("Play");
		foreach (var (move, x, anim) in new[] { ("RightRun", 1.1, "2"), ("RightWalk", 1.54, "1"), ("LeftRun", 0.44, "2"), ("LeftWalk", 0, "1") }) {
			Run ("down " + move, "wait 0.2");
			Assert.Equal ((x, anim), (double.Parse (Shown ("x"), System.Globalization.CultureInfo.InvariantCulture), Shown ("anim")));
			Run ("up " + move);
			Assert.Equal ("0", Shown ("anim"));
		}
	}

	[Fact]
	public void EnemiesThrowHeldBallsAtThePlayerAndWalkOn () {
		Run ("Play", "wait 0.1");
		var first = Balls ();
		Assert.Equal (2, first.Length);
		Assert.All (first, b => Assert.NotNull (b.transform.parent));
		Run ("wait 0.9");
		Assert.All (first, b => Assert.Null (b.transform.parent));
		Assert.All (first, b => Assert.InRange (Vector3.Distance (b.transform.position, Game.player.transform.position), 6, 6.8));
		Run ("down RightRun", "wait 1.5");
		Assert.InRange (Balls ().Except (first).Count (), 2, 4);
	}

	[Fact]
	public void DodgedBallScoresAndIsGone () {
		Run ("Play", "wait 0.1");
		var first = Balls ();
		Run ("wait 0.5", "down RightRun", "wait 0.5", "up RightRun", "wait 1.5");
		Assert.Equal ("2", Shown ("score"));
		Assert.Empty (Balls ().Intersect (first));
	}

	[Fact]
	public void HitStopsThePlayerAndShowsTheFailedPanel () {
		DodgeTwiceThenDie ();
		Assert.Equal ("3", Shown ("anim"));
		Run ("down LeftRun", "wait 0.3");
		Assert.Equal (("2.60", "HUD"), (Shown ("x"), Shown ("panel")));
		Run ("wait 6");
		Assert.Equal (("Failed", "2", "2", "0"), (Shown ("panel"), Shown ("run"), Shown ("best"), Shown ("time")));
		Assert.Equal (2, PlayerPrefs.GetInt ("HighestScore"));
	}

	[Theory]
	[InlineData (12, "15")]
	[InlineData (20, "20")]
	public void FailedRunSavesOnlyAHigherBest (int best, string saved) {
		PlayerPrefs.SetInt ("HighestScore", best);
		Run ("Play");
		GUIManager.instance.score = 15;
		Run ("wait 12");
		Assert.Equal ((saved, "15"), (Shown ("best"), Shown ("run")));
		Assert.Equal (saved, PlayerPrefs.GetInt ("HighestScore").ToString ());
	}

	[Fact]
	public void FailedPanelComesOncePerDeath () {
		Run ("Play");
		GUIManager.instance.score = 3;
		Run ("wait 12");
		GUIManager.instance.ShowFailedPanel ();
		Assert.Equal (("0", "3"), (Shown ("time"), Shown ("run")));
		Assert.Equal (3, PlayerPrefs.GetInt ("Score"));
	}

	[Fact]
	public void HitBallIsSwitchedOffAndDoesNotScore () {
		Run ("Play", "wait 0.1");
		var first = Balls ();
		Run ("wait 2.9");
		Assert.All (first, b => Assert.False (b.GetComponent<Collider> ().enabled));
		Assert.Equal (("3", "0"), (Shown ("anim"), Shown ("score")));
		Assert.Equal (first, Balls ().Intersect (first));
	}

	[Fact]
	public void EveryThirtySecondsBallsSpeedUpAndTheLevelChanges () {
		Run ("Play", "down RightRun", "wait 30.1");
		Assert.Equal (("7.5", "2", "Level Updated: 2"), (Shown ("speed"), Shown ("level"), Shown ("notice")));
		Assert.Contains (Upgrade.instance.ground.color, Upgrade.instance.colors);
		Run ("wait 3");
		Assert.DoesNotContain ("notice", Game.Status ());
	}

	[Fact]
	public void SpeedStopsAtTen () {
		Run ("Play", "down RightRun");
		Upgrade.instance.forwardSpeed = 9.8f;
		Run ("wait 30.1");
		Assert.Equal ("10", Shown ("speed"));
	}

	[Fact]
	public void EscapePausesOnlyFromTheHudAndResumeGoesOn () {
		Run ("Play", "key Escape");
		Assert.Equal (("Pause", "0"), (Shown ("panel"), Shown ("time")));
		Run ("key Escape");
		Assert.Equal (("Pause", "0"), (Shown ("panel"), Shown ("time")));
		Run ("Resume");
		Assert.Equal (("HUD", "1"), (Shown ("panel"), Shown ("time")));
		Run ("Pause");
		Assert.Equal (("Pause", "0"), (Shown ("panel"), Shown ("time")));
	}

	[Fact]
	public void RestartFromPauseOrFailedStartsANewLevel () {
		Run ("Play", "down RightRun", "wait 30.1", "up RightRun", "Pause", "Restart");
		Assert.Equal (("HUD", "0", "7", "1", "1", "0.00"), (Shown ("panel"), Shown ("score"), Shown ("speed"), Shown ("level"), Shown ("time"), Shown ("x")));
		Run ("wait 12", "Restart");
		Assert.Equal (("HUD", "0", "1", "0"), (Shown ("panel"), Shown ("score"), Shown ("time"), Shown ("anim")));
	}

	[Fact]
	public void MenuFromPauseOrFailedShowsTheBest () {
		PlayerPrefs.SetInt ("HighestScore", 9);
		Run ("Play");
		GUIManager.instance.score = 5;
		GUIManager.instance.levelNumber = 2;
		Run ("Pause", "Menu");
		Assert.Equal (("Menu", "9"), (Shown ("panel"), Shown ("score")));
		Run ("Play");
		Assert.Equal (("0", "1"), (Shown ("score"), Shown ("level")));
		Run ("wait 12", "Menu");
		Assert.Equal (("Menu", "9"), (Shown ("panel"), Shown ("score")));
	}

	[Fact]
	public void SoundTogglesMuteSpriteAndSetting () {
		Run ("Sound");
		Assert.Equal (("off", 0), (Shown ("sound"), PlayerPrefs.GetInt ("Sound")));
		Assert.Same (GUIManager.instance.soundOffSprite, GUIManager.instance.soundButton.image.sprite);
		Run ("Sound");
		Assert.Equal (("on", 1), (Shown ("sound"), PlayerPrefs.GetInt ("Sound")));
		Assert.Same (GUIManager.instance.soundOnSprite, GUIManager.instance.soundButton.image.sprite);
	}

	[Fact]
	public void DeleteClearsTheSavedBest () {
		PlayerPrefs.SetInt ("HighestScore", 7);
		Game.Boot ();
		Run ("key Delete");
		Assert.Equal ("0", Shown ("score"));
		Assert.False (PlayerPrefs.HasKey ("HighestScore"));
	}

	[Fact]
	public void QuitEndsAndTheNextStartKeepsBestAndSound () {
		Run ("Sound", "Play");
		GUIManager.instance.score = 4;
		Run ("wait 12", "Quit");
		Assert.False (Application.isPlaying);
		Game.Boot ();
		Assert.Equal (("4", "off"), (Shown ("score"), Shown ("sound")));
	}
}
