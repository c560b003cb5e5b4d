// Stand-in for Unity's drawing, animation and sound components (UnityEngine: Renderer,
// MeshRenderer, Material, Mesh, MeshFilter, Camera, CanvasGroup, Animator, ParticleSystem,
// AudioSource, Gizmos, GUI): nothing is drawn or heard; each keeps its state (enabled, colour,
// material values, what was played) so a run can read it.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Shader : Object { }

    public class Material : Object
    {
        public Color color = Color.white;
        public int renderQueue = 2000;
        private readonly Dictionary<string, float> mFloats = new Dictionary<string, float>();
        public Material() { }
        public Material(Material source)
        {
            color = source.color; renderQueue = source.renderQueue;
            foreach (var p in source.mFloats) mFloats[p.Key] = p.Value;
        }
        public void SetFloat(string name, float value) => mFloats[name] = value;
        public float GetFloat(string name) => mFloats.TryGetValue(name, out float v) ? v : 0;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material sharedMaterial = new Material();
        private bool mIsInstanced;
        /// <summary>Like Unity, the first read makes this renderer its own copy of the material.</summary>
        public Material material
        {
            get
            {
                if (!mIsInstanced) { sharedMaterial = new Material(sharedMaterial); mIsInstanced = true; }
                return sharedMaterial;
            }
            set { sharedMaterial = value; mIsInstanced = true; }
        }
        internal override void OnCloned() { mIsInstanced = false; }
    }

    public class MeshRenderer : Renderer { }

    public class Mesh : Object
    {
        public Vector3[] vertices = new Vector3[0];
        public Vector3[] normals = new Vector3[0];
        public Vector4[] tangents = new Vector4[0];
        public Vector2[] uv = new Vector2[0];
        public Vector2[] uv2 = new Vector2[0];
        public Color32[] colors32 = new Color32[0];
        public int[] triangles = new int[0];
        public Bounds bounds;
        /// <summary>
        /// Only vertices, normals, uv and triangles are emptied here; tangents, uv2, colors32 and
        /// bounds keep their old values, whereas Unity's Clear empties all of the mesh's vertex and
        /// index data.
        /// </summary>
        public void Clear() { vertices = new Vector3[0]; normals = new Vector3[0]; uv = new Vector2[0]; triangles = new int[0]; }
        /// <summary>
        /// The submesh argument is ignored, so the indices always replace the one triangles array;
        /// Unity keeps a separate index list for each submesh.
        /// </summary>
        public void SetTriangles(int[] indices, int submesh) { triangles = indices; }
        public void RecalculateBounds()
        {
            if (vertices.Length == 0) { bounds = new Bounds(); return; }
            Vector3 min = vertices[0], max = vertices[0];
            foreach (Vector3 v in vertices)
            {
                min = new Vector3(Mathf.Min(min.x, v.x), Mathf.Min(min.y, v.y), Mathf.Min(min.z, v.z));
                max = new Vector3(Mathf.Max(max.x, v.x), Mathf.Max(max.y, v.y), Mathf.Max(max.z, v.z));
            }
            bounds = new Bounds((min + max) * 0.5f, max - min);
        }
        /// <summary>
        /// The body is empty, so the normals array is left as it was; Unity computes the normals
        /// from the triangles and vertices.
        /// </summary>
        public void RecalculateNormals() { }
    }

    public class MeshFilter : Component
    {
        public Mesh sharedMesh;
        /// <summary>
        /// Reading mesh here gives the shared mesh itself; Unity's getter gives the filter its own
        /// copy of the shared mesh on first access.
        /// </summary>
        public Mesh mesh { get => sharedMesh; set => sharedMesh = value; }
    }

    public class Camera : Behaviour
    {
        public bool orthographic;
        public float orthographicSize = 5;
        public float nearClipPlane = 0.3f;
        public Vector3 ScreenToViewportPoint(Vector3 p) => new Vector3(p.x / Screen.width, p.y / Screen.height, p.z);
    }

    public class CanvasGroup : Component
    {
        public float alpha = 1;
    }

    /// <summary>
    /// Keeps the state last played and the list of all played. A clip added with AddClip sends its
    /// event message to this object when it has played for its length, as a clip's event would.
    /// </summary>
    public class Animator : Behaviour
    {
        public float speed = 1;
        public string currentState { get; private set; }
        public readonly List<string> played = new List<string>();
        private readonly Dictionary<string, (float length, string endEvent)> mClips = new Dictionary<string, (float, string)>();
        private float mStateTime;
        private bool mEventSent;

        public void AddClip(string state, float length, string endEvent) => mClips[state] = (length, endEvent);
        public void Play(string state) => Play(state, -1);
        public void Play(string state, int layer)
        {
            currentState = state;
            played.Add(state);
            mStateTime = 0;
            mEventSent = false;
        }

        internal void Tick(float dt)
        {
            if (!enabled || currentState == null || mEventSent || !mClips.TryGetValue(currentState, out var clip)) return;
            mStateTime += dt * speed;
            if (mStateTime >= clip.length)
            {
                mEventSent = true;
                gameObject.SendMessage(clip.endEvent, SendMessageOptions.DontRequireReceiver);
            }
        }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public int playCount { get; private set; }
        /// <summary>Where the system stood at its last Play.</summary>
        public Vector3 lastPlayPosition { get; private set; }
        public void Play() { isPlaying = true; ++playCount; lastPlayPosition = transform.position; }
        public void Stop() { isPlaying = false; }
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public float volume = 1;
        public bool loop;
        public AudioClip clip;
        public bool isPlaying { get; private set; }
        public int playCount { get; private set; }
        /// <summary>
        /// The stub sets isPlaying even when no clip is assigned, and isPlaying stays true until
        /// Stop. Unity's isPlaying turns false when a non-looping clip has finished.
        /// </summary>
        public void Play() { isPlaying = true; ++playCount; }
        public void Stop() { isPlaying = false; }
    }

    public static class Gizmos
    {
        public static Color color = Color.white;
    }

    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

    public class GUIStyleState { public Color textColor; }

    public class GUIStyle
    {
        public TextAnchor alignment;
        public int fontSize;
        public GUIStyleState normal = new GUIStyleState();
    }

    public static class GUI
    {
        public static Color color = Color.white;
        /// <summary>The last box asked for; nothing is drawn.</summary>
        public static string sLastBox;
        public static void Box(Rect position, string text, GUIStyle style) { sLastBox = text; }
        public static void Box(Rect position, string text) { sLastBox = text; }
    }
}
