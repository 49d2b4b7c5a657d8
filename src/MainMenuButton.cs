/*
 * Works as a mouse button on a collider. Each frame a raycast from the cursor sets hover, which is
 * shown by child 2. Pressing on the button arms wait and tints it. Releasing while still over it
 * calls ToMenu, and releasing anywhere else just disarms it. ToMenu removes any object named
 * messenger, shows child 3 and loads the Menu scene.
 */
using UnityEngine;

public class MainMenuButton : MonoBehaviour
{ private bool wait;
  private Color presscolor=new Color32(238,238,238,255);
  private GameObject[] kids;
  private SpriteRenderer self;
  private void Start()
  { kids=new GameObject[transform.childCount];
    self=transform.GetComponent<SpriteRenderer>();
    for(int k=0;k<kids.Length;k++)
    { kids[k]=transform.GetChild(k).gameObject;
    }
  }
  private void Update()
  { bool targeted=false;
    Ray ray=Camera.main.ScreenPointToRay(Input.mousePosition);
    RaycastHit hit;
    if(Physics.Raycast(ray,out hit))
    { if(hit.transform==transform)
      { targeted=true;
      }
    }
    if(targeted)
    { kids[2].SetActive(true);
      if(Input.GetMouseButtonDown(0))
      { wait=true;
        self.color=presscolor;
      }
    }
    else
    { kids[2].SetActive(false);
    }
    if(Input.GetMouseButtonUp(0))
    { self.color=Color.white;
      kids[2].SetActive(false);
      if(wait&&targeted)
      { ToMenu();
      }
      wait=false;
    }
  }
  private void ToMenu()
  { GameObject M=GameObject.Find("messenger");
    if(M!=null)
    { Destroy(M);
    }
    kids[3].SetActive(true);
    UnityEngine.SceneManagement.SceneManager.LoadScene("Menu");
  }
}
