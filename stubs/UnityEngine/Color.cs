// Stand-in for Unity's Color and Color32 (no Unity here): a Color keeps only its alpha (0..1), the one channel read;
// a Color32 is only passed along.
namespace UnityEngine
{
    public struct Color
    {
        public float a;

        public Color(float r, float g, float b, float a)
        {
            this.a = a;
        }

        public Color(float r, float g, float b) : this(r, g, b, 1f)
        {
        }

        public static Color white
        {
            get { return new Color(1f, 1f, 1f, 1f); }
        }
    }

    public struct Color32
    {
        public Color32(byte r, byte g, byte b, byte a)
        {
        }
    }
}
