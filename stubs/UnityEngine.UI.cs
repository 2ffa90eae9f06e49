// Stand-in for Unity's UI module (UnityEngine.UI): the Image and Text that the game's panels set.
// Nothing is drawn; the example's "show" prints what they hold.
namespace UnityEngine.UI
{
    public class Graphic : Component
    {
        public Color color = Color.white;
        public bool raycastTarget = true;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class Text : Graphic
    {
        public string text = string.Empty;
    }
}
