/*
 * Small helpers. GetPlayer returns the object behind a collision or collider only when it is
 * tagged Player, and null otherwise. MultiplyX scales only the X component. Vec2 drops Z.
 */
using UnityEngine;

public static class Utils
{
    public static GameObject GetPlayer(Collision2D collision)
    {
        return GetPlayer(collision.gameObject);
    }

    public static GameObject GetPlayer(Collider2D collision)
    {
        return GetPlayer(collision.gameObject);
    }

    public static GameObject GetPlayer(GameObject obj)
    {
        if (obj.tag == "Player")
        {
            return obj;
        }
        else
        {
            return null;
        }
    }

    /// <summary>
    /// For example, MultiplyX(-1, (2,3,4)) gives (-2,3,4).
    /// </summary>
    public static Vector3 MultiplyX(float m, Vector3 v)
    {
        return new Vector3(m * v.x, v.y, v.z);
    }

    public static Vector2 Vec2(Vector3 v)
    {
        return new Vector2(v.x, v.y);
    }
}
