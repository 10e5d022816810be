using System;
using System.IO;
using iText.Kernel.Colors;
using iText.Kernel.Font;
using iText.Kernel.Pdf;
using iText.Layout;
using iText.Layout.Borders;
using iText.Layout.Element;
using iText.Layout.Properties;

namespace PELVOZA.SOITable
{
    /// <summary>
    /// The cells and the page stamping that the Summary, Acad and Fly PDF reports share.
    /// </summary>
    internal static class pdfreport
    {
        // A cell of the grey header band, spanning columns, bordered on top and at its ends.
        internal static Cell BandCell(string text, PdfFont font, int columns)
        {
            return new Cell(1, columns)
                .SetBorder(Border.NO_BORDER)
                .SetBorderTop(new SolidBorder(1f))
                .SetBorderLeft(new SolidBorder(1f))
                .SetBorderRight(new SolidBorder(1f))
                .SetBackgroundColor(ColorConstants.LIGHT_GRAY)
                .SetFontSize(10)
                .Add(new Paragraph(new Text(text).SetFont(font)));
        }

        internal static Cell HeaderCell(string text, PdfFont font)
        {
            return new Cell(1, 1)
                .SetBorder(new SolidBorder(1f))
                .SetBackgroundColor(ColorConstants.LIGHT_GRAY)
                .SetFontSize(10)
                .Add(new Paragraph(new Text(text).SetFont(font)));
        }

        internal static Cell LeftBodyCell(string text)
        {
            return BodyCell(text).SetTextAlignment(TextAlignment.LEFT);
        }

        internal static Cell BodyCell(string text)
        {
            return new Cell(1, 1)
                .SetBorder(new SolidBorder(1f))
                .SetFontSize(10)
                .Add(new Paragraph(text));
        }

        // Writes the PDF to <filePath><name>_<id>1.pdf, then a second pass stamps "Page i of n" and
        // the date on every page into <filePath><name>_<id>.pdf, whose file name it gives back. The
        // id is new for each request, so two requests never share a file.
        internal static string WriteStamped(byte[] bytes, string filePath, string name)
        {
            name = name + "_" + Guid.NewGuid().ToString("N");
            using (var fs = File.Create(filePath + name + "1.pdf"))
            {
                fs.Write(bytes, 0, bytes.Length);
            }

            var pdfDoc = new PdfDocument(new PdfReader(filePath + name + "1.pdf"), new PdfWriter(filePath + name + ".pdf"));
            var docWithFooter = new Document(pdfDoc);
            int n = pdfDoc.GetNumberOfPages();
            for (int i = 1; i <= n; i++)
            {
                docWithFooter.ShowTextAligned(new Paragraph("Page " + i + " of " + n),
                    568, 15, i, TextAlignment.RIGHT, VerticalAlignment.TOP, 0);
                docWithFooter.ShowTextAligned(new Paragraph(DateTime.Now.ToLongDateString()),
                    45, 15, i, TextAlignment.LEFT, VerticalAlignment.TOP, 0);
            }
            docWithFooter.Close();
            File.Delete(filePath + name + "1.pdf");
            return name + ".pdf";
        }
    }
}
