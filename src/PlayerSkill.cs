/*
 * Runs the player's seven skills as coroutines started by name, and routes each tap either to a
 * normal attack or, while a skill runs, into a stacked damage counter. isSkillDoing is the shared
 * lock. StartSkill refuses while it is set, each coroutine sets it on entry and clears it at its
 * end, and CancelAllSkills clears it after stopping them. Skill1 later releases the stacked damage
 * as ten hits, and every damage path ends in GameController.Attack.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class PlayerSkill : MonoBehaviour
{
	Animator anim;
	GameController gameCtrl;
	/// <summary>
	/// Each skill coroutine sets this before its first yield. That part runs inside the
	/// StartCoroutine call, so a second StartSkill in the same frame is already refused.
	/// </summary>
	public bool isSkillDoing;
    DamageDisplayer damageDisplayer;
    public Image stackDamageIcon;
    public Text StackDamageText;

    public GameObject Skill1Effect;
    public GameObject Skill2Effect;
    public GameObject Skill3Effect;
    public GameObject skill4Drone;
    public GameObject skill5Effect;
    public GameObject skill6Effect;
    public GameObject skill7Drone;

    public AttackEffectController attackEffCtrl;
    public EffectDisplayer effectDisplayer;

    public GunFire playerGunFire;

    public Transform droneParent;
    PlayerStatus status;
    /// <summary>
    /// Grows only through SkillTap. It is reset to zero at the start and end of Skill1 and Skill2
    /// and in CancelAllSkills.
    /// </summary>
    uint stackDamage = 0;
    /// <summary>
    /// Scale of the stack text: Update grows it toward 3 and SkillTap sets it back to 0.9, giving a
    /// pop on each tap.
    /// </summary>
    Vector3 stackDamageScale;

    Tutorial tutorial;
    public PlayerSkill()
    {
    }
    
	// Use this for initialization
	void Start ()
	{
		if ( anim == null ) 
		{
			anim = GetComponent<Animator>();
			if ( anim == null )
			{
				Debug.Log("There is no animator");
			}
		}

        if (attackEffCtrl == null)
        {
            AttackEffectController effCtrl = GetComponent<AttackEffectController>();
            if (effCtrl)
            {
                attackEffCtrl = effCtrl;
            }
            else
            {
                Debug.Log("There is no attackEffCtrl");
            }
        }

        if (gameCtrl == null)
        {
            gameCtrl = FindObjectOfType<GameController>();
        }

        if ( damageDisplayer == null )
        {
            damageDisplayer = FindObjectOfType<DamageDisplayer>();
        }

        if (effectDisplayer == null)
        {
            effectDisplayer = FindObjectOfType<EffectDisplayer>();
        }

        if (StackDamageText == null)
        {
            GameObject go = GameObject.FindGameObjectWithTag("StackDamageText");
            if (go)
            {
                StackDamageText = go.GetComponent<Text>();
            }
        }

        if ( status == null )
        {
            status = GetComponent<PlayerStatus>();
        }

        if (StackDamageText)
        {
            StackDamageText.enabled = false;
        }

        tutorial = FindObjectOfType<Tutorial>();

        GetStackDamageIcon();

        if (playerGunFire == null)
        {
            GameObject go = GameObject.FindGameObjectWithTag("Player");
            // Falls back to the GunFire on the object tagged Player.
            playerGunFire = go.GetComponent<GunFire>();
        }
	}


    /// <summary>
    /// Looks the icon up by tag on first use and hides it right then. It returns null when no
    /// tagged Image exists, so callers test the result.
    /// </summary>
    Image GetStackDamageIcon()
    {
        if (stackDamageIcon == null)
        {
            GameObject go = GameObject.FindGameObjectWithTag("StackDamageIcon");
            if (go)
            {
                stackDamageIcon = go.GetComponent<Image>();
            }
            if (stackDamageIcon)
            {
                stackDamageIcon.enabled = false;
            }
        }
        return stackDamageIcon;
    }

	// Update is called once per frame
	void Update ()
	{
        UpdateStackDamageTextScale();
	}

    void UpdateStackDamageTextScale()
    {
        float speed = 100;

        // At 100 units per second and 60 fps each frame adds about 1.67, so the scale goes from
        // 0.9 to the cap of 3 in two frames. deltaTime is scaled, so under Skill1's 0.3 time scale
        // it adds about 0.5 per frame and takes about five frames.
        stackDamageScale.x += Time.deltaTime * speed;
        if (stackDamageScale.x > 3f)
            stackDamageScale.x = 3f;
        stackDamageScale.y = stackDamageScale.x;
        stackDamageScale.z = stackDamageScale.x;

        if (StackDamageText)
        {
            StackDamageText.transform.localScale = stackDamageScale;
        }
    }

	public void StartSkill(int idx)
	{
        if (isSkillDoing)
            return;

        Debug.Log("StartSkill");
        switch (idx)
        {
            case 1: StartCoroutine("Skill1"); break;
            case 2: StartCoroutine("Skill2"); break;
            case 3: StartCoroutine("Skill3"); break;
            case 4: StartCoroutine("Skill4"); break;
            case 5: StartCoroutine("Skill5"); break;
            case 6: StartCoroutine("Skill6"); break;
            case 7: StartCoroutine("Skill7"); break;
        }
        // These run for any idx, including values that start no coroutine.
        AnalyticsIntegration.UseSkill(idx);

        SavingData.Instance.AddSkillCount(1);

        tutorial.UseSkill();
    }


	IEnumerator Skill1()
	{
        isSkillDoing = true;
	    stackDamage = 0;
        // Shows zero before the stacking window opens. Unlike SkillTap, this writes the raw number
        // rather than HelperUtil's formatting.
        StackDamageText.text = string.Empty + stackDamage;
		if ( anim ) 
		{
            GameObject hitEff = GameObject.FindGameObjectWithTag("HitEffectPosition");
            if (hitEff && Skill1Effect)
            {
                Instantiate(Skill1Effect, hitEff.transform.position, hitEff.transform.rotation);
            }
		    Animator camani= Camera.main.gameObject.GetComponent<Animator>();
		    if(camani != null)
		    {
		        camani.Play("Skill1", -1, 0.05f);
		    }
			anim.Play("Skill1", -1);
			yield return new WaitForSeconds(0.3f);
            if (StackDamageText)
            {
                StackDamageText.enabled = true;
            }
            if (GetStackDamageIcon())
            {
                GetStackDamageIcon().enabled = true;
            }
            if (damageDisplayer)
            {
                damageDisplayer.transform.localScale = Vector3.zero;
            }
            // WaitForSeconds counts scaled time, so the next 0.8 s wait lasts about 2.7 real
            // seconds at 0.3. Taps in this window go to SkillTap because the lock is held.
            Time.timeScale = 0.3f;
            yield return new WaitForSeconds(0.8f);
            if (StackDamageText)
            {
                StackDamageText.enabled = false;
            }
            if (GetStackDamageIcon())
            {
                GetStackDamageIcon().enabled = false;
            }
            // Restored before the hits, so the ten 0.2 s gaps run at normal speed.
            Time.timeScale = 1f;
            if (damageDisplayer)
            {
                damageDisplayer.transform.localScale = Vector3.one;
            }
            float gap = 0.2f;
			int cnt = 10;
            uint dmg = stackDamage;
            // Integer division splits the stack into ten equal hits and drops the remainder: a
            // stack of 1005 becomes ten hits of 100.
            dmg /= (uint)cnt;

			for(int i = 0; i < cnt; i++)
			{
				yield return new WaitForSeconds(gap);
                if (playerGunFire)
                {
                    playerGunFire.ShowEffects();
                }
                if (gameCtrl)
                {
                    gameCtrl.Attack(dmg, true, true);
                }
			}
            stackDamage = 0;
        }

        isSkillDoing = false;
	}



    IEnumerator Skill2()
    {
        isSkillDoing = true;
        stackDamage = 0;
        StackDamageText.text = string.Empty + stackDamage;
        if (anim)
        {
            Animator camani = Camera.main.gameObject.GetComponent<Animator>();
            if (camani != null)
            {
            }
            anim.Play("Skill2", -1);

            // Fetched once and split into ten like Skill1, so a skill damage of 57 becomes ten
            // hits of 5.
            uint dmg = status.GetSkillDamage(false, 2);
            float gap = 0.1f;
            int cnt = 10;
            dmg /= (uint)cnt;

            yield return new WaitForSeconds(1.3f);

            for (int i = 0; i < cnt; i++)
            {
                yield return new WaitForSeconds(gap);
                if (playerGunFire)
                {
                    playerGunFire.ShowEffects();
                }
                if (gameCtrl)
                {
                    gameCtrl.Attack(dmg, true, true);
                }
            }
            stackDamage = 0;

        }
        isSkillDoing = false;
    }





    IEnumerator Skill3()
    {
        isSkillDoing = true;
        if (anim)
        {
            Animator camani = Camera.main.gameObject.GetComponent<Animator>();

            if (camani != null)
            {
                // Reuses the camera's Skill1 animation.
                camani.Play("Skill1", -1, 0.05f);
            }

            anim.Play("Skill3", -1);
            yield return new WaitForSeconds(1.55f);
            if (Skill3Effect)
            {
                Instantiate(Skill3Effect, gameObject.transform.position, gameObject.transform.rotation);
            }
            if (gameCtrl)
            {
                uint dmg = status.GetSkillDamage(false, 3);
                gameCtrl.Attack(dmg, true, true);
            }
            Time.timeScale = 1f;
        }

        isSkillDoing = false;
    }



    IEnumerator Skill4()
    {
        isSkillDoing = true;
        Animator camani = Camera.main.gameObject.GetComponent<Animator>();
        if (camani != null)
        {
            camani.Play("Skill4", -1, 0.05f);
        }

        if (skill4Drone)
        {
            // Parented under droneParent and destroyed after 2.5 s, which matches the wait that
            // holds the skill lock.
            GameObject go = Instantiate<GameObject>(skill4Drone);
            go.GetComponent<Transform>().parent = droneParent;
            Destroy(go, 2.5f);

        }
        yield return new WaitForSeconds(2.5f);
        isSkillDoing = false;
    }




    IEnumerator Skill5()
    {
        isSkillDoing = true;
        yield return new WaitForSeconds(0.1f);
        if (skill5Effect)
        {
            GameObject go = Instantiate<GameObject>(skill5Effect);
            // Placed at the enemy that GameController reports as active; the damage lands 0.3 s
            // later.
            go.GetComponent<Transform>().position = gameCtrl.activatedEnemyHealth.gameObject.GetComponent<Transform>().position;
        }
        yield return new WaitForSeconds(0.3f);
        uint dmg = status.GetSkillDamage(false, 5);
        gameCtrl.Attack(dmg, true, true);
        isSkillDoing = false;
    }

    IEnumerator Skill6()
    {
        isSkillDoing = true;
        yield return new WaitForSeconds(0.1f);
        if (skill6Effect)
        {
            GameObject go = Instantiate<GameObject>(skill6Effect);
            go.GetComponent<Transform>().position = gameCtrl.activatedEnemyHealth.gameObject.GetComponent<Transform>().position;
        }
        yield return new WaitForSeconds(0.2f);
        uint dmg = status.GetSkillDamage(false, 6);
        gameCtrl.Attack(dmg, true, true);
        isSkillDoing = false;
    }

    IEnumerator Skill7()
    {
        isSkillDoing = true;
        Animator camani = Camera.main.gameObject.GetComponent<Animator>();
        if (camani != null)
        {
            // Plays the same camera animation as Skill4 and differs from it only in the drone
            // prefab.
            camani.Play("Skill4", -1, 0.05f);
        }

        if (skill7Drone)
        {
            GameObject go = Instantiate<GameObject>(skill7Drone);
            go.GetComponent<Transform>().parent = droneParent;
            Destroy(go, 2.5f);

        }
        yield return new WaitForSeconds(2.5f);
        isSkillDoing = false;
    }

    /// <summary>
    /// Restores the timescale, damage display and stack text, which a stopped Skill1 would
    /// otherwise leave altered, and frees the skill lock.
    /// </summary>
    public void CancelAllSkills()
    {
        // Stopping by name works because StartSkill starts each skill with the same string.
        StopCoroutine("Skill1");
        StopCoroutine("Skill2");
        StopCoroutine("Skill3");
        StopCoroutine("Skill4");
        StopCoroutine("Skill5");
        StopCoroutine("Skill6");
        StopCoroutine("Skill7");

        if (damageDisplayer)
        {
            damageDisplayer.transform.localScale = Vector3.one;
        }

        if (StackDamageText)
        {
            StackDamageText.enabled = false;
        }
        Time.timeScale = 1f;
        
        stackDamage = 0;
        isSkillDoing = false;
    }


	public void Tap()
	{
		if (gameCtrl.gameState != GameController.GAME_STATE.GAME_INGAME)
		    return;

	    // While any skill holds the lock, taps feed the stack instead of attacking.
	    if (isSkillDoing)
	    {
            SkillTap();
	    }
	    else
	    {
            NormalTap();
	    }

        // Counted for every tap made in the in-game state, whether it attacks or stacks.
        SavingData.Instance.AddTapCount(1);
	}



	public void NormalTap()
	{
        int testPercentage = 0;
	    int rate = UnityEngine.Random.Range(0, 100);
		bool bCritical = false;
		// Range(0, 100) yields 0 to 99. With testPercentage at 0 no roll is below it, so bCritical
		// stays false and the critical branch is not reached.
		if (rate < testPercentage)
		{
            bCritical = true;
		}

        if(attackEffCtrl)
        {
            if (bCritical)
            {
                attackEffCtrl.ShowAttackEffect(true);
                if (effectDisplayer)
                {
                    effectDisplayer.ShowCriticalEffect();
                }
            }
            else
            {
			    attackEffCtrl.ShowAttackEffect(false);
            }
        }

        uint dmg = (bCritical) ? status.GetTapCriticalDamage() : status.GetTapDamage();

        if (gameCtrl)
        {
            gameCtrl.Attack(dmg, bCritical, true);
        }
	    if (playerGunFire)
	    {
	        playerGunFire.ShowEffects();
	    }
	}



    public void SkillTap()
    {
        // Each tap adds skill 1's damage, whichever skill holds the lock. Skill1 and Skill2 zero
        // the stack when they start, and so does CancelAllSkills, so only taps made inside
        // Skill1's own window turn into damage.
        stackDamage += status.GetSkillDamage(false, 1);
        StackDamageText.text = HelperUtil.GetNumberString(stackDamage);
        stackDamageScale.x = 0.9f;
    }




    public void AttackWeakPosint(Transform tran)
    {
        // Five times the tap damage, e.g. 40 becomes 200; it is always sent as critical and plays
        // the critical camera animation.
        uint dmg = status.GetTapDamage() * 5;


        if (gameCtrl)
        {
             gameCtrl.Attack(dmg, true, true);
        }
        if (effectDisplayer)
        {
            effectDisplayer.ShowCriticalEffect();
        }

        Animator camani = Camera.main.gameObject.GetComponent<Animator>();
        if (camani != null)
        {
            camani.Play("Critical", -1, 0.05f);
        }
    }
}
