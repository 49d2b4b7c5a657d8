/*
 * Shows a white glow child only while the button is interactable. Its alpha follows a sine from 0
 * up to maxalpha and back once per period, starting at 0 because the phase begins at the sine's
 * minimum.
 */
using UnityEngine;
using UnityEngine.UI;

public class GoButton : MonoBehaviour
{ private Image light;
  private Button self;
  private float period=1.6f;
  private float maxalpha=0.2f;
  private float moment;
  private void Start()
  { self=GetComponent<Button>();
    light=transform.GetChild(0).GetComponent<Image>();
    moment=Time.time;
  }
  private void Update()
  { light.gameObject.SetActive(self.interactable);
    float timing=Time.time-moment;
    light.color=new Color(1,1,1,maxalpha*0.5f*
        (Mathf.Sin(Mathf.PI*(timing-period/4)/(period/2))+1));
  }
}
