using UnityEngine;

public class PlantReplace : MonoBehaviour
{
    [SerializeField]
    private GameObject ReplaceWith;

    // Start is called before the first frame update
    void Start()
    {

    }

    public void DoIt()
    {
        // Only spawns the replacement; this object is left in place.
        Instantiate(ReplaceWith, transform.position, Quaternion.identity);
    }

    // Update is called once per frame
    void Update()
    {

    }
}
