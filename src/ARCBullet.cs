using UnityEngine;

/// <summary>
/// Bullet whose hits are judged by angles from where it is.
/// </summary>
public class ARCBullet : Bullet
{
	/// <summary>
	/// The bullet's current position.
	/// </summary>
	public Vector3 ObjectPos()
	{
		return gameObject.transform.position;
	}
}
