using UnityEngine;

public static class Utils
{
    /// <summary>
    /// Returns the object only if tagged exactly "Player", otherwise null.
    /// </summary>
    public static GameObject GetPlayer(Collision2D collision)
    {
        // Extract the GameObject from the Collision2D object
        GameObject collidedObject = collision.gameObject;

        // Now you can directly access the GameObject and its properties
        return GetPlayer(collidedObject);
    }

    public static GameObject GetPlayer(Collider2D collision)
    {
        // Extract the GameObject from the Collider2D object
        GameObject collidedObject = collision.gameObject;

        // Now you can directly access the GameObject and its properties
        return GetPlayer(collidedObject);
    }

    public static GameObject GetPlayer(GameObject obj)
    {
        // Now you can directly access the GameObject and its properties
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
    /// Scales only X, used to mirror sprites and text.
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
