using UnityEngine;

/// <summary>
/// Marks a passenger exit; it has no behaviour of its own.
/// </summary>
public class Exit : MonoBehaviour {
}
