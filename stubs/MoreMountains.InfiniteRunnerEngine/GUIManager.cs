// Stand-in for the Infinite Runner Engine's GUIManager: shows or hides the game-over screen.
using UnityEngine;

namespace MoreMountains.InfiniteRunnerEngine
{
    public class GUIManager : MoreMountains.Tools.Singleton<GUIManager>
    {
        public GameObject GameOverScreen;

        /// <summary>Puts the GUI in its in-run state: the game-over screen hidden.</summary>
        public virtual void Initialize()
        {
            SetGameOverScreen(false);
        }

        public virtual void SetGameOverScreen(bool state)
        {
            if (GameOverScreen != null)
            {
                GameOverScreen.SetActive(state);
            }
        }
    }
}
