using UnityEngine;


public class WallThings : MonoBehaviour
{
    [SerializeField] ChiManager mng;

    // Start is called before the first frame update
    void Start()
    {
        if(mng == null)
        {
            mng = GameObject.Find("manager").GetComponent<ChiManager>();
        }
    }

    // Update is called once per frame
    void Update()
    {
        //detecting touch and sending back to chk. manager
        if (Input.GetMouseButtonDown(0))
        {
            RaycastHit sp;
            // Only the nearest hit collider counts, so a click blocked by another object is
            // ignored.
            if(Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out sp))
            {
                if(sp.transform == this.transform)
                {
                    // Reports this wall with -1 to the manager on each left click that hits it.
                    mng.Clicked(gameObject, -1);
                }
            }
        }
    }
}
