// Stand-in for the Unity engine's renderers, meshes, sprites, materials, TextMesh, ParticleSystem and Camera (the engine itself is not rebuilt; nothing is drawn).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Sprite : Object
    {
    }

    public class Mesh : Object
    {
    }

    public class Material : Object
    {
        public Color color = Color.white;
    }

    /// <summary>
    /// Draws nothing; counts as visible while enabled, active and within 60 units of the main camera,
    /// and sends OnBecameVisible / OnBecameInvisible when that changes.
    /// </summary>
    public class Renderer : Component
    {
        public bool enabled = true;
        Material mat;
        bool visible;

        /// <summary>This renderer's material (made on first use).</summary>
        public Material material
        {
            get { return mat ?? (mat = new Material()); }
        }

        internal override void EngineDisable()
        {
            visible = false;
        }

        /// <summary>Called by the frame loop after LateUpdate.</summary>
        internal static void StepVisibility()
        {
            Camera cam = Camera.main;
            List<Renderer> all = new List<Renderer>();
            foreach (GameObject go in GameObject.All)
                if (go.activeInHierarchy)
                    all.AddRange(go.GetComponents<Renderer>());
            foreach (Renderer r in all)
            {
                if (!r || !r.gameObject.activeInHierarchy)
                    continue;
                bool v = r.enabled && cam != null && (r.transform.position - cam.transform.position).sqrMagnitude <= 60f * 60f;
                if (v != r.visible)
                {
                    r.visible = v;
                    Messages.Send(r.gameObject, v ? "OnBecameVisible" : "OnBecameInvisible", null, false);
                }
            }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SkinnedMeshRenderer : Renderer
    {
        public Mesh sharedMesh;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class MeshFilter : Component
    {
        public Mesh sharedMesh;
    }

    public class TextMesh : Component
    {
        public string text;
    }

    /// <summary>Keeps its settings and whether it plays; emits nothing.</summary>
    public class ParticleSystem : Component
    {
        public float emissionRate = 10f;
        public float startSpeed = 5f;
        bool playing;

        public bool isPlaying
        {
            get { return playing; }
        }

        public bool isStopped
        {
            get { return !playing; }
        }

        public void Play()
        {
            playing = true;
        }

        public void Stop()
        {
            playing = false;
        }
    }

    /// <summary>Keeps its settings; projects points with a plain perspective along its forward axis.</summary>
    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        public float orthographicSize = 5f;
        public Rect rect = new Rect(0f, 0f, 1f, 1f);

        /// <summary>The active camera tagged "MainCamera", else the first active camera.</summary>
        public static Camera main
        {
            get
            {
                Camera first = null;
                foreach (GameObject go in GameObject.All)
                {
                    if (!go.activeInHierarchy)
                        continue;
                    foreach (Camera c in go.GetComponents<Camera>())
                    {
                        if (!c.enabled)
                            continue;
                        if (c.CompareTag("MainCamera"))
                            return c;
                        if (first == null)
                            first = c;
                    }
                }
                return first;
            }
        }

        /// <summary>Pixels from the bottom-left of the screen; z is the depth in front of the camera.</summary>
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Transform t = transform;
            Vector3 d = position - t.position;
            Vector3 right = t.right, up = t.up;
            float z = Vector3.Dot(d, Vector3.Cross(right, up));
            float h = z * (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
            float w = Screen.width * rect.width, ht = Screen.height * rect.height;
            float x = Screen.width * rect.x + (Vector3.Dot(d, right) / (h * w / ht) + 1f) * 0.5f * w;
            float y = Screen.height * rect.y + (Vector3.Dot(d, up) / h + 1f) * 0.5f * ht;
            return new Vector3(x, y, z);
        }
    }
}
