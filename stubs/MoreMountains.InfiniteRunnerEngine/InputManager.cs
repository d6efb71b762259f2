// Stand-in for the Infinite Runner Engine's InputManager: buttons become actions on every current
// character (Up, Down, MainAction) or toggle the pause. Left and Right have no receiver in this game.
using System;

namespace MoreMountains.InfiniteRunnerEngine
{
    public abstract class InputManager : MoreMountains.Tools.Singleton<InputManager>
    {
        protected virtual void Update()
        {
            HandleKeyboard();
        }

        /// <summary>Polls the buttons; the game's InputManagerCustom supplies it.</summary>
        protected abstract void HandleKeyboard();

        /// <summary>Runs the action on each current character (a copy of the list, so a death may change it).</summary>
        protected virtual void ForEachCharacter(Action<PlayableCharacter> action)
        {
            if (LevelManager.Instance == null)
            {
                return;
            }
            foreach (PlayableCharacter character in LevelManager.Instance.CurrentPlayableCharacters.ToArray())
            {
                if (character != null)
                {
                    action(character);
                }
            }
        }

        public virtual void MainActionButtonDown() { ForEachCharacter(c => c.MainActionStart()); }
        public virtual void MainActionButtonPressed() { ForEachCharacter(c => c.MainActionOngoing()); }
        public virtual void MainActionButtonUp() { ForEachCharacter(c => c.MainActionEnd()); }
        public virtual void UpButtonDown() { ForEachCharacter(c => c.UpStart()); }
        public virtual void UpButtonPressed() { ForEachCharacter(c => c.UpOngoing()); }
        public virtual void UpButtonUp() { ForEachCharacter(c => c.UpEnd()); }
        public virtual void DownButtonDown() { ForEachCharacter(c => c.DownStart()); }
        public virtual void DownButtonPressed() { ForEachCharacter(c => c.DownOngoing()); }
        public virtual void DownButtonUp() { ForEachCharacter(c => c.DownEnd()); }

        /// <summary>Pauses the game, or resumes it when it is paused.</summary>
        public virtual void PauseButtonDown()
        {
            if (GameManager.Instance.Status == GameManager.GameStatus.Paused)
            {
                GameManager.Instance.UnPause();
            }
            else
            {
                GameManager.Instance.Pause();
            }
        }

        // No receiver in this game.
        public virtual void PauseButtonPressed() { }
        public virtual void PauseButtonUp() { }
        public virtual void LeftButtonDown() { }
        public virtual void LeftButtonPressed() { }
        public virtual void LeftButtonUp() { }
        public virtual void RightButtonDown() { }
        public virtual void RightButtonPressed() { }
        public virtual void RightButtonUp() { }
    }
}
