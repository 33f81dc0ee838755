/*
 * Steers a ball: while it has a parent it faces the "LookAtPoint" object, and once detached it
 * travels forward at the speed Upgrade held at its Start.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MoveForward : MonoBehaviour 
{
	public float forwardSpeed = 7f;
	GameObject player;
	
	void Awake () 
	{
		player = GameObject.FindGameObjectWithTag ("LookAtPoint");
	}
	
	void Start () 
	{
		forwardSpeed = Upgrade.instance.forwardSpeed;
	}

	void Update () 
	{
		if (transform.parent == null) 
		{
			transform.Translate (Vector3.forward * Time.deltaTime * forwardSpeed);
		} 
		else 
		{
			transform.LookAt (player.transform);
		}
	}
}
