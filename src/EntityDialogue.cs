using UnityEngine;
using System.Collections;
using TMPro;

/// <summary>
/// A simple dialogue system where a single entity show dialogue.
/// </summary>
public class EntityDialogue : MonoBehaviour
{
    /// <summary>
    /// Types one line into a speech bubble, letter by letter, for a single character.
    /// </summary>
    public TextMeshProUGUI entityText;
    public GameObject entityBubble;
    public GameObject player;
    private AudioSource audioSource;

    public float textFadeTime;
    public float typeSpeed;

    private string textToShow;

    private bool shouldStopTyping;

    // Start is called before the first frame update
    void Start()
    {
        audioSource = GetComponent<AudioSource>();
        entityText.enabled = true;
        entityBubble.SetActive(false);
        DeleteText();
    }

    public void EnableText()
    {
        entityBubble.SetActive(true);
    }

    public void DisableText()
    {
        entityText.text = string.Empty;
        entityBubble.SetActive(false);
    }

    public void DeleteText()
    {
        entityText.text = string.Empty;
        entityBubble.SetActive(false);
    }

    public void ShowText(string text, bool shouldFade = false)
    {
        // An empty string hides the bubble and makes any running typing loop stop at its next
        // letter.
        if (text == "")
        {
            DeleteText();
            shouldStopTyping = true;
            return;
        }
        shouldStopTyping = false;

        // Stops a previous line that is still typing so two coroutines never append to the same
        // text.
        StopAllCoroutines();
        DeleteText();
        textToShow = text;
        // Start the typing coroutine
        StartCoroutine(ShowTextCoroutine(text, shouldFade));
    }

    private IEnumerator ShowTextCoroutine(string text, bool shouldFade)
    {
        // Define the displayed text as empty string
        entityText.text = string.Empty;

        // Display the character bubble
        entityBubble.SetActive(true);

        audioSource.Play();


        yield return new WaitForSeconds(0.1f);

        // Iterate over every character of the text
        foreach (char c in text.ToCharArray())
        {
            if (shouldStopTyping)
            {
                break;
            }

            // Add character to the displayed text
            entityText.text += c.ToString();

            // Wait for typing speed
            yield return new WaitForSeconds(typeSpeed);
        }

        if (shouldFade)
        {
            // Only faded lines are cleared on their own; others stay until replaced.
            yield return new WaitForSeconds(textFadeTime);
            // Delete the displayed text
            DeleteText();
        }
        audioSource.Stop();
    }

    private void Update()
    {
        // Follows the sign of the player's X scale so the text is not mirrored when the sprite
        // flips; e.g. scale x -1 gives text scale x -1, cancelling the parent's flip.
        entityText.transform.localScale = Utils.MultiplyX(player.transform.localScale.x, new Vector3(1, 1, 1));
    }
}
