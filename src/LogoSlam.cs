/*
 * Once wait has passed, slides the object linearly from its start position to endpos over dur
 * seconds. On the first frame after that, it snaps to endpos, enables tounlock, spawns the aura,
 * explosion and taiko objects at effpos and shakes the camera. The done flag stops this from
 * repeating.
 */
using UnityEngine;

public class LogoSlam : MonoBehaviour
{ [SerializeField] private float wait;
  private float begin;
  private float dur=0.16f;
  private bool done;
  private Vector3 ogpos;
  [SerializeField] private Vector3 effpos;
  private Vector3 endpos=new Vector3(6.91f,0,0);
  [SerializeField] private CameraShake mcam;
  [SerializeField] private GameObject aura;
  [SerializeField] private GameObject expl;
  [SerializeField] private GameObject[] tounlock;
  [SerializeField] private GameObject taiko;
  private void Start()
  { ogpos=transform.position;
    begin=Time.time;
  }
  private void Update()
  { if((!done)&&(Time.time-begin>=wait))
    { if(Time.time-begin-wait>=dur)
      { done=true;
        transform.position=endpos;
        for(int k=0;k<tounlock.Length;k++)
        { tounlock[k].SetActive(true);
        }
        GameObject A=Instantiate(aura,effpos,Quaternion.identity);
        // ExplosionIWithTrail reads the name "7" as colour type 7 with no extra bursts.
        A.name="7";
        A.SetActive(true);
        GameObject E=Instantiate(expl,effpos,Quaternion.identity);
        E.name="7";
        E.SetActive(true);
        Instantiate(taiko,effpos+Vector3.back*5,Quaternion.identity).SetActive(true);
        mcam.Shake();
      }
      else
      { transform.position=endpos*(Time.time-begin-wait)/dur+
            ogpos*(1-(Time.time-begin-wait)/dur);
      }
    }
  }
}
