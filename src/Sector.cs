/*
 * Prepares a pooled level sector each time it is enabled. It reactivates the sector's enemies and
 * event targets. While an event is active, it places a pooled key item at a random location every
 * few sectors. It may also turn on one mystery box location. The spacing of key items relies on
 * counters kept in the shared EventTracker, so all sectors take part in one cycle. The level
 * manager's flags and the mystery box config decide whether a box may appear. The broadcast
 * methods clear boxes and despawn key items that are still spawned from the KeyItemSpawner pool.
 */
using System.Collections.Generic;
using UnityEngine;

using com.ootii.Messages;
using PathologicalGames;
using MoreMountains.Tools;


public class Sector : MonoBehaviour {

    public List<GameObject> enemies;
    public List<GameObject> keyItemLocations;
    public List<GameObject> eventTargets;
    public List<GameObject> mysteryBoxLocations;

    private LevelManagerCustom lmc;
    private EventTracker et;

    public SpriteRenderer rightmostSprite;

    void Start() { }

    void FixedUpdate() {
    }

    // Do things every time sector spawns
    void OnEnable() {
        // OnEnable runs on every activation, so the references are found once and then cached.
        if (lmc == null) {
            lmc = FindObjectOfType<LevelManagerCustom>();
        }

        if (et == null) {
            et = EventTracker.Instance;
        }

        // enable all sector enemies
        foreach (GameObject enemyObj in enemies) {
            enemyObj.SetActive(true);
        }

        // enable all sector event targets
        foreach (GameObject eventTarget in eventTargets) {
            eventTarget.SetActive(true);
        }

        // force spawn if necessary
        if (lmc.HasActiveEvent()) {
            // A key item is placed only when the shared counter is 0. With inbetweenKeySectorCount
            // set to 3, the counter runs 0,1,2,0 across sectors, so every third sector gets an
            // item.
            if (et.nonKeySectorCounter == 0 &&
                keyItemLocations.Count > 0) {
                // choose a random location to spawn a key item
                int randomLocation = Random.Range(0, keyItemLocations.Count);
                GameObject location = keyItemLocations[randomLocation];

                // replace with random key item
                if (et.keyItemsToCollect.Count > 0) {
                    int itemIdx = Random.Range(0, et.keyItemsToCollect.Count);
                    // Spawns the pooled prefab whose name matches the chosen item and hands it to
                    // that location's KeyItemLocation for placement.
                    Transform itemObj = PoolManager.Pools["KeyItemSpawner"].Spawn(et.keyItemsToCollect[itemIdx].name);

                    location.GetComponent<KeyItemLocation>().Replace(itemObj.gameObject);
                    // Advances lastSpawnedItemIdx, wrapping it to 0 once it reaches the number of
                    // items to collect.
                    et.lastSpawnedItemIdx++;
                    if (et.lastSpawnedItemIdx >= et.keyItemsToCollect.Count) {
                        et.lastSpawnedItemIdx = 0;
                    }
                }
            }

            et.nonKeySectorCounter++;
            if (et.nonKeySectorCounter >= lmc.gameConfig.inbetweenKeySectorCount) {
                et.nonKeySectorCounter = 0;
            }
        }

        // disable mysterybox
        foreach (GameObject boxLoc in mysteryBoxLocations) {
            // All box locations are switched off first, so at most one box is active per sector.
            boxLoc.SetActive(false);
        }

        // Spawn mysterybox
        if (!lmc.hasMysteryBox && !lmc.blockMysteryBox && lmc.canSpawnMysteryBox) {
            // Random.Range with ints excludes 100, so rand is 0..99. A chanceForSpawn of 30
            // therefore passes on 31 of the 100 values.
            int rand = Random.Range(0, 100);
            if (rand <= lmc.mysBoxConfig.chanceForSpawn) {
                if (mysteryBoxLocations.Count > 0) {
                    int locIdx = Random.Range(0, mysteryBoxLocations.Count);
                    mysteryBoxLocations[locIdx].SetActive(true);
                }
            }
        }
    }

    void OnDisable() {
    }

    private void RemoveKeyItems(IMessage message) {
        foreach (GameObject loc in keyItemLocations) {
            KeyItemLocation kil = loc.GetComponent<KeyItemLocation>();

            if (kil != null) {
                GameObject itemObj = kil.objectReference;
                if (itemObj != null) {
                    if(!PoolManager.Pools["KeyItemSpawner"].IsSpawned(itemObj.transform)) { continue; }
                    PoolManager.Pools["KeyItemSpawner"].Despawn(itemObj.transform);
                }
            }
        }
    }

    // DANGER!
    // this dangerous shit will remove all boxes on screen
    // once activated
    public void RemoveBoxesBroadcast() {
        foreach (GameObject boxLoc in mysteryBoxLocations) {
            boxLoc.SetActive(false);
        }
    }

    // DANGER!
    // this dangerous shit will remove all key items on screen
    // once activated
    public void RemoveKeyItemsBroadcast() {
        foreach (GameObject loc in keyItemLocations) {
            KeyItemLocation kil = loc.GetComponent<KeyItemLocation>();
            
            if (kil != null) {
                GameObject itemObj = kil.objectReference;
                if (itemObj != null) {
                    if ( !PoolManager.Pools["KeyItemSpawner"].IsSpawned(itemObj.transform)) { continue; }
                    // Items already deactivated are skipped, as well as ones the pool does not
                    // list as spawned.
                    if (!itemObj.transform.gameObject.activeSelf) { continue; }
                    PoolManager.Pools["KeyItemSpawner"].Despawn(itemObj.transform);
                }
            }
        }
    }
}
