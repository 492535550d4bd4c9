// Stand-in for the Unity engine's value types, maths, sound and asset classes (namespace UnityEngine):
// the members the game calls. Sounds print what would play.
using System;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z = 0f) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 up { get { return new Vector3(0, 1, 0); } }
        public static Vector3 right { get { return new Vector3(1, 0, 0); } }
        public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
        public static Vector3 back { get { return new Vector3(0, 0, -1); } }

        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
        /// <summary>
        /// Unlike Unity's Vector3.Lerp, which clamps t to the range 0 to 1, this stub does not
        /// clamp, so a t outside that range extrapolates past a or b.
        /// </summary>
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) { return a + (b - a) * t; }
        public override string ToString() { return "(" + x + ", " + y + ", " + z + ")"; }
    }

    public struct Bounds
    {
        public Vector3 center, size;

        public Bounds(Vector3 center, Vector3 size) { this.center = center; this.size = size; }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a = 1f) { this.r = r; this.g = g; this.b = b; this.a = a; }

        public static Color black { get { return new Color(0, 0, 0); } }
        public static Color gray { get { return new Color(0.5f, 0.5f, 0.5f); } }
        public static Color white { get { return new Color(1, 1, 1); } }
    }

    public static class Mathf
    {
        public static int Abs(int value) { return Math.Abs(value); }
        public static float Max(float a, float b) { return Math.Max(a, b); }
        public static int Clamp(int value, int min, int max) { return Math.Clamp(value, min, max); }
        public static float Round(float f) { return (float)Math.Round(f); }
        public static int RoundToInt(float f) { return (int)Math.Round(f); }
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        /// <summary>An int from min to max, max excluded.</summary>
        public static int Range(int min, int max) { return random.Next(min, max); }
    }

    public class WaitForSeconds
    {
        public readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute { }

    public class TextAsset : Object
    {
        public string text;
    }

    public class AudioClip : Object { }

    public class Camera : MonoBehaviour { }

    public class AudioSource : MonoBehaviour
    {
        public AudioClip clip;

        public void Play() { Debug.Log("Sound: " + (clip != null ? clip.name : name)); }
        public void Stop() { Debug.Log("Sound stopped: " + name); }
        /// <summary>
        /// Unity's PlayClipAtPoint plays the clip from a temporary object at the given position;
        /// this stub ignores the position and only logs the clip's name.
        /// </summary>
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { Debug.Log("Sound: " + clip.name); }
    }
}
