/*
 * Shakes the camera around a fixed position at (0,0,-10). Each Shake records a start time; every
 * frame the still-running shakes are summed into a radius and the camera jumps to a random point
 * within it.
 */
using System.Collections.Generic;
using UnityEngine;

public class CameraShake : MonoBehaviour
{
    [SerializeField] private float deltamag = 0.2f;
    private float mag, dur = 0.25f;
    private float r, t, pi = Mathf.PI;
    private Vector3 ogpos = new Vector3(0f, 0f, -10f);
    private List<float[]> vals = new List<float[]>();
    private void Start()
    {
    }

    private void Update()
    {
        if (vals.Count <= 0) { transform.position = ogpos; return; }

        mag = 0f;
        for (int i = 0; i < vals.Count; i++)
        {
            if (Time.time - vals[i][0] > dur) continue;
            // Each shake fades as 1 minus the squared elapsed fraction; halfway through 0.25
            // seconds it gives 0.2·0.75 = 0.15.
            mag += vals[i][1] = deltamag * (1f - ((Time.time - vals[i][0]) / dur) * ((Time.time - vals[i][0]) / dur));
        }

        // Once every recorded shake has run out, the list is cleared and the camera goes back to
        // its rest position.
        if (mag == 0f)
        {
            vals = new List<float[]>();
            transform.position = ogpos;
            return;
        }
        r = Random.Range(0f, 1f) * mag;
        t = Random.Range(0f, 2f * pi);

        transform.position = ogpos + new Vector3(r * Mathf.Cos(t), r * Mathf.Sin(t), 0f);
    }

    public void Shake() { vals.Add(new float[2] { Time.time, deltamag }); }
}
