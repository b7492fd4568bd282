/*
 * Pickup effect that finds the scene's HealthBar and changes hunger by ammount; the target itself
 * is ignored.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "PickUps/FoodPickUp")]
public class FoodPickUp : PickUpEffect
{
    public int ammount;

    private HealthBar healthBar;

    public override void Apply(GameObject target)
    {
        healthBar = FindObjectOfType<HealthBar>();
        healthBar.ChangeHungerBy(ammount);
    }
}
