// Stand-in for the Unity engine: UI components that hold their values, pointer events and scenes.
using System;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic { }

    public class RawImage : Graphic
    {
        public Texture texture;
    }

    public class Selectable : MonoBehaviour
    {
        public bool interactable = true;
    }

    public class Button : Selectable { }

    public class Slider : Selectable
    {
        /// <summary>
        /// A plain field: setting it neither clamps the value to the slider's range nor raises
        /// onValueChanged, as Unity's Slider.value does.
        /// </summary>
        public float value;
    }

    public class Scrollbar : Selectable
    {
        [SerializeField] float m_Value;
        public float size = 0.2f;

        /// <summary>Clamped to 0..1, as Unity does.</summary>
        public float value { get => m_Value; set => m_Value = Mathf.Clamp01(value); }
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour { }

    public interface IEventSystemHandler { }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }

    public class PointerEventData
    {
        public PointerEventData(EventSystem eventSystem) { }
        public Vector2 position { get; set; }
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        public string name { get; }
        internal Scene(string name) { this.name = name; }
    }

    /// <summary>Loads and unloads take effect at the end of the frame (see Engine).</summary>
    public static class SceneManager
    {
        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        public static int sceneCount => Engine.loaded.Count;
        public static Scene GetSceneAt(int index) => new Scene(Engine.loaded[index]);

        public static void LoadScene(string sceneName) => LoadScene(sceneName, LoadSceneMode.Single);
        public static void LoadScene(string sceneName, LoadSceneMode mode) => Engine.QueueScene(sceneName, mode);

        public static AsyncOperation UnloadSceneAsync(string sceneName)
        {
            var op = new AsyncOperation();
            Engine.QueueScene(sceneName, LoadSceneMode.Additive, op);
            return op;
        }

        internal static void OnLoaded(Scene scene, LoadSceneMode mode) => sceneLoaded?.Invoke(scene, mode);
        internal static void ClearHandlers() => sceneLoaded = null;
    }
}
