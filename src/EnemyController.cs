using UnityEngine;
using DG.Tweening;

public class EnemyController : AliveObjectController
{
    public float hunting_range = 10f;
    private GameObject target;
    private Vector2 habitat;
    private Vector2 next_location;


    // Start is called before the first frame update
    void Start()
    {
        Init();
        // Home point for wandering, taken at start; the first spot is home, so a new one near it is
        // picked at once.
        habitat = rb.position;
        next_location = habitat;
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        GameObject obj = Utils.GetPlayer(collision);
        if (obj != null)
        {
            target = obj;
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        GameObject obj = Utils.GetPlayer(collision);
        if (obj != null)
        {
            target = null;
        }
    }

    public void ResetTarget()
    {
        target = null;
    }

    // Update is called once per frame
    void Update()
    {
        // This is needed cuz onexit won't happen if he dies while he is hunting someone
        if (target && !target.activeSelf)
        {
            target = null;
        }

        Vector2 direction;

        bool sprinting = target != null;

        if (sprinting)
        {
            Vector3 target_pos = target.transform.position;
            direction = new Vector2(target_pos.x, target_pos.y) - rb.position;
        }
        else
        {
            direction = next_location - rb.position;
            // Picks a new spot only once within about 0.32 units of the old one;
            // Random.insideUnitCircle keeps it within hunting_range of home.
            if (direction.sqrMagnitude < 0.1)
            {
                next_location = Random.insideUnitCircle * hunting_range + habitat;
            }
        }

        Move(sprinting, direction);
        Animate(sprinting, direction);
    }
}
