// Stand-in for iText 7 (iText.Layout.Properties): only the members that PELVOZA's PDF reports
// call. The PDF itself is written by iTextSharp.LGPLv2.Core (see stubs/iText/StandIn.cs).
namespace iText.Layout.Properties
{
    /// <summary>Horizontal alignment of text within its box.</summary>
    public enum TextAlignment
    {
        LEFT,
        RIGHT,
        CENTER
    }

    /// <summary>Vertical placement of text against a point (Document.ShowTextAligned).</summary>
    public enum VerticalAlignment
    {
        /// <summary>The top of the text is at the given point.</summary>
        TOP
    }
}
