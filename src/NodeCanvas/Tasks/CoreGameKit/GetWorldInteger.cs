/*
 * Copies the current integer value of a named CoreGameKit world variable into a blackboard
 * variable, then ends the action successfully within the same execution.
 */
using NodeCanvas.Framework;
using ParadoxNotion.Design;

namespace NodeCanvas.Tasks.CoreGameKit
{
    [Category("CoreGameKit"), Icon("CGT", true)]
    public class GetWorldInteger : ActionTask
    {
        public BBParameter<string> variableName;
        [BlackboardOnly]
        public BBParameter<int> saveAs;

        protected override string info
        {
            get { return string.Format("{0} = World Var {1}", saveAs.ToString(), variableName.ToString()); }
        }

        protected override void OnExecute()
        {
            // The value is read once per execution, so later changes to the world variable don't
            // update saveAs until the action runs again.
            saveAs.value = DarkTonic.CoreGameKit.WorldVariableTracker.GetWorldVariable(variableName.value).CurrentIntValue;
            EndAction(true);
        }
    }
}
