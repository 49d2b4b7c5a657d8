/*
 * Drives a burst of trailed particles. The root reads its name as a number, using the number mod 8
 * as the colour type and the number divided by 8 as the count of extra bursts. It clones its first
 * child into particles and schedules More for each extra burst. Every clone copies the name, so it
 * parses the same type, then flies outward in a random direction, fading, until it is destroyed
 * after dur. The root's light widens and dims over its lengthened dur.
 */
using UnityEngine;

public class ExplosionIWithTrail : MonoBehaviour
{ private SpriteRenderer self;
  private TrailRenderer trail;
  private Light lt;
  private Color[] colors=
    {Color.white,Color.blue,Color.red,Color.green,
      new Color32(170,85,0,255),Color.black,
      new Color(1,1,0),new Color32(0,94,73,255)};
  private Color[] lightcolors=
    {Color.white,Color.blue,Color.red,Color.green,
      new Color32(170,85,0,255),new Color(0.125f,0.125f,0.125f),
      new Color(1,1,0),new Color32(0,94,73,255)};
  private Vector3 ogpos;
  [SerializeField] private float maxscl=2.6625f;
  private float ogscl=0.55025f;
  private float dur=0.25f;
  private Vector3 dire;
  private float minus;
  private float begin;
  private float burstdelay=0.12f;
  private float ogalpha=0.94f;
  private float ogitst=0.9375f;
  private bool isparent;
  private bool istemplate;
  private int timesleft;
  private void Start()
  { istemplate=transform.position.x<-6;
    if(istemplate)
    { return;
    }
    isparent=(transform.parent==null);
    // For example, the name "15" gives type 7 and miniround 1, so one extra burst follows.
    int type=int.Parse(name)%8;
    int miniround=int.Parse(name)/8;
    timesleft=miniround;
    if(isparent)
    { dur+=burstdelay*miniround;
      lt=GetComponent<Light>();
      lt.color=lightcolors[type];
      GameObject template=transform.GetChild(0).gameObject;
      // The fractional part of Time.time picks 0 to 4 extra particles, giving 19 to 23.
      int number=Mathf.RoundToInt((Time.time%1)*14%1*4)+19;
      for(int k=0;k<number;k++)
      { GameObject particle=Instantiate(template,transform.position,Quaternion.identity,transform);
        particle.transform.position+=Vector3.forward*0.96875f;
        particle.name=name;
        particle.SetActive(true);
      }
      if(timesleft>0)
      { Invoke("More",burstdelay);
      }
      begin=Time.time;
      return;
    }
    begin=Time.time;
    self=GetComponent<SpriteRenderer>();
    trail=GetComponent<TrailRenderer>();
    self.color=colors[type];
    trail.startColor=new Color(colors[type].r,colors[type].g,colors[type].b,ogalpha);
    trail.endColor=new Color(colors[type].r,colors[type].g,colors[type].b,0);
    ogpos=transform.position;
    // Distance subtracted from the travel, proportional to half the particle's width.
    minus=transform.localScale.x/2*6.01f;
    float angle=Random.Range(0,1f)*2*Mathf.PI;
    dire=new Vector3(Mathf.Cos(angle),Mathf.Sin(angle),0);
    if(miniround>0)
    { ogscl=0;
    }
  }
  private void Update()
  { if(istemplate)
    { return;
    }
    if(isparent)
    { lt.range=1.839f*(ogscl+(Time.time-begin)/dur*(maxscl-ogscl));
      lt.intensity=ogitst*(1-(Time.time-begin)/dur);
      if(Time.time-begin>dur)
      { Destroy(gameObject);
      }
      return;
    }
    // Distance from ogpos along dire grows linearly over dur, from ogscl - minus to maxscl -
    // minus.
    transform.position=ogpos+dire*(ogscl+(Time.time-begin)/dur*(maxscl-ogscl)-minus);
    // The body and the trail head fade as ogalpha times one minus the squared progress. They dim
    // slowly at first and reach zero at dur.
    self.color=new Color(self.color.r,self.color.g,
        self.color.b,ogalpha*(1 
        -(Time.time-begin)/dur*(Time.time-begin)/dur));
    trail.startColor=new Color(trail.startColor.r,trail.startColor.g,
        trail.startColor.b,ogalpha*(1
        -(Time.time-begin)/dur*(Time.time-begin)/dur));
    if(Time.time-begin>dur)
    { Destroy(gameObject);
    }
  }
  private void More()
  { timesleft--;
    GameObject template=transform.GetChild(0).gameObject;
    // Later bursts spawn 28 to 32 particles.
    int number=Mathf.RoundToInt((Time.time%1)*14%1*4)+28;
    for(int k=0;k<number;k++)
    { GameObject particle=Instantiate(template,transform.position,Quaternion.identity,transform);
      particle.transform.position+=Vector3.forward*0.96875f;
      particle.name=name;
      particle.SetActive(true);
    }
    if(timesleft>0)
    { Invoke("More",burstdelay);
    }
  }
}
