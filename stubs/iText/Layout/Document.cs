// Stand-in for iText 7 (iText.Layout.Document): only the members that PELVOZA's PDF reports call.
// A new document is laid out by iTextSharp.LGPLv2.Core's Document as elements are added; a
// document opened from a PdfReader takes only ShowTextAligned, drawn through a PdfStamper.
using System;
using iText.Kernel.Geom;
using iText.Kernel.Pdf;
using iText.Layout.Element;
using iText.Layout.Properties;
using iText.StandIn;
using S = iTextSharp.text;
using SP = iTextSharp.text.pdf;

namespace iText.Layout
{
    /// <summary>
    /// Lays elements out on the pages of a PdfDocument, top to bottom, with 36 pt margins.
    /// The page size defaults to A4.
    /// </summary>
    public class Document
    {
        private const float Margin = 36f;

        private readonly PdfDocument pdf;
        private readonly S.Document layout;   // null when the PdfDocument was opened from a reader
        private readonly float contentWidth;
        private TextAlignment? alignment;

        public Document(PdfDocument pdfDoc) : this(pdfDoc, null)
        {
        }

        public Document(PdfDocument pdfDoc, PageSize pageSize)
        {
            pdf = pdfDoc;
            if (pdfDoc.Reader == null)
            {
                PageSize size = pageSize ?? PageSize.A4;
                layout = pdfDoc.Open(size.Width, size.Height, Margin);
                contentWidth = size.Width - 2 * Margin;
            }
        }

        /// <summary>The text alignment of the elements added after this call, unless they set their own.</summary>
        public Document SetTextAlignment(TextAlignment alignment)
        {
            this.alignment = alignment;
            return this;
        }

        /// <summary>Adds a Paragraph, Table or LineSeparator below what is already on the page.</summary>
        public Document Add(IBlockElement element)
        {
            if (layout == null)
                throw new InvalidOperationException("iText stand-in: a document opened from a PdfReader takes only ShowTextAligned.");
            InheritedStyle style = InheritedStyle.Default.Override(null, alignment);
            if (element is Paragraph)
                layout.Add(((Paragraph)element).ToSharp(style, false));
            else if (element is Table)
                layout.Add(((Table)element).ToSharp(style, contentWidth));
            else if (element is LineSeparator)
                layout.Add(((LineSeparator)element).ToSharp());
            else
                throw new NotSupportedException("iText stand-in: Document.Add takes Paragraph, Table or LineSeparator.");
            return this;
        }

        /// <summary>
        /// Draws a one-line paragraph on page <paramref name="pageNumber"/> (from 1) at x, y in
        /// points from the bottom left corner: left, right or centre aligned on x, its top at y,
        /// turned by <paramref name="radAngle"/> radians. Only for a document opened from a
        /// PdfReader (the reports' second pass).
        /// </summary>
        public Document ShowTextAligned(Paragraph p, float x, float y, int pageNumber, TextAlignment textAlign, VerticalAlignment vertAlign, float radAngle)
        {
            if (pdf.Stamper == null)
                throw new NotSupportedException("iText stand-in: ShowTextAligned works only on a PdfDocument opened from a PdfReader.");
            var phrase = new S.Phrase();
            float ascent = 0f;
            foreach (TextRun run in p.Runs(InheritedStyle.Default))
            {
                phrase.Add(new S.Chunk(run.Text, new S.Font(run.Font, run.Size)));
                ascent = Math.Max(ascent, run.Font.GetFontDescriptor(SP.BaseFont.ASCENT, run.Size));
            }
            // VerticalAlignment.TOP: the top of the text at y, so the baseline one ascent lower.
            float baseline = y - ascent;
            SP.ColumnText.ShowTextAligned(pdf.Stamper.GetOverContent(pageNumber), Sharp.Align(textAlign),
                phrase, x, baseline, (float)(radAngle * 180.0 / Math.PI));
            return this;
        }

        /// <summary>Finishes the PDF and closes the writer's stream or file.</summary>
        public void Close()
        {
            pdf.Close();
        }
    }
}
