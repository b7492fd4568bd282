using UnityEngine;

[CreateAssetMenu(menuName = "PickUps/ColorSwap")]
public class ColorEffect : PickUpEffect
{
    public Color newColor;

    /// <summary>
    /// Colors only a SpriteRenderer on the target itself, not on its children.
    /// </summary>
    public override void Apply(GameObject target)
    {
        // Sets color of given object to sprite renderers
        if (target.TryGetComponent<SpriteRenderer>(out var renderer))
        {
            renderer.color = newColor;
        }
        
    }

}
