/*
 * Thins out and culls objects tagged TREE around player. Awake destroys about two thirds of them
 * at random. Start keeps active only those within dist of player. Update then rechecks a small
 * window of entries each frame, moving the window forward by ten and wrapping back to the start.
 */
using UnityEngine;

public class treeopt : MonoBehaviour
{
    public GameObject player;
    public float dist;

    public float tupd;
    GameObject[] gos;
    Vector2[] vs;
    float t;
    int x;
    void Awake()
    {
        gos = GameObject.FindGameObjectsWithTag("TREE");
        Debug.Log(gos.Length);
        for (int i = 0; i < gos.Length; i++)
        {
            // With int bounds, Random.Range excludes the maximum, so rand runs from 1 to 9, and
            // the values 4 to 9 destroy the tree: about six trees in nine.
            int rand = Random.Range(1, 10);
            if (rand >= 4)
            {
                Destroy(gos[i]);
            }
        }
    }
    void Start()
    {
        // FindGameObjectsWithTag returns only active objects, so trees that are already inactive
        // in the scene are never culled here or in Update.
        gos = GameObject.FindGameObjectsWithTag("TREE");
        Debug.Log(gos.Length);
        for (int i = 0; i < gos.Length; i++)
        {
            if (Vector3.Distance(gos[i].transform.position, player.transform.position) < dist)
            {
                gos[i].SetActive(true);
            }
            else
            {
                gos[i].SetActive(false);
            }
        }
    }
    void Update()
    {
        // When there are more than 1000 entries, the array is rebuilt each frame without the
        // destroyed trees; inactive ones stay in it.
        if (gos.Length > 1000) { gos = System.Array.FindAll(gos, g => g != null); Debug.Log(gos.Length);
        }
        // Each frame checks up to eleven entries, x through x + 10, while x advances by only ten,
        // so one entry is checked twice. Setting i to 1000 ends the loop once it passes the end of
        // the array. Destroyed trees compare equal to null and are skipped. Example: with 25
        // entries, x runs 0, 10, 20, and the frame at 20 checks entries 20 to 24 before x wraps to
        // 0.
        for (int i = 0; i <= 10; i++)
        {
            if (x + i >= gos.Length) { i = 1000; }
            else
            if(gos[x+i]!=null)
            {
                if (Vector3.Distance(gos[x + i].transform.position, player.transform.position) < dist)
                {
                    gos[x + i].SetActive(true);
                }
                else
                {
                    gos[x + i].SetActive(false);
                }
            }
        }
        x += 10;
        if (x >= gos.Length) { x = 0; }
    }
}
