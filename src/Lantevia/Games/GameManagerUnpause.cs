/*
 * Action that resumes the infinite-runner GameManager through UnPause and finishes in the same
 * frame it starts.
 */
using UnityEngine;
using UnityEngine.Events;
using ParadoxNotion.Design;
using NodeCanvas.Framework;
using MoreMountains.Tools;
using MoreMountains.InfiniteRunnerEngine;

namespace Lantevia.Games
{
    public class GameManagerUnpause : ActionTask
    {
        protected override void OnExecute()
        {
            Singleton<MoreMountains.InfiniteRunnerEngine.GameManager>.Instance.UnPause();
            EndAction();
        }
    }
}
