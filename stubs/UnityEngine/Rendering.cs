// Stand-in for Unity's rendering types. Nothing is drawn: renderers, cameras, text meshes, textures and the
// immediate-mode GUI keep the state the scripts set.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Renderer : Component
    {
        public bool enabled = true;
    }

    public class MeshRenderer : Renderer { }

    /// <summary>One world unit per screen pixel; rays shoot along z.</summary>
    public sealed class Camera : Behaviour
    {
        public Ray ScreenPointToRay(Vector3 position)
        {
            return new Ray(new Vector3(position.x, position.y, transform.position.z), Vector3.forward);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position) { return new Vector3(position.x, position.y, position.z + transform.position.z); }
    }

    public sealed class TextMesh : Component
    {
        public string text = string.Empty;
        public Color color = Color.white;
    }

    public enum TextureFormat
    {
        Alpha8 = 1, ARGB4444 = 2, RGB24 = 3, RGBA32 = 4, ARGB32 = 5, RGB565 = 7, DXT1 = 10, DXT5 = 12, RGBA4444 = 13,
        PVRTC_RGB2 = 30, PVRTC_RGBA2 = 31, PVRTC_RGB4 = 32, PVRTC_RGBA4 = 33, ETC_RGB4 = 34
    }

    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
    }

    public sealed class Texture2D : Texture
    {
        internal static readonly List<Texture2D> loaded = new List<Texture2D>();

        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, false) { }

        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
        {
            this.width = width;
            this.height = height;
            format = textureFormat;
            loaded.Add(this);
        }

        public TextureFormat format { get; }
    }

    public static class GUI
    {
        public static Color color = Color.white;
        public static int depth;

        /// <summary>The last texture drawn, with the colour it was drawn in.</summary>
        public static Texture lastTexture { get; private set; }
        public static Color lastColor { get; private set; }

        public static void DrawTexture(Rect position, Texture image)
        {
            lastTexture = image;
            lastColor = color;
        }
    }
}
