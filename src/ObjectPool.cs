/*
 * Keeps inactive, preinstantiated copies of each prefab under one container object and hands them
 * out by prefab name. Start fills each list with the matching amountToBuffer count or
 * defaultBufferAmount. GetObjectForType takes from the front of a list or instantiates a new copy,
 * and PoolObject deactivates an object and returns it to the list whose prefab name equals its
 * name.
 */
using System.Collections.Generic;
using UnityEngine;

public class ObjectPool : MonoBehaviour
{
    public static ObjectPool instance;

    public GameObject[] objectPrefabs;
    /// <summary>
    /// Indexed like objectPrefabs; entry i holds spare copies of prefab i.
    /// </summary>
    public List<GameObject>[] pooledObjects;
    public int[] amountToBuffer;
    public int defaultBufferAmount = 3;
    protected GameObject containerObject;

    void Awake()
    {
        instance = this;
    }

    // Use this for initialization
    void Start()
    {
        containerObject = new GameObject("ObjectPool");
        pooledObjects = new List<GameObject>[objectPrefabs.Length];

        int i = 0;
        foreach (GameObject objectPrefab in objectPrefabs)
        {
            pooledObjects[i] = new List<GameObject>();
            int bufferAmount;

            if (i < amountToBuffer.Length)
                bufferAmount = amountToBuffer[i];
            else
                bufferAmount = defaultBufferAmount;
            for (int n = 0; n < bufferAmount; n++)
            {
                GameObject newObj = Instantiate(objectPrefab) as GameObject;
                // Renaming to the prefab's name is what lets PoolObject match the copy back to its
                // list.
                newObj.name = objectPrefab.name;
                PoolObject(newObj);
            }
            i++;
        }
    }

    /// <summary>
    /// Returns null when no prefab has that name, or when its list is empty and onlyPooled is true;
    /// a pooled object comes back detached but still inactive.
    /// </summary>
    public GameObject GetObjectForType(string objectType, bool onlyPooled)
    {
        for (int i = 0; i < objectPrefabs.Length; i++)
        {
            GameObject prefab = objectPrefabs[i];
            if (prefab.name == objectType)
            {
                if (pooledObjects[i].Count > 0)
                {
                    GameObject pooledObject = pooledObjects[i][0];
                    pooledObjects[i].RemoveAt(0);
                    pooledObject.transform.SetParent(null);
                    return pooledObject;
                }
                else if (!onlyPooled)
                {
                    Debug.Log("Object Pool : Instantiate " + objectType);
                    GameObject newObj = Instantiate(objectPrefabs[i]) as GameObject;
                    newObj.name = objectPrefabs[i].name;
                    return newObj;
                }
                break;
            }
        }
        return null;
    }
    public void PoolObject(GameObject obj)
    {
        for (int i = 0; i < objectPrefabs.Length; i++)
        {
            if (objectPrefabs[i].name == obj.name)
            {
                obj.SetActive(false);
                obj.transform.parent = containerObject.transform;
                pooledObjects[i].Add(obj);
                return;
            }
        }
    }
}
