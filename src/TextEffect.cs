/*
 * Shows the object's name as text, turning it red with a red light and sound for "FOUL" or a
 * negative number, then drifts and fades it after one second.
 */
using UnityEngine;

public class TextEffect:MonoBehaviour
{
    TextMesh self;
    float dur1=1,dur2=0.6f,moment,end=1;
    Vector3 ogpos;
    void Start()
    {
        self=GetComponent<TextMesh>();
        self.text=name;
        // Any name other than "FOUL" must parse as an integer.
        if(name=="FOUL"||int.Parse(name)<0)
        {
            self.color=new Color32(176,0,9,255);
            transform.GetChild(0).GetComponent<Light>().color=new Color32(255,1,4,255);
            GetComponent<AudioSource>().Play();
        }
        ogpos=transform.position;
        moment=Time.time;
    }
    void Update()
    {
        if(Time.time-moment>=dur1+dur2)Destroy(gameObject);
        if(Time.time-moment>dur1)
        {
            float mul=(Time.time-moment-dur1)/dur2;
            float r=1.618f;
            // calc dips below zero until mul≈0.618 with alpha held at 1, then reaches
            // 1.618²−1.618≈1, ending one unit up and transparent.
            float calc=r*mul*(r*mul)-r*mul;
            transform.position=ogpos+Vector3.up*end*calc;
            self.color=new Color(self.color.r,self.color.g,self.color.b,calc<0?1:1-calc);
        }
    }
}
