// Stand-in for Syncfusion.DocIORenderer and Syncfusion.Pdf (not served, paid licence): lays the
// document model out as a real PDF with MigraDocCore and PdfSharpCore.
using System;
using System.IO;
using MigraDocCore.DocumentObjectModel;
using MigraDocCore.DocumentObjectModel.MigraDoc.DocumentObjectModel.Shapes;
using MigraDocCore.Rendering;
using PdfSharpCore.Fonts;
using PdfSharpCore.Utils;
using SixLabors.ImageSharp.PixelFormats;
using Syncfusion.DocIO.DLS;
using Syncfusion.Pdf;

namespace Syncfusion.DocIORenderer
{
    public class DocIORenderer : IDisposable
    {
        static DocIORenderer()
        {
            ImageSource.ImageSourceImpl = new ImageSharpImageSource<Rgba32>();
            GlobalFontSettings.FontResolver = new FallbackFontResolver();
        }

        public PdfDocument ConvertToPDF(WordDocument document)
        {
            var pdf = new Document();
            Section section = pdf.AddSection();
            foreach (var (paragraph, listId, number) in document.Layout())
            {
                Paragraph element = section.AddParagraph();
                element.Format.Alignment = (ParagraphAlignment)paragraph.ParagraphFormat.HorizontalAlignment;
                // Only two list markers are drawn here: list 1 gets a bullet, and any other
                // nonzero list gets its number and a dot. Syncfusion takes the marker from the
                // list's own style instead.
                string label = listId == 0 ? "" : listId == 1 ? "• " : number + ". ";
                if (listId > 0)
                {
                    element.Format.LeftIndent = Unit.FromCentimeter(1.27);
                    element.Format.FirstLineIndent = Unit.FromCentimeter(-0.63);
                }
                foreach (object item in paragraph.Items)
                {
                    if (item is WTextRange text)
                    {
                        FormattedText run = element.AddFormattedText(label + text.Text);
                        label = "";
                        run.Font.Name = text.CharacterFormat.FontName;
                        run.Font.Size = text.CharacterFormat.FontSize;
                        run.Font.Bold = text.CharacterFormat.Bold;
                        run.Font.Color = new Color(text.CharacterFormat.TextColor.R, text.CharacterFormat.TextColor.G, text.CharacterFormat.TextColor.B);
                    }
                    else
                    {
                        var picture = (WPicture)item;
                        var image = element.AddImage(ImageSource.FromBinary("picture", () => picture.ImageBytes));
                        image.ScaleWidth = picture.WidthScale / 100;
                        image.ScaleHeight = picture.HeightScale / 100;
                    }
                }
            }
            var renderer = new PdfDocumentRenderer(true) { Document = pdf };
            renderer.RenderDocument();
            return new PdfDocument(renderer.PdfDocument);
        }

        // Nothing is held between conversions.
        public void Dispose() { }

        /// <summary>
        /// The machine's fonts; a family that is not installed falls back to DejaVu Sans.
        /// </summary>
        class FallbackFontResolver : IFontResolver
        {
            readonly FontResolver _system = new FontResolver { NullIfFontNotFound = true };
            public string DefaultFontName => "DejaVu Sans";
            public FontResolverInfo ResolveTypeface(string familyName, bool isBold, bool isItalic) =>
                _system.ResolveTypeface(familyName, isBold, isItalic) ?? _system.ResolveTypeface(DefaultFontName, isBold, isItalic);
            public byte[] GetFont(string faceName) => _system.GetFont(faceName);
        }
    }
}

namespace Syncfusion.Pdf
{
    public class PdfDocument
    {
        readonly PdfSharpCore.Pdf.PdfDocument _document;
        public PdfDocument(PdfSharpCore.Pdf.PdfDocument document) { _document = document; }
        public void Save(Stream stream) => _document.Save(stream, false);
        public void Close() => _document.Close();
    }
}
