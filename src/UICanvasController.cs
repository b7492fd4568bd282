/*
 * Drives the on-screen hints and the death screen. Start makes the death image active but fully
 * transparent and hides both hint icons. The public setters forward to the two UIIconScript
 * instances. ShowDeathScreen starts a coroutine that fades the image in while enlarging it, holds
 * it for 2 seconds, fades it out and then restores its scale.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class UICanvasController : MonoBehaviour
{
    [SerializeField]
    private GameObject mDeathImage;
    private CanvasRenderer mDeathImageRenderer;
    private RectTransform mDeathImageTransform;

    [SerializeField]
    private UIIconScript EquipScript;

    [SerializeField]
    private UIIconScript InteractScript;

    // Start is called before the first frame update
    void Start()
    {
        mDeathImage.SetActive(true);
        mDeathImageRenderer = mDeathImage.GetComponent<CanvasRenderer>();
        mDeathImageTransform = mDeathImage.GetComponent<RectTransform>();

        mDeathImageRenderer.SetColor(new Color(1, 1, 1, 0));

        EquipScript.enabled = true;
        EquipScript.SetVisibilityState(false);

        InteractScript.enabled = true;
        InteractScript.SetVisibilityState(false);
        
    }

    IEnumerator DeathScreenCoroutine()
    {
        var PreviousScale = mDeathImageTransform.localScale;

        var Colour = mDeathImageRenderer.GetColor();

        // Each step adds 0.01 alpha every 0.03 seconds, so the fade-in takes about 100 steps
        // (roughly 3 seconds) and grows the scale by about 1.004^100 ≈ 1.49.
        while (Colour.a < 1)
        {
            mDeathImageRenderer.SetColor(new Color(1,1,1,Colour.a + 0.01f));
            mDeathImageTransform.localScale *= 1.004f;
            yield return new WaitForSeconds(0.03f);
            Colour = mDeathImageRenderer.GetColor();
        }

        yield return new WaitForSeconds(2);

        // The fade-out uses steps of 0.1, so it ends after about 10 steps, roughly 0.3 seconds.
        while(Colour.a > 0)
        {
            mDeathImageRenderer.SetColor(new Color(1, 1, 1, Colour.a - 0.1f));
            yield return new WaitForSeconds(0.03f);
            Colour = mDeathImageRenderer.GetColor();
        }

        mDeathImageTransform.localScale = PreviousScale;
    }

    public void SetEquipHintVisibility(bool Visible)
    {
        EquipScript.SetVisibilityState(Visible);
    }
    public void SetEquipHintString(string Text)
    {
        EquipScript.SetText(Text);
    }
    public void SetInteractHintVisibility(bool Visible)
    {
        InteractScript.SetVisibilityState(Visible);
    }
    public void SetInteractHintString(string Text)
    {
        InteractScript.SetText(Text);
    }

    public void ShowDeathScreen()
    {
        StartCoroutine(DeathScreenCoroutine());
    }

    // Update is called once per frame
    void Update()
    {

    }
}
