/*
 * On enable, eases the object along x from bgslide to edslide while its tint child repeatedly
 * sweeps from offset begin to end; Stop freezes both for good.
 */
using UnityEngine;

public class TintEffect:MonoBehaviour
{
    float begin=-2.463f,end=2.365f,dur=2.5f,wait=0.625f,slidedur=1f,moment,bgslide=-10.85f,edslide=-7.38f,slidestart;
    GameObject tint;
    bool stop;
    private void OnEnable()
    {
        transform.position=new Vector3(bgslide,transform.position.y,transform.position.z);
        if(tint==null)tint=transform.GetChild(0).gameObject;
        slidestart=moment=Time.time;
    }
    private void Update()
    {
        if(stop)return;
        if(Time.time-moment>dur+wait)
        {
            // moment resets every dur+wait seconds; during the wait the sweep extrapolates past
            // end, reaching about 3.57 at the reset.
            moment=Time.time;
        }
        if(Time.time-slidestart<slidedur)
        {
            // 1+(t−1)^7 rises fast, then flattens to 1 at t=1.
            float mul=Mathf.Pow((Time.time-slidestart)/slidedur-1f,7)+1;
            transform.position=new Vector3(bgslide*(1-mul)+edslide*mul,transform.position.y,transform.position.z);
        }
        else
        {
            transform.position=new Vector3(edslide,transform.position.y,transform.position.z);
        }
        tint.transform.position=transform.position+Vector3.right*(end*(Time.time-moment)/dur+begin*(1-(Time.time-moment)/dur));
    }
    public void Stop()
    {
        stop=true;
    }
}
