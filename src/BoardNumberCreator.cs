/*
 * Puts a number label, 1 to 28, beside each board point. Pos gives the world position for a point
 * index, scaled by mult.
 */
using UnityEngine;

public class BoardNumberCreator : MonoBehaviour
{
    [SerializeField] private GameObject ttt;
    private float r1 = 0.69f, r2 = 1.024f, r3 = 1.125f, t1 = 90f, t2 = 270f, t3 = 252.109f, t4 = 287.891f,mult=4f;
    float theta = 360f / 7, pi = Mathf.PI, rad = Mathf.PI / 180f, deg = 180f / Mathf.PI;
    void Start()
    {
        for (int i = 1; i < 29; i++)
        {
            var t = Instantiate(ttt, Pos(i)+new Vector3(0.4f,0.3f,0f), Quaternion.identity);
            t.GetComponent<TextMesh>().text = i.ToString();
        }
    }

    public Vector3 Pos(int a, float z = 0f)
    {
        // Index 0 is the centre, with only z scaled.
        if (a == 0) return Vector3.forward * z * mult;
        else if (a >= 1 && a <= 7) return new Vector3(Mathf.Cos((t1 + (1 - a) * theta) * rad) * r1, Mathf.Sin((t1 + (1 - a) * theta) * rad) * r1, z) * mult;
        else if (a >= 8 && a <= 28)
        {
            // From 8, each group of three uses group k = (a-8)/3 and the remainder picks the ring;
            // for a = 8, k = 0 and the angle is 270 + 3·(360/7), about 424.3, on radius r2.
            if ((a - 8) % 3 == 0) return new Vector3(Mathf.Cos((t2 + (3 - (a - 8) / 3) * theta) * rad) * r2, Mathf.Sin((t2 + (3 - (a - 8) / 3) * theta) * rad) * r2, z) * mult;
            else if ((a - 8) % 3 == 1) return new Vector3(Mathf.Cos((t3 + (3 - (a - 8) / 3) * theta) * rad) * r3, Mathf.Sin((t3 + (3 - (a - 8) / 3) * theta) * rad) * r3, z) * mult;
            else return new Vector3(Mathf.Cos((t4 + (2 - (a - 8) / 3) * theta) * rad) * r3, Mathf.Sin((t4 + (2 - (a - 8) / 3) * theta) * rad) * r3, z) * mult;
        }
        else
        {
            // Out-of-range indices log a message and return (-1,-1,-1).
            print("Pos index out of bounds.");
            return new Vector3(-1f, -1f, -1f);
        }
    }
}
