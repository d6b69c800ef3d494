/*
 * A plain generic helper, not itself a component, that holds a cloned array of character prefab
 * components and spawns one of them under a tagged anchor. SetItems must run before the index
 * getters. SetTags must run before spawning, because it stores the tag used to find previous
 * characters and caches the anchor. A spawn destroys every object carrying that tag, then
 * instantiates the chosen prefab at the anchor's local origin.
 */
using UnityEngine;

public class CharacterManager <T> where T : MonoBehaviour
{
    // Character
    T[] characters;
    GameObject characterPosition;
    string tagName;
    public int characterIndex;

    public void SetItems(T[] items)
    {
        // Clone copies only the array, so later changes to the caller's array do not affect this
        // list, while the components themselves are shared.
        characters = (T[])items.Clone();
    }

    // characterPosition : '_Character' GameObject in 2-(StageInGame) Scene
    public GameObject SetTags(string _positionName, string _tagName, bool spawnFlag = true)
    {
        tagName = _tagName;
        // The anchor is looked up only once; later calls keep it even if another _positionName is
        // passed.
        if (characterPosition == null)
            characterPosition = GameObject.FindGameObjectWithTag(_positionName);
        if(spawnFlag)
        {
            int idx = -1;
            return SpawnNewCharacter(ref idx);
        }
        return null;
    }

    // CharacterSelectPopup.cs Change Character
    public GameObject SpawnNewCharacter(ref int idx)
    {
        // Passing -1 selects characterIndex and writes it back through ref, so the caller learns
        // which index was used.
        if (idx == -1)
            idx = characterIndex;
        if (characterPosition)
        {
            GameObject[] previousCharacters = GameObject.FindGameObjectsWithTag(tagName);
            foreach (GameObject previousCharacter in previousCharacters)
            {
                // Destroy waits for the frame's end: the replaced character must not act until then.
                previousCharacter.SetActive(false);
                GameObject.Destroy(previousCharacter);
            }

            // Only an index at or past the end makes GetCharacterObject return null.
            GameObject obj = GetCharacterObject(idx);
            GameObject instCharacter = GameObject.Instantiate(obj);
            // Parenting first, then zeroing local position and rotation, places the new character
            // exactly on the anchor.
            instCharacter.transform.parent = characterPosition.transform;
            instCharacter.transform.localPosition = new Vector3(0, 0, 0);
            instCharacter.transform.localRotation = Quaternion.identity;

            return instCharacter;
        }
        return null;
    }

    // Getters
    public int GetNextIndex(int current, bool forward)
    {
        if(forward)
            current++;
        else
            current--;

        // Wraps around: with 4 characters, forward from 3 gives 0 and backward from 0 gives 3.
        if (current >= characters.Length)
            current = 0;
        if (current < 0)
            current = characters.Length - 1;

        return current;
    }

    public GameObject GetCharacterObject(int idx)
    {
        if (idx < characters.Length)
            return characters[idx].gameObject;
        return null;
    }

    public T GetCharacterStatus(int idx)
    {
        // Unlike GetCharacterObject, this getter tolerates a call before SetItems and returns
        // null.
        if (characters == null) return null;

        if (idx < characters.Length)
            return characters[idx];
        return null;
    }
}
