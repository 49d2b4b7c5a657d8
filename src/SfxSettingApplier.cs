/*
 * Sets the AudioSource volume once to vol times the master and SFX percentages; 80 and 50 give
 * 0.4·vol.
 */
using UnityEngine;

public class SfxSettingApplier : MonoBehaviour
{
    [SerializeField] float vol=1f;
    void Start()
    {
        GetComponent<AudioSource>().volume=vol*PlayerPrefs.GetInt("master",100)*PlayerPrefs.GetInt("SFX",100)/10000f;
    }
}
