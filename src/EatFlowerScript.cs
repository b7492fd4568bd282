using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class EatFlowerScript : MonoBehaviour
{
    public Transform eatingSpot;
    public float setupDuration;

    private Animator animator;

    // Start is called before the first frame update
    void Start()
    {
        animator = GetComponent<Animator>();
    }

    // Pull the current player to the eating spot and eat them
    public void EatPlayer() 
    {
        StartCoroutine(EatCoroutine(CharacterManagerScript.GetCurrentCharacter()));
    }

    /// <summary>
    /// Input is locked first so the player cannot walk away during the pull.
    /// </summary>
    private IEnumerator EatCoroutine(GameObject player) 
    {
        var controller = player.GetComponent<PlayerController>();
        controller.disable_input = true;

        player.transform.DOMove(eatingSpot.position, setupDuration);
        // Waits as long as the tween so death happens once the player arrives.
        yield return new WaitForSeconds(setupDuration);

        controller.Die(player.GetComponent<PlayerEquipAndInteract>().CharacterName + " was eaten by a flower, haha.", "Die");

        animator.SetTrigger("EatPlayer");
    }
 }
