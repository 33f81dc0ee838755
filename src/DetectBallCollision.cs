/*
 * A ball hitting this object marks the player dead, sets animator state 3 and disables the ball's
 * collider.
 */
using UnityEngine;

public class DetectBallCollision : MonoBehaviour {

	Animator anim;

	void Awake () {
		anim = gameObject.GetComponent <Animator> ();
	
	}

	void OnCollisionEnter (Collision other)
	{
		if (other.gameObject.tag == "Ball") {
			Player_Controller.isDead = true;
			anim.SetInteger ("Player", 3);
			other.gameObject.GetComponent<Collider>().enabled = false;
		}
	
	}

}
