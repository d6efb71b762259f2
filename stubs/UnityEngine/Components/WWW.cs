// Stand-in for Unity's WWW and WWWForm. This machine has no network and the web API the game would
// call is not rebuilt, so a request sends nothing: it completes on the next frame with an error.
namespace UnityEngine
{
    public class WWWForm
    {
    }

    public class WWW : CustomYieldInstruction
    {
        readonly int startFrame;

        public WWW(string url, WWWForm form = null)
        {
            this.url = url;
            startFrame = Time.frameCount;
        }

        public string url { get; }
        public bool isDone => Time.frameCount > startFrame;
        public override bool keepWaiting => !isDone;

        /// <summary>Null until done; then says why nothing was received.</summary>
        public string error => isDone ? "No network here: the request to " + url + " was not sent." : null;

        public string text => string.Empty;
    }
}
