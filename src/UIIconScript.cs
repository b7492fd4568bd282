/*
 * Shows or hides an icon and its label through alpha alone, leaving both objects active. Awake
 * caches the first CanvasRenderer and the first TMP_Text found in this object or its children,
 * inactive ones included.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class UIIconScript : MonoBehaviour
{
    private CanvasRenderer IconRenderer;

    private TMP_Text Text;

    private void Awake()
    {
        // The [0] index throws if no matching component is found.
        IconRenderer = GetComponentsInChildren<CanvasRenderer>(true)[0];
        Text = GetComponentsInChildren<TMP_Text>(true)[0];
    }

    public void SetVisibilityState(bool Visible)
    {
        if(Visible == true)
        {
            IconRenderer.SetColor(new Color(1, 1, 1, 1));
            Text.color = new Color(1, 1, 1, 1);
        }

        else
        {
            IconRenderer.SetColor(new Color(1, 1, 1, 0));
            Text.color = new Color(1, 1, 1, 0);
        }
    }

    public void SetText(string NewText)
    {
        Text.text = NewText;
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
