// The start: it does the Unity player's part for the scripts in src/, on the stand-in in stubs/. It builds the
// two scenes in code (blank placeholders for art), runs frames at 50 a second and turns typed lines into the
// canvas buttons, the hold buttons and keys, with one status line after each.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

public static class Game
{
	public static GameObject player;
	static readonly string[] moves = { "RightRun", "RightWalk", "LeftWalk", "LeftRun" };

	public static void Main () {
		Boot ();
		Console.WriteLine (Status ());
		string line;
		while (Application.isPlaying && (line = Console.ReadLine ()) != null) {
			Console.WriteLine (Command (line));
		}
	}

	/// <summary>A new run of the program: its statics start cleared, and the menu scene is loaded.</summary>
	public static void Boot () {
		GUIManager.instance = null;
		Player_Controller.isDead = false;
		player = null;
		Engine.Start (MenuScene, LevelScene);
		Engine.Frame ();
	}

	/// <summary>One typed command, then its frames (one, or those of wait); returns the status line.</summary>
	public static string Command (string line) {
		var gui = GUIManager.instance;
		int frames = 1;
		switch (line.Split (' ', StringSplitOptions.RemoveEmptyEntries)) {
		case ["Play"]:
			gui.PlayButton ();
			gui.TimeScale ();
			break;
		case ["Restart"]:
			gui.Restart ();
			gui.TimeScale ();
			break;
		case ["Pause"]: gui.Pause (); break;
		case ["Resume"]: gui.Resume (); break;
		case ["Menu"]: gui.Menu (); break;
		case ["Sound"]: gui.ToggleSound (); break;
		case ["Quit"]: gui.Quit (); break;
		case [var press and ("down" or "up"), var move] when moves.Contains (move):
			typeof (GUIManager).GetMethod (move + (press == "down" ? "Down" : "Up")).Invoke (gui, null);
			break;
		case ["key", var key and ("Escape" or "Delete")]:
			Input.Release (Enum.Parse<KeyCode> (key));
			break;
		case ["wait", var text] when float.TryParse (text, NumberStyles.Float, CultureInfo.InvariantCulture, out var seconds):
			frames = (int)Math.Round (seconds / Engine.frameLength);
			break;
		default:
			return "commands: Play Pause Resume Restart Menu Sound Quit, down X, up X (X: " + string.Join (" ", moves) + "), key Escape, key Delete, wait S";
		}
		for (int i = 0; i < frames && Application.isPlaying; i++) {
			Engine.Frame ();
		}
		return Status ();
	}

	public static string Status () {
		var gui = GUIManager.instance;
		var panel = new[] { gui.MenuPanel, gui.HUDPanel, gui.PausePanel, gui.FailedPanel }.FirstOrDefault (p => p.activeSelf);
		object x = "-", anim = "-", speed = "-";
		if (player != null) {
			x = player.transform.position.x;
			anim = player.GetComponent<Animator> ().GetInteger ("Player");
			speed = Upgrade.instance.forwardSpeed;
		}
		var status = string.Format (CultureInfo.InvariantCulture, "panel={0} score={1} best={2} run={3} sound={4} time={5} x={6:0.00} anim={7} balls={8} speed={9} level={10}",
			panel?.name, gui.ScoreText.text, gui.highestScore.text, gui.levelScore.text, gui.source.mute ? "off" : "on", Time.timeScale,
			x, anim, Engine.objects.Count (o => o.tag == "Ball"), speed, gui.levelNumber);
		return gui.levelText.gameObject.activeSelf ? status + " notice=" + gui.levelText.text : status;
	}

	static GameObject Make (string name, float x = 0, float z = 0, GameObject parent = null) {
		var o = new GameObject (name);
		o.transform.position = new Vector3 (x, 0, z);
		o.transform.parent = parent?.transform;
		return o;
	}

	static void Box (GameObject o, float width, float depth, bool isTrigger = false) {
		var box = o.AddComponent<Collider> ();
		box.size = new Vector3 (width, 1, depth);
		box.isTrigger = isTrigger;
	}

	static Text Label (string name, GameObject parent) {
		var label = Make (name, parent: parent).AddComponent<Text> ();
		label.text = "0";
		return label;
	}

	// Scene 0: the canvas, kept across loads by GUIManager, with only the menu panel shown.
	static void MenuScene () {
		var canvas = Make ("Canvas");
		var gui = canvas.AddComponent<GUIManager> ();
		gui.HUDPanel = Make ("HUD", parent: canvas);
		gui.PausePanel = Make ("Pause", parent: canvas);
		gui.MenuPanel = Make ("Menu", parent: canvas);
		gui.FailedPanel = Make ("Failed", parent: canvas);
		gui.HUDPanel.SetActive (false);
		gui.PausePanel.SetActive (false);
		gui.FailedPanel.SetActive (false);
		gui.soundButton = Make ("Sound", parent: canvas).AddComponent<Button> ();
		gui.soundButton.image = gui.soundButton.gameObject.AddComponent<Image> ();
		gui.soundOnSprite = new Sprite ();
		gui.soundOffSprite = new Sprite ();
		gui.ScoreText = Label ("ScoreText", canvas);
		gui.highestScore = Label ("highestScore", gui.FailedPanel);
		gui.levelScore = Label ("levelScore", gui.FailedPanel);
		gui.levelText = Label ("levelText", canvas);
		gui.levelText.gameObject.SetActive (false);
		gui.source = canvas.AddComponent<AudioSource> ();
	}

	// Scene 1: the player at the origin, the enemies 10 ahead throwing from 9 ahead, the Destroyer 2 behind.
	static void LevelScene () {
		var upgrade = Make ("Upgrade").AddComponent<Upgrade> ();
		upgrade.ground = new Material ();
		upgrade.platform = new Material ();
		upgrade.colors = new[] { new Color (1, 0, 0), new Color (1, 1, 0), new Color (1, 0, 1), new Color (0, 1, 1) };
		player = Make ("Player");
		player.tag = "LookAtPoint";
		var controller = player.AddComponent<Player_Controller> ();
		controller.anim = player.AddComponent<Animator> ();
		controller.right = Make ("Right", 10000);
		controller.left = Make ("Left", -10000);
		player.AddComponent<DetectBallCollision> ();
		Box (player, 1, 1);
		var ball = Make ("Ball");
		ball.tag = "Ball";
		ball.AddComponent<MoveForward> ();
		Box (ball, 0.5f, 0.5f);
		// The prefab is only there to be copied.
		Engine.objects.Remove (ball);
		var destroyer = Make ("Destroyer", 0, -2);
		destroyer.AddComponent<Destroyer> ();
		Box (destroyer, 1000, 1, true);
		Enemy<Enemy_Controller> (-4, ball);
		Enemy<Enemy_Controller_2> (4, ball);
	}

	static void Enemy<T> (float x, GameObject ball) where T : MonoBehaviour, new () {
		var enemy = Make ("Enemy", x, 10);
		enemy.AddComponent<NavMeshAgent> ();
		enemy.AddComponent<Animator> ();
		dynamic controller = enemy.AddComponent<T> ();
		controller.player = player;
		controller.location = new[] { Make ("Point", x, 10).transform, Make ("Point", x - 1.5f, 11).transform, Make ("Point", x + 1.5f, 11).transform };
		controller.ballPoint = Make ("BallPoint", x, 9, enemy);
		controller.ballParent = controller.ballPoint;
		controller.ballPrefeb = ball;
		controller.invokeTime = 0.5f;
	}
}
