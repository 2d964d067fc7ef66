/*
 * Once the object named "PLAYER" is more than 100 units away, spawns the Resources prefab objname
 * at reP and reR, hands it tempExitObj as its AI exit, and destroys itself.
 */
using UnityEngine;

public class Respavn : MonoBehaviour
{
    public Vector3 reP;
    public Vector3 reR;
    public Transform tempExitObj;
    public string objname;
    private float distanceMin;
    private GameObject target;

    void Start()
    {
        distanceMin = 100;
        target = GameObject.Find("PLAYER");
    }

    void Update()
    {
        float dist = Vector3.Distance(target.transform.position, transform.position);
        if (dist > distanceMin)
        {
            // The loaded prefab must carry an AI component for the next lines.
            GameObject inst = (GameObject)Instantiate(Resources.Load(objname, typeof(GameObject)));
            inst.transform.position = reP;
            inst.transform.eulerAngles = reR;
            inst.name = objname;
            inst.GetComponent<AI>().exitObj = tempExitObj.gameObject;
            Destroy(gameObject);
        }
    }

}
