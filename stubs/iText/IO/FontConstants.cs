// Stand-in for iText 7 (iText.IO.Font.Constants): only the members that PELVOZA's PDF reports
// call. The PDF itself is written by iTextSharp.LGPLv2.Core (see stubs/iText/StandIn.cs).
namespace iText.IO.Font.Constants
{
    /// <summary>Names of the standard PDF fonts, for PdfFontFactory.CreateFont.</summary>
    public static class StandardFonts
    {
        public const string HELVETICA_BOLD = "Helvetica-Bold";
    }
}
