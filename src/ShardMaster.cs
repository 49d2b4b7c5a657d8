/*
 * Animates a burst of seven shard children. The object's name, parsed as an integer 0 to 6, picks
 * one colour for every child's light, trail and mesh. The group turns by a random one of seven
 * steps, and the children are pushed from a rotated centre point for six frames; the object is
 * destroyed after seven seconds.
 */
using UnityEngine;

public class ShardMaster:MonoBehaviour
{
    Rigidbody[] rb=new Rigidbody[7];
    GameObject[] kids=new GameObject[7];
    float expradius=10f,expforce=100f,upforce=98f,modifier,initialshift=0.25f;
    int frames=6,type;
    Vector3 shift,p8=new Vector3(-0.072f,0.109f,0f);
    float ogalpha=0.94f;
    Color[] colors=new Color[]{Color.white,Color.blue,Color.red,Color.green,new Color32(170,85,0,255),Color.black,Color.yellow};
    void Start()
    {
        type=int.Parse(name);
        for(int i=0;i<7;i++)
        {
            kids[i]=transform.GetChild(i).gameObject;
            rb[i]=kids[i].GetComponent<Rigidbody>();
            kids[i].GetComponent<Light>().color=colors[type];
            kids[i].GetComponent<TrailRenderer>().startColor=new Color(colors[type].r,colors[type].g,colors[type].b,ogalpha);
            kids[i].GetComponent<TrailRenderer>().endColor=new Color(colors[type].r,colors[type].g,colors[type].b,0f);
            kids[i].transform.GetChild(0).GetComponent<MeshRenderer>().material.color=colors[type];
        }
        int cast=Random.Range(0,7);
        transform.eulerAngles=new Vector3(0f,0f,cast*51.42857f);
        // p8.x is negative, so adding PI restores p8's quadrant after Atan; 0.8975979 rad equals
        // 51.42857 degrees, so shift is p8 turned by the same cast steps as the object.
        float angle=Mathf.Atan(p8.y/p8.x)+0.8975979f*cast+Mathf.PI;
        shift=p8.magnitude*new Vector3(Mathf.Cos(angle),Mathf.Sin(angle),0f);
        for(int i=0;i<7;i++)
        {
            kids[i].transform.position+=(kids[i].transform.position-(shift+transform.position)).normalized*initialshift;
        }
        // expforce ends in 82.3–117.7 and upforce in 49–147.
        expforce+=Random.Range(-17.7f,17.7f);
        upforce+=Random.Range(-49f,49f);
        Invoke("Destruct",7f);
    }
    void Update()
    {
        if(frames<=0)return;
        for(int i=0;i<7;i++)
        {
            rb[i].AddExplosionForce(expforce,shift+transform.position+Vector3.forward*modifier,expradius);
            rb[i].AddForce(Vector3.back*upforce);
        }
        frames--;
    }
    void Destruct()
    {
        Destroy(gameObject);
    }
}
