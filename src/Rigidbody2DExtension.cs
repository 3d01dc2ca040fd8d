using UnityEngine;

/// <summary>
///  Explosion force helpers for 2D rigidbodies.
/// </summary>
public static class Rigidbody2DExtension
{
	/// <summary>
	///  Applies a force to a rigidbody that simulates explosion effects.
	///  This is a 2D version of Rigidbody.AddExplosionForce.
	///  For your bird object:
	///  If the units are Meters,--> set a range of 0-x.
	///  If the units are Centimeters, then 300 is probably a good range.
	///  If the units are Millimeters, then 3000 is probablyagood range.!
    ///
    ///  ** set for units in METERS
	/// </summary>

    /// <summary>
    /// body.AddExplosionForce(20000, new Vector3(transform.position.x, transform.position.y - 3.0f, transform.position.z), 10);
    /// </summary>
    /// <param name="body"></param>
    /// <param name="explosionForce"></param>
    /// <param name="explosionPosition"></param>
    /// <param name="explosionRadius"></param>
	public static void AddExplosionForce(this Rigidbody2D body, float explosionForce, Vector3 explosionPosition, float explosionRadius)
	{
		// Force points away from the centre, so a body at the centre gets a zero direction and no
		// push.
		var dir = (body.transform.position - explosionPosition);
		// Falls off linearly: at half the radius the factor is 0.5; beyond the radius it goes
		// negative and pulls the body inward.
		float wearoff = 1 - (dir.magnitude / explosionRadius);
		body.AddForce(dir.normalized * explosionForce * wearoff);
	}

	/// <summary>
	/// Applies a force to a rigidbody that simulates explosion effects.
	/// This is a 2D version of Rigidbody.AddExplosionForce.
	/// This version gives force higher up.
	/// For your bird object:
	/// If the units are Meters,--> set a range of 0-x.
	/// If the units are Centimeters, then 300 is probably a good range.
	/// If the units are Millimeters, then 3000 is probablyagood range.!
	/// </summary>
	/// <param name="body"></param>
	/// <param name="explosionForce"></param>
	/// <param name="explosionPosition"></param>
	/// <param name="explosionRadius"></param>
	/// <param name="upliftModifier"></param>
    public static void AddExplosionForce(this Rigidbody2D body, float explosionForce, Vector3 explosionPosition, float explosionRadius, float upliftModifier)
	{
		var dir = (body.transform.position - explosionPosition);
		float wearoff = 1 - (dir.magnitude / explosionRadius);
		Vector3 baseForce = dir.normalized * explosionForce * wearoff;
		body.AddForce(baseForce);

		// The lift depends only on upliftModifier and radius, not on distance; e.g. modifier 2 and
		// radius 10 give 0.8 of the force upward.
		float upliftWearoff = 1 - upliftModifier / explosionRadius;
		Vector3 upliftForce = Vector2.up * explosionForce * upliftWearoff;
		body.AddForce(upliftForce);
	}
}
