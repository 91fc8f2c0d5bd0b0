// Stand-in for the Unity engine's UI components (UnityEngine.UI): they keep the state that the
// scripts set; nothing is drawn.
namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
    }

    public class Image : Component
    {
        public Sprite sprite;
    }

    public class Button : Component
    {
        public bool interactable = true;

        /// <summary>The Image drawn for the button, on the same object.</summary>
        public Image image
        {
            get { return GetComponent<Image>(); }
        }
    }
}
