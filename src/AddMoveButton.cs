/*
 * Acts as a button that calls the manager's AddMove. A hover child shows while the mouse ray hits
 * this object's own collider, a press on it tints the sprite, and the call fires only if the
 * release is also over it. Children are cached by index, so the object needs at least four.
 */
using UnityEngine;

public class AddMoveButton : MonoBehaviour
{
    [SerializeField] private ChiManager mng;
    private bool wait;
    private GameObject[] kids;
    private SpriteRenderer self;

    private void Start()
    {
        kids = new GameObject[transform.childCount];
        self = GetComponent<SpriteRenderer>();
        for (int i = 0; i < kids.Length; i++) kids[i] = transform.GetChild(i).gameObject;
    }

    Color presscolor = new Color32(238, 238, 238, 255);
    private void Update()
    {
        // When child 3 is active, the manager refuses clicks or gg is set, the look is reset and
        // input is ignored for that frame.
        if (kids[3].activeInHierarchy || !mng.CanClick || mng.gg) { self.color = Color.white; kids[2].SetActive(false); return; }

        RaycastHit hit;
        bool didhit = Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit) && hit.transform == transform;
        if (didhit)
        {
            kids[2].SetActive(true);
            if (Input.GetMouseButtonDown(0)) { wait = true; self.color = presscolor; }
        }
        else kids[2].SetActive(false);

        if (Input.GetMouseButtonUp(0))
        {
            // A release anywhere clears the pending press, so pressing here and releasing
            // elsewhere never adds a move.
            if (wait && didhit) mng.AddMove();
            wait = false; self.color = Color.white;
        }
    }
}
