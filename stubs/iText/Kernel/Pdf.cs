// Stand-in for iText 7 (iText.Kernel.Pdf): only the members that PELVOZA's PDF reports call.
// The PDF itself is written by iTextSharp.LGPLv2.Core: a new document goes through its
// Document/PdfWriter, and a document opened from a PdfReader goes through its PdfStamper, which
// copies the pages and lets text be drawn over them.
using System;
using System.IO;
using S = iTextSharp.text;
using SP = iTextSharp.text.pdf;

namespace iText.Kernel.Pdf
{
    /// <summary>Where a PDF is written: a stream, or a file (created or overwritten).</summary>
    public class PdfWriter
    {
        internal readonly Stream Output;

        public PdfWriter(Stream stream)
        {
            Output = stream;
        }

        public PdfWriter(string filename)
        {
            Output = new FileStream(filename, FileMode.Create, FileAccess.Write, FileShare.Read);
        }

        /// <summary>
        /// Accepted and ignored: iTextSharp writes each standard font once per document anyway,
        /// which is what the reports ask smart mode for.
        /// </summary>
        public PdfWriter SetSmartMode(bool smartMode)
        {
            return this;
        }
    }

    /// <summary>An existing PDF file to open, for PdfDocument(PdfReader, PdfWriter).</summary>
    public class PdfReader
    {
        internal readonly SP.PdfReader Inner;

        public PdfReader(string filename)
        {
            Inner = new SP.PdfReader(filename);
        }
    }

    /// <summary>
    /// A PDF being written. Made from a PdfWriter alone it is a new, empty document whose pages a
    /// layout Document fills. Made from a PdfReader and a PdfWriter it holds a copy of the read
    /// PDF's pages, over which Document.ShowTextAligned can draw text.
    /// </summary>
    public class PdfDocument
    {
        internal readonly PdfWriter Writer;
        internal readonly PdfReader Reader;
        internal S.Document NewDocument;   // new mode, once a layout Document has opened it
        internal SP.PdfStamper Stamper;    // stamping mode
        private bool closed;

        public PdfDocument(PdfWriter writer)
        {
            Writer = writer;
        }

        public PdfDocument(PdfReader reader, PdfWriter writer)
        {
            Reader = reader;
            Writer = writer;
            Stamper = new SP.PdfStamper(reader.Inner, writer.Output);
        }

        /// <summary>The number of pages: of the read PDF, or laid out so far in a new one.</summary>
        public int GetNumberOfPages()
        {
            if (Reader != null)
                return Reader.Inner.NumberOfPages;
            return NewDocument == null ? 0 : NewDocument.PageNumber;
        }

        /// <summary>Opens the new document with the page size and margins of its layout Document.</summary>
        internal S.Document Open(float width, float height, float margin)
        {
            if (Reader != null)
                throw new InvalidOperationException("iText stand-in: a PdfDocument opened from a PdfReader takes no new content, only ShowTextAligned.");
            if (NewDocument != null)
                throw new InvalidOperationException("iText stand-in: only one Document per PdfDocument.");
            NewDocument = new S.Document(new S.Rectangle(width, height), margin, margin, margin, margin);
            SP.PdfWriter.GetInstance(NewDocument, Writer.Output);
            NewDocument.Open();
            return NewDocument;
        }

        /// <summary>Finishes the PDF and closes its output stream (and the reader's file).</summary>
        internal void Close()
        {
            if (closed)
                return;
            closed = true;
            try
            {
                if (Stamper != null)
                    Stamper.Close();
                else if (NewDocument != null)
                    NewDocument.Close();
            }
            finally
            {
                if (Reader != null)
                    Reader.Inner.Close();
                Writer.Output.Dispose();
            }
        }
    }
}
