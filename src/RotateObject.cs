/*
 * Keeps the rigidbody spinning by setting its angular velocity to 500 every physics step.
 */
using UnityEngine;

public class RotateObject : MonoBehaviour
{
	public Rigidbody2D myRigidbody2D;

	float rotationSpeed = 500;
	// Use this for initialization
	void Start()
	{
		if (myRigidbody2D == null)
		{
			myRigidbody2D = GetComponent<Rigidbody2D>();
		}
	}

	void FixedUpdate()
	{
		myRigidbody2D.angularVelocity = rotationSpeed;
	}
}
