/*
 * Pulses the text colour between its original value and a mix of 85% original and 15% white, once
 * per period. OnEnable restarts the cycle at the original colour, and OnDisable restores it.
 */
using UnityEngine;
using UnityEngine.UI;

public class InvalidSeedEffects : MonoBehaviour
{ private Text self;
  private Color ogcolor;
  private float period=1.6f;
  private float moment;
  private const float argcolor=0.15f;
  private Color altcolor;
  private void Awake()
  { self=GetComponent<Text>();
    ogcolor=self.color;
    altcolor=self.color*0.85f+Color.white*argcolor;
  }
  private void OnEnable()
  { moment=Time.time;
  }
  private void OnDisable()
  { self.color=ogcolor;
  }
  private void Update()
  { float timing=Time.time-moment;
    float prop=0.5f*Mathf.Cos((2*Mathf.PI)/period*timing)+0.5f;
    self.color=ogcolor*prop+altcolor*(1-prop);
  }
}
