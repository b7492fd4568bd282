/*
 * Drives the character on the main menu. Each walk method starts a coroutine that sets a velocity
 * toward a target Transform and changes the animation trigger and the camera framing offset. It
 * then waits a fixed time, stops and returns to Idle. Movement lasts a set time rather than until
 * the target is reached, so the distance is speed times duration. Exit quits the application and
 * PlayButt loads another scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using Cinemachine;

public class MenuPlayer : MonoBehaviour
{
    Rigidbody2D rb;
    Animator animator;
    public Transform mainLocation;
    public Transform settingsLocation;
    public Transform creditsLocation;

    public float transitionDuration;
    public float moveSpeed;

    public CinemachineVirtualCamera vcam;
    CinemachineFramingTransposer transposer;

    public Vector3 offsetMain;
    public Vector3 offsetSettings;
    public Vector3 offsetCredits;

    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        animator = GetComponent<Animator>();

        transposer = vcam.GetCinemachineComponent<CinemachineFramingTransposer>();
        // The framing offset starts at the main menu view.
        transposer.m_TrackedObjectOffset = offsetMain;
    }

    public void WalkToSettings() {
        StartCoroutine(SettingsCoroutine());
    }

    private IEnumerator SettingsCoroutine()
    {
        var direction = (Vector2)(settingsLocation.position - transform.position);
        // The direction is normalized, so the speed is moveSpeed however far the target is. With
        // moveSpeed 2 and transitionDuration 3, the character covers 6 units.
        rb.velocity = direction.normalized * moveSpeed;
        animator.SetTrigger("Walk");
        // Mirrors the character along X for the walk; the second flip after the wait turns it
        // back.
        transform.localScale = new Vector3(-transform.localScale.x, transform.localScale.y, transform.localScale.z);
        transposer.m_TrackedObjectOffset = offsetSettings;
        yield return new WaitForSeconds(transitionDuration);
        rb.velocity = new Vector2();
        animator.SetTrigger("Idle");
        transform.localScale = new Vector3(-transform.localScale.x, transform.localScale.y, transform.localScale.z);
    }

    public void WalkToCredits()
    {
        StartCoroutine(CreditsCoroutine());
    }

    private IEnumerator CreditsCoroutine()
    {
        var direction = (Vector2)(creditsLocation.position - transform.position);
        rb.velocity = direction.normalized * moveSpeed;
        animator.SetTrigger("Walk");
        transposer.m_TrackedObjectOffset = offsetCredits;
        yield return new WaitForSeconds(transitionDuration);
        rb.velocity = new Vector2();
        animator.SetTrigger("Idle");
    }

    public void WalkToMain()
    {
        StartCoroutine(MainCoroutine());
    }

    private IEnumerator MainCoroutine()
    {
        animator.SetTrigger("Sprint");
        var direction = (Vector2)(mainLocation.position - transform.position);
        // Moving three times as fast for a third of the time covers the same distance as the other
        // walks. With moveSpeed 2 and transitionDuration 3, that is 6 units in 1 second.
        rb.velocity = direction.normalized * moveSpeed * 3;
        transposer.m_TrackedObjectOffset = offsetMain;
        yield return new WaitForSeconds(transitionDuration / 3);
        rb.velocity = new Vector2();
        animator.SetTrigger("Idle");
    }



    public void Exit()
    {
        Application.Quit();
    }

    public void PlayButt()
    {
        // Index 1 refers to the scene order in the build settings.
        SceneManager.LoadScene(1);

    }
}
