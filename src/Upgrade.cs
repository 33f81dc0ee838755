/*
 * Holds the ball speed read by MoveForward and, every 30 seconds after Start, raises it by 0.5 up
 * to 10, recolours the ground and platform from colors, and shows the new level number for 3
 * seconds.
 */
using UnityEngine;

public class Upgrade : MonoBehaviour 
{
	public static Upgrade instance;

	public float forwardSpeed = 7f;
	public Material ground;
	public Material platform;
	public Color[] colors;

	void Awake () 
	{
		instance = this;
	}

	void Start () 
	{
		ground.color = Color.green;
		platform.color = Color.blue;
		InvokeRepeating ("SpeedIncreaser", 30, 30);
	}

	void SpeedIncreaser ()
	{
		forwardSpeed += 0.5f;
		// From 7, six steps reach 10 exactly; later steps would give 10.5 and are clamped back.
		if (forwardSpeed > 10) 
		{
			forwardSpeed = 10;
		}
		ground.color = colors [Random.Range (0, colors.Length)];
		platform.color = colors [Random.Range (0, colors.Length)];
		GUIManager.instance.levelNumber++;
		GUIManager.instance.levelText.gameObject.SetActive (true);
		GUIManager.instance.levelText.text = "Level Updated: " + GUIManager.instance.levelNumber;
		Invoke ("DisableText", 3);
	}

	void DisableText () 
	{
		GUIManager.instance.levelText.text = string.Empty;
		GUIManager.instance.levelText.gameObject.SetActive (false);
	}
}
