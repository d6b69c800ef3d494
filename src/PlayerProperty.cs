using UnityEngine;

/// <summary>
/// One level per upgradable stat, filled from saved data by PlayerManager.
/// </summary>
public class PlayerProperty : MonoBehaviour
{
	public int lvTap;
    public int lvSkill1;
    public int lvSkill2;
    public int lvSkill3;
    public int lvSkill4;
    public int lvSkill5;
    public int lvSkill6;
    public int lvSkill7;

	// Use this for initialization
	void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
	
	}
}
