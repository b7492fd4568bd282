/*
 * Sways grass in the wind each frame. The wind vector is projected onto a fixed direction set from
 * rotation_side. The result is squashed through tanh and scaled by rotation_up_limits. The
 * resulting tilt about X is applied on top of the world matrix captured in Start.
 */
using UnityEngine;

public class Grass : MonoBehaviour
{
    public float rotation_up;
    public float rotation_side;

    public float rotation_up_limits;
    public float shear_angle_limits;
    Matrix4x4 default_transform;

    Vector2 normal;

    // Start is called before the first frame update
    void Start()
    {
        default_transform = transform.localToWorldMatrix;

        // Mathf.Sin and Mathf.Cos take radians, so rotation_side is an angle in radians and this
        // gives a unit direction.
        normal = new Vector2(Mathf.Sin(rotation_side), Mathf.Cos(rotation_side)).normalized;
    }

    // Update is called once per frame
    void Update()
    {
        Vector2 wind_direction = Wind.Direction(transform);
        float magnitude = wind_direction.magnitude;

        float dot = Vector2.Dot(wind_direction.normalized, normal);

        // Tanh keeps its result in -1..1, so angle stays within rotation_up ± rotation_up_limits.
        // With no wind the magnitude is 0 and angle equals rotation_up.
        float angle = (float)System.Math.Tanh(dot * magnitude) * rotation_up_limits + rotation_up;

        Matrix4x4 model = Matrix4x4.identity;
        // The stored matrix is applied first, then the tilt about X through the origin, then a +20
        // Z shift. Rebuilding from the Start matrix each frame keeps tilts from adding up.
        model *= Matrix4x4.Translate(new Vector3(0, 0, 20));
        model *= Matrix4x4.Rotate(Quaternion.Euler(angle, 0f, 0f));
        model *= default_transform;

        // Column 3 of the matrix holds its translation.
        transform.position = new Vector3(model[0, 3], model[1, 3], model[2, 3]);
        transform.rotation = model.rotation;
        transform.localScale = model.lossyScale;
    }
}
