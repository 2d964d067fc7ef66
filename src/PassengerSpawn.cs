/*
 * Replaces each child marker that has a botout component with a passenger prefab at the marker's
 * position, rotation and scale, parented to this object. The marker is then removed.
 */
using System.Linq;
using UnityEngine;

public class PassengerSpawn : MonoBehaviour
{
    private const float chanceToSpawnSpecial = 0.1F;
    public GameObject[] prefabs;
    public GameObject[] specialPrefabs;

    void Awake()
    {
        // ToArray takes the markers before any passenger is added as a child, so new passengers
        // are not visited by the loop.
        var points = transform.Cast<Transform>().Where(tr => tr.GetComponent<botout>() != null).ToArray();
        foreach (var point in points)
        {
            GameObject passenger;
            if (Random.Range(0f, 1f) < chanceToSpawnSpecial)
                passenger = Instantiate(specialPrefabs[Random.Range(0, specialPrefabs.Length)], point.position, point.rotation, transform);
            else
                passenger = Instantiate(prefabs[Random.Range(0, prefabs.Length)], point.position, point.rotation, transform);
            passenger.transform.localScale = point.localScale;
            point.gameObject.SetActive(false);
            Destroy(point.gameObject);

        }
    }
}
