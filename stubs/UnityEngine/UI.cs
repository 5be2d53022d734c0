// Stand-in for Unity's UI package (UnityEngine.UI): the graphics the scripts touch, drawn by nothing.
namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
        public Material material;
    }
    public enum FillMethod { Horizontal, Vertical, Radial90, Radial180, Radial360 }
    public class Image : Graphic
    {
        public Sprite sprite;
        public float fillAmount = 1;
        public FillMethod fillMethod;
        public bool preserveAspect;
    }
    public class RawImage : Graphic { public Texture texture; }
    public class Text : Graphic { public string text = ""; public int fontSize = 14; public Font font; }
}
