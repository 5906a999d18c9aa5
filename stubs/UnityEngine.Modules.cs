// Stand-in for the Unity engine's UI, scene and social modules, not Unity: only the members called.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // The start registers each scene's builder under its name.
        public static readonly Dictionary<string, Action> builders = new();
        internal static string pending;
        public static void LoadScene(string sceneName) => pending = sceneName;
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        bool authenticated { get; }
        void Authenticate(Action<bool> callback);
    }

    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }
        void ReportScore(long score, string board, Action<bool> callback);
    }
}
