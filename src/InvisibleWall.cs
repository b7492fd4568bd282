using UnityEngine;

public class InvisibleWall : MonoBehaviour
{
    private SpriteRenderer mRenderer;

    // Start is called before the first frame update
    void Start()
    {
        mRenderer = GetComponent<SpriteRenderer>();
        // Fully transparent while the collider still blocks.
        mRenderer.color = new Color(0, 0, 0, 0);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
