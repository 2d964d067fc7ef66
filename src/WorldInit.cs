/*
 * On Awake, instantiates each non-null prefab under the prefab's own name, then removes this
 * component.
 */
using UnityEngine;

public class WorldInit : MonoBehaviour {
    public GameObject[] prefabs;

    void Awake() {
        for (int i = 0; i < prefabs.Length; i++) {
            if (prefabs[i] != null) {
                GameObject inst = GameObject.Instantiate(prefabs[i]);
                inst.name = prefabs[i].name;
            }
        }

        GameObject.Destroy(this);
    }

    void Start() {
    }

    void Update() {
    }
}
