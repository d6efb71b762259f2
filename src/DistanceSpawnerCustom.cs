using MoreMountains.InfiniteRunnerEngine;
using UnityEngine;

/// <summary>
/// Sector spawner driven by the sector FSM: the FSM's state decides which sector the PoolHelper on
/// this object hands out next.
/// </summary>
public class DistanceSpawnerCustom : DistanceSpawner
{
    public PlayMakerFSM sectorFSM;

    private PoolHelper poolHelper;

    public void SetFSMState(string stateName)
    {
        sectorFSM.SetState(stateName);
    }

    /// <summary>
    /// Transition and Event states spawn the active event's own sector; in the other states
    /// PoolHelper picks a sector for the state, so the name passed is only a placeholder.
    /// </summary>
    protected override GameObject GetSpawnable()
    {
        string sectorName = sectorFSM.ActiveStateName;
        LevelManagerCustom lmc = LevelManager.Instance as LevelManagerCustom;
        if (sectorFSM.ActiveStateName == "Transition Sector")
        {
            sectorName = lmc.activeConfig.transitionSectorPrefab.name;
        }
        else if (sectorFSM.ActiveStateName == "Event Sector")
        {
            sectorName = lmc.activeConfig.eventSectorPrefab.name;
        }
        return GetPoolHelper().GetPooledGameObject(sectorName);
    }

    public void BroadcastClearKeyItems()
    {
        GetPoolHelper().GetWaitingPool().BroadcastMessage("RemoveKeyItemsBroadcast");
    }

    public void BroadcastClearMysteryBoxes()
    {
        GetPoolHelper().GetWaitingPool().BroadcastMessage("RemoveBoxesBroadcast");
    }

    private PoolHelper GetPoolHelper()
    {
        if (poolHelper == null)
        {
            poolHelper = GetComponent<PoolHelper>();
        }
        return poolHelper;
    }
}
