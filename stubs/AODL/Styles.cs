// Stands in for AODL (OpenDocument text library): the style types src/ uses
// (IStyle, paragraph/text/column styles and their properties, the style collection).
using System.Collections.Generic;
using System.Xml.Linq;
using AODL.Document.Styles.Properties;

namespace AODL.Document.Styles
{
    public interface IStyle
    {
        string StyleName { get; set; }
    }

    public enum TextAlignments { center, left, right, justify }

    // a style read from a loaded document (only its name is used)
    internal class NamedStyle : IStyle
    {
        public string StyleName { get; set; }
    }

    public class TextStyle : IStyle
    {
        public string StyleName { get; set; }
        public TextProperties TextProperties { get; } = new TextProperties();
    }

    public class ParagraphStyle : IStyle
    {
        public string StyleName { get; set; }
        public ParagraphProperties ParagraphProperties { get; } = new ParagraphProperties();
        public TextProperties TextProperties { get; } = new TextProperties();

        internal XElement[] Xml()
        {
            var pp = ParagraphProperties.Alignment == null ? null
                : new XElement(Ns.S + "paragraph-properties", new XAttribute(Ns.Fo + "text-align", ParagraphProperties.Alignment));
            var tp = TextProperties.Xml();
            return pp == null && tp == null ? null : new[] { pp, tp };
        }
    }

    public class ColumnStyle : IStyle
    {
        public string StyleName { get; set; }
        public ColumnProperties ColumnProperties { get; } = new ColumnProperties();
    }
}

namespace AODL.Document.Styles.Properties
{
    public class ParagraphProperties
    {
        public string Alignment { get; set; }
    }

    // Bold "bold", Italic "italic", Underline "underline"; FontSize without unit means points
    public class TextProperties
    {
        public string FontSize { get; set; }
        public string Bold { get; set; }
        public string Italic { get; set; }
        public string Underline { get; set; }

        internal XElement Xml()
        {
            var e = new XElement(Ns.S + "text-properties");
            if (!string.IsNullOrEmpty(FontSize))
            {
                // In this stub a FontSize that parses as a plain number gets "pt" appended, so
                // "12" is written as 12pt; real AODL writes the FontSize string into fo:font-size
                // as given.
                string sz = double.TryParse(FontSize, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out _) ? FontSize + "pt" : FontSize;
                e.Add(new XAttribute(Ns.Fo + "font-size", sz), new XAttribute(Ns.S + "font-size-asian", sz), new XAttribute(Ns.S + "font-size-complex", sz));
            }
            if (!string.IsNullOrEmpty(Bold))
                e.Add(new XAttribute(Ns.Fo + "font-weight", Bold), new XAttribute(Ns.S + "font-weight-asian", Bold), new XAttribute(Ns.S + "font-weight-complex", Bold));
            if (!string.IsNullOrEmpty(Italic))
                e.Add(new XAttribute(Ns.Fo + "font-style", Italic), new XAttribute(Ns.S + "font-style-asian", Italic), new XAttribute(Ns.S + "font-style-complex", Italic));
            if (!string.IsNullOrEmpty(Underline) && Underline != "none")
                e.Add(new XAttribute(Ns.S + "text-underline-style", "solid"), new XAttribute(Ns.S + "text-underline-width", "auto"), new XAttribute(Ns.S + "text-underline-color", "font-color"));
            return e.HasAttributes ? e : null;
        }
    }

    // Width without unit means millimetres
    public class ColumnProperties
    {
        public string Width { get; set; }
    }
}

namespace AODL.Document.Collections
{
    using AODL.Document.Styles;

    public class StyleCollection : List<IStyle>
    {
        public IStyle GetStyleByName(string name) => Find(s => s.StyleName == name);
    }
}

namespace AODL.Document.SpreadsheetDocuments
{
    // nothing from here is used; src/ only imports the namespace
    internal static class NamespacePlaceholder { }
}
