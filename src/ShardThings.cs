/*
 * Caches the start scale, the z-distance from the main camera, the Rigidbody and the main camera's
 * first child camera; Update does nothing.
 */
using UnityEngine;

public class ShardThings:MonoBehaviour
{
    Vector3 ogscl;
    float ogdist,cap=4.1f,bound=0.6f;
    Rigidbody rb;
    Camera c1;
    void Start()
    {
        ogscl=transform.localScale;
        ogdist=Mathf.Abs(transform.position.z-Camera.main.transform.position.z);
        rb=GetComponent<Rigidbody>();
        c1=Camera.main.transform.GetChild(0).GetComponent<Camera>();
    }
    void Update()
    {

    }
}
