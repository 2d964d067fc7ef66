// Stand-in for the Flurry analytics wrapper that src/ calls (LANRIDORFlurry.Instance): an outside
// analytics service, not rebuilt. Each event is written to the console through Debug.Log.
using UnityEngine;

public class LANRIDORFlurry
{
    static readonly LANRIDORFlurry instance = new LANRIDORFlurry();
    public static LANRIDORFlurry Instance { get { return instance; } }

    public void pSetEventStr(string eventName)
    {
        Debug.Log("Flurry event: " + eventName);
    }

    public void pSetEventKeyVal(string eventName, string value)
    {
        Debug.Log("Flurry event: " + eventName + " = " + value);
    }
}
