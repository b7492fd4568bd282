/*
 * Pickup effect that builds a death message from the character's name and passes it to
 * PlayerController.Poison.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "PickUps/PoisonPlayerWithMessage")]
public class PoisonPlayerWithMessage : PickUpEffect
{
    [SerializeField] private string DeathMessageFirst;
    [SerializeField] private string DeathMessage;

    public override void Apply(GameObject target)
    {
        var player = target.GetComponent<PlayerController>();
        var character = target.GetComponent<PlayerEquipAndInteract>();

        // Both components are needed, because the name comes from PlayerEquipAndInteract and the
        // poisoning from PlayerController; targets missing either one are ignored.
        if (player != null && character != null)
        {
            string Name = character.CharacterName;

            // {0} in DeathMessageFirst is replaced by the character name; DeathMessage follows it.
            string FullMessage = string.Format(DeathMessageFirst, Name) + DeathMessage;

            player.Poison(FullMessage);
        }
    }
}
