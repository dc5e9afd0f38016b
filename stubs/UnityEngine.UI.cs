// Stand-in for Unity's UI, events, event system and scene manager (UnityEngine.UI, .Events,
// .EventSystems, .SceneManagement): only what the game's scripts call. There are no scene files.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Button : Component
    {
        public Events.UnityEvent onClick = new Events.UnityEvent();
    }

    public class Image : Component
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class Text : Component
    {
        public string text;
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) { listeners.Add(call); }
        public void Invoke() { foreach (UnityAction call in listeners.ToArray()) call(); }
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData { }

    public interface IPointerClickHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }
}

namespace UnityEngine.Networking
{
    // Only so that a using directive of this namespace resolves.
    internal static class Placeholder { }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        static string active = "";

        public static Scene GetActiveScene() { return new Scene { name = active }; }

        // Records and prints the scene asked for; the running scene's objects are destroyed.
        public static void LoadScene(string sceneName)
        {
            Console.WriteLine("Scene: " + sceneName);
            active = sceneName;
            Engine.Clear();
        }
    }
}
