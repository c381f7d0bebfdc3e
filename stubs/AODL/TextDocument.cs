// Stands in for AODL (OpenDocument text library): TextDocument, which writes and reads
// real .odt files (zip: mimetype stored first, content.xml, styles.xml, META-INF/manifest.xml).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using System.Xml.Linq;
using Ionic.Zip;
using AODL.Document.Collections;
using AODL.Document.Content;
using AODL.Document.Content.Tables;
using AODL.Document.Content.Text;
using AODL.Document.Styles;

namespace AODL
{
    internal static class Ns
    {
        internal static readonly XNamespace O = "urn:oasis:names:tc:opendocument:xmlns:office:1.0",
            S = "urn:oasis:names:tc:opendocument:xmlns:style:1.0",
            T = "urn:oasis:names:tc:opendocument:xmlns:text:1.0",
            Tb = "urn:oasis:names:tc:opendocument:xmlns:table:1.0",
            Fo = "urn:oasis:names:tc:opendocument:xmlns:xsl-fo-compatible:1.0",
            Svg = "urn:oasis:names:tc:opendocument:xmlns:svg-compatible:1.0",
            Draw = "urn:oasis:names:tc:opendocument:xmlns:drawing:1.0",
            XLink = "http://www.w3.org/1999/xlink",
            M = "urn:oasis:names:tc:opendocument:xmlns:manifest:1.0";

        internal static XAttribute[] Decls() => new[] { ("office", O), ("style", S), ("text", T), ("table", Tb), ("fo", Fo), ("svg", Svg), ("draw", Draw), ("xlink", XLink) }
            .Select(p => new XAttribute(XNamespace.Xmlns + p.Item1, p.Item2.NamespaceName)).ToArray();
    }
}

namespace AODL.Document.TextDocuments
{
    using static AODL.Ns;

    public class TextDocument : IDocument
    {
        const string MimeType = "application/vnd.oasis.opendocument.text";
        static int loads;
        XDocument stylesXml;
        XElement fontDecls;
        List<XElement> autoStyles;
        List<XAttribute> nsDecls;
        Dictionary<string, byte[]> pictures;

        public TextDocument() { New(); }

        public List<IContent> Content { get; } = new List<IContent>();
        public StyleCollection Styles { get; } = new StyleCollection();         // common and automatic styles
        public StyleCollection CommonStyles { get; } = new StyleCollection();   // the styles of styles.xml

        public void New()
        {
            Content.Clear();
            fontDecls = null;
            autoStyles = new List<XElement>();
            nsDecls = new List<XAttribute>();
            pictures = new Dictionary<string, byte[]>();
            SetStyles(XDocument.Parse(DefaultStyles));
        }

        void SetStyles(XDocument styles)
        {
            stylesXml = styles;
            CommonStyles.Clear();
            var common = styles.Root.Element(O + "styles");
            if (common != null)
                CommonStyles.AddRange(common.Elements().Select(e => (string)e.Attribute(S + "name")).Where(n => n != null).Select(n => new NamedStyle { StyleName = n }));
            Styles.Clear();
            Styles.AddRange(CommonStyles);
        }

        public void Load(string file)
        {
            New();
            XDocument content;
            using (var zip = ZipFile.Read(file))
            {
                using (var s = zip["styles.xml"].OpenReader()) SetStyles(XDocument.Load(s));
                using (var s = zip["content.xml"].OpenReader()) content = XDocument.Load(s);
                foreach (var e in zip.Where(e => !e.IsDirectory && e.FileName.StartsWith("Pictures/")))
                {
                    var ms = new MemoryStream();
                    e.Extract(ms);
                    pictures[e.FileName] = ms.ToArray();
                }
            }
            var root = content.Root;
            nsDecls = root.Attributes().Where(a => a.IsNamespaceDeclaration).ToList();
            fontDecls = root.Element(O + "font-face-decls");
            var auto = root.Element(O + "automatic-styles") ?? new XElement(O + "automatic-styles");
            var text = root.Element(O + "body")?.Element(O + "text") ?? new XElement(O + "text");

            // renames the automatic styles, so that those of two loaded documents never meet
            string prefix = "L" + (++loads) + "_";
            var names = new HashSet<string>(auto.Elements().Select(e => (string)e.Attribute(S + "name")).Where(n => n != null));
            foreach (var a in auto.Descendants().Concat(text.Descendants()).SelectMany(e => e.Attributes()).ToList())
                if ((a.Name.LocalName.EndsWith("style-name") || a.Name == S + "name" && a.Parent.Parent == auto) && names.Contains(a.Value))
                    a.Value = prefix + a.Value;
            autoStyles = auto.Elements().ToList();
            Styles.AddRange(autoStyles.Select(e => (string)e.Attribute(S + "name")).Where(n => n != null).Select(n => new NamedStyle { StyleName = n }));

            var keep = new[] { T + "p", T + "h", T + "list", T + "section", T + "table-of-content", Tb + "table" };
            foreach (var e in text.Elements().Where(e => keep.Contains(e.Name) || e.Name.Namespace == Draw))
                Content.Add(new XmlContent { Element = e, Pictures = pictures, Styles = autoStyles });
        }

        public void SaveTo(string file)
        {
            var w = new OdtWriter();
            w.Source(pictures, autoStyles);
            var body = Content.Select(w.Block).ToList();
            var decls = Decls().ToList();
            decls.AddRange(nsDecls.Where(a => !decls.Any(d => d.Name == a.Name)));
            var content = new XElement(O + "document-content", decls, new XAttribute(O + "version", "1.2"),
                fontDecls == null ? null : new XElement(fontDecls),
                new XElement(O + "automatic-styles", w.Auto),
                new XElement(O + "body", new XElement(O + "text", body)));
            var manifest = new XElement(M + "manifest", new XAttribute(XNamespace.Xmlns + "manifest", M.NamespaceName), new XAttribute(M + "version", "1.2"),
                Entry("/", MimeType), Entry("content.xml", "text/xml"), Entry("styles.xml", "text/xml"),
                w.Files.Keys.Select(k => Entry(k, "")));

            using (var zip = new ZipFile())
            {
                zip.EmitTimesInWindowsFormatWhenSaving = false;
                zip.AddEntry("mimetype", Encoding.ASCII.GetBytes(MimeType)).CompressionMethod = CompressionMethod.None;
                zip.AddEntry("content.xml", Bytes(content));
                zip.AddEntry("styles.xml", Bytes(stylesXml.Root));
                zip.AddEntry("META-INF/manifest.xml", Bytes(manifest));
                foreach (var kv in w.Files) zip.AddEntry(kv.Key, kv.Value);
                zip.Save(file);
            }
        }

        static XElement Entry(string path, string type) =>
            new XElement(M + "file-entry", new XAttribute(M + "full-path", path), new XAttribute(M + "media-type", type));

        static byte[] Bytes(XElement e)
        {
            var ms = new MemoryStream();
            using (var xw = XmlWriter.Create(ms, new XmlWriterSettings { Encoding = new UTF8Encoding(false) }))
                new XDocument(new XDeclaration("1.0", "UTF-8", null), e).Save(xw);
            return ms.ToArray();
        }

        // styles.xml of a new document: Standard, Heading 1-3 and an A4 page with 2 cm margins
        const string DefaultStyles = @"<office:document-styles office:version='1.2'
 xmlns:office='urn:oasis:names:tc:opendocument:xmlns:office:1.0' xmlns:style='urn:oasis:names:tc:opendocument:xmlns:style:1.0'
 xmlns:text='urn:oasis:names:tc:opendocument:xmlns:text:1.0' xmlns:fo='urn:oasis:names:tc:opendocument:xmlns:xsl-fo-compatible:1.0'>
<office:styles>
 <style:default-style style:family='paragraph'><style:text-properties style:font-name='Liberation Serif' fo:font-family='&apos;Liberation Serif&apos;' fo:font-size='12pt'/></style:default-style>
 <style:style style:name='Standard' style:family='paragraph' style:class='text'/>
 <style:style style:name='Heading' style:family='paragraph' style:parent-style-name='Standard' style:next-style-name='Standard' style:class='text'>
  <style:paragraph-properties fo:margin-top='0.42cm' fo:margin-bottom='0.21cm' fo:keep-with-next='always'/>
  <style:text-properties fo:font-family='&apos;Liberation Sans&apos;' fo:font-weight='bold'/></style:style>
 <style:style style:name='Heading_20_1' style:display-name='Heading 1' style:family='paragraph' style:parent-style-name='Heading' style:default-outline-level='1' style:class='text'>
  <style:text-properties fo:font-size='18pt'/></style:style>
 <style:style style:name='Heading_20_2' style:display-name='Heading 2' style:family='paragraph' style:parent-style-name='Heading' style:default-outline-level='2' style:class='text'>
  <style:text-properties fo:font-size='16pt'/></style:style>
 <style:style style:name='Heading_20_3' style:display-name='Heading 3' style:family='paragraph' style:parent-style-name='Heading' style:default-outline-level='3' style:class='text'>
  <style:text-properties fo:font-size='14pt'/></style:style>
</office:styles>
<office:automatic-styles>
 <style:page-layout style:name='pm1'><style:page-layout-properties fo:page-width='21cm' fo:page-height='29.7cm' style:print-orientation='portrait'
  fo:margin-top='2cm' fo:margin-bottom='2cm' fo:margin-left='2cm' fo:margin-right='2cm'/></style:page-layout>
</office:automatic-styles>
<office:master-styles><style:master-page style:name='Standard' style:page-layout-name='pm1'/></office:master-styles>
</office:document-styles>";
    }

    // turns the content objects into content.xml elements and collects their automatic styles
    internal class OdtWriter
    {
        static readonly CultureInfo Inv = CultureInfo.InvariantCulture;
        internal readonly List<XElement> Auto = new List<XElement>();
        internal readonly Dictionary<string, byte[]> Files = new Dictionary<string, byte[]>();
        readonly HashSet<string> tableNames = new HashSet<string>();
        readonly Dictionary<string, string> seen = new Dictionary<string, string>();
        readonly HashSet<object> sources = new HashSet<object>();
        int n;

        // the files and automatic styles of a loaded document, taken once
        internal void Source(Dictionary<string, byte[]> pictures, List<XElement> styles)
        {
            if (!sources.Add(styles)) return;
            foreach (var kv in pictures) Files[kv.Key] = kv.Value;
            Auto.AddRange(styles.Select(e => new XElement(e)));
        }

        // equal styles share one name
        string AddStyle(string prefix, string family, string parent, params object[] props)
        {
            var e = new XElement(S + "style", new XAttribute(S + "family", family),
                parent == null ? null : new XAttribute(S + "parent-style-name", parent), props);
            string key = e.ToString(SaveOptions.DisableFormatting);
            if (seen.TryGetValue(key, out string name)) return name;
            seen[key] = name = "a" + prefix + (++n);
            e.Add(new XAttribute(S + "name", name));
            Auto.Add(e);
            return name;
        }

        internal XElement Block(IContent c)
        {
            switch (c)
            {
                case Paragraph p: return Para(p);
                case Table t: return Table(t);
                case FormatedText f: return new XElement(T + "p", Span(f));
                case XmlContent x:
                    Source(x.Pictures, x.Styles);
                    var e = new XElement(x.Element);
                    if (e.Name == Tb + "table") e.SetAttributeValue(Tb + "name", TableName((string)e.Attribute(Tb + "name")));
                    return e;
            }
            return null;
        }

        object Inline(object o) => o is SimpleText s ? Runs(s.Text) : o is FormatedText f ? Span(f) : o is IContent c ? Block(c) : null;

        XElement Para(Paragraph p)
        {
            string parent = p.Style?.StyleName ?? p.StyleName;
            var props = p.OwnStyle?.Xml();
            string name = props != null ? AddStyle("P", "paragraph", parent ?? "Standard", props) : parent;
            return new XElement(T + "p", name == null ? null : new XAttribute(T + "style-name", name),
                p.TextContent.Select(Inline), p.Content.Select(Inline));
        }

        object Span(FormatedText f)
        {
            var props = f.OwnStyle?.TextProperties.Xml();
            string name = props != null ? AddStyle("T", "text", null, props) : f.StyleName;
            return name == null ? (object)Runs(f.Text) : new XElement(T + "span", new XAttribute(T + "style-name", name), Runs(f.Text));
        }

        // newline, tab and repeated spaces become their ODF elements
        static IEnumerable<object> Runs(string s)
        {
            s = s ?? "";
            var sb = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                char ch = s[i];
                if (ch < ' ' && ch != '\n' && ch != '\t') continue;
                XElement e = ch == '\n' ? new XElement(T + "line-break") : ch == '\t' ? new XElement(T + "tab")
                    : ch == ' ' && (i == 0 || s[i - 1] == ' ') ? new XElement(T + "s") : null;
                if (e == null) { sb.Append(ch); continue; }
                if (sb.Length > 0) { yield return new XText(sb.ToString()); sb.Clear(); }
                yield return e;
            }
            if (sb.Length > 0) yield return new XText(sb.ToString());
        }

        // a column width without unit is in mm
        static double? Mm(string w)
        {
            // In this stub a width without a unit is taken as millimetres and cm, in and pt are
            // converted to mm, for example "2cm" gives 20; real AODL writes ColumnProperties.Width
            // into style:column-width unchanged.
            var m = Regex.Match(w ?? "", @"^\s*([0-9]+(?:\.[0-9]+)?)\s*(mm|cm|in|pt)?\s*$");
            if (!m.Success) return null;
            double v = double.Parse(m.Groups[1].Value, Inv);
            switch (m.Groups[2].Value) { case "cm": return v * 10; case "in": return v * 25.4; case "pt": return v * 25.4 / 72; default: return v; }
        }

        // table names must differ within a document
        string TableName(string name)
        {
            string s = name = name ?? "Table";
            for (int k = 2; !tableNames.Add(s); k++) s = name + k;
            return s;
        }

        XElement Table(Table t)
        {
            int cols = Math.Max(t.ColumnCollection.Count, t.Rows.Select(r => r.Cells.Sum(c => c.Span)).DefaultIfEmpty(0).Max());
            var widths = Enumerable.Range(0, cols).Select(i => i < t.ColumnCollection.Count ? Mm(t.ColumnCollection[i].ColumnStyle.ColumnProperties.Width) : null).ToList();
            bool abs = widths.Any(w => w != null);
            double def = abs ? widths.Where(w => w != null).Average(w => w.Value) : 0;
            var tp = new XElement(S + "table-properties");
            if (abs) tp.Add(new XAttribute(S + "width", widths.Sum(w => w ?? def).ToString("0.##", Inv) + "mm"), new XAttribute(Tb + "align", "center"));
            else if (t.RelativeWidth) tp.Add(new XAttribute(Tb + "align", "margins"));
            else tp.Add(new XAttribute(S + "width", t.WidthCm.ToString("0.##", Inv) + "cm"), new XAttribute(Tb + "align", "center"));

            var x = new XElement(Tb + "table", new XAttribute(Tb + "name", TableName(t.Name)), new XAttribute(Tb + "style-name", AddStyle("Ta", "table", null, tp)));
            foreach (var w in widths)
                x.Add(new XElement(Tb + "table-column", new XAttribute(Tb + "style-name", AddStyle("Co", "table-column", null,
                    new XElement(S + "table-column-properties",
                        abs ? new XAttribute(S + "column-width", (w ?? def).ToString("0.##", Inv) + "mm") : null,
                        new XAttribute(S + "rel-column-width", (abs ? Math.Round((w ?? def) * 100) : 1000).ToString(Inv) + "*"))))));
            string cs = t.Border ? AddStyle("Ce", "table-cell", null, new XElement(S + "table-cell-properties",
                new XAttribute(Fo + "border", "0.5pt solid #000000"), new XAttribute(Fo + "padding", "0.1cm"))) : null;
            foreach (var r in t.Rows)
            {
                var row = new XElement(Tb + "table-row");
                foreach (var c in r.Cells.Concat(Enumerable.Range(0, cols - r.Cells.Sum(c => c.Span)).Select(k => t.CreateCell())))
                {
                    var content = c.Content.Select(Block).ToList();
                    row.Add(new XElement(Tb + "table-cell", cs == null ? null : new XAttribute(Tb + "style-name", cs),
                        c.Span > 1 ? new XAttribute(Tb + "number-columns-spanned", c.Span) : null,
                        new XAttribute(O + "value-type", "string"),
                        content.Count > 0 ? (object)content : new XElement(T + "p")));
                    for (int k = 1; k < c.Span; k++) row.Add(new XElement(Tb + "covered-table-cell"));
                }
                x.Add(row);
            }
            return x;
        }
    }
}
