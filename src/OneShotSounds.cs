/*
 * Keeps the sound's volume at vol times the master and SFX percentages, re-read every frame so
 * setting changes apply during playback. Destroys the object after life seconds.
 */
using UnityEngine;

public class OneShotSounds : MonoBehaviour
{ [SerializeField] private float vol=1;
  [SerializeField] private float life=3;
  private AudioSource self;
  private void Start()
  { self=GetComponent<AudioSource>();
    self.volume=vol*PlayerPrefs.GetInt("master",100)*
        PlayerPrefs.GetInt("SFX",100)/10000f;
    Invoke("Gone",life);
  }
  private void Update()
  { self.volume=vol*PlayerPrefs.GetInt("master",100)*
        PlayerPrefs.GetInt("SFX",100)/10000f;
  }
  private void Gone()
  { Destroy(gameObject);
  }
}
