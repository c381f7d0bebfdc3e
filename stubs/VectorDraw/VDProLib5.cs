// Stands in for VectorDraw Professional 5 (VDProLib5), the CAD document behind AxVDPro: it keeps the lines,
// rectangles, polylines and texts added to blocks and inserted, computes their extents and draws them with System.Drawing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;

namespace VDProLib5
{
    public enum VdConstFill { VD_FILL_TRANSPARENT, VD_FILL_HATCH_SOLID }
    public enum VdConstPen { VD_PEN_DASHED = 1 }
    public enum VdConstFileVer { VD_R13, VD_R13C1, VD_R14 }
    public enum VdConstObjectType { VD_OBJ_MATRIX }

    public class vdmatrix { }
    public class vdDimension { }

    public class vdColor
    {
        // "(r,g,b)" as the callers write it; empty: the color of the layer
        public string StringValue { get; set; } = "";

        internal Color Resolve(Color byLayer)
        {
            string[] p = StringValue.Trim('(', ')', ' ').Split(',');
            int r, g, b;
            if (p.Length == 3 && int.TryParse(p[0], out r) && int.TryParse(p[1], out g) && int.TryParse(p[2], out b))
                return Color.FromArgb(r, g, b);
            return byLayer;
        }
    }

    public class vdLayer
    {
        internal vdLayer() { PenColor.StringValue = "(0,0,0)"; }
        public vdColor PenColor { get; } = new vdColor();
    }

    // the document has the one layer "0", on which every figure lies
    public class vdLayers : IEnumerable<vdLayer>
    {
        internal readonly vdLayer Layer0 = new vdLayer();
        public IEnumerator<vdLayer> GetEnumerator() { yield return Layer0; }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    public class vdDocument
    {
        internal vdDocument()
        {
            Blocks = new vdBlocks();
            Entities = new vdEntities(Blocks);
        }

        public vdEntities Entities { get; }
        public vdBlocks Blocks { get; }
        public vdLayers Layers { get; } = new vdLayers();

        // { xmin, ymin, xmax, ymax } of everything drawn
        public object GetBoundExtends()
        {
            double[] e = null;
            foreach (vdFigure f in Entities.List)
                foreach (double[] p in f.Corners(Geom.Identity))
                {
                    if (e == null) e = new double[] { p[0], p[1], p[0], p[1] };
                    e[0] = Math.Min(e[0], p[0]); e[1] = Math.Min(e[1], p[1]);
                    e[2] = Math.Max(e[2], p[0]); e[3] = Math.Max(e[3], p[1]);
                }
            return e ?? new double[4];
        }

        // the window lowerLeft..upperRight drawn on a width x height bitmap (a System.Drawing.Bitmap)
        public object RenderToBitmap(int width, int height, object lowerLeft, object upperRight)
        {
            Bitmap bmp = new Bitmap(Math.Max(width, 1), Math.Max(height, 1));
            using (Graphics g = Graphics.FromImage(bmp))
                Draw(g, new Rectangle(0, 0, bmp.Width, bmp.Height), Geom.Point(lowerLeft), Geom.Point(upperRight));
            return bmp;
        }

        // a picture file (bmp, jpg, png, gif, tif) of the whole drawing, 650 pixels wide; the stand-in writes no CAD (dwg, dxf) file
        public bool SaveAs(string fileName, VdConstFileVer version)
        {
            // The version argument is never read here; in VectorDraw it chooses the version of the
            // CAD file that is written.
            if (Geom.PictureFormat(fileName) == null) return false;
            double[] e = Padded();
            int width = 650;
            int height = (int)Math.Min(950, Math.Max(1, Math.Round(width * (e[3] - e[1]) / (e[2] - e[0]))));
            using (Bitmap bmp = (Bitmap)RenderToBitmap(width, height, new[] { e[0], e[1] }, new[] { e[2], e[3] }))
                return Geom.SavePicture(bmp, fileName);
        }

        // the stand-in reads no CAD file: the drawing is left empty
        public bool Open(string fileName, int flag1, int flag2)
        {
            Entities.EraseAll();
            return false;
        }

        internal void DrawExtents(Graphics g, Rectangle area)
        {
            double[] e = Padded();
            Draw(g, area, new[] { e[0], e[1] }, new[] { e[2], e[3] });
        }

        // the extents with a margin of 2% of their size
        double[] Padded()
        {
            double[] e = (double[])GetBoundExtends();
            double m = Math.Max(Math.Max(e[2] - e[0], e[3] - e[1]) * 0.02, 1);
            return new[] { e[0] - m, e[1] - m, e[2] + m, e[3] + m };
        }

        void Draw(Graphics g, Rectangle area, double[] min, double[] max)
        {
            g.Clear(Color.White);
            g.SmoothingMode = SmoothingMode.AntiAlias;
            View v = new View(g, area, min, max, Layers.Layer0.PenColor.Resolve(Color.Black));
            foreach (vdFigure f in Entities.List)
                f.Draw(v, Geom.Identity);
        }
    }

    public class vdEntities
    {
        readonly vdBlocks blocks;
        internal readonly List<vdFigure> List = new List<vdFigure>();

        internal vdEntities(vdBlocks blocks) { this.blocks = blocks; }

        public void EraseAll() { List.Clear(); }

        // null when there is no block of that name
        public vdInsert InsertBlock(object insertionPoint, string blockName, double xScale, double yScale, double rotation)
        {
            vdBlock block = blocks.FindName(blockName);
            if (block == null) return null;
            vdInsert ins = new vdInsert(block, Geom.Point(insertionPoint), xScale, yScale, rotation);
            List.Add(ins);
            return ins;
        }
    }

    public class vdBlocks
    {
        internal readonly List<vdBlock> List = new List<vdBlock>();

        // null when there is none
        public vdBlock FindName(string name)
        {
            return List.Find(b => string.Equals(b.Name, name, StringComparison.OrdinalIgnoreCase));
        }

        public vdBlock Add(string name, object origin)
        {
            vdBlock b = new vdBlock(this, name, Geom.Point(origin));
            List.Add(b);
            return b;
        }
    }

    public class vdBlock
    {
        readonly vdBlocks owner;
        internal readonly double[] Origin;
        internal readonly List<vdFigure> Figures = new List<vdFigure>();

        internal vdBlock(vdBlocks owner, string name, double[] origin)
        {
            this.owner = owner;
            Name = name;
            Origin = origin;
        }

        public string Name { get; }

        public vdRect AddRect(object corner, double width, double height) { return Add(new vdRect(Geom.Point(corner), width, height)); }
        public vdText AddText(string text, object insertionPoint, double height) { return Add(new vdText(text, Geom.Point(insertionPoint), height)); }
        public vdLine AddLine(object start, object end) { return Add(new vdLine(Geom.Point(start), Geom.Point(end))); }
        // the callers give the first vertex; AppendVertex adds the others
        public vdPolyline AddPolyLine(object firstVertex) { return Add(new vdPolyline(Geom.Point(firstVertex))); }

        public void Erase() { owner.List.Remove(this); }

        T Add<T>(T f) where T : vdFigure
        {
            Figures.Add(f);
            return f;
        }
    }

    public abstract class vdFigure
    {
        public vdColor PenColor { get; } = new vdColor();

        // the points that bound the figure, through toWorld
        internal abstract IEnumerable<double[]> Corners(Func<double[], double[]> toWorld);
        internal abstract void Draw(View v, Func<double[], double[]> toWorld);
    }

    public class vdLine : vdFigure
    {
        readonly double[] start, end;

        internal vdLine(double[] start, double[] end) { this.start = start; this.end = end; }

        public VdConstPen PenStyle { get; set; }
        /// <summary>
        /// LineTypeScale is stored but Draw never reads it. In VectorDraw this scale stretches the
        /// dash pattern of the line type.
        /// </summary>
        public double LineTypeScale { get; set; } = 1;

        internal override IEnumerable<double[]> Corners(Func<double[], double[]> toWorld)
        {
            return new[] { toWorld(start), toWorld(end) };
        }

        internal override void Draw(View v, Func<double[], double[]> toWorld)
        {
            using (Pen p = v.Pen(PenColor))
            {
                if (PenStyle == VdConstPen.VD_PEN_DASHED) p.DashStyle = DashStyle.Dash;
                v.G.DrawLine(p, v.Screen(toWorld(start)), v.Screen(toWorld(end)));
            }
        }
    }

    public class vdRect : vdFigure
    {
        readonly double[] corner;
        readonly double width, height;

        internal vdRect(double[] corner, double width, double height)
        {
            this.corner = corner;
            this.width = width;
            this.height = height;
        }

        public VdConstFill FillMode { get; set; }

        internal override IEnumerable<double[]> Corners(Func<double[], double[]> toWorld)
        {
            double x = corner[0], y = corner[1];
            return new[] { toWorld(new[] { x, y }), toWorld(new[] { x + width, y }), toWorld(new[] { x + width, y + height }), toWorld(new[] { x, y + height }) };
        }

        internal override void Draw(View v, Func<double[], double[]> toWorld)
        {
            PointF[] pts = v.Screen(Corners(toWorld));
            if (FillMode == VdConstFill.VD_FILL_HATCH_SOLID)
                using (Brush b = new SolidBrush(PenColor.Resolve(v.LayerColor)))
                    v.G.FillPolygon(b, pts);
            using (Pen p = v.Pen(PenColor))
                v.G.DrawPolygon(p, pts);
        }
    }

    public class vdPolyline : vdFigure
    {
        readonly List<double[]> vertices = new List<double[]>();

        internal vdPolyline(double[] first) { vertices.Add(first); }

        public void AppendVertex(object vertex) { vertices.Add(Geom.Point(vertex)); }
        // the stand-in keeps nothing to recompute
        public void Invalidate() { }
        public void Reverse() { vertices.Reverse(); }

        internal override IEnumerable<double[]> Corners(Func<double[], double[]> toWorld)
        {
            return vertices.ConvertAll(p => toWorld(p));
        }

        internal override void Draw(View v, Func<double[], double[]> toWorld)
        {
            if (vertices.Count < 2) return;
            using (Pen p = v.Pen(PenColor))
                v.G.DrawLines(p, v.Screen(Corners(toWorld)));
        }
    }

    public class vdText : vdFigure
    {
        /// <summary>
        /// Text is always measured and drawn in the generic sans serif font, whereas VectorDraw
        /// uses the font of the text's style.
        /// </summary>
        static readonly Graphics measure = Graphics.FromImage(new Bitmap(1, 1));
        readonly string text;
        readonly double[] point;
        readonly double height;

        internal vdText(string text, double[] point, double height)
        {
            this.text = text ?? "";
            this.point = point;
            this.height = height;
        }

        // lower left corner at point, as high as height, as wide as the text in a sans serif font
        internal override IEnumerable<double[]> Corners(Func<double[], double[]> toWorld)
        {
            double w;
            using (Font f = new Font(FontFamily.GenericSansSerif, 100f, GraphicsUnit.Pixel))
                w = measure.MeasureString(text, f, PointF.Empty, StringFormat.GenericTypographic).Width / 100.0 * height;
            double x = point[0], y = point[1];
            return new[] { toWorld(new[] { x, y }), toWorld(new[] { x + w, y }), toWorld(new[] { x + w, y + height }), toWorld(new[] { x, y + height }) };
        }

        internal override void Draw(View v, Func<double[], double[]> toWorld)
        {
            PointF bottom = v.Screen(toWorld(point));
            PointF top = v.Screen(toWorld(new[] { point[0], point[1] + height }));
            float px = (float)Math.Sqrt((top.X - bottom.X) * (top.X - bottom.X) + (top.Y - bottom.Y) * (top.Y - bottom.Y));
            if (px < 1 || text.Length == 0) return;
            using (Font f = new Font(FontFamily.GenericSansSerif, px, GraphicsUnit.Pixel))
            using (Brush b = new SolidBrush(PenColor.Resolve(v.LayerColor)))
                v.G.DrawString(text, f, b, top, StringFormat.GenericTypographic);
        }
    }

    // a block placed at a point, scaled and turned (radians) about the block's origin
    public class vdInsert : vdFigure
    {
        readonly vdBlock block;
        readonly double[] point;
        readonly double xScale, yScale, rotation;

        internal vdInsert(vdBlock block, double[] point, double xScale, double yScale, double rotation)
        {
            this.block = block;
            this.point = point;
            this.xScale = xScale;
            this.yScale = yScale;
            this.rotation = rotation;
        }

        Func<double[], double[]> Map(Func<double[], double[]> toWorld)
        {
            double c = Math.Cos(rotation), s = Math.Sin(rotation);
            return p =>
            {
                double x = (p[0] - block.Origin[0]) * xScale, y = (p[1] - block.Origin[1]) * yScale;
                return toWorld(new[] { point[0] + c * x - s * y, point[1] + s * x + c * y });
            };
        }

        internal override IEnumerable<double[]> Corners(Func<double[], double[]> toWorld)
        {
            Func<double[], double[]> map = Map(toWorld);
            foreach (vdFigure f in block.Figures)
                foreach (double[] p in f.Corners(map))
                    yield return p;
        }

        internal override void Draw(View v, Func<double[], double[]> toWorld)
        {
            Func<double[], double[]> map = Map(toWorld);
            foreach (vdFigure f in block.Figures)
                f.Draw(v, map);
        }
    }

    public class vdCommandAction
    {
        readonly System.Windows.Forms.Control view;

        internal vdCommandAction(System.Windows.Forms.Control view) { this.view = view; }

        // the stand-in's view always shows the extents ("E"): zooming repaints it
        public void Zoom(string mode) { view.Invalidate(); }
    }

    public class vdUtility
    {
        // the point at distance from point in the direction angle (radians)
        public object geomPolar(object point, double angle, double distance)
        {
            double[] p = (double[])((double[])point).Clone();
            p[0] += distance * Math.Cos(angle);
            p[1] += distance * Math.Sin(angle);
            return p;
        }

        // over the coordinates both points have (2D or 3D)
        public double geomDistance(object point1, object point2)
        {
            double[] a = (double[])point1, b = (double[])point2;
            double s = 0;
            for (int i = 0; i < Math.Min(a.Length, b.Length); i++)
                s += (a[i] - b[i]) * (a[i] - b[i]);
            return Math.Sqrt(s);
        }

        // picture: an image from RenderToBitmap; the format follows the file's extension
        public bool ExportPictureToFile(object picture, string fileName)
        {
            return Geom.SavePicture((Image)picture, fileName);
        }
    }

    internal static class Geom
    {
        internal static readonly Func<double[], double[]> Identity = p => p;

        // x, y of a point as the callers pass it (double[]), copied: the callers go on changing their arrays
        internal static double[] Point(object point)
        {
            double[] a = (double[])point;
            return new[] { a[0], a[1] };
        }

        // null for an extension that is not a picture
        internal static ImageFormat PictureFormat(string fileName)
        {
            switch (Path.GetExtension(fileName).ToLowerInvariant())
            {
                case ".bmp": return ImageFormat.Bmp;
                case ".jpg":
                case ".jpeg": return ImageFormat.Jpeg;
                case ".png": return ImageFormat.Png;
                case ".gif": return ImageFormat.Gif;
                case ".tif":
                case ".tiff": return ImageFormat.Tiff;
                default: return null;
            }
        }

        internal static bool SavePicture(Image picture, string fileName)
        {
            ImageFormat format = PictureFormat(fileName);
            if (format == null) return false;
            try
            {
                // through a managed stream, so that a Windows path (backslashes) is mapped as for any other file
                using (FileStream fs = File.Create(fileName)) picture.Save(fs, format);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }

    internal class View
    {
        internal readonly Graphics G;
        internal readonly Color LayerColor;
        readonly double scale, ox, oy;

        // the window min..max fitted, centred and unstretched, in area; y grows upwards
        internal View(Graphics g, Rectangle area, double[] min, double[] max, Color layerColor)
        {
            G = g;
            LayerColor = layerColor;
            double dx = Math.Abs(max[0] - min[0]), dy = Math.Abs(max[1] - min[1]);
            scale = Math.Min(area.Width / (dx > 0 ? dx : 1), area.Height / (dy > 0 ? dy : 1));
            ox = area.Left + area.Width / 2.0 - (min[0] + max[0]) / 2 * scale;
            oy = area.Top + area.Height / 2.0 + (min[1] + max[1]) / 2 * scale;
        }

        internal PointF Screen(double[] p) { return new PointF((float)(ox + p[0] * scale), (float)(oy - p[1] * scale)); }
        internal PointF[] Screen(IEnumerable<double[]> ps) { return new List<double[]>(ps).ConvertAll(Screen).ToArray(); }
        internal Pen Pen(vdColor c) { return new Pen(c.Resolve(LayerColor)); }
    }
}
