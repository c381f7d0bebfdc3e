// Stands in for the VectorDraw Professional 5 ActiveX wrapper (AxVDProLib5.AxVDPro, the CAD view VD1/VDPro):
// a Control holding one VDProLib5 document, which it paints fitted to its client area.
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using VDProLib5;

namespace AxVDProLib5
{
    public class AxVDPro : Control, ISupportInitialize
    {
        public AxVDPro()
        {
            BackColor = Color.White;
            DoubleBuffered = true;
            ResizeRedraw = true;
            CommandAction = new vdCommandAction(this);
        }

        // the state the designer saved for the ActiveX control; null when the form's resources do not have it
        public AxHost.State OcxState { get; set; }

        public vdDocument ActiveDocument { get; } = new vdDocument();
        public vdCommandAction CommandAction { get; }
        public vdUtility Utility { get; } = new vdUtility();

        public object CreateInstance(VdConstObjectType type)
        {
            return new vdmatrix();
        }

        public void BeginInit() { }
        public void EndInit() { }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            ActiveDocument.DrawExtents(e.Graphics, ClientRectangle);
        }
    }
}
