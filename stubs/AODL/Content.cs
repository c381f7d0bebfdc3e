// Stands in for AODL (OpenDocument text library): the content types src/ builds
// (paragraphs, texts, tables); TextDocument.SaveTo turns them into content.xml.
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using AODL.Document.Styles;
using AODL.Document.TextDocuments;

namespace AODL.Document
{
    public interface IDocument { }
}

namespace AODL.Document.Content
{
    public interface IContent { }

    // a body element read by TextDocument.Load, written back as it is
    internal class XmlContent : IContent
    {
        internal XElement Element;
        internal Dictionary<string, byte[]> Pictures;   // the files and automatic styles
        internal List<XElement> Styles;                 // of the document it came from
    }
}

namespace AODL.Document.Content.Text
{
    using AODL.Document.Content;

    public interface IText { }

    public enum Headings { Heading_20_1, Heading_20_2, Heading_20_3 }

    public class SimpleText : IText
    {
        internal string Text;
        public SimpleText(IDocument document, string text) { Text = text; }
    }

    // the style name given to the constructor names its own automatic style; SaveTo makes the names
    public class FormatedText : IText, IContent
    {
        internal string Text;
        internal TextStyle OwnStyle;
        public FormatedText(IDocument document, string styleName, string text) { Text = text; }
        public string StyleName { get; set; }
        public TextStyle TextStyle => OwnStyle ?? (OwnStyle = new TextStyle());
    }

    public class Paragraph : IContent
    {
        internal ParagraphStyle OwnStyle;
        public Paragraph(IDocument document) { }
        public string StyleName { get; set; }
        public IStyle Style { get; set; }
        public ParagraphStyle ParagraphStyle => OwnStyle ?? (OwnStyle = new ParagraphStyle());
        public List<IText> TextContent { get; } = new List<IText>();
        public List<IContent> Content { get; } = new List<IContent>();
    }

    public static class ParagraphBuilder
    {
        public static Paragraph CreateStandardTextParagraph(IDocument document) => new Paragraph(document);
    }
}

namespace AODL.Document.Content.Tables
{
    using AODL.Document.Content;

    public class Cell
    {
        internal int Span = 1;
        internal Cell() { }
        public List<IContent> Content { get; } = new List<IContent>();
    }

    public class Row
    {
        public List<Cell> Cells { get; } = new List<Cell>();

        // joins count cells from start into the first one; the others leave Cells
        public void MergeCells(TextDocument document, int start, int count, bool mergeContent)
        {
            count = Math.Min(count, Cells.Count - start);
            if (start < 0 || count < 2) return;
            Cell first = Cells[start];
            for (int i = 1; i < count; i++)
            {
                Cell c = Cells[start + 1];
                if (mergeContent) first.Content.AddRange(c.Content);
                first.Span += c.Span;
                Cells.RemoveAt(start + 1);
            }
        }
    }

    public class Column
    {
        public ColumnStyle ColumnStyle { get; } = new ColumnStyle();
    }

    public class Table : IContent
    {
        internal string Name;
        internal double WidthCm;        // used when RelativeWidth is false
        internal bool RelativeWidth = true, Border = true;

        public Table(IDocument document, string name, string styleName) { Name = name; }
        public List<Row> Rows { get; } = new List<Row>();
        public List<Column> ColumnCollection { get; } = new List<Column>();
        public Cell CreateCell() => new Cell();

        public void InsertCellAt(int row, int column, Cell cell)
        {
            while (Rows.Count <= row) Rows.Add(new Row());
            var cells = Rows[row].Cells;
            while (cells.Count < column) cells.Add(new Cell());
            if (column < cells.Count) cells[column] = cell; else cells.Add(cell);
            while (ColumnCollection.Count < cells.Count) ColumnCollection.Add(new Column());
        }
    }

    public static class TableBuilder
    {
        // relative width: the table spans the text area; otherwise width is in cm
        public static Table CreateTextDocumentTable(TextDocument document, string tableName, string styleName, int rows, int columns, double width, bool useRelativeWidth, bool useBorder)
        {
            var t = new Table(document, tableName, styleName) { WidthCm = width, RelativeWidth = useRelativeWidth, Border = useBorder };
            for (int c = 0; c < columns; c++) t.ColumnCollection.Add(new Column());
            for (int r = 0; r < rows; r++)
            {
                var row = new Row();
                for (int c = 0; c < columns; c++) row.Cells.Add(new Cell());
                t.Rows.Add(row);
            }
            return t;
        }
    }
}
