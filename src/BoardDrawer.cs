/*
 * Builds a board of 29 dots at runtime as children of this object, then joins chosen pairs with
 * stretched line objects. The dots are made first, so child indices 0 to 28 stay the dots after
 * the lines are added. The serialized radii and angle offsets set the dot positions.
 */
using UnityEngine;

public class BoardDrawer : MonoBehaviour
{
    float theta = 360f / 7;
    float rad = Mathf.PI / 180f;
    float deg = 180f / Mathf.PI;
    [SerializeField] private GameObject dot, line;

    private float width = 0.015f;
    [SerializeField] private float r1, r2, r3, t1, t2, t3, t4;

    void Start()
    {
        Instantiate(dot, Vector3.zero, Quaternion.identity, gameObject.transform);
        // Child 0 is the centre; each step i adds children 1+4i (radius r1), 2+4i (r2), 3+4i and
        // 4+4i (both r3).
        for (int i = 0; i < 7; i++)
        {
            Instantiate(dot, r1 * new Vector3(Mathf.Cos((t1 + theta * i) * rad), Mathf.Sin((t1 + theta * i) * rad), 0f), Quaternion.identity, gameObject.transform);
            Instantiate(dot, r2 * new Vector3(Mathf.Cos((t2 + theta * i) * rad), Mathf.Sin((t2 + theta * i) * rad), 0f), Quaternion.identity, gameObject.transform);
            Instantiate(dot, r3 * new Vector3(Mathf.Cos((t3 + theta * i) * rad), Mathf.Sin((t3 + theta * i) * rad), 0f), Quaternion.identity, gameObject.transform);
            Instantiate(dot, r3 * new Vector3(Mathf.Cos((t4 + theta * i) * rad), Mathf.Sin((t4 + theta * i) * rad), 0f), Quaternion.identity, gameObject.transform);
        }
        for (int i = 0; i < 7; i++)
        {
            // Targets past 28 wrap back by 28; for i = 4, 17 + 13 = 30 becomes 2.
            Connect(1 + 4 * i, (1 + 4 * i) + 13 > 28 ? (1 + 4 * i) + 13 - 28 : (1 + 4 * i) + 13);
            Connect(1 + 4 * i, (1 + 4 * i) + 15 > 28 ? (1 + 4 * i) + 15 - 28 : (1 + 4 * i) + 15);
            Connect(1 + 4 * i, (1 + 4 * i) + 17 > 28 ? (1 + 4 * i) + 17 - 28 : (1 + 4 * i) + 17);
            Connect(1 + 4 * i, (1 + 4 * i) + 18 > 28 ? (1 + 4 * i) + 18 - 28 : (1 + 4 * i) + 18);
            Connect(0, 1 + 4 * i);
            // Joins successive r1 dots into a ring; at i = 6, 29 exceeds 25 and closes the ring
            // back to dot 1.
            Connect(1 + 4 * i, 5 + 4 * i > 25 ? 1 : 5 + 4 * i);
            Connect(2 + 4 * i, 3 + 4 * i);
            Connect(2 + 4 * i, 4 + 4 * i);
            // At i = 6, 31 exceeds 28 and wraps to dot 3.
            Connect(4 + 4 * i, 7 + 4 * i > 28 ? 3 : 7 + 4 * i);
        }
        // Only the dot children are renamed, to their index.
        for (int i = 0; i < 29; i++) gameObject.transform.GetChild(i).name = i.ToString();
    }

    void Update()
    {

    }

    private Vector3 Vec(int x) { return gameObject.transform.GetChild(x).position; }

    /// <summary>
    /// Places the line at the midpoint, sets its x scale to the distance and its width to 0.015,
    /// and turns it to the angle between the two dots.
    /// </summary>
    private void Connect(int a, int b)
    {
        var g = Instantiate(line, (Vec(a) + Vec(b)) / 2f, Unity.Mathematics.quaternion.identity, gameObject.transform);
        g.transform.localScale = new Vector3(Vector3.Distance(Vec(a), Vec(b)), width, 1f);
        g.transform.eulerAngles = new Vector3(0f, 0f, Mathf.Atan2(Vec(a).y - Vec(b).y, Vec(a).x - Vec(b).x) * deg);
    }
}
