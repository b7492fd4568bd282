/*
 * Steers a Rigidbody2D toward a wanted velocity. Init caches the body and must run before Move.
 * Move scales the requested direction to walk or sprint speed. It then pushes the body by the
 * velocity error times acceleration.
 */
using Cinemachine;
using UnityEngine;

public class MovingObjectController : MonoBehaviour
{
    public float walk_speed;
    public float sprint_speed;
    public float acceleration;
    protected Rigidbody2D rb;

    virtual protected void Init()
    {
        rb = GetComponent<Rigidbody2D>();
    }

    protected void Move(bool sprinting, Vector2 desired_velocity)
    {
        float desired_speed = sprinting ? sprint_speed : walk_speed;
        desired_velocity = desired_velocity.normalized * desired_speed;

        Vector2 difference = desired_velocity - rb.velocity;

        // With no input and a speed below √0.1 ≈ 0.32, the velocity is set to zero so the body
        // stops instead of creeping.
        if (desired_velocity.sqrMagnitude == 0 && rb.velocity.sqrMagnitude < 0.1)
        {
            rb.velocity = new Vector2();
            return;
        }
        rb.AddForce(difference * acceleration, ForceMode2D.Force);
    }
}
