// Stand-in for the Unity engine: cameras, renderers, materials, shaders and textures. There
// is no rendering: these keep what is set and do nothing else.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Cameras, materials, textures and renderers keep the values set on them, cameras map points
    /// between world, viewport and screen with a simple view-height model, and every drawing call
    /// does nothing.
    /// </summary>
    public enum CameraClearFlags
    {
        Skybox = 1,
        Color = 2,
        SolidColor = 2,
        Depth = 3,
        Nothing = 4
    }

    public enum FilterMode
    {
        Point,
        Bilinear,
        Trilinear
    }

    public class Camera : Behaviour
    {
        private static readonly List<Camera> s_All = new List<Camera>();

        public Camera()
        {
            s_All.Add(this);
        }

        // The first enabled camera tagged MainCamera.
        public static Camera main
        {
            get
            {
                s_All.RemoveAll(delegate (Camera c) { return c.m_Destroyed; });
                foreach (Camera c in s_All)
                {
                    if (c.gameObject != null && c.isActiveAndEnabled && c.gameObject.CompareTag("MainCamera")) return c;
                }
                return null;
            }
        }

        /// <summary>
        /// Unity sets Camera.current only while a camera renders and gives null otherwise; this
        /// stub always gives Camera.main.
        /// </summary>
        public static Camera current
        {
            get { return main; }
        }

        public bool orthographic { get; set; }
        public float orthographicSize { get; set; } = 5f;
        public float fieldOfView { get; set; } = 60f;
        public float nearClipPlane { get; set; } = 0.3f;
        public float farClipPlane { get; set; } = 1000f;
        public float depth { get; set; }
        /// <summary>
        /// Read from Screen once, when the camera is built; in Unity the aspect follows the screen
        /// until it is set.
        /// </summary>
        public float aspect { get; set; } = (float)Screen.width / Screen.height;
        public int cullingMask { get; set; } = -1;
        public int eventMask { get; set; } = -1;
        public CameraClearFlags clearFlags { get; set; } = CameraClearFlags.Skybox;
        public Color backgroundColor { get; set; }
        public RenderTexture targetTexture { get; set; }
        public Rect rect { get; set; } = new Rect(0f, 0f, 1f, 1f);
        public bool useOcclusionCulling { get; set; }

        public Rect pixelRect
        {
            get { return new Rect(rect.x * Screen.width, rect.y * Screen.height, rect.width * Screen.width, rect.height * Screen.height); }
        }
        // Orthographic projection: the half height is orthographicSize; a perspective camera uses the
        // view height at the point's depth.
        private Vector2 HalfExtents(float depth)
        {
            float halfH = orthographic ? orthographicSize : Math.Abs(depth) * Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
            if (halfH == 0f) halfH = 1f;
            return new Vector2(halfH * aspect, halfH);
        }

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 local = transform.InverseTransformPoint(position);
            Vector2 half = HalfExtents(local.z);
            return new Vector3(local.x / half.x * 0.5f + 0.5f, local.y / half.y * 0.5f + 0.5f, local.z);
        }

        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            Vector2 half = HalfExtents(position.z);
            Vector3 local = new Vector3((position.x - 0.5f) * 2f * half.x, (position.y - 0.5f) * 2f * half.y, position.z);
            return transform.TransformPoint(local);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            return ViewportToScreenPoint(WorldToViewportPoint(position));
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            return ViewportToWorldPoint(ScreenToViewportPoint(position));
        }

        public Vector3 ViewportToScreenPoint(Vector3 position)
        {
            Rect r = pixelRect;
            return new Vector3(r.x + position.x * r.width, r.y + position.y * r.height, position.z);
        }

        public Vector3 ScreenToViewportPoint(Vector3 position)
        {
            Rect r = pixelRect;
            return new Vector3((position.x - r.x) / r.width, (position.y - r.y) / r.height, position.z);
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            Vector3 near = ScreenToWorldPoint(new Vector3(position.x, position.y, nearClipPlane));
            Vector3 far = ScreenToWorldPoint(new Vector3(position.x, position.y, farClipPlane));
            return new Ray(near, far - near);
        }

        public Ray ViewportPointToRay(Vector3 position)
        {
            return ScreenPointToRay(ViewportToScreenPoint(position));
        }

        public void Render()
        {
        }
    }

    public class Shader : Object
    {
        /// <summary>
        /// Unity returns null for a shader name it cannot find; this stub always returns a new
        /// Shader with that name.
        /// </summary>
        public static Shader Find(string name)
        {
            Shader s = new Shader();
            s.name = name;
            return s;
        }
    }

    public class Font : Object
    {
        /// <summary>
        /// Nothing is drawn, so there is no glyph texture to fill.
        /// </summary>
        public void RequestCharactersInTexture(string characters, int size)
        {
        }
    }

    public class Material : Object
    {
        private readonly Dictionary<string, object> m_Properties = new Dictionary<string, object>();

        public Material(Shader shader)
        {
            this.shader = shader;
        }

        public Material(Material source)
        {
            shader = source.shader;
            name = source.name;
            renderQueue = source.renderQueue;
            mainTexture = source.mainTexture;
            mainTextureOffset = source.mainTextureOffset;
            mainTextureScale = source.mainTextureScale;
            color = source.color;
            foreach (KeyValuePair<string, object> kv in source.m_Properties) m_Properties[kv.Key] = kv.Value;
        }

        internal Material()
        {
        }

        public Shader shader { get; set; }
        public int renderQueue { get; set; }
        public Texture mainTexture { get; set; }
        public Vector2 mainTextureOffset { get; set; }
        public Vector2 mainTextureScale { get; set; } = Vector2.one;
        public Color color { get; set; } = Color.white;

        /// <summary>
        /// Unity answers from the properties the shader declares; here only names stored by a Set
        /// call count.
        /// </summary>
        public bool HasProperty(string propertyName)
        {
            return m_Properties.ContainsKey(propertyName);
        }

        private T Get<T>(string propertyName)
        {
            object v;
            return m_Properties.TryGetValue(propertyName, out v) && v is T ? (T)v : default(T);
        }

        public void SetFloat(string propertyName, float value) { m_Properties[propertyName] = value; }
        public float GetFloat(string propertyName) { return Get<float>(propertyName); }
        public void SetInt(string propertyName, int value) { m_Properties[propertyName] = value; }
        public int GetInt(string propertyName) { return Get<int>(propertyName); }
        public void SetColor(string propertyName, Color value) { m_Properties[propertyName] = value; }
        public Color GetColor(string propertyName) { return Get<Color>(propertyName); }
        public void SetVector(string propertyName, Vector4 value) { m_Properties[propertyName] = value; }
        public Vector4 GetVector(string propertyName) { return Get<Vector4>(propertyName); }
        public void SetTexture(string propertyName, Texture value) { m_Properties[propertyName] = value; }
        public Texture GetTexture(string propertyName) { return Get<Texture>(propertyName); }
        /// <summary>
        /// In Unity, setting the offset or scale of the main texture changes mainTextureOffset and
        /// mainTextureScale; this stub stores them under separate keys that those properties never
        /// read.
        /// </summary>
        public void SetTextureOffset(string propertyName, Vector2 value) { m_Properties[propertyName + "_ST_offset"] = value; }
        public void SetTextureScale(string propertyName, Vector2 value) { m_Properties[propertyName + "_ST_scale"] = value; }
        public void CopyPropertiesFromMaterial(Material mat)
        {
            foreach (KeyValuePair<string, object> kv in mat.m_Properties) m_Properties[kv.Key] = kv.Value;
        }
    }

    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
        public FilterMode filterMode { get; set; } = FilterMode.Bilinear;
    }

    public class Texture2D : Texture
    {
        private byte[] m_Data;

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }

        internal Texture2D()
        {
        }

        // Keeps the image bytes; the size is read from a PNG or JPEG header when there is one.
        public bool LoadImage(byte[] data)
        {
            if (data == null || data.Length == 0) return false;
            m_Data = data;
            if (data.Length >= 24 && data[0] == 0x89 && data[1] == 'P' && data[2] == 'N' && data[3] == 'G')
            {
                width = (data[16] << 24) | (data[17] << 16) | (data[18] << 8) | data[19];
                height = (data[20] << 24) | (data[21] << 16) | (data[22] << 8) | data[23];
                return true;
            }
            if (data.Length >= 4 && data[0] == 0xFF && data[1] == 0xD8)
            {
                int i = 2;
                while (i + 9 < data.Length && data[i] == 0xFF)
                {
                    int marker = data[i + 1];
                    int len = (data[i + 2] << 8) | data[i + 3];
                    if (marker >= 0xC0 && marker <= 0xC3)
                    {
                        height = (data[i + 5] << 8) | data[i + 6];
                        width = (data[i + 7] << 8) | data[i + 8];
                        return true;
                    }
                    i += 2 + len;
                }
                return true;
            }
            return false;
        }

    }

    public class RenderTexture : Texture
    {
        public RenderTexture(int width, int height, int depth)
        {
            this.width = width;
            this.height = height;
            this.depth = depth;
        }

        public int depth { get; set; }
        public static RenderTexture active { get; set; }

        public void Release()
        {
        }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; internal set; }
    }

    public class Renderer : Component
    {
        private Material[] m_Materials = new Material[0];
        private bool m_MaterialsInstanced;

        public bool enabled { get; set; } = true;
        /// <summary>
        /// In Unity, this is true only when a camera draws the renderer; here it is just enabled
        /// and active in the hierarchy.
        /// </summary>
        public bool isVisible { get { return enabled && gameObject.activeInHierarchy; } }
        public int sortingOrder { get; set; }
        public string sortingLayerName { get; set; } = "Default";
        public int sortingLayerID { get; set; }
        public bool receiveShadows { get; set; }
        public bool castShadows { get; set; }
        /// <summary>
        /// Unity gives the world-space box around the drawn mesh; this stub gives a zero-size box
        /// at the transform's position.
        /// </summary>
        public Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }

        public Material sharedMaterial
        {
            get { return m_Materials.Length > 0 ? m_Materials[0] : null; }
            set { m_Materials = new Material[] { value }; m_MaterialsInstanced = false; }
        }

        public Material[] sharedMaterials
        {
            get { return (Material[])m_Materials.Clone(); }
            set { m_Materials = value != null ? (Material[])value.Clone() : new Material[0]; m_MaterialsInstanced = false; }
        }

        // Like the engine, the first read of material(s) gives this renderer its own copies.
        public Material material
        {
            get
            {
                Material[] mats = materials;
                return mats.Length > 0 ? mats[0] : null;
            }
            set { sharedMaterial = value; m_MaterialsInstanced = true; }
        }

        public Material[] materials
        {
            get
            {
                if (!m_MaterialsInstanced)
                {
                    for (int i = 0; i < m_Materials.Length; i++)
                    {
                        if (m_Materials[i] != null)
                        {
                            Material copy = new Material(m_Materials[i]);
                            copy.name = m_Materials[i].name + " (Instance)";
                            m_Materials[i] = copy;
                        }
                    }
                    m_MaterialsInstanced = true;
                }
                return (Material[])m_Materials.Clone();
            }
            set { sharedMaterials = value; m_MaterialsInstanced = true; }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SkinnedMeshRenderer : Renderer
    {
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
        public bool flipX { get; set; }
        public bool flipY { get; set; }
    }

    public class TrailRenderer : Renderer
    {
        public float time { get; set; } = 5f;
        public float startWidth { get; set; } = 1f;
        public float endWidth { get; set; } = 1f;

        public void Clear()
        {
        }
    }

    public static class Gizmos
    {
        public static Color color { get; set; } = Color.white;

        public static void DrawSphere(Vector3 center, float radius)
        {
        }

        public static void DrawWireSphere(Vector3 center, float radius)
        {
        }

        public static void DrawLine(Vector3 from, Vector3 to)
        {
        }

        public static void DrawWireCube(Vector3 center, Vector3 size)
        {
        }

        public static void DrawCube(Vector3 center, Vector3 size)
        {
        }
    }
}
