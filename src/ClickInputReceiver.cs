/*
 * Receives clicks from ClickInput, counts them and forwards each one as a tap to the player's
 * PlayerSkill and to the scene's TapAnalyzer. PlayerSkill is found through the object tagged
 * "Player", at Start and again on any tap while it is missing, so a player spawned later is picked
 * up. After the first click sets the dirty flag, Update calls RefreshUI at most once per
 * refreshUiInterval seconds.
 */
using UnityEngine;

public class ClickInputReceiver : MonoBehaviour
{
    public GameController gameCtrl;
    
    // Ani Pos & Rot, when player died & revived
    public Vector3 playerAniPos; 
    public Quaternion playerAniRot;

    public PlayerSkill skill;
    TapAnalyzer tapAnalyzer;

    public float refreshUiInterval = 1.0f;

    int clickCount;

    bool dirtyFlag;
    float refreshUiTimeElap;

	void Start ()
	{
        Debug.Log("Start");
        gameCtrl = FindObjectOfType<GameController>();
        ResetClick();
        
        if (skill == null)
            ConnectPlayer();

        if(tapAnalyzer == null)
            tapAnalyzer = FindObjectOfType<TapAnalyzer>();
    }

	void Update ()
	{
        refreshUiTimeElap += Time.deltaTime;
        // The timer keeps counting while nothing is dirty. After a long idle, a first click
        // therefore refreshes on the next frame, while with an interval of 1.0 further refreshes
        // come only after another full second.
        if (refreshUiTimeElap > refreshUiInterval && dirtyFlag)
        {
            RefreshUI();
            refreshUiTimeElap = 0.0f;
        }
    }

    public void ClickEvent()
    {
        clickCount++;
        dirtyFlag = true;

        Tap();
    }

    void ResetClick()
    {
        clickCount = 0;
        dirtyFlag = false;
        refreshUiTimeElap = 0.0f;

        RefreshUI();
    }

    void RefreshUI()
    {
    }

    void Tap()
    {
        // Add Tap Count
        if (skill == null)
            ConnectPlayer();
        // Both checks use Unity's object null test, so a destroyed PlayerSkill counts as missing
        // and triggers a new lookup. If no player is tagged, the tap reaches only TapAnalyzer.
        if (skill)
            skill.Tap();

        if (tapAnalyzer)
            tapAnalyzer.Tap();
    }

    public void ConnectPlayer()
    {
        GameObject playerObj = GameObject.FindGameObjectWithTag("Player");
        // Without a tagged player, skill is left as it was rather than cleared.
        if (playerObj == null)
            return;
        // A player without PlayerSkill yields null, so each later tap retries the lookup.
        skill = playerObj.GetComponent<PlayerSkill>();
    }
}
