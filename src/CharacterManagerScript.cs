using Cinemachine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Singleton-style owner of the character queue; the current character and the queue are static so
/// other scripts can read them without a reference.
/// </summary>
public class CharacterManagerScript : MonoBehaviour
{
    private static PlayerController mPlayerController;
    private static PlayerEquipAndInteract mPlayerInteractions;
    [SerializeField] private Transform mPlayableCharactersList;
    [SerializeField] private List<GameObject> TombTypes;
    /// <summary>
    /// Holds only the characters still waiting; the active one is removed from it when picked.
    /// </summary>
    private static LinkedList<GameObject> mNextPlayableCharacters;

    // Reference to the dialogue manager
    private DialogueManager mDialogues;
    [SerializeField] private AudioSource mDeathSfx;
    [SerializeField] private AudioSource mMusic;
    [SerializeField] private UICanvasController mCanvas;
    private CinemachineVirtualCamera mCamera;
    private HealthBar mHealthBar;
    /// <summary>
    /// Set when a death is first noticed so the death sequence starts once, not every frame the
    /// character stays dead.
    /// </summary>
    private bool mPlayerDiedFlag;

    // Start is called before the first frame update
    void Start()
    {
        // Get the reference to the dialogue manager
        mDialogues = FindObjectOfType<DialogueManager>();
        mHealthBar = FindObjectOfType<HealthBar>();


        // Initialize the next playable characters list
        mNextPlayableCharacters = new LinkedList<GameObject>();
        // Must be found before PickNewCharacter, which points this camera at the new character.
        mCamera = FindObjectOfType<CinemachineVirtualCamera>();
        // Copy the list of player characters into the LinkedList
        if (mPlayableCharactersList != null)
        {
            // Iterates direct children only, in hierarchy order, so that order decides who plays
            // next.
            foreach (Transform child in mPlayableCharactersList)
            {
                mNextPlayableCharacters.AddLast(child.gameObject);
            }
        }

        // Pick the first character with the mPlayerController script
        PickNewCharacter();
    }

    public static GameObject GetCurrentCharacter()
    {
        return mPlayerController?.gameObject;
    }

    public static LinkedList<GameObject> GetNextCharacters()
    {
        return mNextPlayableCharacters;
    }

    /// <summary>
    /// Assumes the queue is non-empty; First is null on an empty list and this would throw.
    /// </summary>
    void PickNewCharacter()
    {
        // Set mPlayerController to a new character and mass to 1
        mPlayerController = mNextPlayableCharacters.First.Value.GetComponent<PlayerController>();
        // Mass is reset to 1 only for the newly controlled character.
        mNextPlayableCharacters.First.Value.GetComponent<Rigidbody2D>().mass = 1;

        // Assign new characters to both player controller and player equip and interact
        mPlayerInteractions = mNextPlayableCharacters.First.Value.GetComponent<PlayerEquipAndInteract>();

        // Set follow character to new character
        mCamera.Follow = mNextPlayableCharacters.First.Value.transform;

        // Remove character from list
        mNextPlayableCharacters.RemoveFirst();

        // Start the dialogue
        mDialogues.StartDialogue();
        // Runs after RemoveFirst, so the dialogue partner is picked from the remaining queue, not
        // the new player.
        mHealthBar.ChangeHungerBy(10);
    }


    void StartNewRound()
    {
        // Scene is loaded when no one is left alive
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }

    void EndThisGame()
    {
        StartNewRound();
    }

    /// <summary>
    /// Delays are spent while the dead character still exists, so its position is still valid for
    /// the grave.
    /// </summary>
    IEnumerator DeathCoroutine()
    {
        mDeathSfx.Play();

        mCanvas.ShowDeathScreen();
        // Check if there are any characters left
        if (mNextPlayableCharacters.Count > 0)
        {
            // Wait six seconds
            yield return new WaitForSeconds(6.0f);

            // Place tomb on my position and adjust its string 
            var tomb = Instantiate(TombTypes[Random.Range(0, TombTypes.Count)], mPlayerController.gameObject.transform.position, Quaternion.identity).GetComponent<TombScript>();
            // Tomb prefabs without a TombScript still spawn, just without a message.
            if (tomb != null)
                tomb.SetText(mPlayerController.GetDeathMessage());

            // destroy this character
            Destroy(mPlayerController.gameObject);

            // The flag is cleared only after a new controller is assigned, so Update cannot
            // restart the death sequence for the old body.
            PickNewCharacter();
            mPlayerDiedFlag = false;
        }
        else
        {
            // Wait ten seconds
            yield return new WaitForSeconds(10.0f);
            // With no one left the scene reloads, which rebuilds the static queue in Start.
            EndThisGame();
        }
    }

    private void Update()
    {

        if (mPlayerController != null)
        {
            // Runs once per death because the flag stays set until the next character is picked.
            if (!mPlayerController.IsAlive() && !mPlayerDiedFlag)
            {
                mPlayerDiedFlag = true;
                mMusic.Stop();
                mCanvas.SetEquipHintVisibility(false);
                mCanvas.SetInteractHintVisibility(false);
                StartCoroutine(DeathCoroutine());
            }

            // Still alive
            if (mPlayerController.IsAlive())
            {
                // if it ain't played, play it
                if (!mMusic.isPlaying)
                {
                    mMusic.Play();
                }
                mPlayerController.SetHorizontalAxis(Input.GetAxisRaw("Horizontal"));
                mPlayerController.SetVerticalAxis(Input.GetAxisRaw("Vertical"));
                mPlayerController.SetSprintState(Input.GetKey(KeyCode.LeftShift));
                // GetKeyDown is true for one frame only, so the receiver sees a single press.
                mPlayerInteractions.SetEquipKeyState(Input.GetKeyDown(KeyCode.Q));
                mPlayerInteractions.SetInteractKeyState(Input.GetKeyDown(KeyCode.E));

                // Hints are refreshed each frame from whatever the character currently overlaps.
                if (mPlayerInteractions.mColidedEquip != null)
                {
                    string equipName = mPlayerInteractions.mColidedEquip.GetName();
                    mCanvas.SetEquipHintString(equipName);
                    mCanvas.SetEquipHintVisibility(true);
                }
                else
                {
                    mCanvas.SetEquipHintVisibility(false);
                }


                if (mPlayerInteractions.mColidedInteract != null)
                {
                    string interactionName = mPlayerInteractions.mColidedInteract.GetName();
                    mCanvas.SetInteractHintString(interactionName);
                    mCanvas.SetInteractHintVisibility(true);
                }
                else
                {
                    mCanvas.SetInteractHintVisibility(false);
                }

            }

        }
    }
}
