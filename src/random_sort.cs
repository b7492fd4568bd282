using UnityEngine;
using TMPro;

public class random_sort : MonoBehaviour {
    [System.Serializable]
    public class person // This class does not need to inherit from any other type
    {
        public string name;
        public string job;
    }
    public person[] people;


    // Use this for initialization
    void Start () 
    {
        people = RandomShuffle (people);
        TextMeshProUGUI textbox = GetComponent<TextMeshProUGUI>();
        foreach (var entry in people)
        {
                // Appends to existing text, so any text set in the editor stays as a header.
                textbox.text += entry.name + " : " + entry.job + "\n";
                        
        }
    }

    person[] RandomShuffle (person[] a) 
    {
        // Swaps each slot with a random index in the whole array; every order is possible, though
        // not with equal odds.
        for (int i = 0; i < a.Length; i++)
        {
            int rnd = Random.Range(0, a.Length);
            person temp = a[rnd];
            a[rnd] = a[i];
            a[i] = temp;
        }
        // The array is shuffled in place and returned as the same array.
        return a;
    }


    // Update is called once per frame
    void Update () {
        
    }
}
