/*
 * On contact with a Player-tagged object, kills it with the message and animation state "Drown".
 * It also spawns water_snake as a child placed by its local transform.
 */
using Cinemachine;
using UnityEngine;

public class Drown : MonoBehaviour
{
    public GameObject water_snake;

    private void OnCollisionEnter2D(Collision2D collision)
    {
        GameObject obj = Utils.GetPlayer(collision);

        if (obj)
        {
            obj.GetComponent<PlayerController>().Die("Drown", "Drown");
            Instantiate(water_snake, obj.transform, false);
        }
    }
}
