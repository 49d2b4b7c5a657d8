/*
 * Applies the saved full-screen choice before anything else runs, then moves straight on to the
 * Menu scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class BeginningLoad : MonoBehaviour
{
    private void Awake()
    {
        Screen.fullScreen = PlayerPrefs.GetInt("full screen", 0) == 1;
        // Full screen uses the display's native resolution.
        if (Screen.fullScreen) Screen.SetResolution(Display.main.systemWidth, Display.main.systemHeight, Screen.fullScreen);
    }

    private void Start()
    {
        SceneManager.LoadScene("Menu");
    }
}
