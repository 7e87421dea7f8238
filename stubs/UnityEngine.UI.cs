// Stand-in for Unity's UI module (namespace UnityEngine.UI): the two members that src/ sets, kept for
// the start to show.
namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
    }

    public class Image : Component
    {
        public float fillAmount = 1f;
    }
}
