// Stand-ins for Unity's UI, event, pointer and scene-loading modules (UnityEngine.UI, .Events,
// .EventSystems, .SceneManagement): plain data and delegates; the host plays the event system and
// registers one builder per build index in place of scene files.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        private readonly List<UnityAction> mListeners = new List<UnityAction>();

        public void AddListener(UnityAction call) => mListeners.Add(call);

        public void Invoke()
        {
            foreach (var call in mListeners.ToArray())
                call();
        }
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite;
    }

    public class Button : Behaviour
    {
        public Image image;
        public Events.UnityEvent onClick = new Events.UnityEvent();
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
    }

    public interface IPointerEnterHandler
    {
        void OnPointerEnter(PointerEventData eventData);
    }

    public interface IPointerExitHandler
    {
        void OnPointerExit(PointerEventData eventData);
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex { get; internal set; }
    }

    public static class SceneManager
    {
        internal static readonly Dictionary<int, Action> builders = new Dictionary<int, Action>();
        internal static Scene activeScene = new Scene { buildIndex = -1 };

        /// <summary>Raised after a scene is built and awake; the host prints on it.</summary>
        public static event Action<Scene> sceneLoaded;

        /// <summary>Host side: the code that builds the scene of a build index.</summary>
        public static void Register(int buildIndex, Action build) => builders[buildIndex] = build;

        /// <summary>Takes effect at the end of the running frame, or at once between frames.</summary>
        public static void LoadScene(int sceneBuildIndex) => Engine.LoadScene(sceneBuildIndex);

        public static Scene GetActiveScene() => activeScene;

        internal static void OnLoaded() => sceneLoaded?.Invoke(activeScene);
    }
}
