/*
 * A NodeCanvas action task that asks Unity to quit the application and then ends the action in the
 * same call.
 */
using UnityEngine;
using NodeCanvas.Framework;
using ParadoxNotion.Design;
using NodeCanvas.Tasks.Variables;
using PlayFab;
using PlayFab.ClientModels;
using NodeCanvas.Tasks.Actions;
using MoreMountains.InfiniteRunnerEngine;


namespace Lantevia.Games
{
    [Category("Application")]
	public class ApplicationQuit : ActionTask {

		protected override void OnExecute()
		{
            Application.Quit();

			EndAction();
		}

	}
}
