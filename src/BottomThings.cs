/*
 * Forwards a mouse press on this object's own collider to the manager's Clicked, passing itself
 * and the value 2.
 */
using UnityEngine;

public class BottomThings : MonoBehaviour
{
    [SerializeField] private ChiManager mng;

    private void Start()
    {
        // With no assigned manager, it looks up the object named "manager".
        if (mng == null) mng = GameObject.Find("manager").GetComponent<ChiManager>();
    }

    private void Update()
    {
        RaycastHit hit;
        if (Input.GetMouseButtonDown(0) && Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit) && hit.transform == transform)
            mng.Clicked(gameObject, 2);
    }
}
