using UnityEngine;

public class AdsActivator : MonoBehaviour
{
    public GameObject[] ads;

    // Use this for initialization
    void Start()
    {
        // Turns on every assigned ad object once at start. Null slots are skipped.
        for (int i = 0; i < ads.Length; i++)
        {
            if (ads[i] != null)
                ads[i].SetActive(true);
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
