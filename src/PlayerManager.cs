/*
 * Restores each player's tap and skill levels from saved data, then hands the player list and the
 * selected index to a CharacterManager. Its public methods forward selection, lookup and spawn
 * calls to that manager. SetPlayerIndex is the one path here that writes the selection back to
 * saved data.
 */
using UnityEngine;

public class PlayerManager : MonoBehaviour
{
    public PlayerStatus[] players;
    private CharacterManager<PlayerStatus> characterMng;
    /// <summary>
    /// -1 means Start takes the saved player index; any non-negative value set in the Inspector is
    /// kept.
    /// </summary>
    public int playerIndex = -1;

    public PlayerManager()
    {
        characterMng = new CharacterManager<PlayerStatus>();
    }

    void Start()
    {
        // Runs before SetItems, so every PlayerStatus already carries its saved levels when the
        // manager receives it.
        SyncWithSavedData();

        if (playerIndex < 0)
        {
            playerIndex = SavingData.Instance.playerIdx;
        }

        if (characterMng != null)
        {
            characterMng.SetItems(players);
            characterMng.characterIndex = playerIndex;
            characterMng.SetTags("PlayerPosition", "Player");
        }
    }

    void SyncWithSavedData()
    {
        // Each player reads eight levels, one per PLAYER_PROPERTY value, keyed by its array
        // position. Reordering the players array therefore pairs them with other players' saved
        // levels.
        for (int i = 0; i < players.Length; i++)
        {
            players[i].GetPlayerProperty().lvTap = SavingData.Instance.GetCharacterLevel(SavingData.CHARACTER_TYPE.PLAYER, i, (int)SavingData.PLAYER_PROPERTY.TAP);
            players[i].GetPlayerProperty().lvSkill1 = SavingData.Instance.GetCharacterLevel(SavingData.CHARACTER_TYPE.PLAYER, i, (int)SavingData.PLAYER_PROPERTY.SKILL1);
            players[i].GetPlayerProperty().lvSkill2 = SavingData.Instance.GetCharacterLevel(SavingData.CHARACTER_TYPE.PLAYER, i, (int)SavingData.PLAYER_PROPERTY.SKILL2);
            players[i].GetPlayerProperty().lvSkill3 = SavingData.Instance.GetCharacterLevel(SavingData.CHARACTER_TYPE.PLAYER, i, (int)SavingData.PLAYER_PROPERTY.SKILL3);
            players[i].GetPlayerProperty().lvSkill4 = SavingData.Instance.GetCharacterLevel(SavingData.CHARACTER_TYPE.PLAYER, i, (int)SavingData.PLAYER_PROPERTY.SKILL4);
            players[i].GetPlayerProperty().lvSkill5 = SavingData.Instance.GetCharacterLevel(SavingData.CHARACTER_TYPE.PLAYER, i, (int)SavingData.PLAYER_PROPERTY.SKILL5);
            players[i].GetPlayerProperty().lvSkill6 = SavingData.Instance.GetCharacterLevel(SavingData.CHARACTER_TYPE.PLAYER, i, (int)SavingData.PLAYER_PROPERTY.SKILL6);
            players[i].GetPlayerProperty().lvSkill7 = SavingData.Instance.GetCharacterLevel(SavingData.CHARACTER_TYPE.PLAYER, i, (int)SavingData.PLAYER_PROPERTY.SKILL7);
        }
    }

    #region Interface...
    public void SpawnNewPlayer(int idx = -1)
    {
        if (characterMng != null)
        {
            // idx stays -1 unless a value is passed; the manager may rewrite it through ref, but
            // the result is not used here.
            characterMng.SpawnNewCharacter(ref idx);
        }
    }

    public int GetNextIndex(int current, bool forward = true)
    {
        if (characterMng == null)
        {
            // -1 tells the caller that no manager exists.
            return -1;
        }
        return characterMng.GetNextIndex(current, forward);
    }


    public GameObject GetPlayerObject(int idx)
    {
        if (characterMng == null)
        {
            return null;
        }

        return characterMng.GetCharacterObject(idx);
    }


    public PlayerStatus GetPlayerStatus(int idx)
    {
        if (characterMng == null)
        {
            return null;
        }
        return characterMng.GetCharacterStatus(idx);
    }

    public void SetPlayerIndex(int idx)
    {
        // Choosing the index that is already selected returns early and skips a redundant save.
        if (characterMng.characterIndex == idx)
            return;


        if (characterMng != null)
        {
            characterMng.characterIndex = idx;
        }
        // The saved index is updated and written out at once.
        SavingData.Instance.playerIdx = idx;
        SavingData.Instance.SaveData();
    }
    public int GetPlayerIndex()
    {
        if (characterMng == null)
        {
            return -1;
        }
        return characterMng.characterIndex;
    }

    #endregion
}
