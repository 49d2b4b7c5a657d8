/*
 * Builds seven flat prism meshes whose outlines are this object's child positions scaled by rds
 * and extruded thick units along z, and instantiates one shard per mesh under shardparent. Each
 * shard is re-pivoted: its collider-derived centre of mass is read, its Rigidbody removed, the
 * matching existing child of shardparent moved to that point and the shard parented to it.
 * Deactivating shardparent at the end hides the whole set.
 */
using UnityEngine;

public class ShardGenerator:MonoBehaviour
{
    [SerializeField] GameObject cube;
    [SerializeField] Transform shardparent;
    float thick=0.12f,rds=0.62266f;
    Rigidbody[] rb=new Rigidbody[7];
    private void Awake()
    {
        Mesh[] m=new Mesh[7];
        for(int i=0;i<7;i++)
        {
            m[i]=new Mesh();
            m[i].Clear();
        }
        // Layout: the back outline (P), the same outline on the front (Q), then four unshared
        // vertices per side edge so RecalculateNormals gives flat sides; five points make
        // 5+5+20=30 vertices.
        m[0].vertices=new Vector3[]{P(0),P(9),P(8),P(10),P(7),Q(0),Q(9),Q(8),Q(10),Q(7),
        P(0),Q(0),Q(9),P(9),P(9),Q(9),Q(8),P(8),P(8),Q(8),Q(10),P(10),
        P(10),Q(10),Q(7),P(7),P(7),Q(7),Q(0),P(0)};
        m[1].vertices=new Vector3[]{P(7),P(10),P(8),P(11),P(1),Q(7),Q(10),Q(8),Q(11),Q(1),
        P(7),Q(7),Q(10),P(10),P(10),Q(10),Q(8),P(8),P(8),Q(8),Q(11),P(11),
        P(11),Q(11),Q(1),P(1),P(1),Q(1),Q(7),P(7)};
        // Six outline points here make 6+6+24=36 vertices, with the side quads starting at index
        // 12.
        m[2].vertices=new Vector3[]{P(8),P(12),P(13),P(14),P(2),P(11),Q(8),Q(12),Q(13),Q(14),Q(2),Q(11),
        P(8),Q(8),Q(12),P(12),P(12),Q(12),Q(13),P(13),P(13),Q(13),Q(14),P(14),
        P(14),Q(14),Q(2),P(2),P(2),Q(2),Q(11),P(11),P(11),Q(11),Q(8),P(8)};
        m[3].vertices=new Vector3[]{P(8),P(4),P(3),P(14),P(13),P(12),Q(8),Q(4),Q(3),Q(14),Q(13),Q(12),
        P(8),Q(8),Q(4),P(4),P(4),Q(4),Q(3),P(3),P(3),Q(3),Q(14),P(14),
        P(14),Q(14),Q(13),P(13),P(13),Q(13),Q(12),P(12),P(12),Q(12),Q(8),P(8)};
        m[4].vertices=new Vector3[]{P(8),P(15),P(16),P(5),P(4),Q(8),Q(15),Q(16),Q(5),Q(4),
        P(8),Q(8),Q(15),P(15),P(15),Q(15),Q(16),P(16),P(16),Q(16),Q(5),P(5),
        P(5),Q(5),Q(4),P(4),P(4),Q(4),Q(8),P(8)};
        m[5].vertices=new Vector3[]{P(17),P(5),P(16),P(15),P(8),Q(17),Q(5),Q(16),Q(15),Q(8),
        P(17),Q(17),Q(5),P(5),P(5),Q(5),Q(16),P(16),P(16),Q(16),Q(15),P(15),
        P(15),Q(15),Q(8),P(8),P(8),Q(8),Q(17),P(17)};
        m[6].vertices=new Vector3[]{P(0),P(6),P(17),P(8),P(9),Q(0),Q(6),Q(17),Q(8),Q(9),
        P(0),Q(0),Q(6),P(6),P(6),Q(6),Q(17),P(17),P(17),Q(17),Q(8),P(8),
        P(8),Q(8),Q(9),P(9),P(9),Q(9),Q(0),P(0)};
        // Side quads come first as two triangles each, then a fan over each cap, with the two caps
        // wound in opposite directions.
        m[0].triangles=new int[]{10,11,12,12,13,10,14,15,16,16,17,14,18,19,20,20,21,18,22,23,24,24,25,22,26,27,28,28,29,26,0,1,2,0,2,3,0,3,4,5,7,6,5,8,7,5,9,8};
        m[1].triangles=new int[]{10,11,12,12,13,10,14,15,16,16,17,14,18,19,20,20,21,18,22,23,24,24,25,22,26,27,28,28,29,26,0,1,4,1,3,4,1,2,3,5,9,6,6,9,8,6,8,7};
        m[2].triangles=new int[]{12,13,14,14,15,12,16,17,18,18,19,16,20,21,22,22,23,20,24,25,26,26,27,24,28,29,30,30,31,28,32,33,34,34,35,32,0,1,5,1,4,5,1,2,3,1,3,4,6,11,7,7,11,10,7,9,8,7,10,9};
        m[3].triangles=new int[]{12,13,14,14,15,12,16,17,18,18,19,16,20,21,22,22,23,20,24,25,26,26,27,24,28,29,30,30,31,28,32,33,34,34,35,32,0,1,4,0,4,5,4,1,2,4,2,3,6,10,7,6,11,10,10,8,7,10,9,8};
        m[4].triangles=new int[]{10,11,12,12,13,10,14,15,16,16,17,14,18,19,20,20,21,18,22,23,24,24,25,22,26,27,28,28,29,26,0,1,2,2,3,4,0,2,4,5,7,6,7,9,8,5,9,7};
        m[5].triangles=new int[]{10,11,12,12,13,10,14,15,16,16,17,14,18,19,20,20,21,18,22,23,24,24,25,22,26,27,28,28,29,26,0,1,2,0,2,3,0,3,4,5,7,6,5,8,7,5,9,8};
        m[6].triangles=new int[]{10,11,12,12,13,10,14,15,16,16,17,14,18,19,20,20,21,18,22,23,24,24,25,22,26,27,28,28,29,26,0,1,2,0,2,4,4,2,3,5,7,6,5,9,7,9,8,7};
        for(int i=0;i<7;i++)
        {
            m[i].name="shard "+i;
            m[i].RecalculateNormals();
            // The new instance is appended after shardparent's children, so GetChild(i) still
            // returns the i-th pivot; shardparent must start with at least seven children.
            GameObject g=Instantiate(cube,Vector3.zero,Quaternion.identity,shardparent);
            g.name="shard "+i;
            g.transform.GetComponent<MeshFilter>().mesh=m[i];
            g.transform.GetComponent<MeshCollider>().sharedMesh=m[i];
            g.SetActive(true);
            // With g at the world origin and unrotated, this local centre of mass is used directly
            // as the pivot position.
            Vector3 cm=g.transform.GetComponent<Rigidbody>().centerOfMass;
            Destroy(g.transform.GetComponent<Rigidbody>());
            shardparent.GetChild(i).position=cm;
            g.transform.parent=shardparent.GetChild(i);
            shardparent.GetChild(i).gameObject.SetActive(true);
        }
        shardparent.gameObject.SetActive(false);
    }
    void Explode()
    {
        for(int i=0;i<7;i++)
        {
            // Point 8 is a corner of all seven shards, so the blast starts 0.15 along +z from
            // their shared vertex.
            rb[i].AddExplosionForce(200f,P(8)+Vector3.forward*0.15f,10f);
            rb[i].AddForce(Vector3.forward*(-200f));
        }
    }
    Vector3 P(int a)
    {
        return transform.GetChild(a).position*rds+Vector3.back*thick/2;
    }
    Vector3 Q(int a)
    {
        return transform.GetChild(a).position*rds+Vector3.forward*thick/2;
    }
}
