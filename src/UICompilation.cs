/*
 * Works as a general UI handler whose public methods are hooked to buttons, toggles and sliders,
 * so the filled-in fields decide what each instance does. Handlers show or hide the on/off object
 * lists, pass playercount to MessageMessenger, load the Offline scene, switch fullscreen or type
 * keypad characters into sdcd. Start and SliderChange share the volume value stored in PlayerPrefs
 * under volkey.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class UICompilation : MonoBehaviour
{
    [SerializeField] GameObject[] on, off;
    [SerializeField] GameObject messenger;

    [SerializeField] int playercount;

    [SerializeField] Toggle flscrtog;
    [SerializeField] Slider volslide;
    [SerializeField] Text voltext;

    [SerializeField] string volkey = "";
    [SerializeField] string totype = "";
    [SerializeField] InputField sdcd;
    GameObject click;

    // Start is called before the first frame update
    void Start()
    {
        // Needs a main camera with at least one child, otherwise GetChild throws.
        click = Camera.main.transform.GetChild(Camera.main.transform.childCount - 1).gameObject;
        if(flscrtog != null)
        {
            flscrtog.isOn = Screen.fullScreen;
        }
        if(volslide != null)
        {
            // A missing key gives 100.
            volslide.value = PlayerPrefs.GetInt(volkey, 100);
            voltext.text = ((int)volslide.value).ToString();
        }

        if(totype == "quit")
        {
            Application.Quit();
        }
    }

    private void Click()
    {
    }

    public void Activate()
    {
        for(int i = 0; i < on.Length; i++)
        {
            on[i].SetActive(true);
        }
        Click();
    }
    public void Deactivate()
    {
        for (int i = 0; i < off.Length; i++)
        {
            off[i].SetActive(false);
        }
        Click();
    }

    public void SwitchActivate()
    {
        for (int i = 0; i < on.Length; i++)
        {
            // Uses activeInHierarchy, so an object hidden only by an inactive parent is set active
            // here.
            on[i].SetActive(!on[i].activeInHierarchy);
        }
        Click();
    }

    public void TwoThreeFour()
    {
        messenger.GetComponent<MessageMessenger>().PlayerCount(playercount);
        Click();
    }

    public void OfflineGo()
    {
        SceneManager.LoadScene("Offline");
        Click();
    }

    public void ToggleFullScreen(bool isOn)
    {
        if(flscrtog == null)
        {
            flscrtog = GetComponent<Toggle>();
        }
        // Reads the toggle itself and ignores isOn.
        Screen.fullScreen = flscrtog.isOn;
        if(Application.platform != RuntimePlatform.WebGLPlayer)
        {
            PlayerPrefs.SetInt("full screen", flscrtog.isOn == true ? 1 : 0);
        }
        Click();
    }

    public void QuitGame()
    {
        // on[0] is the object to show and on[1] must carry a Camera.
        if (on.Length >= 2)
        {
            Screen.fullScreen = false;
            on[1].GetComponent<Camera>().backgroundColor = Color.black;
            on[0].SetActive(true);
        }
    }


    public void SliderChange()
    {
        PlayerPrefs.SetInt(volkey, (int)volslide.value);
        voltext.text = ((int)volslide.value).ToString();
    }

    public void KeypadType()
    {
        if(sdcd == null)
        {
            return;
        }
        if(totype == "<")
        {
            string trimmed = "";
            // Copies all but the last character, so "123" becomes "12"; empty text stays empty.
            for(int i = 0; i < sdcd.text.Length - 1; i++)
            {
                trimmed += sdcd.text[i].ToString();
            }
            sdcd.text = trimmed;
        }
        else
        {
            sdcd.text += totype;
        }
        Click();
    }

}
