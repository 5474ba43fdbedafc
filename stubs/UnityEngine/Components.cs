// Stand-in for Unity's built-in components and assets (audio, animation, particles, rendering,
// 2D boxes, textures, sprites). Plays and draws nothing: what would be heard or seen is
// written to the log. Not the Unity engine.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using SkiaSharp;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length { get; private set; }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, length = (float)lengthSamples / frequency };
        }
    }

    public class AudioSource : Component
    {
        public AudioClip clip;
        float offset, startedAt;
        bool playing;

        /// <summary>Where the clip is: it advances while playing and wraps at the clip's length.</summary>
        public float time
        {
            get { return playing && clip ? (offset + Time.time - startedAt) % clip.length : offset; }
            set
            {
                offset = value;
                startedAt = Time.time;
            }
        }

        public void Play()
        {
            startedAt = Time.time;
            playing = true;
            Debug.Log(string.Format(CultureInfo.InvariantCulture, "{0} plays {1} from {2:0.00} s", gameObject.name, clip.name, offset));
        }

        public void PlayOneShot(AudioClip shot)
        {
            Debug.Log(gameObject.name + " plays one shot " + shot.name);
        }
    }

    public class AnimationEvent
    {
        public string functionName;
    }

    public class AnimationClip : Object
    {
        public AnimationEvent[] events = new AnimationEvent[0];
    }

    public class Animator : Component
    {
        /// <summary>
        /// What the animator controller asset holds: the clip that starts on a trigger ("Jumped"),
        /// on a float taking a value ("Jump=0") or on "Rebind". Starting a clip sends its events
        /// to the components of this object.
        /// </summary>
        public readonly Dictionary<string, AnimationClip> transitions = new Dictionary<string, AnimationClip>();

        public void SetTrigger(string name)
        {
            Begin(name);
        }

        public void ResetTrigger(string name)
        {
        }

        public void Rebind()
        {
            Begin("Rebind");
        }

        public void StopPlayback()
        {
        }

        public void SetFloat(string name, float value)
        {
            Begin(name + "=" + value.ToString(CultureInfo.InvariantCulture));
        }

        void Begin(string condition)
        {
            if (!transitions.TryGetValue(condition, out AnimationClip clip)) return;
            foreach (AnimationEvent e in clip.events) gameObject.SendMessage(e.functionName);
        }
    }

    public class ParticleSystem : Component
    {
        public void Emit(int count)
        {
            Debug.Log(gameObject.name + " emits " + count + " particles");
        }
    }

    public class Material : Object
    {
        public Vector2 mainTextureOffset;
    }

    public class Renderer : Component
    {
        public Material material = new Material();
    }

    public class Camera : Component
    {
        public static Camera main
        {
            get { return Engine.Live().Where(g => g.CompareTag("MainCamera")).Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c); }
        }

        public void Render()
        {
        }
    }

    public class Collider2D : Component
    {
    }

    /// <summary>A box of `size`, centred on the object's position.</summary>
    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);

        internal bool Overlaps(BoxCollider2D other)
        {
            Vector3 a = transform.position, b = other.transform.position;
            return Mathf.Abs(a.x - b.x) * 2 < size.x + other.size.x && Mathf.Abs(a.y - b.y) * 2 < size.y + other.size.y;
        }
    }

    public class Collision2D
    {
        public Collider2D collider;
    }

    public enum TextureFormat
    {
        RGB24 = 3, RGBA32 = 4, ARGB32 = 5
    }

    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
    }

    /// <summary>Pixels in rows from the bottom, as in Unity.</summary>
    public class Texture2D : Texture
    {
        Color32[] pixels;

        public Texture2D(int width, int height, TextureFormat format = TextureFormat.RGBA32, bool mipChain = true)
        {
            this.width = width;
            this.height = height;
            pixels = new Color32[width * height];
        }

        public Color32[] GetPixels32()
        {
            return (Color32[])pixels.Clone();
        }

        public void SetPixels32(Color32[] colors)
        {
            pixels = (Color32[])colors.Clone();
        }

        public void Apply()
        {
        }

        /// <summary>There is no screen to read: the texture keeps its pixels.</summary>
        public void ReadPixels(Rect source, int destX, int destY)
        {
        }

        public byte[] EncodeToPNG()
        {
            using (var bitmap = new SKBitmap(new SKImageInfo(width, height, SKColorType.Rgba8888, SKAlphaType.Unpremul)))
            {
                for (int y = 0; y < height; y++)
                {
                    for (int x = 0; x < width; x++)
                    {
                        Color32 c = pixels[y * width + x];
                        bitmap.SetPixel(x, height - 1 - y, new SKColor(c.r, c.g, c.b, c.a));
                    }
                }
                using (SKData data = bitmap.Encode(SKEncodedImageFormat.Png, 100)) return data.ToArray();
            }
        }
    }

    public class Sprite : Object
    {
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return new Sprite { name = texture.name };
        }
    }
}
