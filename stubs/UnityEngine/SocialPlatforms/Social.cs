// Stand-in for Unity's social API (UnityEngine.Social, UnityEngine.SocialPlatforms): Social.localUser
// is the user of the active platform, which PlayGamesPlatform.Activate sets. With none active, a
// platform whose user is never signed in answers. EngineLoop.Reset clears the active platform.
namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        bool authenticated { get; }
    }

    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }
    }
}

namespace UnityEngine
{
    using UnityEngine.SocialPlatforms;

    public static class Social
    {
        static ISocialPlatform active;

        static Social()
        {
            EngineLoop.Resetting += () => active = null;
        }

        public static ISocialPlatform Active
        {
            get { return active ?? NoPlatform.Instance; }
            set { active = value; }
        }

        public static ILocalUser localUser
        {
            get { return Active.localUser; }
        }

        sealed class NoPlatform : ISocialPlatform, ILocalUser
        {
            public static readonly NoPlatform Instance = new NoPlatform();

            public ILocalUser localUser { get { return this; } }

            public bool authenticated { get { return false; } }
        }
    }
}
