// Stand-in for the Unity engine: immediate-mode GUI controls, input, the screen, the application
// and PlayerPrefs. Each frame's controls are recorded for the host to show and click.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class GUIStyle
    {
        public int fontSize;
        public static GUIStyle none => new GUIStyle();
    }

    public static class GUI
    {
        /// <summary>The controls of the last frame: kind, rect (y from the top) and text or value.</summary>
        public static readonly List<(string kind, Rect rect, string text)> controls = new List<(string, Rect, string)>();

        /// <summary>The first button or slider under the frame's click takes it.</summary>
        static bool Clicked(Rect position)
        {
            if (!Input.clicked || !position.Contains(new Vector3(Input.mousePosition.x, Screen.height - Input.mousePosition.y, 0))) return false;
            Input.clicked = false;
            return true;
        }

        public static bool Button(Rect position, string text, GUIStyle style)
        {
            controls.Add(("button", position, text));
            return Clicked(position);
        }

        public static bool Toggle(Rect position, bool value, string text, GUIStyle style)
        {
            controls.Add(("toggle", position, value ? "on" : "off"));
            return value;
        }

        public static void Box(Rect position, string text, GUIStyle style) => controls.Add(("box", position, text));
        public static void Label(Rect position, string text, GUIStyle style) => controls.Add(("label", position, text));

        /// <summary>A click sets the value from the click's x.</summary>
        public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue, GUIStyle slider, GUIStyle thumb)
        {
            if (Clicked(position)) value = leftValue + (Input.mousePosition.x - position.x) / position.width * (rightValue - leftValue);
            controls.Add(("slider", position, value.ToString("0.##", CultureInfo.InvariantCulture)));
            return value;
        }

        /// <summary>Takes the frame's typed text, at most maxLength characters in all.</summary>
        public static string TextField(Rect position, string text, int maxLength, GUIStyle style)
        {
            if (Input.inputString != null) text += Input.inputString;
            if (text.Length > maxLength) text = text.Substring(0, maxLength);
            controls.Add(("textfield", position, text));
            return text;
        }
    }

    /// <summary>The host sets the frame's click, key, typed text and tilt.</summary>
    public static class Input
    {
        public static Vector3 mousePosition, acceleration;
        public static bool clicked;
        public static string key, inputString;
        public static bool GetMouseButtonDown(int button) => button == 0 && clicked;
        public static bool GetKeyDown(string name) => key == name;
    }

    public static class Screen
    {
        public static int width = 800, height = 480;
    }

    public enum TouchScreenKeyboardType { NamePhonePad }

    /// <summary>The on-screen keyboard; the host's typing edits the open one's text.</summary>
    public class TouchScreenKeyboard
    {
        public static TouchScreenKeyboard current;
        public string text;

        public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType type)
        {
            Console.WriteLine("[keyboard] open");
            return current = new TouchScreenKeyboard { text = text };
        }
    }

    public static class Application
    {
        public static bool quit;
        public static int loadedLevel => 0;
        public static void OpenURL(string url) => Console.WriteLine("[open] " + url);
        public static void Quit() { Console.WriteLine("[quit]"); quit = true; }

        /// <summary>At the end of the frame the scene is emptied and the host lays it out again.</summary>
        public static void LoadLevel(int index) => Engine.levelToLoad = true;
    }

    /// <summary>Kept in a plain text file, one "key TAB value" a line, read and written at each call.</summary>
    public static class PlayerPrefs
    {
        public static string file = "PlayerPrefs.txt";

        static Dictionary<string, string> Read() => File.Exists(file)
            ? File.ReadAllLines(file).Select(l => l.Split('\t', 2)).ToDictionary(p => p[0], p => p[1])
            : new Dictionary<string, string>();

        static string Get(string key) => Read().TryGetValue(key, out var value) ? value : null;

        static void Set(string key, string value)
        {
            var all = Read();
            all[key] = value;
            File.WriteAllLines(file, all.Select(p => p.Key + "\t" + p.Value));
        }

        public static int GetInt(string key, int defaultValue) => Get(key) is string v ? int.Parse(v) : defaultValue;
        public static float GetFloat(string key, float defaultValue) => Get(key) is string v ? float.Parse(v, CultureInfo.InvariantCulture) : defaultValue;
        public static string GetString(string key, string defaultValue) => Get(key) ?? defaultValue;
        public static void SetInt(string key, int value) => Set(key, value.ToString());
        public static void SetFloat(string key, float value) => Set(key, value.ToString(CultureInfo.InvariantCulture));
        public static void SetString(string key, string value) => Set(key, value);
    }
}
