/*
 * A snake that dies and leaves DeadVersion in its place if the current character holds a melee
 * weapon or the snake is not hostile; otherwise PlayerEffect is applied.
 */
using UnityEngine;

public class SnakeScript : MonoBehaviour
{
    [SerializeField]
    private GameObject DeadVersion;

    [SerializeField]
    private PickUpEffect PlayerEffect;

    [SerializeField]
    private bool IsHostile = true;

    // Start is called before the first frame update
    void Start()
    {

    }

    public void Interact()
    {
        var Character = CharacterManagerScript.GetCurrentCharacter().GetComponent<PlayerEquipAndInteract>();

        if ((Character.mEquipped != null && Character.HasMelee()) || IsHostile == false)
        {
            Die();
        }
        else
        {
            // The effect goes to the current character, not to whatever called Interact.
            PlayerEffect.Apply(CharacterManagerScript.GetCurrentCharacter());
        }
    }

    void Die()
    {
        Instantiate(DeadVersion, transform.position, Quaternion.identity);
        Destroy(gameObject);
    }

    // Update is called once per frame
    void Update()
    {

    }
}
