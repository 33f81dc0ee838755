using UnityEngine;

/// <summary>
/// Any object tagged "Ball" that reaches this trigger counts as a dodged ball, so it adds one point
/// while the player is alive and is removed.
/// </summary>
public class Destroyer : MonoBehaviour {

	
	void Start () {
		
	}
	
	
	void Update () {
		
	}

	void OnTriggerEnter(Collider other) 
	{
		if (other.gameObject.tag == "Ball") 
		{
			if (!Player_Controller.isDead)
				GUIManager.instance.score++;
			Destroy (other.gameObject);
		}
	}
}
