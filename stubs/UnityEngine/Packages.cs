// Stand-in for the Unity packages the scripts use (not Unity itself): InputSystem actions pressed
// by the host, scene loading, web requests, UI and TextMeshPro components.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace UnityEngine.InputSystem
{
    /// <summary>
    /// Read from the asset's JSON: its maps and their actions.
    /// </summary>
    public class InputActionAsset : ScriptableObject
    {
        readonly List<InputActionMap> maps = new List<InputActionMap>();

        public static InputActionAsset FromJson(string json)
        {
            InputActionAsset asset = CreateInstance<InputActionAsset>();
            JObject root = JObject.Parse(json);
            asset.name = (string)root["name"];
            foreach (JToken map in root["maps"])
            {
                InputActionMap actionMap = new InputActionMap { name = (string)map["name"] };
                foreach (JToken action in map["actions"])
                {
                    actionMap.actions.Add(new InputAction { name = (string)action["name"], actionMap = actionMap });
                }
                asset.maps.Add(actionMap);
            }
            return asset;
        }

        public InputActionMap FindActionMap(string nameOrId)
        {
            return maps.Find(m => m.name == nameOrId);
        }

        /// <summary>
        /// Host: an action by name from any map.
        /// </summary>
        public InputAction this[string actionName]
        {
            get
            {
                foreach (InputActionMap map in maps)
                {
                    InputAction action = map.FindAction(actionName);
                    if (action != null) { return action; }
                }
                return null;
            }
        }
    }

    public class InputActionMap
    {
        public string name;
        public bool enabled { get; private set; }
        internal readonly List<InputAction> actions = new List<InputAction>();

        public void Enable()
        {
            enabled = true;
        }

        public InputAction FindAction(string actionNameOrId)
        {
            return actions.Find(a => a.name == actionNameOrId);
        }
    }

    /// <summary>
    /// A button action: pressed and released by the host; performed fires on a press while its
    /// map is enabled.
    /// </summary>
    public class InputAction
    {
        public string name;
        public InputActionMap actionMap;
        bool pressed;

        public struct CallbackContext
        {
        }

        public event Action<CallbackContext> performed;

        public bool IsPressed()
        {
            return pressed && actionMap.enabled;
        }

        /// <summary>
        /// Host: the button goes down.
        /// </summary>
        public void Press()
        {
            pressed = true;
            if (!actionMap.enabled || performed == null) { return; }
            foreach (Action<CallbackContext> handler in performed.GetInvocationList())
            {
                try
                {
                    handler(new CallbackContext());
                }
                catch (Exception e)
                {
                    Debug.Log(e);
                }
            }
        }

        /// <summary>
        /// Host: the button comes up.
        /// </summary>
        public void Release()
        {
            pressed = false;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>
    /// The load happens at the end of the frame; the host is told the name and builds the scene.
    /// </summary>
    public static class SceneManager
    {
        public static void LoadScene(string sceneName)
        {
            Host.sceneToLoad = sceneName;
        }
    }
}

namespace UnityEngine.Networking
{
    public class UnityWebRequest : IDisposable
    {
        static readonly HttpClient client = new HttpClient();
        public string url;

        public UnityWebRequest(string url)
        {
            this.url = url;
        }

        /// <summary>
        /// A real HTTP GET; await it.
        /// </summary>
        public async Task SendWebRequest()
        {
            using HttpResponseMessage response = await client.GetAsync(url);
        }

        /// <summary>
        /// Holds nothing to release here; Unity's frees its native request.
        /// </summary>
        public void Dispose()
        {
        }

        public static string EscapeURL(string s)
        {
            return System.Net.WebUtility.UrlEncode(s);
        }
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite;
    }

    public class Text : Behaviour
    {
        public string text;
    }
}

namespace TMPro
{
    public enum HorizontalAlignmentOptions
    {
        Left,
        Center,
        Right
    }

    public class TextMeshProUGUI : Behaviour
    {
        public string text = "";
        public Color color = Color.white;
        public float fontSize = 36;
        public HorizontalAlignmentOptions horizontalAlignment;
    }
}
