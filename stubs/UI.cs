// Stand-in for the Unity engine's UI text and scene loading (not the engine itself).
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        internal static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();

        // The start registers the code that builds each scene, in place of the engine's scene files.
        public static void Register(string sceneName, Action build) => builders[sceneName] = build;

        // The scene is dropped and built anew at the end of the frame.
        public static void LoadScene(string sceneName) => Engine.sceneToLoad = sceneName;
    }
}
