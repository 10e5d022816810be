// Stand-in for iText 7 (iText.Layout.Borders): only the members that PELVOZA's PDF reports call.
// The PDF itself is written by iTextSharp.LGPLv2.Core (see stubs/iText/StandIn.cs).
namespace iText.Layout.Borders
{
    /// <summary>A border of one side of a cell.</summary>
    public abstract class Border
    {
        /// <summary>No border: the side is not drawn.</summary>
        public static readonly Border NO_BORDER = null;

        internal readonly float Width;

        internal Border(float width)
        {
            Width = width;
        }
    }

    /// <summary>A solid black border of the given width in points.</summary>
    public class SolidBorder : Border
    {
        public SolidBorder(float width) : base(width)
        {
        }
    }
}
