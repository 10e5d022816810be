// Stand-in for iText 7 (iText.Kernel.Colors): only the members that PELVOZA's PDF reports call.
// The PDF itself is written by iTextSharp.LGPLv2.Core (see stubs/iText/StandIn.cs).
namespace iText.Kernel.Colors
{
    /// <summary>An RGB colour (0-255 per channel).</summary>
    public class Color
    {
        internal readonly int R, G, B;

        internal Color(int r, int g, int b)
        {
            R = r;
            G = g;
            B = b;
        }

        internal iTextSharp.text.BaseColor ToSharp()
        {
            return new iTextSharp.text.BaseColor(R, G, B);
        }
    }

    /// <summary>Named colours.</summary>
    public static class ColorConstants
    {
        public static readonly Color LIGHT_GRAY = new Color(192, 192, 192);
        public static readonly Color GRAY = new Color(128, 128, 128);
    }
}
