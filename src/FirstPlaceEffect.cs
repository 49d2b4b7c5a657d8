/*
 * Only a text reading "1st" in full yellow spawns stars, which are copies of its first child
 * placed at random offsets. The first star comes after 0.94 to 1.25 seconds, then another every
 * 0.44 to 0.75 seconds.
 */
using UnityEngine;

public class FirstPlaceEffect : MonoBehaviour
{ private TextMesh self;
  private GameObject star;
  private bool ok;
  private void Start()
  { self=GetComponent<TextMesh>();
    star=transform.GetChild(0).gameObject;
    if((self.color==new Color32(255,255,0,255))&&(self.text=="1st"))
    { Invoke("GenerateStar",Random.Range(0.94f,1.25f));
    }
  }
  private void GenerateStar()
  { GameObject there=Instantiate(star,transform.position+new Vector3
        (Random.Range(-0.144f,1.653f),Random.Range(-0.586f,0.612f),
        0),Quaternion.identity,transform);
    there.SetActive(true);
    Invoke("GenerateStar",Random.Range(0.44f,0.75f));
  }
}
