/*
 * Wind that depends only on time; the position is ignored. Both parts follow the sine of real
 * seconds since startup, with X at twice the strength of Y.
 */
using UnityEngine;

public static class Wind
{
    public static Vector2 Direction(Vector2 pos)
    {
        return new Vector2(2f*Mathf.Sin(Time.realtimeSinceStartup), Mathf.Sin(Time.realtimeSinceStartup));
    }

    public static Vector2 Direction(Transform t)
    {
        return Direction(t.position);
    }
}
