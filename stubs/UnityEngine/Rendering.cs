// Stand-in for the Unity engine (UnityEngine): Texture, Texture2D, TextureFormat, Material, Shader and the
// renderers. Nothing is drawn; textures hold real pixels and materials their properties.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TextureFormat { ARGB32 = 5 }

    public class Texture : Object
    {
        protected int textureWidth, textureHeight;
        public int width { get { return textureWidth; } }
        public int height { get { return textureHeight; } }
    }

    public class Texture2D : Texture
    {
        Color[] pixels;

        public Texture2D(int width, int height) : this(width, height, TextureFormat.ARGB32, true) { }

        public Texture2D(int width, int height, TextureFormat format, bool mipmap)
        {
            textureWidth = width;
            textureHeight = height;
            pixels = new Color[width * height];
        }

        // Coordinates outside the texture are clamped to its edge.
        public Color GetPixel(int x, int y)
        {
            return pixels[Mathf.Clamp(y, 0, height - 1) * width + Mathf.Clamp(x, 0, width - 1)];
        }

        public Color[] GetPixels(int x, int y, int blockWidth, int blockHeight)
        {
            Color[] block = new Color[blockWidth * blockHeight];
            for (int row = 0; row < blockHeight; row++)
                System.Array.Copy(pixels, (y + row) * width + x, block, row * blockWidth, blockWidth);
            return block;
        }

        public void SetPixel(int x, int y, Color color)
        {
            if (x >= 0 && x < width && y >= 0 && y < height) pixels[y * width + x] = color;
        }

        public void SetPixels(Color[] colors)
        {
            if (colors.Length != pixels.Length) throw new System.ArgumentException("Array size must be at least width*height");
            colors.CopyTo(pixels, 0);
        }

        /// <summary>
        /// Empty here: Unity uploads the pixels to the GPU, while this stub reads and writes its
        /// pixel array directly.
        /// </summary>
        public void Apply() { }
    }

    public class Shader : Object
    {
        static Dictionary<string, Shader> shaders = new Dictionary<string, Shader>();

        /// <summary>
        /// Any name gives a shader here, created on first use, unlike Unity, which returns null for
        /// a shader it cannot find.
        /// </summary>
        public static Shader Find(string name)
        {
            Shader shader;
            if (!shaders.TryGetValue(name, out shader)) shaders[name] = shader = new Shader { name = name };
            return shader;
        }

        internal static void ResetShaders() { shaders.Clear(); }
    }

    public class Material : Object
    {
        public Shader shader;
        Dictionary<string, Color> colors = new Dictionary<string, Color>();
        Dictionary<string, Texture> textures = new Dictionary<string, Texture>();

        // A new material has the standard properties of Unity's default shaders: _Color (white) and _MainTex.
        public Material(Shader shader)
        {
            this.shader = shader;
            colors["_Color"] = Color.white;
            textures["_MainTex"] = null;
        }

        public Material(Material source)
        {
            name = source.name;
            shader = source.shader;
            colors = new Dictionary<string, Color>(source.colors);
            textures = new Dictionary<string, Texture>(source.textures);
        }

        public Color color
        {
            get { Color color; return colors.TryGetValue("_Color", out color) ? color : Color.white; }
            set { colors["_Color"] = value; }
        }

        public Texture mainTexture
        {
            get { return GetTexture("_MainTex"); }
            set { textures["_MainTex"] = value; }
        }

        public bool HasProperty(string propertyName) { return colors.ContainsKey(propertyName) || textures.ContainsKey(propertyName); }

        public Texture GetTexture(string propertyName)
        {
            Texture texture;
            return textures.TryGetValue(propertyName, out texture) ? texture : null;
        }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material[] sharedMaterials = new Material[0];
        List<Material> ownInstances = new List<Material>();

        public Material sharedMaterial
        {
            get { return sharedMaterials.Length > 0 ? sharedMaterials[0] : null; }
            set { if (sharedMaterials.Length == 0) sharedMaterials = new Material[1]; sharedMaterials[0] = value; }
        }

        // Like Unity, the first read gives this renderer its own copies of the shared materials.
        public Material material
        {
            get { return sharedMaterials.Length > 0 ? InstanceAt(0) : null; }
            set { sharedMaterial = value; }
        }

        public Material[] materials
        {
            get
            {
                Material[] instances = new Material[sharedMaterials.Length];
                for (int i = 0; i < instances.Length; i++) instances[i] = InstanceAt(i);
                return instances;
            }
        }

        Material InstanceAt(int index)
        {
            Material shared = sharedMaterials[index];
            if (shared != null && !ownInstances.Contains(shared))
            {
                sharedMaterials[index] = new Material(shared) { name = shared.name + " (Instance)" };
                ownInstances.Add(sharedMaterials[index]);
            }
            return sharedMaterials[index];
        }

        internal override void AfterClone(Component original)
        {
            sharedMaterials = (Material[])sharedMaterials.Clone();
            ownInstances = new List<Material>();
        }
    }

    public class MeshRenderer : Renderer { }

    public class SkinnedMeshRenderer : Renderer { }
}
