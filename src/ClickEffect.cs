/*
 * An instance at y 100 or above is a spawner that clones itself at the cursor on each left click;
 * clones below y 100 expand and fade.
 */
using UnityEngine;

public class ClickEffect : MonoBehaviour
{
    private float maxscl = 1;
    private float dur = 0.3f;
    private SpriteRenderer self;
    private bool ok;
    private float moment;
    private Camera cam;
    // Start is called before the first frame update
    void Start()
    {
        // Decided once in Start, so position alone fixes the role.
        ok = transform.position.y < 100;// if instantiated instead
        self = GetComponent<SpriteRenderer>();
        moment = Time.time;
        cam = Camera.main;
    }

    // Update is called once per frame
    void Update()
    {
        if(ok){
            float t = (Time.time-moment)/dur;
            if(t >= 1){
                Destroy(gameObject);
                return;
            }
            // Grows from 0 to maxscl while alpha falls as 1 - t²; at t = 0.5 it is half size at
            // 0.75 alpha.
            transform.localScale = Vector3.one*maxscl*t;
            self.color = new Color(self.color.r, self.color.g, self.color.b, 1 - t*t);
        }else{
            if(Input.GetMouseButtonDown(0)){
                // The cursor point is flattened to z 0, and the clone is parented to the main
                // camera with a random spin.
                Vector3 s = cam.ScreenToWorldPoint(Input.mousePosition);
                s -= Vector3.forward*s.z;
                GameObject c = Instantiate(gameObject, s, Quaternion.identity, cam.transform);
                c.transform.eulerAngles = Vector3.forward*Random.Range(0f, 360f);
            }
        }
    }
}
