// Stand-in for Syncfusion.Drawing (not served, paid licence): the colour and font that the
// document model carries.
namespace Syncfusion.Drawing
{
    public struct Color
    {
        public byte R, G, B;
        public Color(byte r, byte g, byte b) { R = r; G = g; B = b; }
        public static Color Black => new Color(0, 0, 0);
        public static Color ForestGreen => new Color(34, 139, 34);
        public string Hex => $"{R:X2}{G:X2}{B:X2}";
    }

    public class Font
    {
        public string Name { get; }
        public float Size { get; }
        public Font(string family, float size) { Name = family; Size = size; }
    }
}
