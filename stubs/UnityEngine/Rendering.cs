// Stand-in for the Unity engine (UnityEngine.dll), not Unity's code: nothing is rendered or
// played. The camera is a plain perspective camera for its screen and world conversions; textures
// keep their size; audio is logged.
using System;

namespace UnityEngine {
    public class Camera : Behaviour {
        public float fieldOfView = 60;
        /// <summary>
        /// Any camera found first is returned, whatever its tag. Unity returns the first enabled
        /// camera tagged MainCamera.
        /// </summary>
        public static Camera main => (Camera)Object.FindObjectOfType(typeof(Camera));
        float PixelsPerUnit => Screen.height / 2f / Mathf.Tan(fieldOfView / 2 * Mathf.Deg2Rad);

        public Vector3 WorldToScreenPoint(Vector3 position) {
            Vector3 p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            return new Vector3(Screen.width / 2f + p.x * PixelsPerUnit / p.z, Screen.height / 2f + p.y * PixelsPerUnit / p.z, p.z);
        }
        public Vector3 ScreenToWorldPoint(Vector3 position) =>
            transform.position + transform.rotation * new Vector3((position.x - Screen.width / 2f) * position.z / PixelsPerUnit, (position.y - Screen.height / 2f) * position.z / PixelsPerUnit, position.z);
        public Ray ScreenPointToRay(Vector3 position) => new Ray(transform.position, ScreenToWorldPoint(new Vector3(position.x, position.y, 1)) - transform.position);
    }

    public class Material : Object {
        public Color color = Color.white;
    }

    public class Renderer : Component {
        public Material sharedMaterial = new Material();
        Material instance;
        // As in Unity, the first read makes this renderer's own copy of the shared material.
        public Material material => instance ??= new Material { color = sharedMaterial.color };
    }

    public class Texture : Object {
        public int width { get; internal set; }
        public int height { get; internal set; }
    }

    public class Texture2D : Texture {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
        internal byte[] data;
    }

    public struct Particle {
        public Vector3 position { get; set; }
    }

    public class ParticleEmitter : Component {
        Particle[] emitted = new Particle[0];
        public bool emit { get; set; } = true;
        public float minSize { get; set; }
        public float maxSize { get; set; }
        public void Emit(int count) => Array.Resize(ref emitted, emitted.Length + count);
        public Particle[] particles { get => (Particle[])emitted.Clone(); set => emitted = (Particle[])value.Clone(); }
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour {
        public float volume { get; set; } = 1;
        public AudioClip clip { get; set; }
        public void Play() => Debug.Log("Audio: play " + clip?.name);
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position) => Debug.Log("Audio: play " + clip?.name + " at " + position);
    }

    public class GUIElement : Behaviour { }

    public class GUITexture : GUIElement {
        public Rect pixelInset { get; set; }
    }
}
