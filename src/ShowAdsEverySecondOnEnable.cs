/*
 * Counts calls in a static field shared by all instances and shows an ad on every second call, so
 * the 2nd, 4th and later even calls.
 */
using UnityEngine;

public class ShowAdsEverySecondOnEnable : MonoBehaviour {

    static public int adsCounter = 0;

    public ShowAdsEverySecondOnEnable()
    { }

    public void ManualEnable()
    {
        adsCounter ++;

        if (adsCounter%2 == 0)
        {
            GBNHZshow.Instance.ShowNow();
        }
    }
}
