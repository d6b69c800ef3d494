using UnityEngine;

public class PlayerAnim : MonoBehaviour
{

	private Animator anim;
	private Vector3 posPrev;
	private Transform tran;
	public float speedFactor = 0.5f;

	// Use this for initialization
	void Start () 
	{
		anim = gameObject.GetComponent<Animator>();
		tran = gameObject.GetComponent<Transform>();
	}
	

    private bool bFirstFrame = true;

	// Update is called once per frame
	void Update () 
	{
	}


    /// <summary>
    /// Sets the "move" trigger; the Animator must have a trigger of that name.
    /// </summary>
    public void Move()
    {
        anim.SetTrigger("move");    
    }

}
