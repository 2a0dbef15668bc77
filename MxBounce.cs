/*
 * On each contact with an object named "Ball", applies an instant velocity change that pushes the
 * ball along the negated contact normal by the ball's current speed.
 */
using UnityEngine;

public class MxBounce : MonoBehaviour
{
	public void OnCollisionEnter(Collision collision)
	{
		if (collision.collider.gameObject.name == "Ball")
		{
			foreach (ContactPoint c in collision.contacts)
			{
				c.otherCollider.rigidbody.AddForce(-1 * c.normal * c.otherCollider.rigidbody.velocity.magnitude, ForceMode.VelocityChange);
			}
		}
	}
}
