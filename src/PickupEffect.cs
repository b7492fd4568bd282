using UnityEngine;

// Simple inheritable scriptable object to represent changes done to the player after being picked up.

/// <summary>
/// Shared effect asset; one instance may be applied to many targets, so Apply should not keep
/// per-target state.
/// </summary>
public class PickUpEffect : ScriptableObject
{
    /// <summary>
    /// Base effect does nothing; subclasses override Apply.
    /// </summary>
    public virtual void Apply(GameObject target)
    {

    }
}
