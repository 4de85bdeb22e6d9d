// Stand-in for Unity 4's UnityEngine (not Unity's code): the components the game's scripts use, which
// hold their values and draw nothing (sounds and animations print what plays), and the immediate-mode
// GUI, which records each control drawn.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace UnityEngine
{
    /// <summary>A box of the given size around its object's position.</summary>
    public class Collider : Component
    {
        public Vector3 size = Vector3.one;
    }

    public class Collision
    {
    }

    public struct LayerMask
    {
        public int value;
    }

    public class AudioSource : Component
    {
        /// <summary>
        /// Here isPlaying stays true from Play until Stop is called, unlike Unity, where it also
        /// turns false once a clip that isn't looping ends.
        /// </summary>
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
            Console.WriteLine(name + " plays" + (AudioListener.volume == 0 ? " (muted)" : string.Empty));
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    public enum QueueMode
    {
        CompleteOthers, PlayNow
    }

    public class Animation : Component
    {
        public void CrossFadeQueued(string animation, float fadeLength, QueueMode mode)
        {
            // A fade queued with CompleteOthers is dropped here, never printed or played, unlike
            // Unity, which plays it after the running animations finish.
            if (mode == QueueMode.PlayNow)
            {
                Console.WriteLine(name + " animates " + animation);
            }
        }
    }

    public class Material : Object
    {
        public Material(string name)
        {
            this.name = name;
        }
    }

    public class Renderer : Component
    {
        public Material material;
        public bool enabled = true;
    }

    public class ParticleSystem : Component
    {
        public bool enableEmission;
    }

    public class TextMesh : Component
    {
        public string text;
    }

    public static class RenderSettings
    {
        public static Material skybox;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class GUISkin : Object
    {
    }

    /// <summary>A GUI control drawn in a frame, with its rectangle on the screen.</summary>
    public record Control(string Kind, string Text, string Style, Rect Rect, float Alpha)
    {
        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "{0} \"{1}\" {2} ({3:0},{4:0},{5:0},{6:0}){7}",
                Kind, Text.Replace("\n", "\\n"), Style, Rect.x, Rect.y, Rect.width, Rect.height,
                Alpha < 1 ? string.Format(CultureInfo.InvariantCulture, " alpha {0:0.00}", Alpha) : "");
        }
    }

    /// <summary>Records each control drawn; a button is pressed by a tap inside it, the first drawn taking it.</summary>
    public static class GUI
    {
        internal static readonly List<Control> controls = new List<Control>();
        internal static Vector2? tap;
        static readonly Stack<Vector2> groups = new Stack<Vector2>();

        public static GUISkin skin { get; set; }

        public static Color color { get; set; } = Color.white;

        public static Matrix4x4 matrix { get; set; } = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, Vector3.one);

        /// <summary>
        /// Groups only shift the controls inside them in this stub; Unity also clips those controls
        /// to the group's rectangle.
        /// </summary>
        public static void BeginGroup(Rect position)
        {
            Vector2 offset = groups.Count > 0 ? groups.Peek() : new Vector2(0, 0);
            groups.Push(new Vector2(offset.x + position.x, offset.y + position.y));
        }

        public static void EndGroup()
        {
            groups.Pop();
        }

        static Rect Draw(string kind, Rect position, string text, string style)
        {
            Vector2 offset = groups.Count > 0 ? groups.Peek() : new Vector2(0, 0);
            Vector3 t = matrix.translation, s = matrix.scale;
            var onScreen = new Rect((offset.x + position.x) * s.x + t.x, (offset.y + position.y) * s.y + t.y, position.width * s.x, position.height * s.y);
            controls.Add(new Control(kind, text, style, onScreen, color.a));
            return onScreen;
        }

        public static void Box(Rect position, string text, string style)
        {
            Draw("Box", position, text, style);
        }

        public static void Label(Rect position, string text, string style)
        {
            Draw("Label", position, text, style);
        }

        public static bool Button(Rect position, string text, string style)
        {
            Rect onScreen = Draw("Button", position, text, style);
            bool pressed = tap.HasValue && onScreen.Contains(tap.Value);
            if (pressed)
            {
                tap = null;
            }
            return pressed;
        }
    }
}
