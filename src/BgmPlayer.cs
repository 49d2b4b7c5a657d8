/*
 * Plays the attached music from a set start time at a volume built from the saved master and music
 * settings. It can fade in linearly over fadein seconds.
 */
using UnityEngine;

public class BgmPlayer : MonoBehaviour
{
    private AudioSource self;
    [SerializeField] private float fadein = -1f;
    [SerializeField] private float begin;
    private float moment;
    private bool fading;

    private int mas, msc;
    private void Start()
    {
        self = GetComponent<AudioSource>();

        mas = PlayerPrefs.GetInt("master", 100);
        msc = PlayerPrefs.GetInt("music", 100);
        // Both settings default to 100, so volume is their product over 10000; master 50 and music
        // 80 give 0.4.
        self.volume = (mas * msc) / 10000f;

        // A non-positive fadein, such as the default -1, skips the fade.
        if (fadein > 0f)
        {
            self.volume = 0f;
            fading = true;
        }
        self.time = begin;
        moment = Time.time;
        self.Play();
    }

    private void Update()
    {
        // The settings are read again every frame, so changes apply while the music plays.
        mas = PlayerPrefs.GetInt("master", 100);
        msc = PlayerPrefs.GetInt("music", 100);

        float max = (mas * msc) / 10000f;
        if (fading)
        {
            // With fadein 2, at 0.5 seconds volume is a quarter of max.
            float a = (Time.time - moment) / fadein;
            if (a < 1f) self.volume = a * max;
            else
            {
                self.volume = max;
                fading = false;
            }
        }
        else self.volume = max;
    }
}
