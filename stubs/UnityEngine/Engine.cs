// Stand-in for the Unity engine (not Unity itself): time, log, application, settings, JSON,
// cursor and the inspector attributes.
using System;
using System.Collections.Generic;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float fixedDeltaTime = 0.02f;
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            string text = message == null ? "Null" : message.ToString();
            Host.Log.Add(text);
            if (Host.LogToConsole) { Console.WriteLine(text); }
        }
    }

    public static class Application
    {
        static string data = Environment.CurrentDirectory;

        /// <summary>
        /// Set by the host; as in Unity, a script's constructor or field initializer may not read it.
        /// </summary>
        public static string dataPath
        {
            get
            {
                if (Host.constructing) { throw new InvalidOperationException("get_dataPath is not allowed to be called from a MonoBehaviour constructor (or instance field initializer), call it in Awake or Start instead."); }
                return data;
            }
            set { data = value; }
        }

        public static string persistentDataPath = Environment.CurrentDirectory;

        public static void Quit()
        {
            Host.QuitRequested = true;
        }
    }

    public static class Cursor
    {
        public static bool visible = true;
    }

    /// <summary>
    /// Kept in memory for the run.
    /// </summary>
    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, int> values = new Dictionary<string, int>();

        public static void SetInt(string key, int value)
        {
            values[key] = value;
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return values.TryGetValue(key, out int value) ? value : defaultValue;
        }
    }

    /// <summary>
    /// Public fields only, as Unity's serializer; handed on to Newtonsoft.Json.
    /// </summary>
    public static class JsonUtility
    {
        static readonly JsonSerializerSettings settings = new JsonSerializerSettings { ContractResolver = new PublicFieldResolver() };

        public static string ToJson(object obj, bool prettyPrint = false)
        {
            return JsonConvert.SerializeObject(obj, prettyPrint ? Formatting.Indented : Formatting.None, settings);
        }

        public static T FromJson<T>(string json)
        {
            return JsonConvert.DeserializeObject<T>(json, settings);
        }

        class PublicFieldResolver : DefaultContractResolver
        {
            protected override List<MemberInfo> GetSerializableMembers(Type objectType)
            {
                return new List<MemberInfo>(objectType.GetFields(BindingFlags.Instance | BindingFlags.Public));
            }
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class CreateAssetMenuAttribute : Attribute
    {
        public string fileName;
        public string menuName;
        public int order;
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute
    {
    }
}
