using UnityEngine;

// Simple inheritable scriptable object to represent changes done to the player after being picked up.

public class PickUpEffect : ScriptableObject
{
    /// <summary>
    /// Base effect does nothing; subclasses override Apply.
    /// </summary>
    public virtual void Apply(GameObject target)
    {

    }
}
