/*
 * Kills a Player-tagged object on contact, with no death message. If this object has an
 * EnemyController, it then drops its current target.
 */
using UnityEngine;

public class Damager : MonoBehaviour
{
    private void OnCollisionEnter2D(Collision2D collision)
    {
        GameObject obj = Utils.GetPlayer(collision);

        if (obj != null)
        {
            obj.GetComponent<PlayerController>().Die(null, "Die");
        }

        EnemyController enemy;
        gameObject.TryGetComponent<EnemyController>(out enemy);

        if (enemy)
            enemy.ResetTarget();
    }
}
