// Stand-in for the Unity engine: the components that the game's scripts use. Nothing is drawn or
// heard: sounds print a line naming their clip, and animations record the clip they would play.
using System;

namespace UnityEngine
{
    public class Material : Object
    {
        public Color color = new Color(1, 1, 1, 1);
        public Vector2 mainTextureOffset;
        public Material(string name) { this.name = name; }
        public Material(Material source) : this(source.name) { color = source.color; mainTextureOffset = source.mainTextureOffset; }
    }

    public static class RenderSettings
    {
        public static Material skybox;
    }

    /// <summary>Each renderer has a material of its own; a copy of the object copies it.</summary>
    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material = new Material("Default");
    }

    public class AudioClip : Object
    {
        public AudioClip(string name) { this.name = name; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        bool muted;

        public bool mute
        {
            get => muted;
            set { if (value != muted) Console.WriteLine($"[sound] {clip?.name} {(value ? "muted" : "unmuted")}"); muted = value; }
        }

        public void Play() => PlayOneShot(clip);
        public void PlayOneShot(AudioClip sound) { if (!muted) Console.WriteLine("[sound] " + sound.name); }
    }

    public class Light : Behaviour
    {
        public float range, intensity;
    }

    public class Animation : Behaviour
    {
        /// <summary>The default clip, and the clip played last.</summary>
        public string clip, played;
        public void Play() => played = clip;
        public void Play(string animation) => played = animation;
    }

    /// <summary>Alive for a set time after it is first asked.</summary>
    public class ParticleSystem : Component
    {
        public float duration = 1;
        float born = -1;

        public bool IsAlive()
        {
            if (born < 0) born = Time.time;
            return Time.time - born < duration;
        }
    }

    public class GUIText : Behaviour
    {
        public string text = "";
        public int fontSize;
        public Vector2 pixelOffset;
    }

    public class GUITexture : Behaviour
    {
        public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
        public Rect pixelInset;

        /// <summary>Its position in screen fractions plus its pixel inset, y from the bottom.</summary>
        public Rect GetScreenRect()
        {
            var p = transform.position;
            return new Rect(p.x * Screen.width + pixelInset.x, p.y * Screen.height + pixelInset.y, pixelInset.width, pixelInset.height);
        }
    }
}
