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
        Dictionary<string, object> props = new Dictionary<string, object>();
        int queue = -1;
        public Shader shader;
        public Material(Shader shader) { this.shader = shader; name = ""; }
        public Material(Material source)
        {
            shader = source.shader; queue = source.queue; name = source.name;
            props = new Dictionary<string, object>(source.props);
        }
        public int renderQueue { get { return queue >= 0 ? queue : shader != null ? shader.renderQueue : 2000; } set { queue = value; } }
        T Get<T>(string key, T def) => props.TryGetValue(key, out var v) ? (T)v : def;
        public void SetTextureOffset(string n, Vector2 v) => props[n + "_ST_Offset"] = v;
        public Vector2 GetTextureOffset(string n) => Get(n + "_ST_Offset", Vector2.zero);
        public Vector2 mainTextureOffset { get { return GetTextureOffset("_MainTex"); } set { SetTextureOffset("_MainTex", value); } }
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
        [SerializeField] Material[] m_Materials = new Material[0];
        int instOwner; // instance id of the renderer whose own copies m_Materials holds (a clone shares them until it asks for its own)
        bool instanced { get { return instOwner == GetInstanceID(); } set { instOwner = value ? GetInstanceID() : 0; } }
        public Material sharedMaterial
        {
            get { return m_Materials.Length > 0 ? m_Materials[0] : null; }
            set { if (m_Materials.Length == 0) m_Materials = new Material[1]; else m_Materials = (Material[])m_Materials.Clone(); m_Materials[0] = value; instanced = false; }
        }
        // like the engine: the first access gives this renderer its own copies of its materials
        public Material[] materials
        {
            get
            {
                if (!instanced)
                {
                    var m = new Material[m_Materials.Length];
                    for (int i = 0; i < m.Length; i++) if (m_Materials[i] != null) m[i] = new Material(m_Materials[i]) { name = m_Materials[i].name + " (Instance)" };
                    m_Materials = m; instanced = true;
                }
                return (Material[])m_Materials.Clone();
            }
            set { m_Materials = (Material[])value.Clone(); instanced = true; }
        }
        public Material material
        {
            get { if (m_Materials.Length == 0) { m_Materials = new[] { new Material(Shader.Find("Standard")) }; instanced = true; } return materials[0]; }
            set { sharedMaterial = value; instanced = true; }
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
