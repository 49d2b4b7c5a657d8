/*
 * Grows a sprite linearly from scale 1.8 to 3.6 over 0.25 seconds while its alpha falls as 1 minus
 * the squared progress. The light's range follows the scale and its intensity follows the alpha,
 * and the object destroys itself at the end.
 */
using UnityEngine;

public class ExplosionCircle : MonoBehaviour
{ private SpriteRenderer self;
  private Light light;
  private float begin;
  private float maxscl=3.6f;
  private float ogscl=1.8f;
  private float dur=0.25f;
  private void Start()
  { self=GetComponent<SpriteRenderer>();
    light=GetComponent<Light>();
    begin=Time.time;
  }
  private void Update()
  { transform.localScale=Vector3.one*(ogscl+(Time.time-begin)/dur*(maxscl-ogscl));
    self.color=new Color(self.color.r,self.color.g,self.color.b,
        1-(Time.time-begin)/dur*(Time.time-begin)/dur);
    light.range=transform.localScale.x*0.96f/ogscl;
    light.intensity=self.color.a;
    if(Time.time-begin>dur)
    { Destroy(gameObject);
    }
  }
}
