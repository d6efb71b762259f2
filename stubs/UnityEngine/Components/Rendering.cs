// Stand-in for Unity's rendering components and assets (Renderer, SpriteRenderer,
// Sprite, Texture2D, Shader, Camera, ParticleSystem): nothing is drawn; they keep what is set on them.
namespace UnityEngine
{
    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;

        /// <summary>Nothing is culled here: visible while enabled and active in the hierarchy.</summary>
        public bool isVisible => enabled && gameObject.activeInHierarchy;

        public string sortingLayerName { get; set; } = "Default";
        public int sortingOrder { get; set; }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
    }

    /// <summary>Only passed to Sprite.Create; no pixels are kept.</summary>
    public class Texture2D : Object
    {
        public Texture2D(int width, int height)
        {
        }
    }

    public class Sprite : Object
    {
        /// <summary>The sprite's area of its texture, in pixels.</summary>
        public Rect rect { get; private set; }
        /// <summary>The pivot in pixels from the rect's corner.</summary>
        public Vector2 pivot { get; private set; }
        public float pixelsPerUnit { get; private set; }

        /// <summary>As Unity's: <paramref name="pivot"/> is relative to the rect (0..1).</summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100f)
        {
            return new Sprite
            {
                rect = rect,
                pivot = new Vector2(pivot.x * rect.width, pivot.y * rect.height),
                pixelsPerUnit = pixelsPerUnit
            };
        }
    }

    public class Shader : Object
    {
        /// <summary>No shaders are compiled here: a shader named as asked.</summary>
        public static Shader Find(string name)
        {
            return new Shader { name = name };
        }
    }

    public class Camera : Behaviour
    {
        /// <summary>The first active, enabled camera tagged MainCamera.</summary>
        public static Camera main => System.Array.Find(FindObjectsOfType<Camera>(), c => c.enabled && c.CompareTag("MainCamera"));
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public float playbackSpeed { get; set; } = 1f;

        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }
}
