/*
 * Moves the player each frame from GUIManager's static direction flags, checked as run-right,
 * walk-right, walk-left, then run-left, so only the first set flag applies. A moving branch faces
 * the right or left marker, sets animator integer "Player" to 2 for running or 1 for walking, and
 * translates forward scaled by frame time. With no flag set, state 0 is idle. While isDead is set
 * nothing changes, so death state 3 stays.
 */
using UnityEngine;

public class Player_Controller : MonoBehaviour {

	public float walkSpeed = 2;
	public float runSpeed = 5;
	/// <summary>
	/// Static so balls and enemies can read it without a reference; GUIManager's Restart and Menu
	/// reset it to false.
	/// </summary>
	public static bool isDead;
	public Animator anim;
	public GameObject right;
	public GameObject left;
	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
        if (GUIManager.rightRun)
        {
            if (!isDead)
            {
                anim.SetInteger("Player", 2);
                transform.LookAt(right.transform.position);
                // Moving along local forward after LookAt heads toward the marker; at runSpeed 5
                // and a 0.02-second frame that is 0.1 units.
                transform.Translate(Vector3.forward * Time.deltaTime * runSpeed);
            }
        }
        else if (GUIManager.rightWalk)
        {
            if (!isDead)
            {
                anim.SetInteger("Player", 1);
                transform.LookAt(right.transform.position);
                transform.Translate(Vector3.forward * Time.deltaTime * walkSpeed);
            }
        }
        else if (GUIManager.leftWalk)
        {
            if (!isDead)
            {
                anim.SetInteger("Player", 1);
                transform.LookAt(left.transform.position);
                transform.Translate(Vector3.forward * Time.deltaTime * walkSpeed);
            }
        }
        else if (GUIManager.leftRun)
        {
            if (!isDead)
            {
                anim.SetInteger("Player", 2);
                transform.LookAt(left.transform.position);
                transform.Translate(Vector3.forward * Time.deltaTime * runSpeed);
            }
        }
        else
        {
            if (!isDead)
            {
                anim.SetInteger("Player", 0);
            }
        }
    }
}
