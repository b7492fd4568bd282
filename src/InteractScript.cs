/*
 * Makes an object usable. Interact applies the optional PickUpEffect to the given object and fires
 * onInteract. It then destroys this object when mDestroysAfterUse is set. GetName returns the
 * label for the interaction hint.
 */
using UnityEngine;
using UnityEngine.Events;

public class InteractScript : MonoBehaviour
{
    [SerializeField]
    private PickUpEffect mEffect;
    public UnityEvent onInteract;
    [SerializeField]
    private bool mDestroysAfterUse;

    [SerializeField]
    private string InteractionName;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    public string GetName()
    {
        return InteractionName;
    }

    public void Interact(GameObject Object)
    {
        if (mEffect)
        {
            mEffect.Apply(Object);
        }

        onInteract.Invoke();

        if (mDestroysAfterUse)
        {
            Destroy(gameObject);
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
