// Stand-in for iText 7 (iText.Kernel.Geom): only the members that PELVOZA's PDF reports call.
// The PDF itself is written by iTextSharp.LGPLv2.Core (see stubs/iText/StandIn.cs).
namespace iText.Kernel.Geom
{
    /// <summary>A page size in points (1/72 inch).</summary>
    public class PageSize
    {
        /// <summary>US Letter, 612 x 792 points, portrait.</summary>
        public static readonly PageSize LETTER = new PageSize(612f, 792f);
        /// <summary>A4, 595 x 842 points, portrait.</summary>
        public static readonly PageSize A4 = new PageSize(595f, 842f);

        internal readonly float Width;
        internal readonly float Height;

        internal PageSize(float width, float height)
        {
            Width = width;
            Height = height;
        }

        /// <summary>The same size turned to landscape (width and height swapped); this one is unchanged.</summary>
        public PageSize Rotate()
        {
            return new PageSize(Height, Width);
        }
    }
}
