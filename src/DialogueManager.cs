/*
 * Plays a random PlayerDialogue between the current character and one randomly chosen waiting
 * character. StartDialogue does nothing if no one is waiting; otherwise it picks the dialogue and
 * the two actors, then runs DialogueCoroutine. The coroutine blocks the player's input and shows a
 * SKIP hint. It types each line into the speaker's bubble and clears the other bubble. Update
 * raises skipButtonActive only on the frame a click, Q or E is pressed, and the coroutine polls
 * that flag to advance.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

// A simple dialogue system that plays a randomly chosen dialogue between the current character
// and a randomly chosen character from the ones waiting to be played

public class DialogueManager : MonoBehaviour
{
    private EntityDialogue dialogueEntityOne;
    private EntityDialogue dialogueEntityTwo;
    public PlayerDialogue[] dialogues;
    private PlayerDialogue currentDialogue;

    private bool skipButtonActive;

    // Start is called before the first frame update
    void Start()
    {
        foreach (var dialogue in dialogues)
        {
            dialogue.ResetIndex();
        }
    }

    private void SelectDialogue()
    {
        // Random.Range with ints excludes the maximum, so the index runs from 0 to Length-1; the
        // array needs at least one entry. Resetting the index makes a reused dialogue start again
        // from its first line.
        currentDialogue = dialogues[Random.Range(0, dialogues.Length)];
        currentDialogue.ResetIndex();
    }

    private void SelectActors()
    {
        dialogueEntityOne = CharacterManagerScript.GetCurrentCharacter().GetComponentInChildren<EntityDialogue>();
        var nextCharacters = CharacterManagerScript.GetNextCharacters();
        // Walks the linked list randomIndex steps from its head. For example, with Count 3 and
        // randomIndex 2, node ends on the third character. StartDialogue only calls this when
        // Count is above 0.
        int randomIndex = Random.Range(0, nextCharacters.Count);
        LinkedListNode<GameObject> node = nextCharacters.First;
        for (int i = 0; i < randomIndex; i++)
        {
            node = node.Next;
        }
        dialogueEntityTwo = node.Value.GetComponentInChildren<EntityDialogue>();
    }

    private void Update()
    {
        // The early return keeps the flag true for this one frame; the next frame without a press
        // clears it.
        if (Input.GetMouseButtonDown(0) || Input.GetKeyDown(KeyCode.Q) || Input.GetKeyDown(KeyCode.E)) { 
            skipButtonActive = true; 
            return;
        }
        skipButtonActive = false;
    }

    public void StartDialogue()
    {
        if (CharacterManagerScript.GetNextCharacters().Count > 0)
        {
            SelectDialogue();
            SelectActors();
            StartCoroutine(DialogueCoroutine());
        }
    }

    private IEnumerator DialogueCoroutine()
    {
        var ui = FindObjectOfType<UICanvasController>();

        ui.SetInteractHintString("SKIP");
        ui.SetInteractHintVisibility(true);

        yield return new WaitForSeconds(0.5f);

        var controller = CharacterManagerScript.GetCurrentCharacter().GetComponent<PlayerController>();
        // The controller is kept for the whole coroutine, so input is turned back on for the same
        // character at the end.
        controller.disable_input = true;
        // Iterate over each dialogue line
        while (currentDialogue.TryGetLine(out var line))
        {
            // Assign the current dialogue speaker
            switch (line.speaker)
            {
                // Show text fir given speaker and hide the other one
                case PlayerDialogue.Speaker.FIRST:
                    dialogueEntityOne.ShowText(line.text);
                    dialogueEntityTwo.ShowText("");
                    break;
                case PlayerDialogue.Speaker.SECOND:
                    dialogueEntityOne.ShowText("");
                    dialogueEntityTwo.ShowText(line.text);
                    break;
            }
            // The short wait lets the frame that advanced the line pass, so the same press does
            // not also skip the new line.
            yield return new WaitForSeconds(0.1f);
            while (!skipButtonActive)
            {
                yield return null;
            }
        }
        // Passing an empty string clears each bubble and stops any typing still in progress.
        dialogueEntityOne.ShowText("");
        dialogueEntityTwo.ShowText("");
        controller.disable_input = false;
        ui.SetInteractHintVisibility(false);
    }
}
