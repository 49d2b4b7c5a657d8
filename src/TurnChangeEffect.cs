/*
 * The object's name picks a turn banner that sweeps across with its name as text, or a "game over"
 * banner that swings in, holds and fades.
 */
using UnityEngine;

public class TurnChangeEffect:MonoBehaviour
{
    Vector3 ogpos=new Vector3(18.5f,0,-3f),diff=new Vector3(-37,0,0);
    float dur=1,begin,ggdur=0.5f,ggwait=1,ggdur2=0.5f;
    bool gameover;
    const float a=2.14f,b=0.73f,c=1.15f;
    SpriteRenderer self;
    TextMesh text;
    AudioSource sfx;
    void Start()
    {
        gameover=name=="game over";
        if(!gameover)
        {
            this.transform.GetChild(0).GetComponent<TextMesh>().text=name;
            sfx=GetComponent<AudioSource>();
        }
        else
        {
            self=GetComponent<SpriteRenderer>();
            text=transform.GetChild(0).GetComponent<TextMesh>();
        }
        begin=Time.time;
    }
    void Update()
    {
        if(!gameover)
        {
            if(Time.time-begin>dur&&!sfx.isPlaying)Destroy(gameObject);
            float mul=(Time.time-begin)/dur;
            // (2t−1)^5+1 gives 0, 1 and 2 at t=0, 0.5 and 1, so the banner lingers near x=0 at
            // mid-time; it keeps moving past −18.5 until the sound ends.
            float calc=(2*mul-1)*(2*mul-1)*(2*mul-1)*(2*mul-1)*(2*mul-1)+1;
            transform.position=ogpos+calc/2*diff;
        }
        else
        {
            float dti=Time.time-begin;
            if(dti<ggdur)
            {
                float mul=(Time.time-begin)/ggdur;
                // The curve overshoots: x≈20.8 at t=0, −3.15 at t=0.73 and ≈0.13 at t=1, then it
                // snaps to 0.
                transform.position=new Vector3(21-((-a)*(mul-b)*(mul-b)+c)*21,0,transform.position.z);
            }
            else
            {
                dti-=ggdur;
                transform.position=new Vector3(0,0,transform.position.z);
                if(dti>ggwait)
                {
                    dti-=ggwait;
                    if(dti<ggdur2)
                    {
                        // After a ggwait hold, the sprite fades from 208/255 alpha and the text
                        // from 1.
                        self.color=new Color(self.color.r,self.color.g,self.color.b,(1-dti/ggdur2)*208.0f/255);
                        text.color=new Color(text.color.r,text.color.g,text.color.b,1-dti/ggdur2);
                    }
                    else Destroy(gameObject);
                }
            }
        }
    }
}
