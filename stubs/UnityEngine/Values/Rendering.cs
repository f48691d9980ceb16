// Stand-in for the game engine (UnityEngine): rendering holders (Shader, Material, Texture, Renderer), Animator and LayerMask. Nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Shader : Object
    {
        static readonly Dictionary<string, Shader> found = new Dictionary<string, Shader>();
        public static Shader Find(string name)
        {
            if (!found.TryGetValue(name, out var s)) found[name] = s = new Shader { name = name };
            return s;
        }
    }

    public class Material : Object
    {
        public Shader shader;
        public Vector2 mainTextureOffset { get; set; }
        public int renderQueue { get; set; }
        public Material(Shader shader) { this.shader = shader; name = ""; }
        public Material(Material source) { shader = source.shader; renderQueue = source.renderQueue; mainTextureOffset = source.mainTextureOffset; name = source.name; }
    }

    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; name = ""; }
        public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) { }
        public void ReadPixels(Rect source, int destX, int destY) { }
        public void Apply() { }
    }

    public class Renderer : Component
    {
        [SerializeField] Material mat;
        int copyOwner; // instance id of the renderer whose own copy mat is (a clone shares it until it asks for its own)
        public Material sharedMaterial { get { return mat; } set { mat = value; copyOwner = 0; } }
        // the first time, this renderer gets its own copy of its material (a blank one if it has none), kept from then on
        public Material material
        {
            get
            {
                if (copyOwner != GetInstanceID())
                {
                    mat = mat == null ? new Material((Shader)null) : new Material(mat);
                    copyOwner = GetInstanceID();
                }
                return mat;
            }
        }
    }
    public class MeshRenderer : Renderer { }

    public struct AnimatorStateInfo
    {
        public int fullPathHash => 0;
    }

    // Animates nothing and keeps no parameters: no caller reads them back.
    public class Animator : Behaviour
    {
        // a plain string hash; the state info's hash is 0, which a state name does not give
        public static int StringToHash(string name)
        {
            int h = 17;
            foreach (char c in name) h = unchecked(h * 31 + c);
            return h;
        }
        public void SetBool(string name, bool v) { }
        public void SetFloat(string name, float v) { }

        public bool IsInTransition(int layer) => false;
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer) => new AnimatorStateInfo();
    }

    public struct LayerMask
    {
        static readonly List<string> names = new List<string>();
        // each name gets its own number when first asked for, from 1 on (0 is the layer every object starts in)
        public static int NameToLayer(string name)
        {
            if (string.IsNullOrEmpty(name)) return -1;
            if (!names.Contains(name)) names.Add(name);
            return names.IndexOf(name) + 1;
        }
    }
}
