// Stand-in for iText 7: the shared parts of the stand-in in stubs/iText/. The iText 7 types that
// PELVOZA's PDF reports call are declared in the iText.* namespaces, with only the members the
// reports call; they hand the layout on to iTextSharp.LGPLv2.Core (iTextSharp 4 API), which
// writes the PDF. This namespace is the stand-in's own and is not part of iText 7.
using System;
using System.Collections.Generic;
using iText.Layout.Properties;
using S = iTextSharp.text;
using SP = iTextSharp.text.pdf;

namespace iText.StandIn
{
    /// <summary>
    /// The properties an element takes from the elements around it, as iText 7 inherits them:
    /// font size and text alignment (document, then cell, then paragraph, then text). The font
    /// is set only on Text and Paragraph; text with none is Helvetica.
    /// </summary>
    internal sealed class InheritedStyle
    {
        /// <summary>iText 7's defaults: Helvetica 12 pt, left aligned.</summary>
        internal static readonly InheritedStyle Default = new InheritedStyle(12f, TextAlignment.LEFT);

        internal readonly float FontSize;
        internal readonly TextAlignment Alignment;

        internal InheritedStyle(float fontSize, TextAlignment alignment)
        {
            FontSize = fontSize;
            Alignment = alignment;
        }

        internal InheritedStyle Override(float? fontSize, TextAlignment? alignment)
        {
            return new InheritedStyle(fontSize ?? FontSize, alignment ?? Alignment);
        }
    }

    /// <summary>A piece of text in one font and size.</summary>
    internal struct TextRun
    {
        internal SP.BaseFont Font;
        internal float Size;
        internal string Text;

        internal float Width(string part)
        {
            return Font.GetWidthPoint(part, Size);
        }
    }

    internal static class Sharp
    {
        /// <summary>Line height as a multiple of the largest font size on the line.</summary>
        internal const float LeadingFactor = 1.2f;

        private static SP.BaseFont helvetica;

        /// <summary>The font of text that has none set anywhere: Helvetica.</summary>
        internal static SP.BaseFont DefaultFont
        {
            get
            {
                if (helvetica == null)
                    helvetica = SP.BaseFont.CreateFont(SP.BaseFont.HELVETICA, SP.BaseFont.CP1252, SP.BaseFont.NOT_EMBEDDED);
                return helvetica;
            }
        }

        internal static int Align(TextAlignment alignment)
        {
            switch (alignment)
            {
                case TextAlignment.RIGHT: return S.Element.ALIGN_RIGHT;
                case TextAlignment.CENTER: return S.Element.ALIGN_CENTER;
                default: return S.Element.ALIGN_LEFT;
            }
        }

        /// <summary>
        /// The narrowest and the natural width of runs of text: the widest word, and the widest
        /// line when the text breaks only at its own line feeds.
        /// </summary>
        internal static void Measure(IEnumerable<TextRun> runs, out float minWidth, out float maxWidth)
        {
            minWidth = 0f;
            maxWidth = 0f;
            float line = 0f;
            foreach (TextRun run in runs)
            {
                foreach (string word in run.Text.Split(new[] { ' ', '\t', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries))
                    minWidth = Math.Max(minWidth, run.Width(word));
                string[] lines = run.Text.Split('\n');
                for (int i = 0; i < lines.Length; i++)
                {
                    if (i > 0)
                    {
                        maxWidth = Math.Max(maxWidth, line);
                        line = 0f;
                    }
                    line += run.Width(lines[i].TrimEnd('\r'));
                }
            }
            maxWidth = Math.Max(maxWidth, line);
        }

        /// <summary>
        /// Column widths for a table in <paramref name="available"/> points. Each column has three
        /// widths: the narrowest its content allows (widest word), its wanted width (the width
        /// given to the Table, or a cell's SetWidth, widened to the narrowest) and its natural
        /// width (content on unbroken lines, never less than the wanted width; a column with a
        /// SetWidth cell keeps its wanted width). The table takes the natural widths when they fit,
        /// otherwise it shrinks towards the wanted widths, then towards the narrowest.
        /// </summary>
        internal static float[] ColumnWidths(float[] contentMin, float[] wanted, float[] natural, float available)
        {
            int n = wanted.Length;
            float sumMin = 0f, sumWanted = 0f, sumNatural = 0f;
            for (int i = 0; i < n; i++)
            {
                sumMin += contentMin[i];
                sumWanted += wanted[i];
                sumNatural += natural[i];
            }
            var widths = new float[n];
            for (int i = 0; i < n; i++)
            {
                if (sumNatural <= available)
                    widths[i] = natural[i];
                else if (sumWanted <= available)
                    widths[i] = wanted[i] + (natural[i] - wanted[i]) * (available - sumWanted) / (sumNatural - sumWanted);
                else if (sumMin <= available && sumWanted > sumMin)
                    widths[i] = contentMin[i] + (wanted[i] - contentMin[i]) * (available - sumMin) / (sumWanted - sumMin);
                else
                    widths[i] = sumMin > 0f ? contentMin[i] * available / sumMin : available / n;
                widths[i] = Math.Max(widths[i], 0.01f);
            }
            return widths;
        }
    }
}
