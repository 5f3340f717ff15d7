// Stand-in for the Unity engine (not the engine): cameras, renderers, meshes, materials, textures, canvases and colliders
// as plain state holders (nothing is drawn).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Camera : Behaviour
    {
        public float orthographicSize { get; set; } = 5f;
        public int pixelWidth => Screen.width;
        public int pixelHeight => Screen.height;
        public float aspect => (float)Screen.width / Screen.height;

        static Camera s_Main;
        /// <summary>The first enabled camera on an active object tagged MainCamera (the last one found is kept while it qualifies).</summary>
        public static Camera main
        {
            get
            {
                if (s_Main != null && s_Main.enabled && s_Main.gameObject.activeInHierarchy && s_Main.gameObject.tag == "MainCamera") return s_Main;
                foreach (var root in EngineLoop.Roots.ToArray())
                    foreach (var go in root.Walk(false))
                        if (go.tag == "MainCamera") { var c = go.GetComponent<Camera>(); if (c != null && c.enabled) return s_Main = c; }
                return null;
            }
        }

        // Plain orthographic mapping: the camera's view box (orthographicSize high, aspect wide) spans the screen.
        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 l = Quaternion.Inverse(transform.rotation) * (p - transform.position);
            return new Vector3((l.x / (orthographicSize * aspect) + 1) / 2 * pixelWidth, (l.y / orthographicSize + 1) / 2 * pixelHeight, l.z);
        }
        public Vector3 ScreenToWorldPoint(Vector3 s)
        {
            var l = new Vector3((s.x / pixelWidth * 2 - 1) * orthographicSize * aspect, (s.y / pixelHeight * 2 - 1) * orthographicSize, s.z);
            return transform.position + transform.rotation * l;
        }
        public Vector3 ViewportToScreenPoint(Vector3 v) => new Vector3(v.x * pixelWidth, v.y * pixelHeight, v.z);
    }

    public static class RectTransformUtility
    {
        static Vector3 ScreenToWorld(Camera cam, Vector2 sp, float z) => cam == null ? new Vector3(sp.x, sp.y, z) : cam.ScreenToWorldPoint(new Vector3(sp.x, sp.y, z));
        /// <summary>
        /// Always returns true and only copies the rect's z onto the camera's point; Unity casts a
        /// ray from the camera onto the rect's plane and returns false when it misses.
        /// </summary>
        public static bool ScreenPointToWorldPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector3 worldPoint)
        {
            worldPoint = ScreenToWorld(cam, screenPoint, 0);
            worldPoint.z = rect.position.z;
            return true;
        }
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            ScreenPointToWorldPointInRectangle(rect, screenPoint, cam, out var w);
            localPoint = rect.InverseTransformPoint(w);
            return true;
        }
        public static Vector2 WorldToScreenPoint(Camera cam, Vector3 worldPoint) => cam == null ? (Vector2)worldPoint : (Vector2)cam.WorldToScreenPoint(worldPoint);
    }

    public class Renderer : Component
    {
        Material m_Shared, m_Instance;
        public int sortingOrder { get; set; }
        public Material sharedMaterial { get => m_Shared; set { m_Shared = value; m_Instance = null; } }
        /// <summary>As Unity: the first read gives this renderer its own copy of the shared material.</summary>
        public Material material
        {
            get { if (m_Instance == null) { m_Instance = m_Shared != null ? new Material(m_Shared) : new Material((Shader)null); m_Shared = m_Instance; } return m_Instance; }
            set { m_Shared = m_Instance = value; }
        }
        Dictionary<string, Vector4> m_Block = new Dictionary<string, Vector4>();
        public void GetPropertyBlock(MaterialPropertyBlock block) { block.m_Vectors = new Dictionary<string, Vector4>(m_Block); }
        public void SetPropertyBlock(MaterialPropertyBlock block) { m_Block = new Dictionary<string, Vector4>(block.m_Vectors); }
    }

    /// <summary>Per-renderer values that override its material's without changing the material.</summary>
    public sealed class MaterialPropertyBlock
    {
        internal Dictionary<string, Vector4> m_Vectors = new Dictionary<string, Vector4>();
        public void SetVector(string name, Vector4 value) { m_Vectors[name] = value; }
    }

    public sealed class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
    }
    public sealed class MeshRenderer : Renderer { }

    public sealed class MeshFilter : Component
    {
        Mesh m_Mesh;
        public Mesh mesh { get => m_Mesh ?? (m_Mesh = new Mesh()); set => m_Mesh = value; }
    }

    public sealed class Mesh : Object
    {
        public Vector3[] vertices { get; set; } = new Vector3[0];
        public Bounds bounds { get; set; }
        public void RecalculateBounds()
        {
            if (vertices.Length == 0) { bounds = new Bounds(); return; }
            var b = new Bounds(vertices[0], Vector3.zero);
            foreach (var v in vertices) b.Encapsulate(v);
            bounds = b;
        }
        public void RecalculateNormals() { }
    }

    public sealed class Shader : Object
    {
        static readonly Dictionary<string, Shader> Known = new Dictionary<string, Shader>();
        /// <summary>
        /// Fixed at true here, while Unity reports false for a shader the hardware cannot run.
        /// </summary>
        public bool isSupported => true;
        public static Shader Find(string name)
        {
            // Any name gives a shader, created and cached on first request, while Unity returns
            // null for a name it does not know.
            lock (Known) { if (!Known.TryGetValue(name, out var s)) Known[name] = s = new Shader { name = name }; return s; }
        }
    }

    /// <summary>Holds shader properties and keywords; nothing renders.</summary>
    public class Material : Object
    {
        Dictionary<string, Vector4> m_Props = new Dictionary<string, Vector4>();
        HashSet<string> m_Keywords = new HashSet<string>();
        public Shader shader { get; set; }
        public Material(Shader shader) { this.shader = shader; }
        public Material(Material source)
        {
            shader = source.shader; name = source.name;
            m_Props = new Dictionary<string, Vector4>(source.m_Props); m_Keywords = new HashSet<string>(source.m_Keywords);
        }
        Material() { }
        Vector4 Get(string n, Vector4 d) => m_Props.TryGetValue(n, out var v) ? v : d;
        public Vector2 mainTextureScale { get => GetTextureScale("_MainTex"); set => SetTextureScale("_MainTex", value); }
        public void SetColor(string n, Color c) => m_Props[n] = c;
        public Color GetColor(string n) => Get(n, Color.white);
        public void SetFloat(string n, float f) => m_Props[n] = new Vector4(f, 0, 0, 0);
        public void SetVector(string n, Vector4 v) => m_Props[n] = v;
        public void SetTextureScale(string n, Vector2 s) => m_Props[n + "_ST.scale"] = s;
        public Vector2 GetTextureScale(string n) { var v = Get(n + "_ST.scale", new Vector4(1, 1, 0, 0)); return new Vector2(v.x, v.y); }
        public void SetTextureOffset(string n, Vector2 o) => m_Props[n + "_ST.offset"] = o;
        public void EnableKeyword(string k) => m_Keywords.Add(k);
        public void DisableKeyword(string k) => m_Keywords.Remove(k);
    }

    public class Texture : Object
    {
        public virtual int width { get; set; } = 1;
        public virtual int height { get; set; } = 1;
    }
    public sealed class Texture2D : Texture { }
    public sealed class RenderTexture : Texture
    {
        public int depth { get; set; }
        public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; this.depth = depth; }
        RenderTexture() { }
        /// <summary>
        /// Each call makes a new texture and nothing is pooled. Release only marks it destroyed, so
        /// afterwards it compares equal to null, while Unity returns it to a pool where it stays a
        /// live object.
        /// </summary>
        public static RenderTexture GetTemporary(int width, int height, int depthBuffer = 0) => new RenderTexture(width, height, depthBuffer);
        public static void ReleaseTemporary(RenderTexture temp) { if (temp != null) temp.m_Destroyed = true; }
    }
    public sealed class Sprite : Object
    {
        public Texture2D texture { get; set; } = new Texture2D();
        /// <summary>
        /// Always the whole texture here, while in Unity a sprite's rect can be a smaller region
        /// inside its texture.
        /// </summary>
        public Rect rect => new Rect(0, 0, texture.width, texture.height);
    }

    public static class Graphics
    {
        // Nothing is drawn in this stand-in; image effects copy nothing.
        public static void Blit(Texture source, RenderTexture dest) { }
        public static void BlitMultiTap(Texture source, RenderTexture dest, Material mat, params Vector2[] offsets) { }
    }


    public sealed class Canvas : Behaviour
    {
        public int sortingOrder { get; set; }
        public bool overrideSorting { get; set; }
    }

    public sealed class CanvasGroup : Component
    {
        public float alpha { get; set; } = 1;
    }

    public sealed class TextMesh : Component
    {
        public string text { get; set; } = "";
    }

    public sealed class ParticleSystem : Component { }

    public class Collider2D : Behaviour
    {
        public Vector2 offset { get; set; }
        public virtual Bounds bounds => new Bounds(transform.position + (Vector3)offset, Vector3.zero);
    }
    public sealed class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = Vector2.one;
        /// <summary>
        /// Rotation is ignored, so a rotated box keeps its unrotated extents, while Unity's world
        /// bounds enclose the rotated box.
        /// </summary>
        public override Bounds bounds => new Bounds(transform.position + (Vector3)offset, Vector3.Scale(size, transform.lossyScale));
    }

    public struct UIVertex
    {
        public Vector3 position;
        public Color32 color;
    }
}
