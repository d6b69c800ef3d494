/*
 * On mouse release over this object's collider, raises the linked Rotate's RotationFactor by
 * RotationAdditive, or lowers it when Substract is set.
 */
using UnityEngine;

public class ChangeRotate : MonoBehaviour
{
	public Rotate RotateObject;
	public float RotationAdditive;
	public bool Substract;

	void OnMouseUp ()
	{
		if(!Substract)
		{
			RotateObject.RotationFactor += RotationAdditive;
		}
		else
		{
			RotateObject.RotationFactor -= RotationAdditive;
		}
	}
	// Update is called once per frame
	void Update ()
	{
	
	}
}
