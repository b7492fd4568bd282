using UnityEngine;

public class Grass_time : MonoBehaviour
{
    public Material[] materials;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        foreach (var m in materials)
        {
            // Writes to shared material assets, so every renderer using them sways with the same
            // clock.
            m.SetFloat("Time", Time.realtimeSinceStartup);
        }
    }
}
