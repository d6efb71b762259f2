/*
 * Object pool for runner track sectors that chooses which sector prefab to hand out from the
 * active state of a sector state machine. When the serialized pool list has a null entry, the
 * prefab lists are rebuilt from the Resources Sectors folder and sorted by name into basic,
 * key-item and loadout groups. Start fills the pool one frame late, cycling through the prefabs.
 * GetPooledGameObject(string) sets sectorToSpawnName, and the parameterless overload then returns
 * an inactive instance whose name contains it, growing the pool when allowed.
 */
using MoreMountains.InfiniteRunnerEngine;
using MoreMountains.Tools;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PoolHelper : ObjectPooler
{
    public List<Sector> basicSectorPrefabs;
    public List<Sector> keyItemSectorPrefabs;
    public List<Sector> loadoutSectorPrefabs;

    public List<GameObject> GameObjectsToPool;

    public int PoolSize = 20;
    public bool PoolCanExpand = true;

    /// <summary>
    /// Parent of all pooled instances, created under the scene object named TempPool.
    /// </summary>
    protected GameObject _waitingPool;
    protected List<GameObject> _pooledGameObjects;

    /// <summary>
    /// Shared between the two GetPooledGameObject overloads; the parameterless one matches whatever
    /// name was last set here.
    /// </summary>
    private string sectorToSpawnName;

    public DistanceSpawnerCustom dsc;

    protected override void Start()
    {
        StartCoroutine("FillPoolRoutine");
    }

    IEnumerator FillPoolRoutine()
    {
        // _pooledGameObjects stays null until after this wait, so sector requests must come after
        // the first frame.
        yield return new WaitForEndOfFrame();
        _waitingPool = new GameObject("[SimpleObjectPooler] " + this.name);
        // Requires a scene object named TempPool; without one, GameObject.Find returns null and
        // reading its transform throws.
        this._waitingPool.transform.parent = GameObject.Find("TempPool").transform;
        this._pooledGameObjects = new List<GameObject>();

        int objectsIdx = 0;
        // Cycles through the prefabs in order: with PoolSize 20 and 3 prefabs, indexes run
        // 0,1,2,0,... giving 7, 7 and 6 instances.
        for (int i = 0; i < this.PoolSize; i++)
        {
            this.AddOneObjectToThePool(this.GameObjectsToPool[objectsIdx]);
            objectsIdx++;
            if (objectsIdx >= this.GameObjectsToPool.Count)
            {
                objectsIdx = 0;
            }
        }
    }

    private void OnEnable()
    {
        // Any null entry in GameObjectsToPool triggers a rebuild of all four lists; OnEnable runs
        // before Start, so the delayed fill uses the rebuilt list.
        bool contains = false;
        for(int i = 0; i < GameObjectsToPool.Count; i++)
        {
            if (GameObjectsToPool[i] == null)
            {
                contains = true;
                break;
            }
        }
        if(contains)
        {
            RefillSectorArrays();
        }
    }

    private void RefillSectorArrays()
    {
        this.basicSectorPrefabs = new List<Sector>();
        this.keyItemSectorPrefabs = new List<Sector>();
        this.loadoutSectorPrefabs = new List<Sector>();
        this.GameObjectsToPool = new List<GameObject>();

        // Loads every asset under a Resources folder named Sectors.
        Object[] allSectors = Resources.LoadAll("Sectors");


        foreach (Object item in allSectors)
        {
            // Names containing Transition or Event join no sector list but are still pooled;
            // KeyItems is checked before Loadout, so a name holding both goes to key items; all
            // other names are basic sectors.
            if (item.name.Contains("Transition") || item.name.Contains("KeyItems") || item.name.Contains("Event") || item.name.Contains("Loadout"))
            {
                if(item.name.Contains("KeyItems"))
                {
                    keyItemSectorPrefabs.Add((item as GameObject).GetComponent<Sector>());
                }
                else if (item.name.Contains("Loadout"))
                {
                    loadoutSectorPrefabs.Add((item as GameObject).GetComponent<Sector>());
                }
            }
            else
            {
                basicSectorPrefabs.Add((item as GameObject).GetComponent<Sector>());
            }

            // Every loaded asset is pooled, whichever list it joined.
            GameObjectsToPool.Add(item as GameObject);
        }
    }

    /// <summary>
    /// Same cycling fill as FillPoolRoutine without the frame delay; this override replaces the
    /// base class fill.
    /// </summary>
    protected override void FillObjectPool()
    {
        this._waitingPool = new GameObject("[SimpleObjectPooler] " + this.name);
        this._waitingPool.transform.parent = GameObject.Find("TempPool").transform;
        this._pooledGameObjects = new List<GameObject>();

        int objectsIdx = 0;
        for (int i = 0; i < this.PoolSize; i++)
        {
            this.AddOneObjectToThePool(this.GameObjectsToPool[objectsIdx]);
            objectsIdx++;
            if (objectsIdx >= this.GameObjectsToPool.Count)
            {
                objectsIdx = 0;
            }
        }
    }

    public GameObject GetPooledGameObject(string sectorName)
    {
        sectorToSpawnName = sectorName;

        // State names are matched as exact strings, and in any other state sectorName is used
        // unchanged. The Motorcycle Sector state draws from the basic list. The integer
        // Random.Range excludes its upper bound, so idx is a valid index for a non-empty list,
        // while an empty list makes the indexing throw.
        if(dsc.sectorFSM.ActiveStateName == "Base Sector")
        {
            // random basic-sector
            int idx = UnityEngine.Random.Range(0, basicSectorPrefabs.Count);
            sectorToSpawnName = basicSectorPrefabs[idx].name;
        }
        else if(dsc.sectorFSM.ActiveStateName == "Key Item Sector")
        {
            // random key-item-sector
            int idx = UnityEngine.Random.Range(0, keyItemSectorPrefabs.Count);
            sectorToSpawnName = keyItemSectorPrefabs[idx].name;
        }
        else if(dsc.sectorFSM.ActiveStateName == "Loadout Sector")
        {
            // random loadout-sector
            int idx = UnityEngine.Random.Range(0, loadoutSectorPrefabs.Count);
            sectorToSpawnName = loadoutSectorPrefabs[idx].name;
        }
        else if (dsc.sectorFSM.ActiveStateName == "Motorcycle Sector")
        {
            // random basic-sector
            int idx = UnityEngine.Random.Range(0, basicSectorPrefabs.Count);
            sectorToSpawnName = basicSectorPrefabs[idx].name;
        }

        return GetPooledGameObject();
    }

    public override GameObject GetPooledGameObject()
    {
        // we go through the pool looking for the first object that is not active in the hierarchy and matches the type we're looking for
        for (int i = 0; i < _pooledGameObjects.Count; i++)
        {
            // Matching uses Contains on instance names of the form prefab name, dash, index, so
            // sectorToSpawnName matches every instance whose name includes it.
            if (!_pooledGameObjects[i].gameObject.activeInHierarchy && _pooledGameObjects[i].gameObject.name.Contains(sectorToSpawnName))
            {
                return _pooledGameObjects[i];
            }
        }

        // if we haven't returned anything, based on the CanExpand property, we create a new object and add it to the pool

        if (PoolCanExpand)
        {
            // Expansion looks up the prefab by exact name; if none matches, AddOneObjectToThePool
            // gets null, logs a warning and returns null.
            return AddOneObjectToThePool(GetSectorPrefabFromList(sectorToSpawnName));
        }

        return null;
    }

    public bool HasActiveSectorOfType(string sectorName)
    {
        // look through active pooled objects for the sector name.
        for (int i = 0; i < _pooledGameObjects.Count; i++)
        {
            // Checks only active instances, with the same substring match as retrieval.
            if (_pooledGameObjects[i].gameObject.activeInHierarchy && _pooledGameObjects[i].gameObject.name.Contains(sectorName))
            {
                return true;
            }
        }
        return false;
    }

    GameObject GetSectorPrefabFromList(string name)
    {
        foreach (GameObject sector in GameObjectsToPool)
        {
            if (sector.name == name)
            {
                return sector;
            }
        }

        return null;
    }

    /// <summary>
    /// Adds an instance of the object prefab to the pool and returns it
    /// </summary>
    /// <returns>The one object to the pool.</returns>
    protected virtual GameObject AddOneObjectToThePool(GameObject baseObj)
    {
        if (baseObj == null)
        {
            Debug.LogWarning("The " + gameObject.name + " ObjectPooler doesn't have any GameObjectToPool defined.", gameObject);
            return null;
        }

        GameObject obj = Instantiate(baseObj);
        // Deactivated at once so GetPooledGameObject treats it as available.
        obj.gameObject.SetActive(false);
        obj.transform.parent = _waitingPool.transform;
        // The suffix is the pool count before adding, so names are unique and still contain the
        // prefab name; for example, the fourth instance of any prefab gets suffix 3.
        obj.name = baseObj.name + "-" + _pooledGameObjects.Count;
        _pooledGameObjects.Add(obj);
        return obj;
    }

    public GameObject GetWaitingPool()
    {
        return this._waitingPool;
    }
}
