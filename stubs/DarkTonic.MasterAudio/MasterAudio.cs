// Stand-in for Master Audio (DarkTonic.MasterAudio): nothing is heard; what the game plays, mutes
// and stops is kept for a host or test to read, and cleared when the engine loop resets.
using System.Collections.Generic;

namespace DarkTonic.MasterAudio
{
    /// <summary>One PlaySoundAndForget call.</summary>
    public record PlayedSound(string Group, float Volume, float Pitch, float Delay);

    public static class MasterAudio
    {
        /// <summary>Sounds played, oldest first.</summary>
        public static readonly List<PlayedSound> Played = new List<PlayedSound>();
        public static readonly HashSet<string> MutedBuses = new HashSet<string>();
        /// <summary>StopBus calls, oldest first.</summary>
        public static readonly List<string> StoppedBuses = new List<string>();

        static MasterAudio()
        {
            UnityEngine.EngineLoop.Resetting += () =>
            {
                Played.Clear();
                MutedBuses.Clear();
                StoppedBuses.Clear();
            };
        }

        public static void PlaySoundAndForget(string group, float volume = 1f, float pitch = 1f, float delay = 0f)
        {
            Played.Add(new PlayedSound(group, volume, pitch, delay));
        }

        public static void MuteBus(string bus) { MutedBuses.Add(bus); }

        /// <summary>Unmutes the bus; the flag changes nothing here.</summary>
        public static void UnmuteBus(string bus, bool flag = false) { MutedBuses.Remove(bus); }

        public static void StopBus(string bus) { StoppedBuses.Add(bus); }
    }

    public static class PersistentAudioSettings
    {
        /// <summary>The player's saved mixer mute; null when none is saved (again after a reset).</summary>
        public static bool? MixerMuted { get; set; }

        static PersistentAudioSettings() { UnityEngine.EngineLoop.Resetting += () => MixerMuted = null; }
    }
}

namespace DarkTonic.MasterAudio.KickStarter { }
