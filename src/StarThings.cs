/*
 * Grows and shrinks a star once along a parabola (0, then 1 midway, then 0) over a random
 * 0.52–2.25 s, then destroys it.
 */
using UnityEngine;

public class StarThings:MonoBehaviour
{
    float scl,dur,begin;
    Vector3 vec=new Vector3(0.3f,0.4f,1f);
    void Start()
    {
        float give=Random.Range(-1f,1f);
        if(give<0){scl=1.0f+give*0.34f;}
        else{scl=1.0f+give*1.0f;}
        // scl lies in 0.66–2 before this, and dividing by the parent's scale removes the parent's
        // effect on world size.
        scl/=transform.parent.lossyScale.x;
        dur=Random.Range(0.52f,2.25f);
        begin=Time.time;
    }
    void Update()
    {
        if(Time.time-begin>dur)Destroy(gameObject);
        float mul=(Time.time-begin)/dur;
        float mm=-4*(mul-0.5f)*(mul-0.5f)+1;
        transform.localScale=vec*scl*mm;
    }
}
