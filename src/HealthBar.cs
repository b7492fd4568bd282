/*
 * Tracks a hunger value from 0 to 10 that drops by one every hungerInterval seconds and that
 * pickups can raise through ChangeHungerBy. Each change redraws the bar icons under
 * barFieldsParent, showing one icon per hunger point and tinting them all by threshold. When
 * hunger reaches 0, the current character dies with a starvation message and hunger refills to 10.
 */
using UnityEngine;
using UnityEngine.UI;

public class HealthBar : MonoBehaviour
{
    public float hungerInterval;
    private float hungerTimer;
    private int hunger;

    public int redBorder;
    public int yellowBorder;

    public Sprite greenSprite;
    public Sprite yellowSprite;
    public Sprite redSprite;

    [SerializeField]
    private GameObject barFieldsParent;

    private void Start()
    {
        hungerTimer = hungerInterval;
        hunger = 10;
    }

    private void Update()
    {
        hungerTimer -= Time.deltaTime;

        // The timer is reset rather than carried over, so any time past zero in that frame is
        // dropped.
        if (hungerTimer < 0)
        {
            ChangeHungerBy(-1);
            hungerTimer = hungerInterval;
        }
    }

    public void ChangeHungerBy(int ammount)
    {
        hunger = Mathf.Clamp(hunger + ammount, 0, 10);
        UpdateUi();

        if (hunger <= 0)
        {
            var currentCharacter = CharacterManagerScript.GetCurrentCharacter()?.GetComponent<PlayerEquipAndInteract>();
            var Name = currentCharacter?.CharacterName;

            CharacterManagerScript.GetCurrentCharacter()?.GetComponent<PlayerController>().Die(string.Format("{0} starved to death", Name), "Die");
            // Resets to full so starvation fires only once per emptying, and shows it.
            hunger = 10;
            UpdateUi();
        }
    }

    public bool HungerOut()
    {
        if(hunger <= 0)
        {
            return true;
        }

        return false;
    }

    private void UpdateUi()
    {
        Sprite sprite;
        
        // Red is checked first: with redBorder 3 and yellowBorder 6, hunger 0 to 3 is red, 4 to 6
        // is yellow and 7 to 10 is green.
        if(hunger <= redBorder)
        {
            sprite = redSprite;
        }
        else if(hunger <= yellowBorder)
        {
            sprite = yellowSprite;
        }
        else
        {
            sprite = greenSprite;
        }
        int i = 1;
        foreach (Transform child in barFieldsParent.transform)
        {
            child.GetComponent<Image>().sprite = sprite;

            if (i <= hunger)
            {
                child.gameObject.SetActive(true);
            }
            else
            {
                child.gameObject.SetActive(false);
            }
            i++;
        }
    }
}
