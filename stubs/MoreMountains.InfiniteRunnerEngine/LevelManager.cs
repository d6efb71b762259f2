// Stand-in for the Infinite Runner Engine's LevelManager: level speed and distance, the playable
// characters it instantiates from its prefabs, their deaths and the level's death bounds.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace MoreMountains.InfiniteRunnerEngine
{
    public abstract class LevelManager : MoreMountains.Tools.Singleton<LevelManager>
    {
        /// <summary>Character prefabs, instantiated at their own positions when the level starts.</summary>
        public List<PlayableCharacter> PlayableCharacters = new List<PlayableCharacter>();
        public List<PlayableCharacter> CurrentPlayableCharacters = new List<PlayableCharacter>();
        public float InitialSpeed = 10f;
        public float MaximumSpeed = 50f;
        public GameObject LifeLostExplosion;
        /// <summary>A character whose bounds leave these is dead (it fell out of the level).</summary>
        public Bounds DeathBounds = new Bounds(Vector3.zero, new Vector3(100f, 30f, 100f));

        public float Speed { get; set; }
        public float DistanceTraveled { get; set; }
        public float RunningTime { get; set; }

        protected DateTime _started;

        protected virtual void Start()
        {
            InstantiateCharacters();
            PrepareStart();
        }

        // The game's LevelManagerCustom supplies these (it calls none of the engine's own versions).
        protected abstract void PrepareStart();
        public abstract void Update();
        protected abstract void AllCharactersAreDead();

        /// <summary>Adds one live copy of each character prefab to CurrentPlayableCharacters.</summary>
        public virtual void InstantiateCharacters()
        {
            foreach (PlayableCharacter prefab in PlayableCharacters)
            {
                GameObject copy = Instantiate(prefab.gameObject);
                CurrentPlayableCharacters.Add(copy.GetComponent<PlayableCharacter>());
            }
        }

        public virtual bool CheckDeathCondition(Bounds characterBounds)
        {
            return !DeathBounds.Intersects(characterBounds);
        }

        /// <summary>Destroys the character; once none is left, AllCharactersAreDead.</summary>
        public virtual void KillCharacter(PlayableCharacter character)
        {
            if (!CurrentPlayableCharacters.Remove(character))
            {
                return;
            }
            Destroy(character.gameObject);
            if (CurrentPlayableCharacters.Count == 0)
            {
                AllCharactersAreDead();
            }
        }
    }
}
