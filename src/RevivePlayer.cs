/*
 * Action that pays for a revive and then revives the player. It deducts the current revive cost
 * from the gem world variable, raises the cost by the increment for the next revive, and calls
 * RevivePlayer on the LevelManagerCustom.
 */
using UnityEngine;
using UnityEngine.Events;
using ParadoxNotion.Design;
using NodeCanvas.Framework;
using DarkTonic.CoreGameKit;
using MoreMountains.InfiniteRunnerEngine;

public class RevivePlayer : ActionTask
{
    [BlackboardOnly]
    public BBParameter<int> reviveCostIncrement;
    [BlackboardOnly]
    public BBParameter<string> gemWorldVariableName;
    [BlackboardOnly]
    public BBParameter<string> reviveCostWorldVariableName;
    public BBParameter<LevelManagerCustom> levelManagerCustom;

    protected override void OnExecute()
    {
        InGameWorldVariable gemWorldVariable = WorldVariableTracker.GetWorldVariable(gemWorldVariableName.value);
        InGameWorldVariable reviveCostWorldVariable = WorldVariableTracker.GetWorldVariable(reviveCostWorldVariableName.value);

        // The cost is read before it is raised. With 50 gems, cost 10 and increment 5, gems become
        // 40 and cost becomes 15; the next revive leaves 25 gems and cost 20.
        gemWorldVariable.CurrentIntValue -= reviveCostWorldVariable.CurrentIntValue;
        reviveCostWorldVariable.CurrentIntValue += reviveCostIncrement.value;

        // The revive happens only after both world variables are updated, and this task does not
        // check the gem balance.
        levelManagerCustom.value.RevivePlayer();
        EndAction();
    }

}
