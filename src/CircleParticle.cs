/*
 * Grows a coloured circle and fades it out over a quarter second, then destroys it; objects left
 * of x = -6 stay idle.
 */
using System;
using UnityEngine;

public class CircleParticle : MonoBehaviour
{
    private SpriteRenderer self;
    [SerializeField]
    private float maxscl = 0.3f;
    private float ogscl = 0.062f;
    private float dur = 0.25f;
    private float begin;
    /// <summary>
    /// Eight colours, indexed by the object's name parsed as an integer.
    /// </summary>
    Color[] colors = new Color[]{
        new Color(1, 1, 1), new Color(0, 0, 1), new Color(1, 0, 0), new Color(0, 1, 0),
        new Color32(170, 85, 0, 255), new Color(0, 0, 0), new Color(1, 1, 0), new Color32(0, 94, 73, 255)
        };
    // Start is called before the first frame update
    void Start()
    {
        if(transform.position.x < -6){
            return;
        }
        begin = Time.time;
        self = GetComponent<SpriteRenderer>();
        self.color = colors[Int32.Parse(gameObject.name)];
    }

    // Update is called once per frame
    void Update()
    {
        if(transform.position.x < -6){
            return;
        }
        // Scale rises linearly from 0.062 to maxscl while alpha falls as 1 - t², t being elapsed
        // time over dur; at half time alpha is 0.75.
        transform.localScale = Vector3.one*(ogscl + (Time.time-begin)/dur * (maxscl-ogscl));
        self.color = new Color(self.color.r, self.color.g, self.color.b, 1f - (Time.time-begin)/dur * (Time.time-begin)/dur);
        if(Time.time-begin > dur){
            Destroy(gameObject);
        }
    }
}
