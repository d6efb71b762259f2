/*
 * Wait action driven by Time.unscaledDeltaTime, so it still completes while the game runs at
 * timeScale 0.
 */
using UnityEngine;
using NodeCanvas.Framework;
using ParadoxNotion.Design;

namespace Lantevia.Games
{
    [Category("✫ Utility")]
    public class WaitUnscaledTime : ActionTask
    {
        public BBParameter<float> waitTime = 1f;
        protected override string info
        {
            get { return "Wait " + waitTime + " sec. (Unscaled)"; }
        }

        float elapsedUnscaledTime;
        protected override void OnExecute()
        {
            // Reset on each execution so a reused task starts counting from zero.
            elapsedUnscaledTime = 0;
        }

        protected override void OnUpdate()
        {
            elapsedUnscaledTime += Time.unscaledDeltaTime;

            // At 60 frames per second, a waitTime of 1 ends after about 60 updates. A waitTime of
            // 0 or less ends on the first update.
            if (elapsedUnscaledTime < waitTime.value)
               return;

            EndAction();
        }
    }
}
