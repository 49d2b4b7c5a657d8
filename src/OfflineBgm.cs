/*
 * Plays music at a volume scaled by the stored master and music percentages; for example, 80 and
 * 50 give 0.4. ChangeSong stops the clip and swaps in fingrv. After wait seconds, Update starts it
 * and raises the volume linearly from 0 to vol2 over dur.
 */
using UnityEngine;

public class OfflineBgm : MonoBehaviour
{ [SerializeField] private float vol=1;
  [SerializeField] private float vol2=1;
  [SerializeField] private AudioClip fingrv;
  private AudioSource self;
  private float wait=1.5f;
  private float dur=3.8888888f;
  private float moment;
  private float volmult;
  private bool fadein;
  private void Start()
  { self=GetComponent<AudioSource>();
    volmult=PlayerPrefs.GetInt("master",100)*PlayerPrefs.GetInt("music",100)/10000f;
    self.volume=vol*volmult;
  }
  public void ChangeSong()
  { self.Stop();
    self.clip=fingrv;
    self.volume=0;
    moment=Time.time+wait;
    fadein=true;
  }
  private void Update()
  { if(fadein&&(Time.time>=moment))
    { if(!self.isPlaying)
      { self.Play();
      }
      float coef=(Time.time-moment)/dur;
      if(coef>=1)
      { self.volume=vol2*volmult;
        fadein=false;
      }
      else
      { self.volume=vol2*volmult*coef;
      }
    }
  }
}
