/*
 * Builds a horizontal chain of spring-jointed physics bodies and draws it as a strip of lines
 * whose joins follow the bodies each physics step. Start must run first, since it creates the
 * nodes and lines that the other methods index. The replay methods capture interior node
 * positions, remove their physics and redraw the strip from stored positions.
 */
using UnityEngine;

[RequireComponent(typeof(RLineRender))]
public class Rete : ReplayObject
{
    RLineRender lineRender;
    GameObject[] gos;

    int segment = 5;

    public float large=80;

    protected override void Start()
    {
        base.Start();
        // With GlobalLevel 0 and large 80, segment is 5, giving six nodes 16 units apart at x =
        // 40, 24, 8, -8, -24 and -40, all at z -6.
        segment += QualitySet.GlobalLevel;
        lineRender=  GetComponent<RLineRender>();
        gos= new GameObject[segment+1];
        Vector3 pos = Vector3.right * large / 2 + Vector3.back * 6;
        gos[0] = BuildGO( pos, null,true);
        for (int i = 1; i <= segment; i++)
        {
            lineRender.AddLine(pos, pos + Vector3.left * large / segment, 10, false);
            pos += Vector3.left * large / segment;
            gos[i] = BuildGO(pos, gos[i-1],i==segment);
        }

        lineRender.BuildMesh();
    }

    GameObject BuildGO(Vector3 start,GameObject prev,bool locked)
    {
        GameObject go = new GameObject();
        go.name = "rete";
        go.layer = gameObject.layer;
        go.transform.parent = transform;
        go.transform.localPosition = start;
        go.transform.localEulerAngles = Vector3.zero;

        BoxCollider collider = go.AddComponent<BoxCollider>();
        collider.size = new Vector3(large / segment, 3, 10);

        Rigidbody rig = go.AddComponent<Rigidbody>();
        rig.useGravity = false;
        rig.constraints = RigidbodyConstraints.FreezeRotationZ| RigidbodyConstraints.FreezeRotationX|
            RigidbodyConstraints.FreezePositionY;
        // End nodes are fully frozen so the chain spans two fixed points, while the others slide
        // in X and Z and turn about Y.
        if (locked)
        {
            rig.constraints = RigidbodyConstraints.FreezeAll;
        }
        rig.mass = 1000;

        if (prev != null)
        {
            SpringJoint sj= go.AddComponent<SpringJoint>();
            // The anchor lies half a piece toward +x, where the previous node sits.
            sj.anchor = -Vector3.left * large / segment / 2;
            sj.connectedBody = prev.GetComponent<Rigidbody>();
            sj.spring = 2000;
            sj.damper = 100;
            sj.minDistance = 0;
            sj.maxDistance = 0.01f;
        }

        return go;
    }

    void FixedUpdate()
    {
        if (!Master.Replay && !Master.Paused)
        {
            // Only interior nodes are copied, and each sets i*4 and i*4-2, and also i*4+1 and
            // i*4-1, to the same points so adjacent lines stay joined.
            for (int i=1;i<segment;i++)
            {
                //fix from low level update,but not update physics content
                lineRender.vertices[i * 4] = lineRender.vertices[i * 4 - 2] = gos[i].transform.localPosition + Vector3.back * 5;
                lineRender.vertices[i * 4 + 1] = lineRender.vertices[i * 4+1 - 2] = gos[i].transform.localPosition - Vector3.back * 5;
            }
            lineRender.UpdateVertex();
        }
    }

    public override ObjectFrame RecordReplayFrame()
    {
        ObjectFrameRete frame = new ObjectFrameRete();
        frame.pos=new Vector3[segment - 1];
        // Stores one position per interior node, in the order the vertex loops read them back.
        for (int i=1;i<segment;i++)
        {
            frame.pos[i - 1] = gos[i].transform.localPosition;
        }
        return frame;
    }

    public override void InitReplay(ObjectFrame Frame)
    {
        var frame = Frame as ObjectFrameRete;
        for (int i = 1; i < segment; i++)
        {
            //fix from low level update,but not update physics content
            lineRender.vertices[i * 4] =  lineRender.vertices[i * 4-2] = frame.pos[i-1] + Vector3.back * 5;
            lineRender.vertices[i * 4 + 1] = lineRender.vertices[i * 4 + 1 - 2] = frame.pos[i-1] - Vector3.back * 5;
            // Physics is removed so the nodes stay put during playback, the joint goes before the
            // rigidbody it needs, and the check lets repeat calls skip the removal.
            if (gos[i].GetComponent<Rigidbody>())
            {
                Destroy(gos[i].GetComponent<SpringJoint>());
                Destroy(gos[i].GetComponent<Rigidbody>());
                Destroy(gos[i].GetComponent<Collider>());
            }
        }
        lineRender.UpdateVertex();
    }

    public override void SetReplayFrame(ObjectFrame Frame)
    {
        // Moves only the drawn vertices and leaves the node transforms as they are.
        var frame = Frame as ObjectFrameRete;
        for (int i = 1; i < segment; i++)
        {
            //fix from low level update,but not update physics content
            lineRender.vertices[i * 4] = lineRender.vertices[i * 4 - 2] = frame.pos[i - 1] + Vector3.back * 5;
            lineRender.vertices[i * 4 + 1] = lineRender.vertices[i * 4 + 1 - 2] = frame.pos[i - 1] - Vector3.back * 5;
        }
        lineRender.UpdateVertex();
    }

}
