// Stand-in for the Unity engine: textures (JPEG and PNG through StbImageSharp and
// StbImageWriteSharp), the camera device, meshes, materials and cameras. The renderer is not
// rebuilt: cameras draw nothing, and meshes, materials and lines keep what they are given.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using StbImageSharp;
using StbImageWriteSharp;

namespace UnityEngine
{
    public enum TextureFormat { RGB24 = 3, RGBA32 = 4 }
    public enum MeshTopology { Triangles = 0, Lines = 3 }

    public class Texture : Object
    {
        public int width, height;
    }

    /// <summary>Pixels run bottom-up, as in Unity.</summary>
    public class Texture2D : Texture
    {
        Color[] pixels;

        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, false) { }

        /// <summary>
        /// The format and mipmap arguments are ignored: every texture holds RGBA floats starting
        /// white, so even an RGB24 texture keeps an alpha value, unlike Unity's RGB24, which stores
        /// none.
        /// </summary>
        public Texture2D(int width, int height, TextureFormat format, bool mipChain)
        {
            this.width = width;
            this.height = height;
            pixels = Enumerable.Repeat(Color.white, width * height).ToArray();
        }

        public Color[] GetPixels() => (Color[])pixels.Clone();

        public void SetPixels(Color[] colors)
        {
            if (colors.Length != width * height) throw new ArgumentException("SetPixels: wrong number of pixels");
            pixels = (Color[])colors.Clone();
        }

        /// <summary>
        /// Empty, because pixels live only in this array, while Unity's Apply uploads the changes
        /// to the GPU.
        /// </summary>
        public void Apply() { }

        /// <summary>Reads the screen, which nothing draws on: the rectangle comes in black.</summary>
        public void ReadPixels(Rect source, int destX, int destY)
        {
            for (int y = 0; y < (int)source.height; y++)
                for (int x = 0; x < (int)source.width; x++)
                    if (destX + x < width && destY + y < height) pixels[(destY + y) * width + destX + x] = Color.black;
        }

        public byte[] EncodeToJPG(int quality = 75)
        {
            var rgb = new byte[width * height * 3];
            for (int y = 0; y < height; y++)
                for (int x = 0; x < width; x++)
                {
                    Color c = pixels[(height - 1 - y) * width + x];
                    int i = (y * width + x) * 3;
                    rgb[i] = Byte(c.r); rgb[i + 1] = Byte(c.g); rgb[i + 2] = Byte(c.b);
                }
            using var stream = new MemoryStream();
            new ImageWriter().WriteJpg(rgb, width, height, StbImageWriteSharp.ColorComponents.RedGreenBlue, stream, quality);
            return stream.ToArray();
        }

        /// <summary>
        /// Always returns true here. Data the decoder can't read surfaces as the decoder's
        /// exception rather than the false that Unity's LoadImage returns.
        /// </summary>
        public bool LoadImage(byte[] data)
        {
            ImageResult image = ImageResult.FromMemory(data, StbImageSharp.ColorComponents.RedGreenBlueAlpha);
            width = image.Width;
            height = image.Height;
            pixels = new Color[width * height];
            for (int y = 0; y < height; y++)
                for (int x = 0; x < width; x++)
                {
                    int i = (y * width + x) * 4;
                    byte[] d = image.Data;
                    pixels[(height - 1 - y) * width + x] = new Color(d[i] / 255f, d[i + 1] / 255f, d[i + 2] / 255f, d[i + 3] / 255f);
                }
            return true;
        }

        internal void Free() => pixels = new Color[0];

        static byte Byte(float f) => (byte)Math.Round(Mathf.Clamp01(f) * 255);
    }

    public class RenderTexture : Texture
    {
        public RenderTexture(int width, int height, int depth)
        {
            this.width = width;
            this.height = height;
        }
    }

    /// <summary>
    /// The phone's camera, a device not rebuilt: it shows the image file named by GAME_CAMERA_IMAGE,
    /// or a plain generated 1280×720 frame. Like Unity it reports 16×16 until it plays.
    /// </summary>
    public class WebCamTexture : Texture
    {
        Texture2D frame;
        public float requestedFPS;
        public bool videoVerticallyMirrored => false;

        public WebCamTexture() { width = height = 16; }

        public void Play()
        {
            if (frame == null)
            {
                string file = Environment.GetEnvironmentVariable("GAME_CAMERA_IMAGE");
                frame = new Texture2D(1280, 720);
                if (!string.IsNullOrEmpty(file)) frame.LoadImage(File.ReadAllBytes(file));
                else frame.SetPixels(Enumerable.Range(0, 1280 * 720).Select(i => new Color(i % 1280 / 1280f, i / 1280 / 720f, 0.5f)).ToArray());
                width = frame.width;
                height = frame.height;
            }
        }

        public void Pause() { }
        public Color[] GetPixels() => frame.GetPixels();
    }

    /// <summary>Only file:// addresses: the file is read and decoded at once.</summary>
    public class WWW : IDisposable
    {
        public bool isDone => true;
        public Texture2D texture { get; }

        public WWW(string url)
        {
            texture = new Texture2D(8, 8);
            try { texture.LoadImage(File.ReadAllBytes(new Uri(url).LocalPath)); }
            catch (Exception e) { Console.WriteLine("WWW: " + url + ": " + e.Message); }
        }

        public void Dispose() { }
    }

    public class Shader : Object
    {
        /// <summary>
        /// Any name gives a new Shader, whereas Unity's Shader.Find returns null for a shader it
        /// can't find.
        /// </summary>
        public static Shader Find(string name) => new Shader { name = name };
    }

    public class Material : Object
    {
        readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();

        public Material(Shader shader) { name = shader?.name; }

        public void SetTexture(string propertyName, Texture texture) => textures[propertyName] = texture;
        public Texture GetTexture(string propertyName) => textures.TryGetValue(propertyName, out Texture t) ? t : null;
    }

    public class Mesh : Object
    {
        public Vector3[] vertices = new Vector3[0];
        public Vector2[] uv = new Vector2[0];
        public int[] triangles = new int[0];

        public void SetVertices(List<Vector3> inVertices) => vertices = inVertices.ToArray();
        public void SetUVs(int channel, List<Vector2> uvs) => uv = uvs.ToArray();
        public void SetIndices(int[] indices, MeshTopology topology, int submesh) => triangles = (int[])indices.Clone();
    }

    public class MeshFilter : Component
    {
        public Mesh sharedMesh;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material;
    }

    public class MeshRenderer : Renderer { }

    public class LineRenderer : Renderer
    {
        [SerializeField] Vector3[] positions = new Vector3[0];

        public int positionCount
        {
            get => positions.Length;
            set => Array.Resize(ref positions, value);
        }

        public void SetPosition(int index, Vector3 position) => positions[index] = position;
        public Vector3 GetPosition(int index) => positions[index];
    }

    public class Camera : Behaviour
    {
        public Rect rect = new Rect(0, 0, 1, 1);

        public static Camera main => Engine.Objects.Where(g => g.tag == "MainCamera" && g.activeInHierarchy)
            .Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);

        /// <summary>Draws nothing: the renderer is not rebuilt.</summary>
        public void Render() { }

        /// <summary>
        /// Both conversions return the point unchanged, whereas Unity's project it through the
        /// camera.
        /// </summary>
        public Vector3 WorldToScreenPoint(Vector3 position) => position;
        public Vector3 ScreenToWorldPoint(Vector3 position) => position;
    }
}
