// A plain stand-in for Unity's UI, SceneManagement and TextMeshPro: only the members the scripts call.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace UnityEngine.UI
{
    public class Image : Component { public Color color; }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static Dictionary<string, Action> builders = new();
        public static string activeScene { get; private set; }

        public static void LoadScene(string sceneName)
        {
            GameObject.all.ToList().ForEach(Object.Destroy);
            activeScene = sceneName;
            builders[sceneName]();
        }
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : Component { public string text; }
}
