/*
 * Each frame, moves this object from the accelerometer. The x tilt sets x and the z tilt sets y,
 * each limited to ±0.1.
 */
using UnityEngine;

public class YPAccelerometerInput : MonoBehaviour {

	private float lastMoveX = 0.0f;
	private float lastMoveZ = 0.0f;

	private float acceleratorMaxX = 1.0f;
	private float UnityMaxX = 0.1f;
	
	private float acceleratorMaxY = 1.0f;
	private float UnityMaxY = 0.1f;



	void Start () {

	}

	void Update () {

		float moveX = getProperAxisValue (Input.acceleration.x, UnityMaxX, acceleratorMaxX);
		float moveZ = getProperAxisValue (Input.acceleration.z, UnityMaxY, acceleratorMaxY);

		this.transform.SetX(moveX);

		this.transform.SetY(moveZ);

		lastMoveX = moveX;
		lastMoveZ = moveZ;

	}
	
	/// <summary>
	/// Clamps the absolute input to max and scales it so that max maps to UMx, then restores the
	/// sign. For example, -1.5 clamps to 1.0, scales to 0.1 and returns -0.1.
	/// </summary>
	private float getProperAxisValue(float inputValue, float UMx, float max){
		float moveAmount = 0.0f;
		float inputValueAbs = System.Math.Abs (inputValue);
		if (inputValueAbs > max) {
			inputValueAbs = max;
		}
		moveAmount = inputValueAbs * (UMx / max);
		if (inputValue < 0) {
			moveAmount = moveAmount * (-1);
		}

		return moveAmount;
		
	}
	
	
}
