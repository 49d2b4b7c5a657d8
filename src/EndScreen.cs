/*
 * Runs the end-of-game sequence. GameOver stores the results and shows the banner, and Darken is
 * invoked 1.5 seconds later to start the overlay fade. Update then raises the overlay's alpha to
 * capalpha over durdark seconds and calls OpenEntire, which fills the result rows, prints the seed
 * and reveals the panel. GameOver must run first, because the later steps read the arrays it
 * stores.
 */
using UnityEngine;

public class EndScreen : MonoBehaviour
{ private float waitbanner=1.5f;
  [SerializeField] private GameObject ggbanner;
  private float capalpha=0.5f;
  private float durdark=0.5f;
  [SerializeField] private SpriteRenderer darkness;
  [SerializeField] private GameObject entire;
  private bool darkening;
  private float darkstart;
  private int pcount;
  private int[] scores;
  private int[] ranks;
  private bool[] active;
  private TextMesh[] ptext=new TextMesh[4];
  private TextMesh[] rtext=new TextMesh[4];
  private string[] ordinal=
    {"1st","2nd","3rd","4th"};
  private Color[] colorrank=
   {new Color32(255,255,0,255),new Color32(222,222,235,255),new Color32(181,90,2,255),new Color32(0,94,73,255)};
  private string seed;
  [SerializeReference] private TextMesh sdcd;
  public void GameOver(int pc, int[] scr, bool[] act, int[] rnk, string sd)
  { pcount=pc;
    scores=scr;
    active=act;
    ranks=rnk;
    seed=sd;
    ggbanner.SetActive(true);
    Invoke("Darken",waitbanner);
  }
  private void Darken()
  { darkness.gameObject.SetActive(true);
    darkstart=Time.time;
    darkening=true;
  }
  private void Update()
  { if(darkening)
    { float alpha=(Time.time-darkstart)/durdark;
      if(alpha<1)
      { darkness.color=new Color(darkness.color.r,darkness.color.g,
          darkness.color.b,alpha*capalpha);
      }
      else
      { darkening=false;
        darkness.color=new Color(darkness.color.r,darkness.color.g,
            darkness.color.b,capalpha);
        OpenEntire();
      }
    }
  }
  private void OpenEntire()
  { for(int k=0;k<4;k++)
    { ptext[k]=entire.transform.GetChild(k).GetComponent<TextMesh>();
      rtext[k]=entire.transform.GetChild(k+4).GetComponent<TextMesh>();
    }
    int cur=0;
    // Rows are filled in rank order. Players who share a rank each get their own row with the same
    // ordinal.
    for(int ord=0;ord<4;ord++)
    { for(int num=0;num<pcount;num++) 
      { if(ranks[num]==ord)
        { ptext[cur].text=
            "Player "+(num+1).ToString()+
            ": "+(active[num]?"<b>"+scores[num].ToString()+"</b>":"<i>out</i>");
          rtext[cur].text=ordinal[ord];
          // Last place always takes the fourth colour, so with three players rank 2 shows in the
          // fourth colour instead of the third.
          rtext[cur].color=colorrank[ord==pcount-1?3:ord];
          ptext[cur].gameObject.SetActive(true);
          rtext[cur].gameObject.SetActive(true);
          cur++;
        }
      }
    }
    sdcd.text="Seed/Code:\n";
    for(int k=0;k<seed.Length;k++)
    { if((k%14==0)&&(k>0))
      { sdcd.text+="\n";
      }
      sdcd.text+=seed[k].ToString();
    }
    entire.SetActive(true);
  }
}
