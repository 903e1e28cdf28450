// Stand-ins for the engine's UI components (UnityEngine.UI): plain state, no rendering.
namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
    }

    public class Outline : MonoBehaviour
    {
        public Vector2 effectDistance { get; set; }
    }
}
