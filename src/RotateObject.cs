using UnityEngine;

public class RotateObject : MonoBehaviour
{
	public Rigidbody2D myrigidybody2D;

	/// <summary>
	/// Degrees per second, reapplied every physics step so collisions cannot slow the spin for
	/// long.
	/// </summary>
	float rotationSpeed = 500;
	// Use this for initialization
	void Start()
	{
		if (myrigidybody2D == null)
		{
			myrigidybody2D = GetComponent<Rigidbody2D>();
		}
	}

	void FixedUpdate()
	{
		myrigidybody2D.angularVelocity = rotationSpeed;
	}
}
