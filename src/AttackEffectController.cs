using System;
using UnityEngine;

public class AttackEffectController : MonoBehaviour
{
    public GameObject[] attackEffects;
    private GameObject AttackEffectPosition;
    public int showPercentage = 30;
    public AttackEffectController()
    {

    }

    // Use this for initialization
    void Start()
    {
        if(AttackEffectPosition == null)
        {
            AttackEffectPosition = GameObject.FindGameObjectWithTag("AttackEffectPosition");
            if (AttackEffectPosition == null)
            {
                Debug.Log("There is no AttackEffectPosition");
            }
        }
    }
	
    // Update is called once per frame
    void Update()
    {

    }


    /// <summary>
    /// Does nothing without effects or a position; shows a random effect near the position, and a
    /// critical hit also plays the camera's Critical animation.
    /// </summary>
    public void ShowAttackEffect(bool isCritical)
    {

        if (attackEffects.Length > 0 &&  AttackEffectPosition )
        {
            // Random.Range with ints excludes the upper bound, so the index is always valid.
            int random = UnityEngine.Random.Range(0, attackEffects.Length);
            var rotz = UnityEngine.Random.Range(0, 360);
            var quat = Quaternion.AngleAxis(rotz, Vector3.forward);
            quat = AttackEffectPosition.transform.rotation * quat;
            Vector3 pos = AttackEffectPosition.transform.position;
            pos.x += UnityEngine.Random.value * 0.5f;
            pos.y += UnityEngine.Random.value * 0.5f;
            pos.z += UnityEngine.Random.value * 0.5f;
            Instantiate(attackEffects[random], pos, quat);
            if (isCritical)
            {
                Animator animBG = Camera.main.gameObject.GetComponent<Animator>();
                if (animBG != null)
                {
                    animBG.Play("Critical", -1, 0.05f);
                }
            }
        }
    }
}
