/*
 * Plays the clip chosen by Begin and destroys the object four seconds later, whatever the clip's
 * length.
 */
using UnityEngine;

public class TulSoundEffects:MonoBehaviour
{
    [SerializeField]float[] basevol=new float[]{1,1,1,1,1,1,1};
    [SerializeField]float[] amplvol=new float[]{0.9f,0.94f,0.98f,1};
    [SerializeField]AudioClip[] clips;
    AudioSource self;
    public void Begin(int clp,int num)
    {
        self=GetComponent<AudioSource>();
        self.clip=clips[clp];
        // clp indexes clips and basevol; num runs 1–4 for amplvol.
        self.volume=basevol[clp]*amplvol[num-1]*PlayerPrefs.GetInt("master",100)*PlayerPrefs.GetInt("SFX",100)/10000f;
        self.Play();
        Invoke("EndSelf",4);
    }
    void EndSelf()
    {
        Destroy(gameObject);
    }
}
