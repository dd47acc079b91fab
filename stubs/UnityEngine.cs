// Stand-in for Unity's UnityEngine: only the members that the game's scripts and the player call.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    public class MonoBehaviour
    {
        internal GameObject gameObject;

        public T GetComponent<T>()
        {
            return gameObject.GetComponentInChildren<T>();
        }
    }

    public class GameObject
    {
        readonly List<object> components = new List<object>();

        public bool activeSelf { get; private set; } = true;

        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        /// <summary>
        /// Unlike Unity, which calls Awake on an added component at once, this stub only attaches
        /// it; Program sends Awake itself.
        /// </summary>
        public T AddComponent<T>() where T : new()
        {
            T component = new T();
            if (component is MonoBehaviour behaviour)
            {
                behaviour.gameObject = this;
            }
            components.Add(component);
            return component;
        }

        // This stand-in has no children: like Unity, the object's own components are searched first.
        public T GetComponentInChildren<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }
    }

    public class SerializeField : Attribute
    {
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.Error.WriteLine(message);
        }
    }

    public static class Random
    {
        public static int Range(int minInclusive, int maxExclusive)
        {
            return System.Random.Shared.Next(minInclusive, maxExclusive);
        }
    }

    // Kept in a JSON file, read and written on each call, so the values outlive the game.
    public static class PlayerPrefs
    {
        public static string file = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "QuizGame", "playerprefs.json");

        static Dictionary<string, int> Load()
        {
            return File.Exists(file) ? JsonSerializer.Deserialize<Dictionary<string, int>>(File.ReadAllText(file)) : new Dictionary<string, int>();
        }

        public static int GetInt(string key)
        {
            return Load().GetValueOrDefault(key);
        }

        public static void SetInt(string key, int value)
        {
            Dictionary<string, int> prefs = Load();
            prefs[key] = value;
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            File.WriteAllText(file, JsonSerializer.Serialize(prefs));
        }
    }

    public static class Application
    {
        public static event Action quitting;

        /// <summary>
        /// Unity also closes the player; this stub only raises quitting.
        /// </summary>
        public static void Quit()
        {
            quitting?.Invoke();
        }
    }

    public struct Color
    {
        public static readonly Color green = new Color("green"), gray = new Color("gray"), red = new Color("red");

        readonly string name;

        Color(string name)
        {
            this.name = name;
        }

        /// <summary>
        /// Unity prints RGBA values; this stub prints the name.
        /// </summary>
        public override string ToString()
        {
            return name;
        }
    }
}
