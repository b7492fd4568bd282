/*
 * Kills the target through PlayerController.Die with no message and the state "Die"; targets
 * without a PlayerController are ignored.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "PickUps/KillPlayer")]
public class KillPlayerEffect : PickUpEffect
{
    public override void Apply(GameObject target)
    {
        var player = target.GetComponent<PlayerController>();
        if (player != null)
        {
            player.Die(null, "Die");
        }
    }
}
