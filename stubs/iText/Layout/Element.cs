// Stand-in for iText 7 (iText.Layout.Element): only the members that PELVOZA's PDF reports call.
// Each element turns itself into the matching iTextSharp.LGPLv2.Core element (Paragraph/Chunk,
// PdfPTable/PdfPCell, a LineSeparator chunk) when a Document adds it; see stubs/iText/StandIn.cs.
using System;
using System.Collections.Generic;
using iText.Kernel.Colors;
using iText.Kernel.Font;
using iText.Kernel.Pdf.Canvas.Draw;
using iText.Layout.Borders;
using iText.Layout.Properties;
using iText.StandIn;
using S = iTextSharp.text;
using SP = iTextSharp.text.pdf;

namespace iText.Layout.Element
{
    /// <summary>An element that a Document or a Cell can hold.</summary>
    public interface IBlockElement
    {
    }

    /// <summary>A piece of text with its own font and size; it may contain line feeds.</summary>
    public class Text
    {
        internal readonly string Content;
        internal PdfFont Font;
        internal float? FontSize;

        public Text(string text)
        {
            Content = text ?? "";
        }

        public Text SetFont(PdfFont font)
        {
            Font = font;
            return this;
        }

        public Text SetFontSize(float fontSize)
        {
            FontSize = fontSize;
            return this;
        }
    }

    /// <summary>
    /// A paragraph of text. An empty paragraph added to a Document leaves one blank line; in a
    /// Cell it takes no height.
    /// </summary>
    public class Paragraph : IBlockElement
    {
        private readonly List<Text> parts = new List<Text>();
        private PdfFont font;
        private TextAlignment? alignment;

        public Paragraph(string text)
        {
            parts.Add(new Text(text));
        }

        public Paragraph(Text text)
        {
            parts.Add(text);
        }

        public Paragraph SetFont(PdfFont font)
        {
            this.font = font;
            return this;
        }

        public Paragraph SetTextAlignment(TextAlignment alignment)
        {
            this.alignment = alignment;
            return this;
        }

        /// <summary>The text with each piece's font and size resolved.</summary>
        internal List<TextRun> Runs(InheritedStyle style)
        {
            var runs = new List<TextRun>();
            foreach (Text part in parts)
            {
                PdfFont f = part.Font ?? font;
                runs.Add(new TextRun
                {
                    Font = f != null ? f.Base : Sharp.DefaultFont,
                    Size = part.FontSize ?? style.FontSize,
                    Text = part.Content
                });
            }
            return runs;
        }

        internal S.Paragraph ToSharp(InheritedStyle style, bool inCell)
        {
            var p = new S.Paragraph();
            p.Alignment = Sharp.Align(alignment ?? style.Alignment);
            float largest = 0f;
            bool empty = true;
            foreach (TextRun run in Runs(style))
            {
                p.Add(new S.Chunk(run.Text, new S.Font(run.Font, run.Size)));
                largest = Math.Max(largest, run.Size);
                if (run.Text.Length > 0)
                    empty = false;
            }
            if (empty && !inCell)
                p.Add(new S.Chunk(" ", new S.Font(Sharp.DefaultFont, largest)));
            p.Leading = Sharp.LeadingFactor * largest;
            return p;
        }
    }

    /// <summary>A horizontal rule across the full width between the margins.</summary>
    public class LineSeparator : IBlockElement
    {
        private readonly ILineDrawer drawer;

        public LineSeparator(ILineDrawer lineDrawer)
        {
            drawer = lineDrawer;
        }

        /// <summary>One short line of its own: the rule sits 4 pt below the text above it.</summary>
        internal S.Paragraph ToSharp()
        {
            var solid = drawer as SolidLine;
            float width = solid != null ? solid.LineWidth : 1f;
            var rule = new SP.draw.LineSeparator(width, 100f, S.BaseColor.Black, S.Element.ALIGN_CENTER, 0f);
            var p = new S.Paragraph(new S.Chunk(rule));
            p.Leading = width + 4f;
            return p;
        }
    }

    /// <summary>
    /// A table whose column widths are given in points. Cells fill it left to right, row by row.
    /// Columns widen to fit their words and, where the page has room, their lines; a table wider
    /// than the space between the margins is shrunk to fit it (see Sharp.ColumnWidths).
    /// </summary>
    public class Table : IBlockElement
    {
        private readonly float[] columnWidths;
        private readonly List<Cell> cells = new List<Cell>();

        public Table(float[] pointColumnWidths)
        {
            columnWidths = (float[])pointColumnWidths.Clone();
        }

        public Table AddCell(Cell cell)
        {
            cells.Add(cell);
            return this;
        }

        internal SP.PdfPTable ToSharp(InheritedStyle style, float available)
        {
            int n = columnWidths.Length;
            var contentMin = new float[n];
            var wanted = new float[n];
            var natural = new float[n];
            var setWidth = new float?[n];
            int column = 0;
            foreach (Cell cell in cells)
            {
                if (cell.Colspan == 1)
                {
                    float min, max;
                    cell.Measure(style, out min, out max);
                    contentMin[column] = Math.Max(contentMin[column], min);
                    natural[column] = Math.Max(natural[column], max);
                    if (cell.Width.HasValue)
                        setWidth[column] = Math.Max(setWidth[column] ?? 0f, cell.Width.Value);
                }
                column = (column + Math.Max(1, cell.Colspan)) % n;
            }
            for (int i = 0; i < n; i++)
            {
                wanted[i] = Math.Max(setWidth[i] ?? columnWidths[i], contentMin[i]);
                natural[i] = setWidth[i].HasValue ? wanted[i] : Math.Max(natural[i], wanted[i]);
            }

            var table = new SP.PdfPTable(n);
            table.SetTotalWidth(Sharp.ColumnWidths(contentMin, wanted, natural, available));
            table.LockedWidth = true;
            table.HorizontalAlignment = S.Element.ALIGN_LEFT;
            foreach (Cell cell in cells)
                table.AddCell(cell.ToSharp(style));
            table.DefaultCell.Border = S.Rectangle.NO_BORDER;   // the places a short last row leaves stay blank
            table.CompleteRow();
            return table;
        }
    }

    /// <summary>
    /// A table cell. Unless set otherwise it has a 0.5 pt black border on every side, 2 pt of
    /// padding on every side and no background; its font size and text alignment pass on to the
    /// paragraphs in it.
    /// </summary>
    public class Cell
    {
        private static readonly Border DefaultBorder = new SolidBorder(0.5f);

        internal readonly int Rowspan;
        internal readonly int Colspan;
        internal float? Width;
        private Border top = DefaultBorder, right = DefaultBorder, bottom = DefaultBorder, left = DefaultBorder;
        private float paddingTop = 2f, paddingRight = 2f, paddingBottom = 2f, paddingLeft = 2f;
        private Color background;
        private float? fontSize;
        private TextAlignment? alignment;
        private float? height;
        private readonly List<Paragraph> content = new List<Paragraph>();

        public Cell(int rowspan, int colspan)
        {
            Rowspan = rowspan;
            Colspan = colspan;
        }

        /// <summary>Sets all four sides; Border.NO_BORDER removes them.</summary>
        public Cell SetBorder(Border border)
        {
            top = right = bottom = left = border;
            return this;
        }

        public Cell SetBorderTop(Border border)
        {
            top = border;
            return this;
        }

        public Cell SetBorderRight(Border border)
        {
            right = border;
            return this;
        }

        public Cell SetBorderBottom(Border border)
        {
            bottom = border;
            return this;
        }

        public Cell SetBorderLeft(Border border)
        {
            left = border;
            return this;
        }

        public Cell SetPadding(float padding)
        {
            paddingTop = paddingRight = paddingBottom = paddingLeft = padding;
            return this;
        }

        public Cell SetPaddingLeft(float padding)
        {
            paddingLeft = padding;
            return this;
        }

        public Cell SetBackgroundColor(Color color)
        {
            background = color;
            return this;
        }

        public Cell SetFontSize(float fontSize)
        {
            this.fontSize = fontSize;
            return this;
        }

        public Cell SetTextAlignment(TextAlignment alignment)
        {
            this.alignment = alignment;
            return this;
        }

        /// <summary>The cell's height in points, whatever its content.</summary>
        public Cell SetHeight(float height)
        {
            this.height = height;
            return this;
        }

        /// <summary>The width in points of the cell's column (see Table).</summary>
        public Cell SetWidth(float width)
        {
            Width = width;
            return this;
        }

        /// <summary>Adds a Paragraph (the stand-in's cells hold nothing else).</summary>
        public Cell Add(IBlockElement element)
        {
            var paragraph = element as Paragraph;
            if (paragraph == null)
                throw new NotSupportedException("iText stand-in: a Cell holds only Paragraph elements.");
            content.Add(paragraph);
            return this;
        }

        private static float WidthOf(Border border)
        {
            return border == null ? 0f : border.Width;
        }

        internal void Measure(InheritedStyle inherited, out float min, out float max)
        {
            InheritedStyle style = inherited.Override(fontSize, alignment);
            min = 0f;
            max = 0f;
            foreach (Paragraph paragraph in content)
            {
                float pMin, pMax;
                Sharp.Measure(paragraph.Runs(style), out pMin, out pMax);
                min = Math.Max(min, pMin);
                max = Math.Max(max, pMax);
            }
            // Padding and borders on both sides, and a little room against rounding.
            float extra = paddingLeft + paddingRight + WidthOf(left) + WidthOf(right) + 1f;
            min += extra;
            max += extra;
        }

        internal SP.PdfPCell ToSharp(InheritedStyle inherited)
        {
            InheritedStyle style = inherited.Override(fontSize, alignment);
            var cell = new SP.PdfPCell();
            cell.Rowspan = Rowspan;
            cell.Colspan = Colspan;
            cell.UseAscender = true;
            cell.UseDescender = true;
            cell.UseBorderPadding = true;
            cell.PaddingTop = paddingTop;
            cell.PaddingRight = paddingRight;
            cell.PaddingBottom = paddingBottom;
            cell.PaddingLeft = paddingLeft;

            int sides = 0;
            if (top != null) sides |= S.Rectangle.TOP_BORDER;
            if (right != null) sides |= S.Rectangle.RIGHT_BORDER;
            if (bottom != null) sides |= S.Rectangle.BOTTOM_BORDER;
            if (left != null) sides |= S.Rectangle.LEFT_BORDER;
            cell.Border = sides;
            cell.UseVariableBorders = true;
            cell.BorderWidthTop = WidthOf(top);
            cell.BorderWidthRight = WidthOf(right);
            cell.BorderWidthBottom = WidthOf(bottom);
            cell.BorderWidthLeft = WidthOf(left);
            cell.BorderColor = S.BaseColor.Black;

            if (background != null)
                cell.BackgroundColor = background.ToSharp();
            if (height.HasValue)
                cell.FixedHeight = height.Value;

            foreach (Paragraph paragraph in content)
                cell.AddElement(paragraph.ToSharp(style, true));
            return cell;
        }
    }
}
