/*
 * Moves the object along dir, at dir's length per second, and snaps it back to its start position
 * once the travelled distance reaches maxDist.
 */
using UnityEngine;

public class InfinityMove : MonoBehaviour 
{
	public Vector3 dir;

    // Moved Distance 
    Vector3 orgPos;
    public float maxDist;
    float movedDist; 
    
    void Start () 
	{
        orgPos = gameObject.GetComponent<Transform>().position;
    }
	
	void Update () 
	{
        Vector3 moveAmount = dir * Time.deltaTime;
        gameObject.GetComponent<Transform>().position += moveAmount;
        // With a dir of length 2 and a maxDist of 10, the reset comes after about 5 s.
        movedDist += moveAmount.magnitude;
        if(movedDist >= maxDist)
        {
            movedDist = 0.0f;
            gameObject.GetComponent<Transform>().position = orgPos;
        }
    }
}
