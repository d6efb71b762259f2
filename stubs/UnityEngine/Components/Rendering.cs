// Stand-in for Unity's rendering components and assets (Renderer, SpriteRenderer, MeshRenderer,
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

    public class MeshRenderer : Renderer
    {
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
    }

    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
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
                texture = texture,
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
        /// <summary>The first active, enabled camera tagged MainCamera, else the first active, enabled one.</summary>
        public static Camera main
        {
            get
            {
                Camera first = null;
                foreach (Camera c in FindObjectsOfType<Camera>())
                {
                    if (!c.enabled)
                    {
                        continue;
                    }
                    if (c.CompareTag("MainCamera"))
                    {
                        return c;
                    }
                    first = first ?? c;
                }
                return first;
            }
        }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public float playbackSpeed { get; set; } = 1f;

        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }
}
