/*
 * Walks a NavMesh agent between waypoints and throws a ball at the player on each arrival. Update
 * treats a complete path with zero distance left as arrival, calls Attack once, and schedules
 * MoveToNextPoint 1.23 seconds later, which picks a random waypoint and clears isAttack. If the
 * player dies while the enemy is away from a stop, it halts and the failed panel is scheduled.
 */
using UnityEngine;
using UnityEngine.AI;

public class Enemy_Controller_2 : MonoBehaviour {
	
	public GameObject player;
	public Transform[] location;
	public GameObject ball;
	public GameObject ballPoint;
	public GameObject ballParent;
	public GameObject ballPrefeb;
	public bool isAttack;
	public float invokeTime;
	float dist;
	int index;
	NavMeshAgent agent;
	Animator anim;

	void Awake () {
		agent = gameObject.GetComponent <NavMeshAgent> ();
		anim = gameObject.GetComponent <Animator> ();
		agent.SetDestination (location [index].position);
		dist = agent.remainingDistance;
		anim.SetInteger ("Enemy", 2);
	}
	
	// Update is called once per frame
	void Update () {
		// isAttack is cleared only by MoveToNextPoint, so each stop produces a single throw.
		if (dist != Mathf.Infinity && agent.pathStatus == NavMeshPathStatus.PathComplete && agent.remainingDistance == 0) {
			agent.isStopped = true;
			if (!isAttack) {
				Attack ();
				Invoke ("MoveToNextPoint", 1.23f);
				isAttack = true;
			}
		} else if (Player_Controller.isDead) {
			agent.isStopped = true;
			Invoke ("Failed", 2);
		}
	}

	public void MoveToNextPoint () {
		index = Random.Range (0, location.Length);
		transform.LookAt (location [index].transform);
		agent.SetDestination (location [index].position);
		anim.SetInteger ("Enemy", 2);
		agent.isStopped = false;
		isAttack = false;
	
	}

	public void Attack () {
		transform.LookAt (player.transform);
		anim.SetInteger ("Enemy", 1);
		// Parented to ballParent, the ball keeps facing the player in MoveForward until NullParent
		// detaches it after invokeTime and it travels.
		ball = Instantiate (ballPrefeb, ballPoint.transform.position, ballPoint.transform.rotation, ballParent.transform);
		Destroy (ball, 7);
		Invoke ("NullParent", invokeTime);
	}

	void NullParent () {
		ball.transform.parent = null;
	}
	void Failed () {
		GUIManager.instance.ShowFailedPanel ();
	}
}
