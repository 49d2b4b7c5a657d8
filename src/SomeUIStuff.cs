/*
 * Runs up to three animations, each switched on in Start by the serialized data present. These are
 * a delayed fade-in from sevenelementgame, a rise-then-pulse sprite from duan that a click drops
 * off screen, and a RectTransform slide-in while cover fades. The modes share begin and ogpos, so
 * when more than one is on, the later setup overwrites them.
 */
using UnityEngine;

public class SomeUIStuff:MonoBehaviour
{
    /// <summary>
    /// [0] is the fade duration and [1] the delay.
    /// </summary>
    [SerializeField] float[] sevenelementgame;
    SpriteRenderer srself;
    bool fadein;
    const float pi=Mathf.PI;
    float begin;
    /// <summary>
    /// [0] delay, [1] rise duration, [2] pulse period, [3] lowest pulse alpha (must be below 1),
    /// [4] lift height.
    /// </summary>
    [SerializeField] float[] duan;
    bool fi2,fout,mousedown;
    float curalpha;
    Vector3 ogpos,curpos;
    const float bottomy=-8.18f,startfadedur=0.48f;
    [SerializeReference] GameObject[] tounlock;
    [SerializeField] GameObject click;
    [SerializeReference] SpriteRenderer cover;
    RectTransform rectself;
    bool slidein;
    void Start()
    {
        if(sevenelementgame.Length>=2)
        {
            srself=GetComponent<SpriteRenderer>();
            begin=Time.time+sevenelementgame[1];
            fadein=true;
        }
        if(duan.Length>=5)
        {
            ogpos=transform.position;
            srself=GetComponent<SpriteRenderer>();
            begin=Time.time+duan[0];
            fi2=true;
        }
        if(cover!=null)
        {
            rectself=GetComponent<RectTransform>();
            ogpos=rectself.anchoredPosition3D;
            begin=Time.time;
            slidein=true;
        }
    }
    void Update()
    {
        if(fadein)
        {
            if(Time.time-begin>=sevenelementgame[0])
            {
                srself.color=Color.white;
                fadein=false;
            }
            else
            {
                // Alpha works out to t/d, negative during the delay and 1 after
                // sevenelementgame[0] seconds.
                srself.color=Color.white-Color.black*(1f-(Time.time-begin)/sevenelementgame[0]);
            }
        }
        if(fi2)
        {
            if(Time.time>=begin)
            {
                float mul;
                // Clicks count only after a seventh of the rise, and a release needs a press seen
                // in that window.
                if(!fout&&(Time.time-begin)/duan[1]>=1f/7)
                {
                    if(Input.GetMouseButtonDown(0))mousedown=true;
                    if(mousedown&&Input.GetMouseButtonUp(0))
                    {
                        curalpha=srself.color.a;
                        curpos=transform.position;
                        begin=Time.time;
                        for(int i=0;i<tounlock.Length;i++)
                        {
                            if(i==0)
                            {
                                tounlock[i].GetComponent<RectTransform>().anchoredPosition3D=new Vector3(-1146f,0f,0f);
                                tounlock[i].transform.GetChild(tounlock[i].transform.childCount-1).gameObject.SetActive(true);
                            }
                            tounlock[i].SetActive(true);
                        }
                        fout=true;
                    }
                }
                if(fout)
                {
                    mul=(Time.time-begin)/startfadedur;
                    if(mul<1f)
                    {
                        // Quadratic ease-in toward bottomy over 0.48 s, fading from the captured
                        // alpha; afterward the object deactivates itself.
                        transform.position=curpos+Vector3.up*(bottomy-curpos.y)*(mul*mul);
                        srself.color=new Color(1f,1f,1f,curalpha*(1-(mul*mul)));
                    }
                    else
                    {
                        gameObject.SetActive(false);
                    }
                }
                else if((Time.time-begin)/duan[1]<1f)
                {
                    mul=(Time.time-begin)/duan[1];
                    // Alpha follows sin(π/2·t/duan[1]) from 0 to 1, and the lift follows alpha.
                    srself.color=Color.white-Color.black+Color.black*Mathf.Sin(pi/2*mul);
                    transform.position=ogpos+Vector3.up*duan[4]*srself.color.a;
                }
                else
                {
                    mul=(Time.time-begin-duan[1])/duan[2];
                    float mn=duan[3];
                    // Alpha swings between duan[3] and 1 every duan[2] seconds, and position maps
                    // that range to ±duan[4]; with duan[3]=0.5, alpha 1 sits at +duan[4] and 0.5
                    // at −duan[4].
                    srself.color=Color.white-Color.black+Color.black*(Mathf.Cos(2*pi*mul)*(1-mn)/2+(1+mn)/2);
                    transform.position=ogpos+Vector3.up*duan[4]*(srself.color.a-(1+mn)/2)*2/(1-mn);
                }
            }
        }
        if(slidein)
        {
            float mul=(Time.time-begin)/startfadedur;
            if(mul>=1)
            {
                cover.gameObject.SetActive(false);
                rectself.anchoredPosition3D=Vector3.zero;
                slidein=false;
            }
            else
            {
                // (mul−1)² shrinks from 1 to 0, and cover's alpha works out to the same factor; at
                // mul 0.5 both are 0.25.
                rectself.anchoredPosition3D=ogpos*((mul-1)*(mul-1));
                cover.color=Color.white-Color.black*(-((mul-1)*(mul-1))+1);
            }
        }
    }
}
