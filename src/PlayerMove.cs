/*
 * Each frame moves the object toward the active enemy with Slerp, then pins x back to its starting
 * value, so only y and z follow the enemy. It also flashes a jet effect on request.
 */
using UnityEngine;
using System.Collections;

public class PlayerMove : MonoBehaviour
{
	public float speed = 2.0f;
	public bool isMove = true;

	private Vector3 orgPos;
	public Vector3 dir;
	public float maxDist;
	private float movedDist;

	public GameObject jetEff;

	private GameController gameCtrl;


	EnemyList enemyList;

	// Use this for initialization
	void Start () 
	{
		orgPos = gameObject.GetComponent<Transform>().position;
        tran = this.gameObject.GetComponent<Transform>();
        initX = tran.position.x;
        posTmp = new Vector3(initX,0, 0);

    }


	private bool bFixX = true;

	// Update is called once per frame
    void Update()
    {
        UpdateMove();
        // posTmp keeps the x read in Start and takes the new y and z, which undoes any movement
        // along x every frame.
        if (bFixX)
        {
            posTmp.y = tran.position.y;
            posTmp.z = tran.position.z;
            tran.position = posTmp;
        }
    }


	Transform tran;
	Transform jetEffTrans;

    float initX;
    Vector3 posTmp;
	void UpdateMove ()
	{
		if (!isMove) 
			return;


		if ( enemyList == null )
		{
			enemyList = FindObjectOfType<EnemyList>();
		}


		if ( tran != null &&  enemyList.activeEnemy != null)
        {
            // The interpolation factor is speed * deltaTime, about 2 * 0.016 at 60 fps, so each
            // frame covers only a small share of the gap.
            tran.position = Vector3.Slerp(tran.position, enemyList.activeEnemy.GetComponent<Transform>().position, Time.deltaTime * speed);
        }
    }

    public void ShowJetEffect()
    {
        if (!isMove)
            return;

        // Stopping by name first restarts the 1.3 s timer instead of running a second coroutine
        // alongside it.
        StopCoroutine("DoShowJetEffect");
        StartCoroutine("DoShowJetEffect");
    }

    IEnumerator DoShowJetEffect()
    {
        if (jetEff)
        {
            jetEff.SetActive(true);
            yield return new WaitForSeconds(1.3f);
            jetEff.SetActive(false);
        }
    }

}
