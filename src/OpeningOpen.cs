/*
 * After wait seconds, moves the object from its start height to twice that height over dur with a
 * quadratic ease-in, then enables tounlock and destroys itself.
 */
using UnityEngine;

public class OpeningOpen : MonoBehaviour
{ private float wait=0.1f;
  private float dur=0.8f;
  [SerializeField] private GameObject[] tounlock;
  private bool move;
  private float begin;
  private float ogy;
  private float endy;
  private void Start()
  { ogy=transform.position.y;
    endy=2*ogy;
    Invoke("Go",wait);
  }
  private void Go()
  { move=true;
    begin=Time.time;
  }
  private void Update()
  { if(move)
    { if(Time.time-begin>=dur)
      { for(int k=0;k<tounlock.Length;k++)
        { tounlock[k].SetActive(true);
        }
        Destroy(gameObject);
        return;
      }
      float coef=((Time.time-begin)/dur)*((Time.time-begin)/dur);
      // This sets x and z to 0. For example, ogy 3 ends at y 6 and passes 3.75 halfway, where coef
      // is 0.25.
      transform.position=Vector3.up*(coef*endy+(1-coef)*ogy);
    }
  }
}
