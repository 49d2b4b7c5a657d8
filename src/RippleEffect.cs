/*
 * Produces expanding, fading rings: a parent keeps spawning copies of its first child, and each
 * copy grows from ogscl to maxscl while its alpha falls to zero over dur seconds, then destroys
 * itself.
 */
using UnityEngine;

public class RippleEffect : MonoBehaviour
{
    [SerializeField] bool isparent;
    GameObject drip;
    SpriteRenderer self;
    float begin,dur=2f,fastdur=0.5f,freq=2f,ogscl=0.062f,maxscl=0.108f;
    private void OnEnable()
    {
        begin=Time.time;
        if(isparent)
        {
            // Index 0 is the template, so a restart clears only leftover rings, then spawns one
            // normal ring and one named "87", which uses fastdur.
            for(int i=1;i<transform.childCount;i++)Destroy(transform.GetChild(i).gameObject);
            if(drip==null)drip=transform.GetChild(0).gameObject;
            Instantiate(drip,transform.position,Quaternion.identity,transform).SetActive(true);
            GameObject g=Instantiate(drip,transform.position,Quaternion.identity,transform);
            g.name="87";
            g.SetActive(true);
        }
        else
        {
            if(self==null)self=GetComponent<SpriteRenderer>();
            if(name=="87"){dur=fastdur;}
        }
    }
    private void Update()
    {
        if(isparent)
        {
            // With dur 2 and freq 2, a ring spawns every second, so two overlap.
            if(Time.time-begin>=dur/freq)
            {
                Instantiate(drip,transform.position,Quaternion.identity,transform).SetActive(true);
                begin=Time.time;
            }
        }
        else
        {
            transform.localScale=Vector3.one*(ogscl+(maxscl-ogscl)*(Time.time-begin)/dur);
            self.color=new Color(self.color.r,self.color.g,self.color.b,1f-(Time.time-begin)/dur);
            if(Time.time-begin>dur)Destroy(gameObject);
        }
    }
}
