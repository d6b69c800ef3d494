/*
 * Each frame pins this object under its parent's x and z at height 0.05 with no world rotation,
 * ignoring the parent's height and turn.
 */
using UnityEngine;

public class ForcePositionAdjust : MonoBehaviour
{
    private Transform tranSelf;
    private Transform tranParent;

    void Start()
    {
        tranSelf = gameObject.GetComponent<Transform>();
        tranParent = tranSelf.parent;
    }
    void Update()
    {
        tranSelf.position = new Vector3(tranParent.position.x, 0.05f, tranParent.position.z);
        tranSelf.rotation = Quaternion.identity;
    }
}
