/*
 * At Start replaces the sibling GunFire's damage with the player's skill damage for skillIndex.
 */
using UnityEngine;

public class GunFireSkillDamage : MonoBehaviour
{
    public int skillIndex=-1;
	// Use this for initialization
	void Start ()
    {
        GunFire gunFire = gameObject.GetComponent<GunFire>();
        PlayerStatus playerStatus = GameObject.FindObjectOfType<PlayerStatus>();
        
        uint dmg = playerStatus.GetSkillDamage(false, skillIndex);
        gunFire.damage = dmg;

	}
}
