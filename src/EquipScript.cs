using UnityEngine;

public class EquipScript : MonoBehaviour
{
    [SerializeField]
    private Sprite mEquipped;
    private Sprite mDropped;
    [SerializeField]
    private string EquipName;
    private AudioSource audioSource;

    // Start is called before the first frame update
    void Start()
    {
        // dropped state is the current sprite; if equipped state is not specified, it is the same as the dropped one
        mDropped = gameObject.GetComponent<SpriteRenderer>().sprite;
        // Items without a separate equipped sprite keep their ground look when held.
        if (mEquipped == null)
        {
            mEquipped = mDropped;
        }
        audioSource = GetComponent<AudioSource>();
    }

    public void SetEquippedState()
    {
        // Reassignment of this entity's sprite, collider and other things to make it look included in equipping player.
        SpriteRenderer spriteRenderer = gameObject.GetComponent<SpriteRenderer>();
        if (spriteRenderer != null)
        {
            spriteRenderer.sprite = mEquipped;
            // Held items are drawn at 70% opacity.
            spriteRenderer.color = new Color(1, 1, 1, 0.7f);
        }
        // Collider is turned off while carried so it no longer blocks or triggers pickups.
        gameObject.GetComponent<BoxCollider2D>().enabled = false;

        if (audioSource)
        {
            audioSource.Play();
        }



    }

    public void SetDroppedState()
    {
        // Reassignment of this entity's sprite, collider and other things to make it look correct for floating around world
        SpriteRenderer spriteRenderer = gameObject.GetComponent<SpriteRenderer>();
        if (spriteRenderer != null)
        {
            spriteRenderer.sprite = mDropped;
            spriteRenderer.color = new Color(1, 1, 1, 1f);
        }
        // Assumes a BoxCollider2D is present; GetComponent would return null otherwise.
        gameObject.GetComponent<BoxCollider2D>().enabled = true;
    }

    public string GetName()
    {
        return EquipName;
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
