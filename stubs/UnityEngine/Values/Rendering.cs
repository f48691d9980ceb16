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
        public int renderQueue => name != null && name.Contains("Transparent") ? 3000 : 2000;
    }

    public class Material : Object
    {
        int queue = -1;
        public Shader shader;
        public Vector2 mainTextureOffset { get; set; }
        public Material(Shader shader) { this.shader = shader; name = ""; }
        public Material(Material source) { shader = source.shader; queue = source.queue; mainTextureOffset = source.mainTextureOffset; name = source.name; }
        public int renderQueue { get { return queue >= 0 ? queue : shader != null ? shader.renderQueue : 2000; } set { queue = value; } }
    }

    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }
        public Texture2D(int width, int height, TextureFormat format, bool mipmap) { this.width = width; this.height = height; name = ""; }
        public void ReadPixels(Rect source, int destX, int destY) { }
        public void Apply() { }
    }

    public class Renderer : Component
    {
        [SerializeField] Material m_Material;
        int instOwner; // instance id of the renderer whose own copy m_Material is (a clone shares it until it asks for its own)
        public Material sharedMaterial { get { return m_Material; } set { m_Material = value; instOwner = 0; } }
        // like the engine: the first access gives this renderer its own copy of its material
        public Material material
        {
            get
            {
                if (instOwner != GetInstanceID())
                {
                    m_Material = m_Material == null ? new Material(Shader.Find("Standard")) : new Material(m_Material) { name = m_Material.name + " (Instance)" };
                    instOwner = GetInstanceID();
                }
                return m_Material;
            }
        }
    }
    public class MeshRenderer : Renderer { }

    public struct AnimatorStateInfo
    {
        public int fullPathHash => 0;
    }

    public class Animator : Behaviour
    {
        Dictionary<int, object> pv;
        int owner; // instance id the parameters belong to: a clone starts afresh, as in the engine
        Dictionary<int, object> paramValues { get { Own(); return pv; } }
        void Own() { if (owner != GetInstanceID()) { pv = new Dictionary<int, object>(); owner = GetInstanceID(); } }

        public static int StringToHash(string name)
        {
            uint crc = 0xFFFFFFFF;
            foreach (var b in System.Text.Encoding.UTF8.GetBytes(name))
            {
                crc ^= b;
                for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320 : crc >> 1;
            }
            return (int)~crc;
        }
        T Get<T>(int id) => paramValues.TryGetValue(id, out var v) && v is T t ? t : default(T);
        public void SetBool(string name, bool v) => paramValues[StringToHash(name)] = v;
        public bool GetBool(string name) => Get<bool>(StringToHash(name));
        public void SetFloat(string name, float v) => paramValues[StringToHash(name)] = v;

        public bool IsInTransition(int layer) => false;
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer) => new AnimatorStateInfo();
    }

    public struct LayerMask
    {
        static readonly List<string> names = new List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "" };
        // built-in layers keep their numbers; any other name gets the next free one from 8 on
        public static int NameToLayer(string name)
        {
            if (string.IsNullOrEmpty(name)) return -1;
            var i = names.IndexOf(name);
            if (i < 0) { names.Add(name); i = names.Count - 1; }
            return i;
        }
    }
}
