// A stand-in for Unity's UI, not the engine's: a label's text and an image's sprite and fill.
namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
    }

    public class Image : Component
    {
        public Sprite sprite;
        public float fillAmount = 1;

        // The size comes from the sprite's art, and there is none.
        public void SetNativeSize()
        {
        }
    }
}
