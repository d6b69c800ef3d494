using UnityEngine;

/// <summary>
/// Start calls GetComponent&lt;Animator&gt; and relies on this attribute for the component to be
/// present.
/// </summary>
[RequireComponent(typeof(Animator))]
public class StandardLocomotionControlScript : MonoBehaviour
{
    [System.NonSerialized]
    private Animator anim;
    /// <summary>
    /// This is refreshed from layer 0 on every FixedUpdate step.
    /// </summary>
    private AnimatorStateInfo currentBaseState;

    /// <summary>
    /// Counts seconds in the idle state, growing by fixedDeltaTime each step. It is reset to 0
    /// whenever the state is not idle.
    /// </summary>
    public float I_Counter = 1;
    /// <summary>
    /// Alternates between 1 and 2 and is passed as IdleSwitcher to choose the idle animation.
    /// </summary>
    public int I_Switcher = 1;
    public float animSpeed = 1f;
    public float lookSmoother = 3.0f;
    /// <summary>
    /// Must match the full path of the idle state in the controller, because it is compared with
    /// fullPathHash.
    /// </summary>
    static int idleState = Animator.StringToHash("Idle.idle");

    //called by unity on startup
    void Start()
    {
        anim = GetComponent<Animator>();
    }

    //Displays on screen instructions for control in the upper left corner.
    void OnGUI()
    {
        GUILayout.Label(@"CONTROLS");
        GUILayout.Label(@"Movement: W A S D");
        GUILayout.Label(@"Shift: Run");
        GUILayout.Label(@"Hold Q for Boxing Stance");
        GUILayout.Label(@"Hold E for MMA Stance");
        GUILayout.Label(@"While in a Stance, Press 1-8 for attacks.");
    }

    //called by unity every frame
    void FixedUpdate()
    {
        //Basic Movements. 3 paramaters are Speed, Direction, and IdleCounter.
        float h = Input.GetAxis("Horizontal");
        float v = Input.GetAxis("Vertical");
        anim.SetFloat("Speed", v);
        anim.SetFloat("Direction", h);
        // This is sent before the increment below, so the animator gets last step's value unless a
        // reset sends 0.
        anim.SetFloat("IdleCounter", I_Counter);
        anim.speed = animSpeed;
        currentBaseState = anim.GetCurrentAnimatorStateInfo(0);

        //start counting when the player is idle "ground" by using the time.fixdeltatime
        I_Counter += Time.fixedDeltaTime;

        //I_Switcher is used to access different idle animations
        //when the character is idle for too long.
        if (currentBaseState.fullPathHash != idleState)
        {
            // Any state other than idle restarts the idle timer.
            I_Counter = 0;
            anim.SetFloat("IdleCounter", I_Counter);
        }
        if (currentBaseState.fullPathHash == idleState)
        {
            // Once idle passes 5 seconds, the switcher flips and the timer restarts. At a 0.02 s
            // step that is about 250 steps.
            if (I_Switcher == 1 & I_Counter > 5)
            {
                I_Counter = 0;
                anim.SetFloat("IdleCounter", I_Counter);
                I_Switcher = 2;
                anim.SetInteger("IdleSwitcher", I_Switcher);
            }
            else if (I_Switcher == 2 & I_Counter > 5)
            {
                I_Counter = 0;
                anim.SetFloat("IdleCounter", I_Counter);
                I_Switcher = 1;
                anim.SetInteger("IdleSwitcher", I_Switcher);
            }
        }
      
        //Running with keycode shift. Smoothly goes from a walk to a run and back (run paramater is 0 to 1).
        if (Input.GetKey(KeyCode.LeftShift) && anim.GetFloat("Run") < 1)
        {
            // Run climbs by 0.05 per step, so going from 0 to 1 takes 20 steps, or 0.4 s at a 0.02
            // s step.
            anim.SetFloat("Run", anim.GetFloat("Run") + 0.05f);
        }
        else if (!Input.GetKey(KeyCode.LeftShift) && anim.GetFloat("Run") > 0)
        {
		    // Run falls back toward 0 at the same rate when shift is released.
		    anim.SetFloat("Run", anim.GetFloat("Run") - 0.05f);
		}

        //raising a caution stance when Q is pressed. Boxing and MMA features the same stance triggered by
        //a different key.
        if (Input.GetKey(KeyCode.Q))
        {
            // Holding Q keeps BoxInt at 1. It returns to 0 on any step where Q is no longer held.
            anim.SetInteger("BoxInt", 1);
        }
        if (!Input.GetKey(KeyCode.Q))
        {
            anim.SetInteger("BoxInt", 0);
        }
        if (Input.GetKey(KeyCode.E))
        {
            anim.SetInteger("MMAInt", 1);
        }
        if (!Input.GetKey(KeyCode.E))
        {
            anim.SetInteger("MMAInt", 0);
        }

        //Using attacks once the character is caution stance. Boxing and MMA features nearly the same attacks
        //triggered by a different stance and attack keys. All attacks are triggered by holding a key.
        if (Input.GetKey(KeyCode.Alpha1) & anim.GetInteger("BoxInt") > 0)
        {
            // Attacks need an active stance. Both stances write the same AttackInt, so the number
            // key is the attack index.
            anim.SetInteger("AttackInt", 1);
        }
        if (!Input.GetKey(KeyCode.Alpha1) & anim.GetInteger("AttackInt") == 1 & anim.GetInteger("BoxInt") > 0)
        {
            // AttackInt goes back to 0 once its key is no longer held, only if a stance is still
            // active on that step.
            anim.SetInteger("AttackInt", 0);
        }
        if (Input.GetKey(KeyCode.Alpha1) & anim.GetInteger("MMAInt") > 0)
        {
            anim.SetInteger("AttackInt", 1);
        }
        if (!Input.GetKey(KeyCode.Alpha1) & anim.GetInteger("AttackInt") == 1 & anim.GetInteger("MMAInt") > 0)
        {
            anim.SetInteger("AttackInt", 0);
        }

        // The blocks run in key order, so when several number keys are held, the highest key's
        // value is what stays in AttackInt.
        if (Input.GetKey(KeyCode.Alpha2) & anim.GetInteger("BoxInt") > 0)
        {
            anim.SetInteger("AttackInt", 2);
        }
        if (!Input.GetKey(KeyCode.Alpha2) & anim.GetInteger("AttackInt") == 2 & anim.GetInteger("BoxInt") > 0)
        {
            anim.SetInteger("AttackInt", 0);
        }
        if (Input.GetKey(KeyCode.Alpha2) & anim.GetInteger("MMAInt") > 0)
        {
            anim.SetInteger("AttackInt", 2);
        }
        if (!Input.GetKey(KeyCode.Alpha2) & anim.GetInteger("AttackInt") == 2 & anim.GetInteger("MMAInt") > 0)
        {
            anim.SetInteger("AttackInt", 0);
        }
       
        if (Input.GetKey(KeyCode.Alpha3) & anim.GetInteger("BoxInt") > 0)
        {
            anim.SetInteger("AttackInt", 3);
        }
        if (!Input.GetKey(KeyCode.Alpha3) & anim.GetInteger("AttackInt") == 3 & anim.GetInteger("BoxInt") > 0)
        {
            anim.SetInteger("AttackInt", 0);
        }
        if (Input.GetKey(KeyCode.Alpha3) & anim.GetInteger("MMAInt") > 0)
        {
            anim.SetInteger("AttackInt", 3);
        }
        if (!Input.GetKey(KeyCode.Alpha3) & anim.GetInteger("AttackInt") == 3 & anim.GetInteger("MMAInt") > 0)
        {
            anim.SetInteger("AttackInt", 0);
        }

        if (Input.GetKey(KeyCode.Alpha4) & anim.GetInteger("BoxInt") > 0)
        {
            anim.SetInteger("AttackInt", 4);
        }
        if (!Input.GetKey(KeyCode.Alpha4) & anim.GetInteger("AttackInt") == 4 & anim.GetInteger("BoxInt") > 0)
        {
            anim.SetInteger("AttackInt", 0);
        }
        if (Input.GetKey(KeyCode.Alpha4) & anim.GetInteger("MMAInt") > 0)
        {
            anim.SetInteger("AttackInt", 4);
        }
        if (!Input.GetKey(KeyCode.Alpha4) & anim.GetInteger("AttackInt") == 4 & anim.GetInteger("MMAInt") > 0)
        {
            anim.SetInteger("AttackInt", 0);
        }

        if (Input.GetKey(KeyCode.Alpha5) & anim.GetInteger("BoxInt") > 0)
        {
            anim.SetInteger("AttackInt", 5);
        }
        if (!Input.GetKey(KeyCode.Alpha5) & anim.GetInteger("AttackInt") == 5 & anim.GetInteger("BoxInt") > 0)
        {
            anim.SetInteger("AttackInt", 0);
        }
        if (Input.GetKey(KeyCode.Alpha5) & anim.GetInteger("MMAInt") > 0)
        {
            anim.SetInteger("AttackInt", 5);
        }
        if (!Input.GetKey(KeyCode.Alpha5) & anim.GetInteger("AttackInt") == 5 & anim.GetInteger("MMAInt") > 0)
        {
            anim.SetInteger("AttackInt", 0);
        }

        if (Input.GetKey(KeyCode.Alpha6) & anim.GetInteger("BoxInt") > 0)
        {
            anim.SetInteger("AttackInt", 6);
        }
        if (!Input.GetKey(KeyCode.Alpha6) & anim.GetInteger("AttackInt") == 6 & anim.GetInteger("BoxInt") > 0)
        {
            anim.SetInteger("AttackInt", 0);
        }
        if (Input.GetKey(KeyCode.Alpha6) & anim.GetInteger("MMAInt") > 0)
        {
            anim.SetInteger("AttackInt", 6);
        }
        if (!Input.GetKey(KeyCode.Alpha6) & anim.GetInteger("AttackInt") == 6 & anim.GetInteger("MMAInt") > 0)
        {
            anim.SetInteger("AttackInt", 0);
        }

        if (Input.GetKey(KeyCode.Alpha7) & anim.GetInteger("BoxInt") > 0)
        {
            anim.SetInteger("AttackInt", 7);
        }
        if (!Input.GetKey(KeyCode.Alpha7) & anim.GetInteger("AttackInt") == 7 & anim.GetInteger("BoxInt") > 0)
        {
            anim.SetInteger("AttackInt", 0);
        }
        if (Input.GetKey(KeyCode.Alpha7) & anim.GetInteger("MMAInt") > 0)
        {
            anim.SetInteger("AttackInt", 7);
        }
        if (!Input.GetKey(KeyCode.Alpha7) & anim.GetInteger("AttackInt") == 7 & anim.GetInteger("MMAInt") > 0)
        {
            anim.SetInteger("AttackInt", 0);
        }

        if (Input.GetKey(KeyCode.Alpha8) & anim.GetInteger("BoxInt") > 0)
        {
            anim.SetInteger("AttackInt", 8);
        }
        if (!Input.GetKey(KeyCode.Alpha8) & anim.GetInteger("AttackInt") == 8 & anim.GetInteger("BoxInt") > 0)
        {
            anim.SetInteger("AttackInt", 0);
        }
        if (Input.GetKey(KeyCode.Alpha8) & anim.GetInteger("MMAInt") > 0)
        {
            anim.SetInteger("AttackInt", 8);
        }
        if (!Input.GetKey(KeyCode.Alpha8) & anim.GetInteger("AttackInt") == 8 & anim.GetInteger("MMAInt") > 0)
        {
            anim.SetInteger("AttackInt", 0);
        }
    }
}
