/*
 * Shows affection: DoHearths spawns the hearthsEffect prefab at this object with no rotation and
 * plays the AudioSource cached in Start.
 */
using UnityEngine;

public class AnimalScript : MonoBehaviour
{
    public GameObject hearthsEffect;
    private AudioSource audioSource;
    // Start is called before the first frame update
    void Start()
    {
        audioSource = GetComponent<AudioSource>();
    }

    public void DoHearths()
    {
        Instantiate(hearthsEffect, transform.position, Quaternion.identity);

        audioSource.Play();

        Debug.Log("hearths");


    }

}
