/*
 * Counts down from startDelay after each enable and survives scene loads. When time runs out it
 * shows an ad through GBNHZshow.Instance.ShowNow and then destroys itself.
 */
using UnityEngine;

public class AdsWithDelay : MonoBehaviour
{
    public float delay;
    public float startDelay;

    // Use this for initialization
    void Start()
    {
        DontDestroyOnLoad(gameObject);
        Debug.Log("adsWithDelay");
    }
    void OnEnable() {
        delay = startDelay;
    }

    // Update is called once per frame
    void Update()
    {
        delay -= Time.deltaTime;

        if (delay <= 0)
        {
            GBNHZshow.Instance.ShowNow();
            Destroy(gameObject);
            Debug.Log("ads work");
        }

    }
}
