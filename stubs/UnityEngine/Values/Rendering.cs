// Stand-in for the game engine (UnityEngine): rendering holders (Shader, Material, Texture, Renderer), Animator and LayerMask. Nothing is drawn.
using System;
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
        public bool HasProperty(string n) => props.ContainsKey(n);
        public void SetFloat(string n, float v) => props[n] = v;
        public float GetFloat(string n) => Get(n, 0f);
        public void SetInt(string n, int v) => props[n] = (float)v;
        public int GetInt(string n) => (int)Get(n, 0f);
        public void SetColor(string n, Color v) => props[n] = v;
        public Color GetColor(string n) => Get(n, Color.white);
        public void SetVector(string n, Vector4 v) => props[n] = v;
        public Vector4 GetVector(string n) => Get(n, Vector4.zero);
        public void SetTexture(string n, Texture v) => props[n] = v;
        public Texture GetTexture(string n) => Get<Texture>(n, null);
        public void SetTextureOffset(string n, Vector2 v) => props[n + "_ST_Offset"] = v;
        public Vector2 GetTextureOffset(string n) => Get(n + "_ST_Offset", Vector2.zero);
        public void SetTextureScale(string n, Vector2 v) => props[n + "_ST_Scale"] = v;
        public Vector2 GetTextureScale(string n) => Get(n + "_ST_Scale", Vector2.one);
        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
        public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
        public Vector2 mainTextureOffset { get { return GetTextureOffset("_MainTex"); } set { SetTextureOffset("_MainTex", value); } }
        public Vector2 mainTextureScale { get { return GetTextureScale("_MainTex"); } set { SetTextureScale("_MainTex", value); } }
        public void CopyPropertiesFromMaterial(Material m) => props = new Dictionary<string, object>(m.props);
    }

    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
        public FilterMode filterMode = FilterMode.Bilinear;
        public TextureWrapMode wrapMode;
        public int anisoLevel = 1;
    }

    public class Texture2D : Texture
    {
        public TextureFormat format = TextureFormat.RGBA32;
        public bool mipmap;
        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }
        public Texture2D(int width, int height, TextureFormat format, bool mipmap) { this.width = width; this.height = height; this.format = format; this.mipmap = mipmap; name = ""; }
        static Texture2D white, black;
        public static Texture2D whiteTexture => white ?? (white = new Texture2D(4, 4) { name = "UnityWhite" });
        public static Texture2D blackTexture => black ?? (black = new Texture2D(4, 4) { name = "UnityBlack" });
        public void ReadPixels(Rect source, int destX, int destY) { }
        public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps) { }
        public void Apply() { }
        public void Apply(bool updateMipmaps) { }
        public void Apply(bool updateMipmaps, bool makeNoLongerReadable) { }
        public void SetPixel(int x, int y, Color c) { }
        public Color GetPixel(int x, int y) => Color.white;
        public bool LoadImage(byte[] data) => data != null && data.Length > 0;
        public byte[] EncodeToPNG() => new byte[0];
        public byte[] EncodeToJPG() => new byte[0];
    }

    public class Renderer : Component
    {
        [SerializeField] Material[] m_Materials = new Material[0];
        int instOwner; // instance id of the renderer whose own copies m_Materials holds (a clone shares them until it asks for its own)
        bool instanced { get { return instOwner == GetInstanceID(); } set { instOwner = value ? GetInstanceID() : 0; } }
        public bool enabled = true;
        public int sortingOrder;
        public string sortingLayerName = "Default";
        public bool isVisible => enabled && gameObject.activeInHierarchy;
        public Material sharedMaterial
        {
            get { return m_Materials.Length > 0 ? m_Materials[0] : null; }
            set { if (m_Materials.Length == 0) m_Materials = new Material[1]; else m_Materials = (Material[])m_Materials.Clone(); m_Materials[0] = value; instanced = false; }
        }
        public Material[] sharedMaterials { get { return (Material[])m_Materials.Clone(); } set { m_Materials = (Material[])value.Clone(); instanced = false; } }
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
    public class SkinnedMeshRenderer : Renderer { }

    public struct AnimatorStateInfo
    {
        internal int full, shortHash;
        internal float time;
        public int fullPathHash => full;
        public int nameHash => full;
        public int shortNameHash => shortHash;
        public float normalizedTime => time;
        public float length => 1f;
        public float speed => 1f;
        public bool loop => false;
        public int tagHash => 0;
        public bool IsName(string name) { var h = Animator.StringToHash(name); return h == full || h == shortHash; }
        public bool IsTag(string tag) => false;
    }

    public class Animator : Behaviour
    {
        Dictionary<int, object> pv;
        int owner; // instance id the parameters and state belong to: a clone starts afresh, as in the engine
        string st;
        float stateStart;
        Dictionary<int, object> paramValues { get { Own(); return pv; } }
        string state { get { Own(); return st; } set { Own(); st = value; } }
        void Own() { if (owner != GetInstanceID()) { pv = new Dictionary<int, object>(); st = null; owner = GetInstanceID(); } }
        public float speed = 1f;
        public bool applyRootMotion;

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
        public void SetBool(int id, bool v) => paramValues[id] = v;
        public bool GetBool(string name) => Get<bool>(StringToHash(name));
        public bool GetBool(int id) => Get<bool>(id);
        public void SetFloat(string name, float v) => paramValues[StringToHash(name)] = v;
        public void SetFloat(int id, float v) => paramValues[id] = v;
        public float GetFloat(string name) => Get<float>(StringToHash(name));
        public float GetFloat(int id) => Get<float>(id);
        public void SetInteger(string name, int v) => paramValues[StringToHash(name)] = v;
        public void SetInteger(int id, int v) => paramValues[id] = v;
        public int GetInteger(string name) => Get<int>(StringToHash(name));
        public int GetInteger(int id) => Get<int>(id);
        public void SetTrigger(string name) => paramValues[StringToHash(name)] = true;
        public void SetTrigger(int id) => paramValues[id] = true;
        public void ResetTrigger(string name) => paramValues[StringToHash(name)] = false;
        public void ResetTrigger(int id) => paramValues[id] = false;

        public void Play(string stateName) => Play(stateName, -1, 0f);
        public void Play(string stateName, int layer) => Play(stateName, layer, 0f);
        public void Play(string stateName, int layer, float normalizedTime)
        {
            state = stateName;
            stateStart = Time.time - (float.IsNegativeInfinity(normalizedTime) ? 0f : normalizedTime) / (speed != 0 ? speed : 1f);
        }
        public void CrossFade(string stateName, float transitionDuration) => Play(stateName);
        public bool IsInTransition(int layer) => false;
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer)
        {
            if (state == null) return new AnimatorStateInfo();
            var full = state.Contains(".") ? state : "Base Layer." + state;
            return new AnimatorStateInfo { full = StringToHash(full), shortHash = StringToHash(full.Substring(full.LastIndexOf('.') + 1)), time = (Time.time - stateStart) * speed };
        }
        public AnimatorStateInfo GetNextAnimatorStateInfo(int layer) => new AnimatorStateInfo();
    }

    public struct LayerMask
    {
        static readonly List<string> names = new List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "" };
        int mask;
        public int value { get { return mask; } set { mask = value; } }
        public static implicit operator int(LayerMask m) => m.mask;
        public static implicit operator LayerMask(int v) => new LayerMask { mask = v };
        // built-in layers keep their numbers; any other name gets the next free one from 8 on
        public static int NameToLayer(string name)
        {
            if (string.IsNullOrEmpty(name)) return -1;
            var i = names.IndexOf(name);
            if (i < 0) { names.Add(name); i = names.Count - 1; }
            return i;
        }
        public static string LayerToName(int layer) => layer >= 0 && layer < names.Count ? names[layer] : "";
        public static int GetMask(params string[] layerNames) { int m = 0; foreach (var n in layerNames) { var l = NameToLayer(n); if (l >= 0) m |= 1 << l; } return m; }
    }
}
