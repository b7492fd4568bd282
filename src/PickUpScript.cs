using UnityEngine;
using UnityEngine.Events;


public class PickUpScript : MonoBehaviour
{
    /// <summary>
    /// the effect that targets will suffer by interacting with the script
    /// </summary>
    public PickUpEffect effect;

    ///<summary>
    ///The action that should occur on interacted
    /// </summary>
    public UnityEvent onInteract;

    /// <summary>
    /// True if the pickup should be triggered on collison.
    /// </summary>
    public bool triggerOnCollision;  

    public void ApplyEffect(GameObject target)
    {
        pApplyEffect(target);
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (triggerOnCollision)
        {
            pApplyEffect(collision.gameObject);
        }
    }

    private void pApplyEffect(GameObject target)
    {
        // Only objects tagged "Player" trigger the pickup; others pass through untouched.
        if(target.CompareTag("Player"))
        {
            // Listeners run before the effect is applied.
            onInteract.Invoke();
            // Destroy is deferred to the end of the frame, so the effect below still runs after
            // it.
            Destroy(gameObject);
            effect.Apply(target);
        }
    }
}
