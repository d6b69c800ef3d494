/*
 * Orbits the camera around lookAtTarget while rotation is on, with the Animator disabled so it
 * cannot overwrite the scripted position. StartRotation records distance, heading and height
 * ratio. Update then advances the heading and rebuilds the position at the same distance and
 * elevation, looking at the target. StopRotation re-enables the Animator.
 */
using UnityEngine;

public class ShowcaseCamRotate : MonoBehaviour 
{
    public float rotSpeed = 1.0f;
    public GameObject lookAtTarget;

    bool rotFlag;
    float currAngle;
    float vecY;
    float len;

	void Start () 
	{
	
	}
	
	void Update () 
	{
	    if(rotFlag && lookAtTarget != null)
        {
            // rotSpeed is in radians per second, because the angle goes straight into Cos and Sin.
            currAngle += rotSpeed * Time.deltaTime;

            // Yaw Rotation
            float vecX = Mathf.Cos(currAngle);
            float vecZ = Mathf.Sin(currAngle);

            Vector3 vec = new Vector3(vecX, vecY, vecZ);
            vec.Normalize();
            // vecY is a height-to-horizontal ratio, so normalizing and scaling by len keeps both
            // distance and elevation; a ratio of 1 means 45 degrees up.
            vec *= len;

            Transform tCam = gameObject.GetComponent<Transform>();
            Transform tLookAtTarget = lookAtTarget.GetComponent<Transform>();
            tCam.position = tLookAtTarget.position + vec;
            tCam.LookAt(tLookAtTarget.position);
        }
	}
    
    /// <summary>
    /// Captures the distance, the heading in the XZ plane and the height per unit of horizontal
    /// distance, so the orbit continues from where the camera stands.
    /// </summary>
    public void StartRotation()
    {
        Vector3 vec = gameObject.GetComponent<Transform>().position - lookAtTarget.GetComponent<Transform>().position;
        len = vec.magnitude;

        Vector2 vec2;
        vec2 = new Vector2();
        vec2.x = vec.x;
        vec2.y = vec.z;
        vec2.Normalize();

        currAngle = Mathf.Atan2(vec2.y, vec2.x);

        vec.Normalize();
        // A camera straight above or below the target leaves a horizontal length of zero here.
        vecY = vec.y / Mathf.Sqrt(vec.x * vec.x + vec.z * vec.z);

        rotFlag = true;

        // The camera object must carry an Animator.
        gameObject.GetComponent<Animator>().enabled = false;
    }

    public void StopRotation()
    {
        rotFlag = false;
        gameObject.GetComponent<Animator>().enabled = true;
    }
}
