/*
 * Animates one game piece and reports to mng. A click on an unflipped, idle piece sends Clicked
 * with 0, and a click on a flipped, settled piece sends it with 1. Flip and MoveTo record the
 * start pose and time, and Update animates over dur. At the end it spawns effects named with the
 * piece type, schedules a camera shake and calls RemovePieces. The type comes from the name of
 * child 0 and indexes colors and tul.
 */
using UnityEngine;

public class PieceThings : MonoBehaviour
{ [SerializeField] private Sprite[] tul;
  private Color[] colors=
    {Color.white,Color.blue,Color.red,Color.green,
      new Color32(170,85,0,255),Color.black,new Color(1,1,0)};
  [SerializeField] private GameObject aura;
  [SerializeField] private GameObject expl;
  [SerializeField] private GameObject shrd;
  [SerializeField] private ChiManager mng;
  [SerializeField] private GameObject strike;
  private SpriteRenderer face;
  private bool flipped;
  private bool done;
  private bool moving;
  private int movemode;
  private float begin;
  private float dur=0.6f;
  private Vector3 ogpos;
  private Vector3 ogscl;
  private Vector3 destpos;
  private float ogdist;
  private float soundzpos=3.6f;
  private int type;
  private float camshakedelay;
  private TrailRenderer tren;
  private CameraShake mcam;
  private void Start()
  { face=transform.GetChild(2).GetComponent<SpriteRenderer>();
    tren=GetComponent<TrailRenderer>();
    mcam=Camera.main.gameObject.GetComponent<CameraShake>();
  }
  private void Strike()
  { Instantiate(strike,transform.position+Vector3.forward*
        (soundzpos-transform.position.z),Quaternion.identity).SetActive(true);
  }
  private void Update()
  { if(Input.GetMouseButtonDown(0))
    { Ray ray=Camera.main.ScreenPointToRay(Input.mousePosition);
      RaycastHit hit;
      if(Physics.Raycast(ray,out hit))
      { if(hit.transform==transform)
        { if(!flipped&&!done&&!moving)
          { mng.Clicked(gameObject,0);
          }
          else if(flipped&&done&&!moving)
          { mng.Clicked(gameObject,1);
          }
        }
      }
    }
    // The flip plays only once, because done stays true afterwards. It ends by reporting
    // RemovePieces(0).
    if(flipped&&!done)
    { if(Time.time-begin<dur)
      { transform.position=PosFlip((Time.time-begin)/dur);
        transform.eulerAngles=RotFlip((Time.time-begin)/dur);
        transform.localScale=SclFlip((Time.time-begin)/dur);
      }
      else
      { transform.position=PosFlip(1);
        transform.eulerAngles=RotFlip(1);
        transform.localScale=SclFlip(1);
        Instantiate(aura,transform.position+Vector3.forward*0.5f,
            Quaternion.identity).name=type.ToString();
        Instantiate(expl,transform.position+Vector3.forward*-0.46875f,
            Quaternion.identity).name=type.ToString();
        Strike();
        mcam.Invoke("Shake",camshakedelay);
        done=true;
        mng.RemovePieces(0);
      }
    }
    if(moving)
    { if(Time.time-begin<dur)
      { transform.position=PosMove((Time.time-begin)/dur,movemode);
        transform.localScale=SclFlip((Time.time-begin)/dur);
      }
      else
      { transform.position=PosMove(1,movemode);
        transform.localScale=SclFlip(1);
        Instantiate(aura,transform.position+Vector3.forward*0.5f,
            Quaternion.identity).name=type.ToString();
        Instantiate(expl,transform.position+Vector3.forward*-0.46875f,
            Quaternion.identity).name=type.ToString();
        Strike();
        mcam.Invoke("Shake",camshakedelay);
        moving=false;
        mng.RemovePieces(movemode);
      }
    }
  }
  public void Shatter()
  { GameObject S=Instantiate(shrd,transform.position,Quaternion.identity);
    S.name=type.ToString();
    S.SetActive(true);
    Instantiate(expl,transform.position+Vector3.forward*-0.46875f,
         Quaternion.identity).name=type.ToString();
    mcam.Invoke("Shake",camshakedelay);
    Destroy(gameObject);
  }
  public void MoveTo(int n,int code=0)
  { movemode=code;
    ogpos=transform.position;
    ogscl=transform.localScale;
    ogdist=Mathf.Abs(transform.position.z-Camera.main.transform.position.z);
    // The target comes from mng.Pos for n, and movemode then shapes the path in PosMove.
    destpos=mng.Pos(n,0);
    begin=Time.time;
    moving=true;
  }
  public void Flip()
  { flipped=true;
    begin=Time.time;
    ogpos=transform.position;
    ogscl=transform.localScale;
    ogdist=Mathf.Abs(transform.position.z-Camera.main.transform.position.z);
    // colors has seven entries, so this name must parse to an integer from 0 to 6.
    type=int.Parse(transform.GetChild(0).name);
    tren.startColor=new Color(colors[type].r,colors[type].g,colors[type].b,0.83f);
    tren.endColor=new Color(colors[type].r,colors[type].g,colors[type].b,0);
    face.sprite=tul[type];
  }
  private float Pow(float a,float b)
  { return Mathf.Pow(a,b);
  }
  private Vector3 PosMove(float a,int m)
  { if((m==0)||(m==1))
    { float coef;
      // coef rises from 0 to about 1 at a = 0.8, where the quartic gives 0.99998, then falls
      // linearly to 0 at a = 1.
      if(a<0.8)
      { coef=-6.77083f*Pow(a,4)+16.25f*Pow(a,3)-14.7292f*Pow(a,2)+6.1f*a;
      }
      else
      { coef=-5*a+5;
      }
      float prop;
      // prop is 0.75 * coef up to a = 0.8, reaching 0.75, then 1.25a - 0.25, which reaches 1. The
      // piece therefore ends exactly at destpos; for example, a = 0.9 gives 0.875.
      if(a<0.8)
      { prop=coef*0.75f;
      }
      else
      { prop=a*1.25f-0.25f;
      }
      // The arc moves the piece along -z by up to 2 units mid-move and brings it back to 0 at the
      // end.
      return ogpos*(1-prop)+destpos*prop+Vector3.back*coef*2;
    }
    else if(m==2)
    { float coef;
      if(a<0.8)
      { coef=-6.77083f*Pow(a,4)+16.25f*Pow(a,3)-14.7292f*Pow(a,2)+6.1f*a;
      }
      else
      { coef=-5*a+5;
      }
      float prop;
      if(a<0.8)
      { prop=coef*0.75f;
      }
      else
      { prop=a*1.25f-0.25f;
      }
      // Mode 2 uses a lower arc of up to 1.5, and any other mode returns the origin.
      return ogpos*(1-prop)+destpos*prop+Vector3.back*coef*1.5f;
    }
    return Vector3.zero;
  }
  private Vector3 PosFlip(float a)
  { float coef;
    if(a<0.8)
    { coef=-6.77083f*Pow(a,4)+16.25f*Pow(a,3)-14.7292f*Pow(a,2)+6.1f*a;
    }
    else
    { coef=-5*a+5;
    }
    // Pulls the piece toward the world origin by up to 40% and moves it along -z by up to 2. Both
    // offsets return to 0, so the piece lands back at ogpos.
    return ogpos*(1-0.4f*coef)+Vector3.back*coef*2;
  }
  private Vector3 RotFlip(float a)
  { float coef;
    if(a<0.8)
    { coef=(-6.77083f*Pow(a,4)+16.25f*Pow(a,3)-14.7292f*Pow(a,2)+6.1f*a)*180;
    }
    else
    { coef=180;
    }
    return new Vector3(coef,0,0);
  }
  private Vector3 SclFlip(float a)
  { return ogscl*ogdist/Mathf.Abs(transform.position.z-Camera.main.transform.position.z);
  }
}
