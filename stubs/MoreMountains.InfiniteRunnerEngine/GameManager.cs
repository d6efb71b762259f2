// Stand-in for the Infinite Runner Engine's GameManager, with the game's changes (the speed-boost
// status, gameConfig, IsPlayerInvulnerable): run status, pause, lives and the run's points.
using DarkTonic.CoreGameKit;
using UnityEngine;

namespace MoreMountains.InfiniteRunnerEngine
{
    public class GameManager : MoreMountains.Tools.Singleton<GameManager>
    {
        public enum GameStatus { BeforeGameStart, GameInProgress, Paused, GameOver, SpeedBoosting }

        public GameConfig gameConfig;
        public int TotalLives = 3;

        public int CurrentLives { get; protected set; }
        public GameStatus Status { get; protected set; }
        /// <summary>The run's points, raised each frame while AutoIncrementScore is on.</summary>
        protected float _points;
        protected bool _autoIncrementScore;
        protected GameStatus _statusBeforePause;
        protected float _timeScaleBeforePause = 1f;

        /// <summary>True while the current character (a JumperCustom) is invulnerable.</summary>
        public bool IsPlayerInvulnerable
        {
            get
            {
                LevelManager level = LevelManager.Instance;
                if (level == null || level.CurrentPlayableCharacters.Count == 0)
                {
                    return false;
                }
                JumperCustom jumper = level.CurrentPlayableCharacters[0] as JumperCustom;
                return jumper != null && jumper.isInvulnerable;
            }
        }

        protected virtual void Awake()
        {
            CurrentLives = TotalLives;
        }

        /// <summary>
        /// While the score runs and the character is running, adds PointsPerSecond x deltaTime and
        /// writes the points to the "Score" world variable.
        /// </summary>
        protected virtual void Update()
        {
            if (!_autoIncrementScore || (Status != GameStatus.GameInProgress && Status != GameStatus.SpeedBoosting))
            {
                return;
            }
            _points += gameConfig.PointsPerSecond * Time.deltaTime;
            InGameWorldVariable score = WorldVariableTracker.GetWorldVariable("Score");
            if (score != null)
            {
                score.CurrentIntValue = (int)_points;
            }
        }

        public virtual void AutoIncrementScore(bool state)
        {
            _autoIncrementScore = state;
        }

        public virtual void SetStatus(GameStatus status)
        {
            Status = status;
        }

        /// <summary>Stops time and remembers the status and time scale that UnPause restores.</summary>
        public virtual void Pause()
        {
            if (Status == GameStatus.Paused)
            {
                return;
            }
            _statusBeforePause = Status;
            _timeScaleBeforePause = Time.timeScale;
            Time.timeScale = 0f;
            Status = GameStatus.Paused;
        }

        public virtual void UnPause()
        {
            if (Status != GameStatus.Paused)
            {
                return;
            }
            Time.timeScale = _timeScaleBeforePause;
            Status = _statusBeforePause;
        }

        public virtual void SetTotalLives(int lives)
        {
            TotalLives = lives;
        }

        public virtual void SetLives(int lives)
        {
            CurrentLives = lives;
        }

        public virtual void LoseLives(int lives)
        {
            CurrentLives = Mathf.Max(0, CurrentLives - lives);
        }
    }
}
