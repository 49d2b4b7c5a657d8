/*
 * Keeps the player count and the seed across scene loads. CheckSeed accepts an empty entry, a
 * 28-character code or an integer, and for each result it sets the warning and the Go button
 * together.
 */
using UnityEngine;
using UnityEngine.UI;

public class MessageMessenger : MonoBehaviour
{ public int pcount=2;
  public string seed="";
  [SerializeField] private GameObject hep;
  [SerializeField] private GameObject[] players;
  [SerializeField] private InputField sdcd;
  [SerializeField] private GameObject invalid;
  [SerializeField] private Button gobutton;
  private void Awake()
  { DontDestroyOnLoad(gameObject);
  }
  public void CheckSeed()
  { string seed=sdcd.text;
    // empty
    if(seed=="")
    { invalid.SetActive(false);
      gobutton.interactable=true;
      this.seed=seed;
      return;
    }
    // code of 7 characters 1 through 7
    if(seed.Length==28)
    { int[] counts=new int[7];
      bool fail=false;
      for(int k=0;k<seed.Length;k++)
      { if((seed[k]-49<0)||(seed[k]-49>6))
        { fail=true; break;
        }
        counts[seed[k]-49]++;
        if(counts[seed[k]-49]>4)
        { fail=true; break;
        }
      }
      if(!fail)
      { invalid.SetActive(false);
        gobutton.interactable=true;
        this.seed=seed;
        return;
      }
    }
    // seed in integer
    try
    { int.Parse(seed);
    }
    catch
    { invalid.SetActive(true);
      gobutton.interactable=false;
      return;
    }
    invalid.SetActive(false);
    gobutton.interactable=true;
    this.seed=seed;
    return;
  }
  public void PlayerCount(int pc)
  { if((pc<2)||(pc>4))
    { return;
    }
    pcount=pc;
    hep.transform.position=new Vector3(players[pc-2].transform.position.x,
        hep.transform.position.y,hep.transform.position.z);
  }
}
