// Stand-in for iText 7 (iText.Kernel.Font): only the members that PELVOZA's PDF reports call.
// The PDF itself is written by iTextSharp.LGPLv2.Core (see stubs/iText/StandIn.cs).
using SP = iTextSharp.text.pdf;

namespace iText.Kernel.Font
{
    /// <summary>A font that text is set in; wraps an iTextSharp base font.</summary>
    public class PdfFont
    {
        internal readonly SP.BaseFont Base;

        internal PdfFont(SP.BaseFont baseFont)
        {
            Base = baseFont;
        }
    }

    public static class PdfFontFactory
    {
        /// <summary>
        /// One of the 14 standard PDF fonts by name ("Helvetica-Bold", "Times-Bold",
        /// "Times-BoldItalic", ...), WinAnsi encoded and not embedded. Any other name throws.
        /// </summary>
        public static PdfFont CreateFont(string fontProgram)
        {
            return new PdfFont(SP.BaseFont.CreateFont(fontProgram, SP.BaseFont.CP1252, SP.BaseFont.NOT_EMBEDDED));
        }
    }
}
