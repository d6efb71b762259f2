/*
 * A NodeCanvas action task that calls Pause on the Infinite Runner GameManager singleton and ends
 * immediately.
 */
using UnityEngine;
using MoreMountains.InfiniteRunnerEngine;
using MoreMountains.Tools;
using NodeCanvas.Framework;
using ParadoxNotion.Design;
using NodeCanvas.DialogueTrees;
using NodeCanvas.Tasks.Actions;
using DarkTonic.CoreGameKit;

namespace Lantevia.Games
{
	public class GameManagerPause : ActionTask
	{
		protected override void OnExecute()
		{
            GameManager.Instance.Pause();

			EndAction();
		}
	}
}
