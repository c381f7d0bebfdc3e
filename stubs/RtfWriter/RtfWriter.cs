// Stands in for DW.RtfWriter (an RTF writer; the callers used a modified build of it that is not available).
// Written from the callers in src/: only the members they use; save() writes a real RTF file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace DW.RtfWriter
{
    public enum PaperSize { A4 }
    public enum PaperOrientation { Portrait }
    public enum Lcid { Italian = 1040, ItalianItaly = 1040 }
    public enum Align { None, Left, Right, Center, FullyJustify, Distributed, Justify }
    public enum Direction { Top, Right, Bottom, Left }
    public enum BorderStyle { None, Single, Dotted, Dashed, Double, NONE, SIMPLE, DOT, DOUBLE, RAISED }
    public enum FontStyleFlag { Bold, Italic, Underline }
    public enum ImageFileType { Jpg, Jpeg, JPEG }

    public class RtfFieldControlWord { public enum FieldType { Page, NumPages } }

    public class Color
    {
        internal int R, G, B;
        public Color(int r, int g, int b) { R = r; G = g; B = b; }
        public Color(string hex) { int v = Convert.ToInt32(hex.TrimStart('#'), 16); R = v >> 16 & 255; G = v >> 8 & 255; B = v & 255; }
    }

    public class FontDescriptor { internal int Index; }
    public class ColorDescriptor { internal int Index; }

    public class RtfMargins
    {
        readonly float[] m = new float[4];
        internal RtfMargins(float v) { for (int i = 0; i < 4; i++) m[i] = v; }
        public float this[Direction d] { get { return m[(int)d]; } set { m[(int)d] = value; } }
    }

    public class RtfFontStyle
    {
        internal readonly HashSet<FontStyleFlag> Flags = new HashSet<FontStyleFlag>();
        public void addStyle(FontStyleFlag flag) { Flags.Add(flag); }
    }

    public class RtfCharFormat
    {
        public FontDescriptor Font { get; set; }
        public float FontSize { get; set; }
        public ColorDescriptor BgColor { get; set; }
        public RtfFontStyle FontStyle { get; } = new RtfFontStyle();

        // this format laid over the inherited one b
        internal RtfCharFormat Over(RtfCharFormat b)
        {
            var f = new RtfCharFormat { Font = Font ?? b.Font, FontSize = FontSize > 0 ? FontSize : b.FontSize, BgColor = BgColor ?? b.BgColor };
            f.FontStyle.Flags.UnionWith(b.FontStyle.Flags);
            f.FontStyle.Flags.UnionWith(FontStyle.Flags);
            return f;
        }

        internal string Rtf()
        {
            var s = new StringBuilder();
            if (Font != null) s.Append(@"\f").Append(Font.Index);
            if (FontSize > 0) s.Append(@"\fs").Append((int)Math.Round(FontSize * 2));
            if (FontStyle.Flags.Contains(FontStyleFlag.Bold)) s.Append(@"\b");
            if (FontStyle.Flags.Contains(FontStyleFlag.Italic)) s.Append(@"\i");
            if (FontStyle.Flags.Contains(FontStyleFlag.Underline)) s.Append(@"\ul");
            if (BgColor != null) s.Append(@"\chcbpat").Append(BgColor.Index);
            return s.ToString();
        }
    }

    static class Rtf
    {
        internal static int Tw(float pt) { return (int)Math.Round(pt * 20); }

        internal static string Esc(char c)
        {
            if (c == '\\' || c == '{' || c == '}') return "\\" + c;
            if (c == '\n') return @"\line ";
            if (c == '\r') return "";
            if (c == '\t') return @"\tab ";
            if (c > 127) return @"\u" + (short)c + "?";
            return c.ToString();
        }

        // one paragraph; inside a table (depth > 0) the last paragraph of a cell closes the cell
        internal static void Para(StringBuilder sb, RtfCharFormat f, Align? al, int depth, bool newPage, string extra, string content, bool last)
        {
            sb.Append(@"\pard\plain");
            if (depth > 0) sb.Append(@"\intbl");
            if (depth > 1) sb.Append(@"\itap").Append(depth);
            if (newPage) sb.Append(@"\pagebb");
            switch (al)
            {
                case Align.Left: sb.Append(@"\ql"); break;
                case Align.Right: sb.Append(@"\qr"); break;
                case Align.Center: sb.Append(@"\qc"); break;
                case Align.FullyJustify: case Align.Justify: sb.Append(@"\qj"); break;
                case Align.Distributed: sb.Append(@"\qd"); break;
            }
            sb.Append(f.Rtf()).Append(extra).Append(' ').Append(content);
            sb.Append(!last ? "\\par\n" : depth == 1 ? "\\cell\n" : "\\nestcell\n");
        }
    }

    public abstract class RtfBlock
    {
        internal Align? align;
        public Align Alignment { get { return align ?? Align.Left; } set { align = value; } }
        public bool StartNewPage { get; set; }
        internal abstract void Render(StringBuilder sb, RtfCharFormat fmt, Align? al, int depth, bool last);
    }

    public class RtfBlockList
    {
        internal readonly List<RtfBlock> blocks = new List<RtfBlock>();
        internal RtfDocument doc;
        public RtfCharFormat DefaultCharFormat { get; } = new RtfCharFormat();

        public RtfParagraph addParagraph() { return Add(new RtfParagraph()); }
        public RtfTable addTable(int rows, int cols, float width = -1) { return Add(new RtfTable(doc, rows, cols, width < 0 ? doc.BodyWidth : width)); }
        /// <summary>
        /// The ImageFileType argument is ignored here, and RtfImage tells a JPEG from the file's
        /// first two bytes and writes anything else as PNG; the library chooses the picture type
        /// from this argument.
        /// </summary>
        public RtfImage addImage(string path, ImageFileType type) { return Add(new RtfImage(path)); }
        T Add<T>(T b) where T : RtfBlock { blocks.Add(b); return b; }

        internal void RenderBlocks(StringBuilder sb, RtfCharFormat fmt, Align? al, int depth)
        {
            fmt = DefaultCharFormat.Over(fmt);
            for (int i = 0; i < blocks.Count; i++) blocks[i].Render(sb, fmt, al, depth, depth > 0 && i == blocks.Count - 1);
            if (depth > 0 && blocks.Count == 0) Rtf.Para(sb, fmt, al, depth, false, "", "", true);
        }
    }

    public class RtfParagraph : RtfBlock
    {
        readonly List<KeyValuePair<int, RtfFieldControlWord.FieldType>> fields = new List<KeyValuePair<int, RtfFieldControlWord.FieldType>>();
        public string Text { get; set; } = "";
        public RtfCharFormat DefaultCharFormat { get; } = new RtfCharFormat();
        public float FirstLineIndent { get; set; }
        public float LineSpacing { get; set; }

        // the field goes right after the character at position
        public void addControlWord(int position, RtfFieldControlWord.FieldType type) { fields.Add(new KeyValuePair<int, RtfFieldControlWord.FieldType>(position, type)); }

        internal override void Render(StringBuilder sb, RtfCharFormat fmt, Align? al, int depth, bool last)
        {
            string s = Text ?? "";
            var t = new StringBuilder();
            for (int i = -1; i < s.Length; i++)
            {
                if (i >= 0) t.Append(Rtf.Esc(s[i]));
                foreach (var f in fields)
                    if (Math.Max(-1, Math.Min(s.Length - 1, f.Key)) == i)
                        t.Append(@"{\field{\*\fldinst ").Append(f.Value == RtfFieldControlWord.FieldType.Page ? "PAGE" : "NUMPAGES").Append(@" }{\fldrslt 1}}");
            }
            string extra = (FirstLineIndent != 0 ? @"\fi" + Rtf.Tw(FirstLineIndent) : "") + (LineSpacing > 0 ? @"\sl" + Rtf.Tw(LineSpacing) + @"\slmult0" : "");
            Rtf.Para(sb, DefaultCharFormat.Over(fmt), align ?? al, depth, StartNewPage, extra, t.ToString(), last);
        }
    }

    public class RtfImage : RtfBlock
    {
        readonly byte[] data;
        readonly string blip;
        readonly int pw, ph;
        float w, h;

        internal RtfImage(string path)
        {
            data = File.ReadAllBytes(path);
            using (var img = System.Drawing.Image.FromStream(new MemoryStream(data)))
            {
                pw = img.Width; ph = img.Height;
                w = pw * 72f / (img.HorizontalResolution > 0 ? img.HorizontalResolution : 96);
                h = ph * 72f / (img.VerticalResolution > 0 ? img.VerticalResolution : 96);
                blip = data[0] == 0xFF && data[1] == 0xD8 ? "jpegblip" : "pngblip";
                if (blip == "pngblip" && data[0] != 0x89)
                {
                    var ms = new MemoryStream();
                    img.Save(ms, System.Drawing.Imaging.ImageFormat.Png);
                    data = ms.ToArray();
                }
            }
        }

        // a side that is not set follows the other one, keeping the aspect ratio
        bool wSet, hSet;
        public float Width { get { return w; } set { w = value; wSet = true; } }
        public float Heigth { get { return h; } set { h = value; hSet = true; } }

        internal override void Render(StringBuilder sb, RtfCharFormat fmt, Align? al, int depth, bool last)
        {
            float rw = w, rh = h;
            if (wSet && !hSet) rh = w * ph / pw;
            if (hSet && !wSet) rw = h * pw / ph;
            var t = new StringBuilder(@"{\pict\" + blip + @"\picw" + pw + @"\pich" + ph + @"\picwgoal" + Rtf.Tw(rw) + @"\pichgoal" + Rtf.Tw(rh) + "\n");
            for (int i = 0; i < data.Length; i++) t.Append(data[i].ToString("x2")).Append(i % 64 == 63 ? "\n" : "");
            Rtf.Para(sb, fmt, align ?? al, depth, StartNewPage, "", t.Append('}').ToString(), last);
        }
    }

    public class RtfBorder { public BorderStyle Style { get; set; } internal float Width = 0.5f; internal ColorDescriptor Color; }

    public class RtfBorders
    {
        readonly RtfBorder[] b = { new RtfBorder(), new RtfBorder(), new RtfBorder(), new RtfBorder() };
        public RtfBorder this[Direction d] { get { return b[(int)d]; } }
    }

    public class RtfTableCell : RtfBlockList
    {
        readonly RtfTable table;
        internal readonly int row, col;
        internal RtfTableCell owner; // set by merge: the top-left cell of the merged area
        internal int rs = 1, cs = 1;
        internal Align? align;

        internal RtfTableCell(RtfTable table, int row, int col) { this.table = table; this.row = row; this.col = col; }
        public Align Alignment { get { return align ?? Align.Left; } set { align = value; } }
        public float Width { get { return table.colW[col]; } }
        public RtfBorders Borders { get; } = new RtfBorders();
    }

    public class RtfTable : RtfBlock
    {
        readonly RtfTableCell[,] cells;
        internal readonly float[] colW;
        readonly float[] rowH;
        public RtfMargins Margins { get; } = new RtfMargins(0);
        public float CellPadding { get; set; }
        public int TitleRowCount { get; set; }
        public int RowCount { get { return cells.GetLength(0); } }
        public int ColCount { get { return cells.GetLength(1); } }

        internal RtfTable(RtfDocument doc, int rows, int cols, float width)
        {
            cells = new RtfTableCell[rows, cols];
            colW = new float[cols];
            rowH = new float[rows];
            for (int r = 0; r < rows; r++)
                for (int c = 0; c < cols; c++) cells[r, c] = new RtfTableCell(this, r, c) { doc = doc };
            for (int c = 0; c < cols; c++) colW[c] = width / cols;
        }

        public RtfTableCell cell(int row, int col) { return cells[row, col]; }
        public void setColWidth(int col, float width) { colW[col] = width; }
        public void setRowHeight(int row, float height) { rowH[row] = height; }

        public void merge(int row, int col, int rowSpan, int colSpan)
        {
            rowSpan = Math.Min(rowSpan, RowCount - row);
            colSpan = Math.Min(colSpan, ColCount - col);
            for (int r = row; r < row + rowSpan; r++)
                for (int c = col; c < col + colSpan; c++) cells[r, c].owner = cells[row, col];
            cells[row, col].rs = rowSpan;
            cells[row, col].cs = colSpan;
        }

        public void setOuterBorder(BorderStyle style, float width, ColorDescriptor color = null) { SetBorder(true, style, width, color); }
        public void setInnerBorder(BorderStyle style, float width, ColorDescriptor color = null) { SetBorder(false, style, width, color); }

        void SetBorder(bool outer, BorderStyle style, float width, ColorDescriptor color)
        {
            foreach (var x in cells)
            {
                var sides = new[] { x.row == 0, x.col == ColCount - 1, x.row == RowCount - 1, x.col == 0 }; // Top, Right, Bottom, Left
                for (int i = 0; i < 4; i++)
                    if (sides[i] == outer) { var b = x.Borders[(Direction)i]; b.Style = style; b.Width = width; b.Color = color; }
            }
        }

        static string Brd(string side, RtfBorder b)
        {
            string s;
            switch (b.Style)
            {
                case BorderStyle.Single: case BorderStyle.SIMPLE: s = @"\brdrs"; break;
                case BorderStyle.Dotted: case BorderStyle.DOT: s = @"\brdrdot"; break;
                case BorderStyle.Dashed: s = @"\brdrdash"; break;
                case BorderStyle.Double: case BorderStyle.DOUBLE: s = @"\brdrdb"; break;
                case BorderStyle.RAISED: s = @"\brdroutset"; break;
                default: return "";
            }
            return @"\clbrdr" + side + s + @"\brdrw" + Math.Max(1, Rtf.Tw(b.Width)) + (b.Color != null ? @"\brdrcf" + b.Color.Index : "");
        }

        internal override void Render(StringBuilder sb, RtfCharFormat fmt, Align? al, int depth, bool last)
        {
            int d = depth + 1;
            if (StartNewPage) Rtf.Para(sb, fmt, null, depth, true, @"\fs2", "", false);
            string p = Rtf.Tw(CellPadding).ToString();
            for (int r = 0; r < RowCount; r++)
            {
                var def = new StringBuilder(@"\trowd\trgaph" + p + @"\trpaddl" + p + @"\trpaddr" + p + @"\trpaddt" + p + @"\trpaddb" + p + @"\trpaddfl3\trpaddfr3\trpaddft3\trpaddfb3");
                def.Append(align == Align.Center ? @"\trqc" : align == Align.Right ? @"\trqr" : @"\trql");
                if (r < TitleRowCount) def.Append(@"\trhdr");
                if (rowH[r] > 0) def.Append(@"\trrh").Append(Rtf.Tw(rowH[r]));
                var body = new StringBuilder();
                float x = 0;
                for (int c = 0; c < ColCount;)
                {
                    var cl = cells[r, c];
                    var m = cl.owner ?? cl;
                    if (m != cl && m.row == r) { c++; continue; } // covered by a merge from the left
                    if (m.row < r) def.Append(@"\clvmrg"); else if (m.rs > 1) def.Append(@"\clvmgf");
                    int span = m.cs;
                    def.Append(Brd("t", cl.Borders[Direction.Top])).Append(Brd("l", cl.Borders[Direction.Left]))
                       .Append(Brd("b", cl.Borders[Direction.Bottom])).Append(Brd("r", cells[r, c + span - 1].Borders[Direction.Right]));
                    if (m.DefaultCharFormat.BgColor != null) def.Append(@"\clcbpat").Append(m.DefaultCharFormat.BgColor.Index);
                    for (int k = 0; k < span; k++) x += colW[c + k];
                    def.Append(@"\cellx").Append(Rtf.Tw(x));
                    if (m == cl) cl.RenderBlocks(body, fmt, cl.align, d);
                    else Rtf.Para(body, fmt, null, d, false, "", "", true);
                    c += span;
                }
                if (d == 1) sb.Append(def).Append('\n').Append(body).Append("\\row\n");
                else sb.Append(body).Append(@"{\*\nesttableprops ").Append(def).Append("\\nestrow}{\\nonesttables\\par}\n");
            }
            // a thin paragraph after the table keeps the next table apart and gives the bottom margin
            Rtf.Para(sb, fmt, null, depth, false, @"\fs2\sa" + Rtf.Tw(Margins[Direction.Bottom]), "", last);
        }
    }

    public class RtfDocument : RtfBlockList
    {
        readonly List<string> fonts = new List<string>(), colors = new List<string>();
        readonly Lcid lcid;
        public RtfMargins Margins { get; } = new RtfMargins(72);
        public RtfBlockList Header { get; }
        public RtfBlockList Footer { get; }
        internal float BodyWidth { get { return 595.3f - Margins[Direction.Left] - Margins[Direction.Right]; } }

        // A4 portrait is the only page the callers ask for
        public RtfDocument(PaperSize size, PaperOrientation orientation, Lcid lcid)
        {
            // The size and orientation arguments are not read here, and save always writes an A4
            // portrait page; the library sizes and turns the page from them.
            doc = this;
            this.lcid = lcid;
            Header = new RtfBlockList { doc = this };
            Footer = new RtfBlockList { doc = this };
        }

        public FontDescriptor createFont(string name)
        {
            if (!fonts.Contains(name)) fonts.Add(name);
            return new FontDescriptor { Index = fonts.IndexOf(name) };
        }

        public ColorDescriptor createColor(Color c)
        {
            string s = @"\red" + c.R + @"\green" + c.G + @"\blue" + c.B + ";";
            if (!colors.Contains(s)) colors.Add(s);
            return new ColorDescriptor { Index = colors.IndexOf(s) + 1 };
        }

        public void save(string path)
        {
            var sb = new StringBuilder(@"{\rtf1\ansi\ansicpg1252\deff0\deflang" + (int)lcid + "\n{\\fonttbl");
            if (fonts.Count == 0) fonts.Add("Times New Roman");
            for (int i = 0; i < fonts.Count; i++) sb.Append(@"{\f" + i + @"\fnil\fcharset0 " + fonts[i] + ";}");
            sb.Append("}\n{\\colortbl;" + string.Join("", colors) + "}\n");
            sb.Append(@"\paperw11906\paperh16838\margl" + Rtf.Tw(Margins[Direction.Left]) + @"\margr" + Rtf.Tw(Margins[Direction.Right])
                + @"\margt" + Rtf.Tw(Margins[Direction.Top]) + @"\margb" + Rtf.Tw(Margins[Direction.Bottom]) + "\n");
            if (Header.blocks.Count > 0) { sb.Append(@"{\header "); Header.RenderBlocks(sb, DefaultCharFormat, null, 0); sb.Append("}\n"); }
            if (Footer.blocks.Count > 0) { sb.Append(@"{\footer "); Footer.RenderBlocks(sb, DefaultCharFormat, null, 0); sb.Append("}\n"); }
            RenderBlocks(sb, new RtfCharFormat(), null, 0);
            File.WriteAllText(path, sb.Append('}').ToString(), Encoding.ASCII);
        }
    }
}
