using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ButtonScript : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    private Button pb;
    public Sprite defaultSprite;
    public Sprite hoverSprite;

    void Start()
    {
        pb = GetComponent<Button>();
    }

    /// <summary>
    /// Swaps the button image on hover; both sprites must be set in the inspector.
    /// </summary>
    public void OnPointerEnter(PointerEventData eventData)
    {
        //this is when the button is hovered over
        pb.image.sprite = hoverSprite;
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        //this is restoring the old sprite
        pb.image.sprite = defaultSprite;
    }
}
