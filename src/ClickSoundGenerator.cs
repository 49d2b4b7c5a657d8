using UnityEngine;

public class ClickSoundGenerator : MonoBehaviour
{
    GameObject click;
    // Start is called before the first frame update
    void Start()
    {
        // The last child is the click-sound template that is cloned on each press.
        click = transform.GetChild(transform.childCount-1).gameObject;
    }

    // Update is called once per frame
    void Update()
    {
        if(Input.GetMouseButtonDown(0)){
            Instantiate(click, Vector3.zero, Quaternion.identity).SetActive(true);
        }
    }
}
