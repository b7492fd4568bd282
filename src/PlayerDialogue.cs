using System;
using UnityEngine;

[CreateAssetMenu(menuName = "Dialogue/Dialogue")]
public class PlayerDialogue : ScriptableObject
{
    /// Representation of the speaker.
    public enum Speaker
    {
        FIRST,
        SECOND
    }

    /// Representation of a single line of text
    [Serializable]
    public class DialogueLine
    {
        /// Who is speaking
        public Speaker speaker;
        /// What is being said by whom
        [TextArea(minLines: 4, maxLines: 10)] public string text;
    }

    /// List of your dialog entries
    public DialogueLine[] entries;

    /// <summary>
    /// Read position is per asset instance, shared by everyone using this dialogue.
    /// </summary>
    private int index = 0;

    /// Reset the index to the first entry.
    public void ResetIndex()
    {
        index = 0;
    }

    /// Get the next line of dialogue from the scriptable object. Returns false if limit reached
    /// <param name="line">Output line</param>
    /// <returns>If the line was valid</returns>
    public bool TryGetLine(out DialogueLine line)
    {
        // Returns false once all entries are read, and at once for an empty array.
        if (index < entries.Length)
        {
            line = entries[index];
            index += 1;
            return true;
        }

        line = null;
        return false;
    }
}
