/*
 * Disappear destroys the game object that carries this component.
 */
using UnityEngine;

public class Disappearance : MonoBehaviour
{
    public void Disappear()
    {
        Destroy(gameObject);
    }
}
