// Stand-in for Unity's UI package (UnityEngine.UI): the graphics the scripts touch, drawn by nothing.
namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
        public Material material;
    }
    public class Image : Graphic
    {
        public Sprite sprite;
        public float fillAmount = 1;
    }
    public class Text : Graphic { public string text = ""; public int fontSize = 14; public Font font; }
}
