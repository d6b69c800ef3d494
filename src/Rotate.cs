/*
 * After other updates each frame, orbits this object around Target about Target's forward axis at
 * RotationFactor degrees per second.
 */
using UnityEngine;

public class Rotate : MonoBehaviour
{
	public Transform Target;
	public float RotationFactor = 5; //Change with tap button

	void LateUpdate ()
	{
		if(Target != null)
		{
			transform.RotateAround(Target.position,Target.forward,RotationFactor * Time.deltaTime);
		}
	}
}
