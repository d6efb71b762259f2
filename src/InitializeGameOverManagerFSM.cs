/*
 * NodeCanvas action that prepares revive pricing from a GameConfig. It stores ReviveCostIncrement
 * in a blackboard int, sets the named CoreGameKit world variable's current int to ReviveCost, and
 * ends in the same frame.
 */
using UnityEngine;
using UnityEngine.Events;
using ParadoxNotion.Design;
using NodeCanvas.Framework;
using DarkTonic.CoreGameKit;

public class InitializeGameOverManagerFSM : ActionTask
{
    public BBParameter<GameConfig> gameConfig;
    [BlackboardOnly]
    public BBParameter<string> reviveCostWorldVariableName;
    [BlackboardOnly]
    public BBParameter<int> saveReviveCostIncrementAs;

    protected override void OnExecute()
    {
        Debug.Log("InitializeGameOverManagerFSM 0 " + saveReviveCostIncrementAs + "");
        Debug.Log("InitializeGameOverManagerFSM 0 " + gameConfig + "|");
        Debug.Log("InitializeGameOverManagerFSM 0 " + gameConfig.value);
        saveReviveCostIncrementAs.value = gameConfig.value.ReviveCostIncrement;
        Debug.Log("InitializeGameOverManagerFSM 1 " + reviveCostWorldVariableName + "|");
        Debug.Log("InitializeGameOverManagerFSM 1 " + reviveCostWorldVariableName.value + "|");
        // Resets the cost to the base ReviveCost each time the task runs, discarding any
        // increments made since.
        WorldVariableTracker.GetWorldVariable(reviveCostWorldVariableName.value).CurrentIntValue = gameConfig.value.ReviveCost;
        Debug.Log("InitializeGameOverManagerFSM 2");
        EndAction();
    }

}
