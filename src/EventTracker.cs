/*
 * Singleton that tracks which key items of the current event are still uncollected. SetEvent
 * reloads the list from an EventConfig. Each RetrievedItem drops one matching entry, and when none
 * remain it tells the level manager the event finished and has the spawner clear key items.
 */
using System.Collections.Generic;
using MoreMountains.InfiniteRunnerEngine;
using MoreMountains.Tools;

public class EventTracker : Singleton<EventTracker>
{
    public List<EventKeyItem> keyItemsToCollect;
    public LevelManagerCustom levelManager;
    public int lastSpawnedItemIdx;
    public DistanceSpawnerCustom distanceSpawner; // retrieve sectors for searching
    public int nonKeySectorCounter;
    private void Start()
    {
        ResetTracker();
    }

    public void SetEvent(EventConfig ec)
    {
        ResetTracker();
        for (int i = 0; i < ec.keyItems.Length; i++)
        {
            keyItemsToCollect.Add(ec.keyItems[i]);
        }
    }

    private void ResetTracker()
    {
        keyItemsToCollect = new List<EventKeyItem>();
        lastSpawnedItemIdx = 0;
        nonKeySectorCounter = 0;
    }

    public void RetrievedItem(EventKeyItem item)
    {
        // -1 marks no match, so an unknown id removes nothing.
        var target = -1;
        for (var i = 0; i < keyItemsToCollect.Count; i++)
        {
            if (keyItemsToCollect[i].id == item.id)
            {
                target = i;
                break;
            }
        }
        if (target > -1)
        {
            keyItemsToCollect.RemoveAt(target);
        }
        
        // means event is finished
        if (keyItemsToCollect.Count == 0)
        {
            // This runs whenever the list is empty after the call, even if the id matched nothing.
            levelManager.EventFinished();

            // clean up here
            distanceSpawner.BroadcastClearKeyItems();
        }
    }
}
