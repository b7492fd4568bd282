/*
 * Decides who dies when a player touches this object. A Player-tagged object carrying a javelin
 * kills this one instead, with a message made of the character's name followed by killMsg. Any
 * other player dies with no message. In every case, an EnemyController on this object drops its
 * target.
 */
using UnityEngine;

public class LionDamager : MonoBehaviour
{
    public string killMsg;

    private void OnCollisionEnter2D(Collision2D collision)
    {
        GameObject obj = Utils.GetPlayer(collision);
        if (obj != null)
        {
            string message = obj.GetComponent<PlayerEquipAndInteract>().CharacterName + killMsg;


            PlayerEquipAndInteract character;
            if (obj.TryGetComponent<PlayerEquipAndInteract>(out character))
            {
                if (character.HasJavelin())
                {

                    Die(message);
                }
                else
                {
                    obj.GetComponent<PlayerController>().Die(null, "Die");
                }
            }
            else
            {
                obj.GetComponent<PlayerController>().Die(null, "Die");
            }
        }
        EnemyController enemy;
        gameObject.TryGetComponent<EnemyController>(out enemy);

        if (enemy)
            enemy.ResetTarget();
    }
    /// <summary>
    /// Kills this object through its own EnemyController, which stores the message and plays the
    /// Die trigger.
    /// </summary>
    private void Die(string message)
    {
        
        Debug.Log("Lion DIE");

        GetComponent<EnemyController>().Die(message, "Die");
        

    }
}
