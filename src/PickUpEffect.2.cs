using UnityEngine;

/// <summary>
/// Shared effect asset; one instance may be applied to many targets, so Apply should not keep
/// per-target state.
/// </summary>
public abstract class PickUpEffect : ScriptableObject
{
    public abstract void Apply(GameObject target);
}
