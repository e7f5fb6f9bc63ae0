/*
 * Each physics step moves the Rigidbody2D to target's position; while target is null it stays put.
 */
using UnityEngine;

public class Rb2DFollowTarget : MonoBehaviour {
	public Transform target;
	private Rigidbody2D rb;
	
	void Start () {
		rb = GetComponent<Rigidbody2D>();
	}
	
	void FixedUpdate () {
		if (target != null) {
			rb.MovePosition(target.position);
		}
	}
}
