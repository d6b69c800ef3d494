/*
 * Each frame turns the object to face the main camera, if any, then adds angle degrees of yaw
 * about its own up axis.
 */
using UnityEngine;

public class Billboard : MonoBehaviour
{
    public float angle;

	void Start ()
	{
	
	}
	
	void Update ()
	{
        if (Camera.main)
            gameObject.transform.LookAt(Camera.main.transform.position);
        // Without a camera the previous rotation is kept, so the yaw adds up frame after frame.
        Quaternion curRot = gameObject.transform.rotation;
        Quaternion axisRot = Quaternion.AngleAxis(angle, Vector3.up);
        gameObject.transform.rotation = curRot * axisRot;
	}
}
