// Stand-in for the Unity engine's UI, event system and events: only the members the game calls.
namespace UnityEngine.UI
{
    public class Slider : MonoBehaviour
    {
        public float value { get; set; }
    }

    public class Text : MonoBehaviour
    {
        public string text { get; set; } = "";
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour
    {
        public static EventSystem current { get; private set; }

        private void Awake() => current = this;

        /// <summary>True while the host's tap lands on UI.</summary>
        public bool IsPointerOverGameObject() => Engine.PointerOverUI;
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();
}
