/*
 * Turns firing into damage on the game controller. In auto mode Update fires once per 1/fireRate
 * seconds while the game is in play, and SingleFire fires on demand with a hit reaction. Each shot
 * plays a rate-limited muzzle effect and passes a whole-number share of the per-second damage to
 * GameController.Attack.
 */
using UnityEngine;

public class GunFire : MonoBehaviour
{
    private GameController gameCtrl;

    public uint damage = 1;
    public uint unlockPrice = 100;

    public float fireRate = 1;

    private RaycastHit hit;

    public GameObject[] muzzleEffectPlace;
    public GUIText guiMuzzleFireText;
    public bool autoFire = false;
    private float cooldownLeft;
    private float changeCooldown;
    private float rndNr;

    public int lvGun;

    private EffectDisplayer eff;
    private float effTimeLeft;

    public float effDelay = 0.1f;

    private GameObject latestEffPos;
    /// <summary>
    /// Fractional damage not yet dealt, carried between shots.
    /// </summary>
    private float damageLeft;

    void Start()
    {
        gameCtrl = GameObject.FindObjectOfType<GameController>();
        if(eff==null)
        {
            eff = GameObject.FindObjectOfType<EffectDisplayer>();
        }
    }
    void Update()
    {
        // The effect cooldown runs even outside play, unlike the fire cooldown below.
        effTimeLeft -= Time.deltaTime;
        if(effTimeLeft<0.0f)
        {
            effTimeLeft = 0.0f;
        }

        if (gameCtrl && gameCtrl.gameState != GameController.GAME_STATE.GAME_INGAME)
        {
            return;
        }

        // A fireRate of 2 gives one shot every 0.5 seconds.
        float cooldown = 1.0f / fireRate;
        if (cooldownLeft > 0.0f)
        {
            cooldownLeft -= Time.deltaTime;
        }
        if (changeCooldown > 0.0f)
        {
            changeCooldown -= Time.deltaTime;
        }
        if(cooldownLeft <= 0.0f && autoFire)
        {
            Fire();
            cooldownLeft = cooldown;
        }
    }
    public void ShowEffects(bool singleeff = false)
    {
        if (effTimeLeft <= 0.0f) // 너무 자주 발동한다면 스킵한다.
        {
            effTimeLeft = effDelay;
            // With several muzzles the loop shows the first one that differs from the last used,
            // so two muzzles alternate; a single muzzle is reused every time.
            for (int i = 0; i < muzzleEffectPlace.Length; i++)
            {
                if (eff)
                {
                    if (muzzleEffectPlace.Length > 1 && latestEffPos == muzzleEffectPlace[i])
                    {
                        continue;
                    }
                    eff.ShowGunFireEffect(muzzleEffectPlace[i].transform, singleeff);
                    latestEffPos = muzzleEffectPlace[i];
                    break;
                }
            }
        }
    }
    public void SingleFire()
    {
        Fire(true, false, true);
    }
    public void Fire(bool reaction = false, bool critical = false, bool singleeff = false)
    {
        if (gameCtrl && gameCtrl.gameState != GameController.GAME_STATE.GAME_INGAME)
        {
            return;
        }

        ShowEffects(singleeff);

        if (gameCtrl)
        {
            // Damage is split across shots, so damage 10 at fireRate 2 deals 5 per shot and damage
            // stays per second; the fraction a shot cannot deal is carried to the next one.
            damageLeft += (float)damage / fireRate;
            uint shotDamage = (uint)damageLeft;
            // With damage 3 at fireRate 2 each shot adds 1.5, so the shots deal 1 and then 2 as
            // the leftover 0.5 accumulates.
            damageLeft -= shotDamage;
            gameCtrl.Attack(shotDamage, critical, reaction);
        }
    }
}
