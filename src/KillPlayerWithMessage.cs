using UnityEngine;

[CreateAssetMenu(menuName = "PickUps/KillPlayerWithMessage")]
public class KillPlayerWithMessage : PickUpEffect
{
    [SerializeField] private string DeathMessageFirst;
    [SerializeField] private string DeathMessage;
    [SerializeField] private string DeathState;

    public override void Apply(GameObject target)
    {
        var player = target.GetComponent<PlayerController>();
        var character = target.GetComponent<PlayerEquipAndInteract>();

        // Both components must be on the same target, otherwise nothing happens.
        if (player != null && character != null)
        {
            string Name = character.CharacterName;

            // DeathMessageFirst is a format string where {0} becomes the character name, e.g. "{0}
            // was bitten" gives "Bob was bitten"; DeathMessage is added after it.
            string FullMessage = string.Format(DeathMessageFirst, Name) + DeathMessage;

            // An unset or empty state name falls back to the default "Die" state.
            if (DeathState == null || DeathState.Length == 0)
            {
                player.Die(FullMessage, "Die");
            }
            else
            {
                player.Die(FullMessage, DeathState);
            }
        }
    }
}
