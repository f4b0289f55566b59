// A plain stand-in for the Unity engine's built-in components, TextMeshPro and Cinemachine, not
// them: they hold what the game's scripts set and read, with only the members that the scripts,
// example/ and the tests call. Nothing is drawn or played.
using System;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;

        // A mass of 1: the force acts for one step.
        public void AddForce(Vector2 force) => velocity = (Vector3)velocity + (Vector3)force * Time.deltaTime;
    }

    public class Collision2D
    {
        public GameObject gameObject;
    }

    public class CircleCollider2D : Component
    {
        public float radius = 0.5f;
        public Vector2 offset;
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1, time;
        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = true;
        public void PlayOneShot(AudioClip clip) { }
    }

    public class Camera : Behaviour
    {
        public RenderTexture targetTexture;
        public int pixelWidth => Screen.width;
        public int pixelHeight => Screen.height;
        public static Camera main => FindObjectsOfType<Camera>().FirstOrDefault(c => c.gameObject.tag == "MainCamera");
    }

    public class Texture : Object
    {
        public int width, height;
    }

    public class RenderTexture : Texture
    {
        public RenderTexture(int width, int height, int depth)
        {
            this.width = width;
            this.height = height;
        }

        public void Release() { }
    }

    public class Material : Object { }

    public class Light : Behaviour { }

    public class ParticleSystem : Component
    {
        public void Play() { }
        public void Stop() { }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public RequireComponent(Type requiredComponent) { }
    }
}

namespace UnityEngine.UI
{
    public class RawImage : Behaviour
    {
        public Texture texture;
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.Behaviour
    {
        public string text;
    }
}

namespace Cinemachine
{
    public class CinemachineVirtualCamera : UnityEngine.Behaviour { }
}
