/*
 * Spins its object about its local Z axis by speed degrees per second, scaled by frame time.
 */
using UnityEngine;


public class CRotate : MonoBehaviour {
	
	public float speed ;

	void Update () {
		transform.Rotate (Vector3.forward * Time.deltaTime * speed);
	}
}
