// Stand-in for iText 7 (iText.Kernel.Pdf.Canvas.Draw): only the members that PELVOZA's PDF
// reports call. The PDF itself is written by iTextSharp.LGPLv2.Core (see stubs/iText/StandIn.cs).
namespace iText.Kernel.Pdf.Canvas.Draw
{
    /// <summary>How a LineSeparator draws its line.</summary>
    public interface ILineDrawer
    {
    }

    /// <summary>A solid black line of the given width in points.</summary>
    public class SolidLine : ILineDrawer
    {
        internal readonly float LineWidth;

        public SolidLine(float lineWidth)
        {
            LineWidth = lineWidth;
        }
    }
}
