using UnityEngine;

public class TransparentWhenBehind : MonoBehaviour
{
    float mAlphaThreshold = 0.25f;
    private Material material;
    private float current_alpha = 1f;
    private const float fade_speed = 2f;
    private bool mIsInFrontOfPlayer = false;

    // Start is called before the first frame update
    void Start()
    {
        // Accessing material gives this renderer its own copy, so fading one tree leaves others
        // alone.
        material = transform.GetComponentInChildren<MeshRenderer>().material;
    }

    // Update is called once per frame
    void Update()
    {
        // Fade runs at 2 alpha per second, so 1 to 0.25 takes about 0.375 s.
        var fade_step = fade_speed * Time.deltaTime;

        if (mIsInFrontOfPlayer == true)
        {
            /// The player is in front of the tree, so fade the tree out
            current_alpha = Mathf.Max(mAlphaThreshold, current_alpha - fade_step);
        }
        else
        {
            /// The player is not in front of the tree, so fade the tree in
            current_alpha = Mathf.Min(1f, current_alpha + fade_step);
        }

        // The shader must expose "Opacity" and "Time" properties.
        material.SetFloat("Opacity", current_alpha);
        material.SetFloat("Time", Time.realtimeSinceStartup);
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.gameObject == CharacterManagerScript.GetCurrentCharacter())
        {
            mIsInFrontOfPlayer = true;
        }
    }
    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.gameObject == CharacterManagerScript.GetCurrentCharacter())
        {
            mIsInFrontOfPlayer = false;
        }
    }

}
