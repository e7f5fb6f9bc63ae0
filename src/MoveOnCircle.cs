/*
 * Each frame advances currentAngle by speed radians per second and places the object on a circle
 * of radius around center, with z set to 0.
 */
using UnityEngine;

public class MoveOnCircle : MonoBehaviour {
	public Transform center;
	public float radius = 1f, speed = 1f;

	public float currentAngle = 0;

	void Update () {

		currentAngle += Time.deltaTime * speed;

		transform.position = new Vector3 (center.position.x + Mathf.Cos (currentAngle) * radius , center.position.y + Mathf.Sin(currentAngle) * radius);
	}
}
