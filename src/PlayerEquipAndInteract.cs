/*
 * Tracks which interactable and equippable objects the character overlaps, and acts on them while
 * external code holds the interact or equip key state true. Trigger callbacks fill
 * mColidedInteract and mColidedEquip. Update calls Interact on the overlapped object while the
 * interact flag is set, and swaps the held item while the equip flag is set. Each physics step
 * keeps the equipped item two units above the character until it is dropped.
 */
using UnityEngine;

public class PlayerEquipAndInteract : MonoBehaviour
{
    [SerializeField]
    public string CharacterName = "Bob";

    public InteractScript mColidedInteract;
    public EquipScript   mColidedEquip;
    public EquipScript   mEquipped;

    // Start is called before the first frame update
    void Start()
    {

    }

    public bool HasMelee()
    {
        // Both "Melee" and "Melee 2" count as melee, and HasJavelin accepts only "Melee 2", so a
        // javelin is also a melee weapon.
        if (mEquipped != null)
        {
            /// Check if it is a melee weapon
            if (mEquipped.gameObject.tag == "Melee" || mEquipped.gameObject.tag == "Melee 2")
            {
                return true;
            }
        }

        return false;
    }

    public bool HasJavelin()
    {
        if (mEquipped != null)
        {
            /// Check if it is a melee weapon
            if (mEquipped.gameObject.tag == "Melee 2")
            {
                return true;
            }
        }

        return false;
    }

    private void FixedUpdate()
    {
        if (mEquipped != null)
        {
            mEquipped.transform.position = gameObject.transform.position + new Vector3(0, 2, 0);
        }

    }

    private bool mEquip;
    private bool mInteract;

    public void SetEquipKeyState(bool Value)
    {
        mEquip = Value;
    }

    public void DropEquip()
    {
        if (mEquipped != null)
        {
            mEquipped.transform.position = gameObject.transform.position;
            mEquipped.SetDroppedState();
            mEquipped = null;
        }
    }

    public void SetInteractKeyState(bool Value)
    {
        mInteract = Value;
    }

    // Update is called once per frame
    void Update()
    {
        if(mColidedInteract != null && mInteract == true)
        {
            /// Check if input
            mColidedInteract.Interact(gameObject);
        }

        // This runs on every frame the flag stays true: the held item is dropped at the
        // character's position, then the overlapped item, which may be the same one, is equipped.
        if(mEquip == true)
        {
            if (mEquipped != null)
            {
                mEquipped.transform.position = gameObject.transform.position;
                mEquipped.SetDroppedState();
                mEquipped = null;
            }

            /// Swap the equipped one with the UI one
            if (mColidedEquip != null)
            {
                mEquipped = mColidedEquip;
                mEquipped.SetEquippedState();
            }
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        var obj = collision.gameObject;

        InteractScript interactScript = obj.GetComponent<InteractScript>();
        EquipScript equipScript = obj.GetComponent<EquipScript>();

        // The newest overlapped object replaces both slots, so an object carrying only one of the
        // two scripts clears the other slot.
        if (equipScript != null || interactScript != null)
        {
            mColidedInteract = interactScript;
            mColidedEquip = equipScript;
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        var obj = collision.gameObject;

        InteractScript interactScript = obj.GetComponent<InteractScript>();
        EquipScript equipScript = obj.GetComponent<EquipScript>();

        if (equipScript != null || interactScript != null)
        {
            // A slot is cleared only if it still points at the leaving object's script, so leaving
            // an earlier object does not forget a newer one.
            if(mColidedInteract == interactScript)
            {
                mColidedInteract = null;
            }

            if (mColidedEquip == equipScript)
            {
                mColidedEquip = null;
            }

        }
    }
}
