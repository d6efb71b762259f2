/*
 * A NodeCanvas action task that looks up three CoreGameKit world variables by the names in var1,
 * var2 and resultVar. It writes the sum of the first two integer values into the third and ends in
 * the same call.
 */
using UnityEngine;
using NodeCanvas.Framework;
using ParadoxNotion.Design;
using NodeCanvas.Tasks.Variables;
using DarkTonic.CoreGameKit;

namespace Lantevia.Games
{
    [Category("CoreGameKit")]
	public class AddWorldVariableToWorldVariable : ActionTask {

		public BBParameter<string> var1;
		public BBParameter<string> var2;
        public BBParameter<string> resultVar;

		protected override void OnExecute()
		{
			InGameWorldVariable var1Obj = WorldVariableTracker.GetWorldVariable(var1.value);
			InGameWorldVariable var2Obj = WorldVariableTracker.GetWorldVariable(var2.value);
			InGameWorldVariable resultVarObj = WorldVariableTracker.GetWorldVariable(resultVar.value);
			
            resultVarObj.CurrentIntValue = var2Obj.CurrentIntValue + var1Obj.CurrentIntValue;

			EndAction();
		}

	}
}
