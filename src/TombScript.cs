/*
 * A tomb whose child text fades in while the current character is inside its trigger and fades out
 * after the character leaves. SetText looks up the text field itself, so it works even before
 * Start has run.
 */
using TMPro;
using UnityEngine;

public class TombScript : MonoBehaviour
{
    private bool mPlayerIsNearby;
    [SerializeField]
    public string Text;
    TMP_Text mTextField;

    // Start is called before the first frame update
    void Start()
    {
        mTextField = GetComponentInChildren<TMP_Text>();
    }

    // Update is called once per frame
    void Update()
    {
        if(mPlayerIsNearby == true)
        {
            // Alpha moves by 0.01 per frame, so a full fade from 0 to 1 takes about 100 frames
            // whatever the frame time, and the colour is reset to white at each step.
            if (mTextField.color.a < 1) 
            {
                mTextField.color = new Color(1, 1, 1, mTextField.color.a + 0.01f);
            }
        }
        else
        {
            if (mTextField.color.a > 0)
            {
                mTextField.color = new Color(1, 1, 1, mTextField.color.a - 0.01f);
            }
        }
    }

    public void SetText(string Text)
    {
        mTextField = GetComponentInChildren<TMP_Text>();
        mTextField.text = Text;
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.gameObject == CharacterManagerScript.GetCurrentCharacter())
        {
            mPlayerIsNearby = true;
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.gameObject == CharacterManagerScript.GetCurrentCharacter())
        {
            mPlayerIsNearby = false;
        }
    }
}
