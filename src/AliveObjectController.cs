/*
 * Adds life, death and animation to a moving body. Init caches the Animator and the starting
 * scale. Animate picks an Idle, Walk or Sprint trigger from the wanted velocity and flips the
 * sprite along X to face the movement. Die ends life: it drops any carried equipment, turns off
 * the collider and this component, stops the body and keeps a message that GetDeathMessage
 * returns. Once alive is false, SetState and Animate no longer change the animation.
 */
using System.Collections;
using UnityEngine;

public class AliveObjectController : MovingObjectController
{
    private bool alive;
    private Animator animator;
    private string mDeathMessage;

    public enum SpriteOrientation
    {
        LEFT,
        RIGHT,
    }

    public SpriteOrientation sprite_orientation;
    private Vector3 default_scale;

    override protected void Init()
    {

        alive = true;
        animator = GetComponent<Animator>();
        base.Init();
        // Taken after base.Init so later flips multiply this stored scale rather than the current
        // one, and repeated flips never add up.
        default_scale = transform.localScale;
    }

    private void SetState(string new_state)
    {
        // No trigger is fired while layer 0 is blending, or when the current state already
        // matches. For example, new_state "Walk" is compared with the state named "PlayerWalk", so
        // the trigger is not refired every frame.
        if (!animator.IsInTransition(0)) {
            if (!animator.GetCurrentAnimatorStateInfo(0).IsName("Player"+new_state) && alive)
            {
                RunAnimation(new_state);
            }
        }
    }

    public void RunAnimation(string trigger)
    {
        animator.SetTrigger(trigger);
    }

    public bool IsAlive()
    {
        return alive;
    }

    public string GetDeathMessage()
    {
        return mDeathMessage;
    }

    private IEnumerator PoisonCoroutine()
    {
        yield return new WaitForSeconds(2f);
    }

    public void Poison(string Message)
    {
        StartCoroutine(PoisonCoroutine());

        Die(Message, "Die");
    }

    /// <summary>
    /// A null State stores the message and stops the body without firing any trigger. RunAnimation
    /// is called directly because SetState would refuse to run once alive is false.
    /// </summary>
    public void Die(string Message = null, string State = "Die")
    {
        PlayerEquipAndInteract cont = gameObject.GetComponent<PlayerEquipAndInteract>();
        if (cont != null)
        {
            cont.DropEquip();
        }
        
        alive = false;
        mDeathMessage = Message;
        GetComponent<BoxCollider2D>().enabled = false;
        GetComponent<Rigidbody2D>().velocity = new Vector2();
        if (State != null)
        {
            RunAnimation(State);
        }
        // Disabling this component stops its Update, so subclasses stop calling Move and Animate
        // on the dead body.
        this.enabled = false;

    }

    protected void Animate(bool sprinting, Vector2 desired_velocity)
    {
        
        if (alive)
        {
            // Choose an animation, default is idle
            if (desired_velocity.sqrMagnitude == 0)
            {
                SetState("Idle");
            }
            else
            {
                if (sprinting)
                {
                    SetState("Sprint");
                }
                else
                {
                    SetState("Walk");
                }
            }
            // A RIGHT sprite gives -1 and a LEFT sprite gives 1. For a RIGHT sprite moving right,
            // -1 × -1 = 1 keeps the default scale, and moving left gives -1, which mirrors it.
            // When x is 0 the last facing is kept.
            float left_right = sprite_orientation == SpriteOrientation.RIGHT ? -1f : 1f;
            if (desired_velocity.x != 0)
            {
                transform.localScale = Utils.MultiplyX(left_right * (desired_velocity.x > 0 ? -1 : 1), default_scale);
            }
        }
    }
}
