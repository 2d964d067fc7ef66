/*
 * Moves the object every frame along vectr in its local space, scaled by speed, while holding its
 * world height at the value it had at Start.
 */
using UnityEngine;

public class trainbot : MonoBehaviour
{
    public float speed;

    public Vector3 vectr;

    private float y;
    private void Start()
    {
        y = transform.position.y;
    }

    // Update is called once per frame
    private void Update()
    {
        transform.Translate(vectr * speed * Time.deltaTime);

        transform.position = new Vector3(transform.position.x, y, transform.position.z);

        
    }


};
