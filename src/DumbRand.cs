/*
 * Draws a random int; the parity of another draw picks its sign.
 */
using UnityEngine;

public class DumbRand : MonoBehaviour
{
    static System.Random r = new System.Random();

    public int RandInt()
    {
        int bs = r.Next();
        return (bs%2 == 0) ? r.Next() : -1*r.Next()-1;
    }
}
