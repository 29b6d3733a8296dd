// Stand-in for Syncfusion.DocIO (not served, paid licence): a small document model of sections,
// paragraphs, pictures and text runs, saved as a real .docx with DocumentFormat.OpenXml.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using Syncfusion.Drawing;
using A = DocumentFormat.OpenXml.Drawing;
using DW = DocumentFormat.OpenXml.Drawing.Wordprocessing;
using PIC = DocumentFormat.OpenXml.Drawing.Pictures;
using W = DocumentFormat.OpenXml.Wordprocessing;

namespace Syncfusion.DocIO
{
    /// <summary>
    /// Only Docx exists here; Syncfusion's FormatType also names other formats, such as Doc, Rtf
    /// and Html.
    /// </summary>
    public enum FormatType { Docx }
}

namespace Syncfusion.DocIO.DLS
{
    public enum HorizontalAlignment { Left, Center, Right }
    public enum ListType { None, Numbered, Bulleted }

    public interface IWSection { IWParagraph AddParagraph(); }
    public interface IWParagraph
    {
        WParagraphFormat ParagraphFormat { get; }
        WListFormat ListFormat { get; }
        IWPicture AppendPicture(byte[] imageBytes);
        IWTextRange AppendText(string text);
    }
    public interface IWPicture { float HeightScale { get; set; } float WidthScale { get; set; } }
    public interface IWTextRange { WCharacterFormat CharacterFormat { get; } }

    public class WParagraphFormat { public HorizontalAlignment HorizontalAlignment { get; set; } }

    public class WListFormat
    {
        public ListType ListType { get; private set; }
        public bool ContinuesList { get; private set; }
        public void ApplyDefNumberedStyle() => ListType = ListType.Numbered;
        public void ApplyDefBulletStyle() => ListType = ListType.Bulleted;
        public void ContinueListNumbering() => ContinuesList = true;
    }

    public class WCharacterFormat
    {
        public string FontName { get; set; } = "Times New Roman";
        public float FontSize { get; set; } = 12;
        public bool Bold { get; set; }
        public Color TextColor { get; set; } = Color.Black;
        public Font Font { get => new Font(FontName, FontSize); set { FontName = value.Name; FontSize = value.Size; } }
    }

    public class WPicture : IWPicture
    {
        public byte[] ImageBytes { get; set; }
        public float HeightScale { get; set; } = 100;
        public float WidthScale { get; set; } = 100;
    }

    public class WTextRange : IWTextRange
    {
        public string Text { get; set; }
        public WCharacterFormat CharacterFormat { get; } = new WCharacterFormat();
    }

    public class WParagraph : IWParagraph
    {
        public List<object> Items { get; } = new List<object>();
        public WParagraphFormat ParagraphFormat { get; } = new WParagraphFormat();
        public WListFormat ListFormat { get; } = new WListFormat();
        public IWPicture AppendPicture(byte[] imageBytes) => Append(new WPicture { ImageBytes = imageBytes });
        public IWTextRange AppendText(string text) => Append(new WTextRange { Text = text });
        T Append<T>(T item) { Items.Add(item); return item; }
    }

    public class WSection : IWSection
    {
        public List<WParagraph> Paragraphs { get; } = new List<WParagraph>();
        public IWParagraph AddParagraph() { var paragraph = new WParagraph(); Paragraphs.Add(paragraph); return paragraph; }
    }

    public class WordDocument : IDisposable
    {
        public List<WSection> Sections { get; } = new List<WSection>();

        public IWSection AddSection() { var section = new WSection(); Sections.Add(section); return section; }

        /// <summary>
        /// Each paragraph with its list (0 none, 1 the bullets, 2 on the numbered lists) and its
        /// number there; a numbered paragraph that continues the numbering stays in the last list.
        /// </summary>
        public IEnumerable<(WParagraph Paragraph, int ListId, int Number)> Layout()
        {
            int lists = 1, number = 0;
            foreach (WParagraph paragraph in Sections.SelectMany(s => s.Paragraphs))
            {
                if (paragraph.ListFormat.ListType == ListType.Numbered)
                {
                    if (!paragraph.ListFormat.ContinuesList || lists == 1) { lists++; number = 0; }
                    yield return (paragraph, lists, ++number);
                }
                else
                    yield return (paragraph, paragraph.ListFormat.ListType == ListType.Bulleted ? 1 : 0, 0);
            }
        }

        /// <summary>
        /// formatType is ignored and a .docx is always written, whereas Syncfusion writes the
        /// format that is asked for.
        /// </summary>
        public void Save(Stream stream, FormatType formatType)
        {
            using (WordprocessingDocument document = WordprocessingDocument.Create(stream, WordprocessingDocumentType.Document))
            {
                MainDocumentPart main = document.AddMainDocumentPart();
                var body = new W.Body();
                int lists = 1;
                uint pictures = 0;
                foreach (var (paragraph, listId, _) in Layout())
                {
                    var properties = new W.ParagraphProperties();
                    if (listId > 0)
                        properties.Append(new W.NumberingProperties(new W.NumberingLevelReference { Val = 0 }, new W.NumberingId { Val = listId }));
                    properties.Append(new W.Justification { Val = new[] { W.JustificationValues.Left, W.JustificationValues.Center, W.JustificationValues.Right }[(int)paragraph.ParagraphFormat.HorizontalAlignment] });
                    var element = new W.Paragraph(properties);
                    foreach (object item in paragraph.Items)
                        element.Append(item is WTextRange text ? Run(text) : Picture(main, (WPicture)item, ++pictures));
                    body.Append(element);
                    lists = Math.Max(lists, listId);
                }
                main.Document = new W.Document(body);
                main.AddNewPart<NumberingDefinitionsPart>().Numbering = Numbering(lists);
            }
        }

        static W.Run Run(WTextRange text)
        {
            WCharacterFormat format = text.CharacterFormat;
            var properties = new W.RunProperties(new W.RunFonts { Ascii = format.FontName, HighAnsi = format.FontName, ComplexScript = format.FontName });
            if (format.Bold)
                properties.Append(new W.Bold());
            properties.Append(new W.Color { Val = format.TextColor.Hex }, new W.FontSize { Val = ((int)(format.FontSize * 2)).ToString() });
            return new W.Run(properties, new W.Text(text.Text) { Space = SpaceProcessingModeValues.Preserve });
        }

        static W.Run Picture(MainDocumentPart main, WPicture picture, uint id)
        {
            var image = SixLabors.ImageSharp.Image.Identify(picture.ImageBytes, out var format);
            ImagePart part = main.AddImagePart(format.DefaultMimeType);
            part.FeedData(new MemoryStream(picture.ImageBytes));
            // 9525 EMU to a pixel at 96 dpi; the scales are percentages.
            long cx = (long)(image.Width * 9525L * picture.WidthScale / 100), cy = (long)(image.Height * 9525L * picture.HeightScale / 100);
            return new W.Run(new W.Drawing(new DW.Inline(
                new DW.Extent { Cx = cx, Cy = cy },
                new DW.DocProperties { Id = id, Name = "Picture " + id },
                new A.Graphic(new A.GraphicData(new PIC.Picture(
                    new PIC.NonVisualPictureProperties(new PIC.NonVisualDrawingProperties { Id = id, Name = "picture" + id }, new PIC.NonVisualPictureDrawingProperties()),
                    new PIC.BlipFill(new A.Blip { Embed = main.GetIdOfPart(part) }, new A.Stretch(new A.FillRectangle())),
                    new PIC.ShapeProperties(new A.Transform2D(new A.Offset { X = 0, Y = 0 }, new A.Extents { Cx = cx, Cy = cy }), new A.PresetGeometry { Preset = A.ShapeTypeValues.Rectangle })))
                { Uri = "http://schemas.openxmlformats.org/drawingml/2006/picture" }))));
        }

        static W.Numbering Numbering(int lists)
        {
            var numbering = new W.Numbering(Abstract(0, W.NumberFormatValues.Bullet, "•"), Abstract(1, W.NumberFormatValues.Decimal, "%1."),
                new W.NumberingInstance(new W.AbstractNumId { Val = 0 }) { NumberID = 1 });
            // Every numbered list starts again at 1.
            for (int i = 2; i <= lists; i++)
                numbering.Append(new W.NumberingInstance(new W.AbstractNumId { Val = 1 }, new W.LevelOverride(new W.StartOverrideNumberingValue { Val = 1 }) { LevelIndex = 0 }) { NumberID = i });
            return numbering;
        }

        static W.AbstractNum Abstract(int id, W.NumberFormatValues format, string text) =>
            new W.AbstractNum(new W.Level(new W.StartNumberingValue { Val = 1 }, new W.NumberingFormat { Val = format }, new W.LevelText { Val = text },
                new W.PreviousParagraphProperties(new W.Indentation { Left = "720", Hanging = "360" })) { LevelIndex = 0 }) { AbstractNumberId = id };

        public void Close() => Sections.Clear();

        public void Dispose() => Close();
    }
}
