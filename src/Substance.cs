/*
 * Returns the world position where a road piece ends, based on its SubstanceType. Straight and
 * downhill pieces measure child 0's mesh: the local bounds height, scaled by lossyScale.y, is
 * taken as the length along forward, and the point is raised 0.23. The downhill piece is also
 * lowered 1.75. Turn pieces add fixed offsets to the piece's own position. Any other type logs an
 * error and returns Vector3.zero.
 */
using UnityEngine;

public class Substance : MonoBehaviour
{
    public SubstanceType type;
    public Vector3 GetEndPos()
    {
        Vector3 endPos = Vector3.zero;
        switch (type)
        {
            case SubstanceType.Straight:            
                endPos = GetStraightEndPos();
                break;
            case SubstanceType.LeftTurn:
                endPos = GetLeftTurnEndPos();
                break;
            case SubstanceType.RightTurn:
                endPos = GetRightTurnEndPos();
                break;
            case SubstanceType.DownStraight:
                endPos = GetDownStraightEndPos();
                break;
            default:
                Debug.LogError("get wrong end Pos");
                break;
        }
        return endPos;
    }

    Vector3 GetStraightEndPos()
    {
        Vector3 pos = Vector3.zero;
        Transform roadTrans = transform.GetChild(0);
        // The mesh's Y extent is treated as its length, e.g. a bounds height of 10 with
        // lossyScale.y 2 puts the end 20 units ahead of the road's pivot.
        float roadZ = roadTrans.GetComponent<MeshFilter>().sharedMesh.bounds.size.y;
        roadZ *= roadTrans.lossyScale.y;
        pos = roadTrans.position + transform.forward * (roadZ)+ Vector3.up * 0.23f;
        return pos;
    }

    Vector3 GetLeftTurnEndPos()
    {
        return transform.position + new Vector3(-12.31f, 0, 5.25f);
    }

    Vector3 GetRightTurnEndPos()
    {
        return transform.position + new Vector3(5.25f, 0, 12.31f);
    }

    Vector3 GetDownStraightEndPos()
    {
        Vector3 pos = Vector3.zero;
        Transform roadTrans = transform.GetChild(0);
        float roadZ = roadTrans.GetComponent<MeshFilter>().sharedMesh.bounds.size.y;
        roadZ *= roadTrans.lossyScale.y;
        pos = roadTrans.position + transform.forward * (roadZ) - Vector3.up * 1.75f + Vector3.up * 0.23f;
        return pos;
    }
}
