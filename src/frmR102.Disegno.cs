/*
 * Draws a beam summary in the VectorDraw control VD1 and saves it as an image at file_jpg. The
 * summary has the elevation, the cross-section, a load band, a straight shear diagram and a
 * parabolic bending-moment diagram. The two drawing methods share one sequence: clear the
 * document, build every entity inside a block named "blk", insert that block at the origin, zoom
 * to extents and save. If no file exists after saving, crea_bitmap renders the view to file_jpg
 * instead. salva_bmp writes the current drawing in another format and can open the result.
 */
using System;
using System.IO;
using System.Windows.Forms;
using AODL.Document.Content.Tables;
using AODL.Document.Styles;
using AODL.Document.TextDocuments;
using Microsoft.Office.Interop.Word;
using VDProLib5;

namespace briraDor {
  public partial class frmR102 : Form {

    /// <summary>
    /// Draws from the trave_ca fields L, h, b, q, V, Ma and Mm. Horizontal drawing units are L*100,
    /// which is also what the "cm" label shows. The fields stampa_img_colori and file_jpg control
    /// colour and output.
    /// </summary>
    void disegna_trave_ca() {
      vdRect r1; vdBlock blk; vdLine l1;
      vdInsert ins; vdText txt; vdPolyline pl;
      vdmatrix _mtx = (vdmatrix)VD1.CreateInstance(VdConstObjectType.VD_OBJ_MATRIX);
      vdDimension dim;
      
      string str = "";
      // Both the entities and the old "blk" block are removed first, because Blocks.Add below
      // reuses the same name on every redraw.
      VD1.ActiveDocument.Entities.EraseAll();
      blk = VD1.ActiveDocument.Blocks.FindName("blk");
      if (blk != null) blk.Erase();
      double[] P1; double[] P2; double[] P3;
      double[] P = new double[2]; double[] Q = new double[2]; double[] R = new double[2]; double[] S = new double[2];
      P1 = P;
      P2 = Q;
      P3 = R;
      double[] Ps = S;
      blk = VD1.ActiveDocument.Blocks.Add("blk", P);
      r1 = blk.AddRect(P, 100 * trave_ca.L, trave_ca.h);

      Q[0] = P[0] + trave_ca.L * 100 / 2 - 20;
      Q[1] = P[1] - 20;
      Ps = (double[]) VD1.Utility.geomPolar(P, -System.Math.PI / 2, 20);
      str = "L = " + System.Math.Round(trave_ca.L * 100, 0) + " cm";
      txt = blk.AddText(str, Q, 12);

      // The cross-section is drawn 30 units to the right of the beam's end, with b below it and h
      // beside it as labels.
      Q[0] = P[0] + trave_ca.L * 100 + 30;
      Q[1] = P[1];
      r1 = blk.AddRect(Q, trave_ca.b, trave_ca.h);
      r1.FillMode = VdConstFill.VD_FILL_TRANSPARENT;

      R[0] = Q[0] + trave_ca.b / 2 - 2;
      R[1] = Q[1] - 15;
      txt = blk.AddText(trave_ca.b.ToString(), R, 10);
      R[0] = R[0] + trave_ca.b / 2 + 5;
      R[1] = Q[1] + trave_ca.h / 2 - 5;
      txt = blk.AddText(trave_ca.h.ToString(), R, 10);

      double z;
      double qf;
      // qf scales forces and moments to drawing units so that the smallest of Ma, V and Mm maps to
      // one eighth of the drawn span. For example, with L=5, z=62.5; Ma=100, V=50 and Mm=80 give
      // 0.625, 1.25 and 0.78, so qf=1.25. A zero value divides to infinity, so the check below
      // replaces qf with a fixed 0.02.
      z = 100 * trave_ca.L/8;
      qf = System.Math.Max(z/ trave_ca.Ma, z / trave_ca.V);
      qf = System.Math.Max(qf, z / trave_ca.Mm);
      if (trave_ca.Ma == 0 || trave_ca.Mm == 0 || trave_ca.V == 0) qf = 0.02;

      Q[0] = P[0];
      // The load band starts 1.5h above the beam and is 1.5h tall. Its pen is switched to black
      // when stampa_img_colori is 0.
      Q[1] = P[1] + 1.5*trave_ca.h;
      double dl;
      dl = trave_ca.h * 3 / 2;
      r1 = blk.AddRect(Q, 100 * trave_ca.L, dl);
      r1.PenColor.StringValue = "(128,0,0)";
      if (stampa_img_colori == 0) r1.PenColor.StringValue = "(0,0,0)";
      r1.FillMode = VdConstFill.VD_FILL_HATCH_SOLID;

      Q[0] = trave_ca.L/10;
      Q[1] = Q[1] + dl + 10;
      str = "carico complessivo sulla trave: " + trave_ca.q;
      txt = blk.AddText(str, Q, 20);

      // P1 and P2 have aliased P and Q up to here. New arrays are needed because writing into P1
      // would move P, which is still the block insertion point at the end.
      P1 = new double[2]; P1[0] = P[0]; P1[1] = P[1] - trave_ca.h;
      P2 = new double[2]; P2[0] = P1[0] + trave_ca.L * 100; P2[1] = P1[1] - 2*trave_ca.V * qf;
      l1 = blk.AddLine(P1, P2);
      string aux = str;
      // The unit is taken from the second space-separated token of q, with "/m" removed. For
      // example, "10 kN/m" gives "kN". Without a space, aux keeps the whole load label text.
      if (trave_ca.q.Split(' ').Length > 1) {
        aux = trave_ca.q.Split(' ')[1];
      }
      aux = aux.Replace("/m", "");
      string um = aux;
      txt = blk.AddText("Vmax = " + System.Math.Round(trave_ca.V, 0).ToString() + " " + um, P1, 10);
      // The shear line falls 2V*qf across the span. Its axis is the horizontal at the midpoint
      // height, -h - V*qf, and the dashed verticals close the diagram from that axis to each end.
      Q[0] = P1[0];
      Q[1] = (P1[1] + P2[1]) / 2;
      l1 = blk.AddLine(P1, Q);
      l1.PenStyle = VdConstPen.VD_PEN_DASHED;
      l1.LineTypeScale = 10;
      Q[0] = P2[0];
      double tot_dist;
      tot_dist = (P1[1] - P2[1]);
      l1 = blk.AddLine(VD1.Utility.geomPolar(Q, System.Math.PI / 2, tot_dist / 2), P2);
      l1.PenStyle = VdConstPen.VD_PEN_DASHED;
      l1.LineTypeScale = 5;
      P1[1] = Q[1];
      l1 = blk.AddLine(Q, P1);
      l1.PenStyle = VdConstPen.VD_PEN_DASHED;
      l1.LineTypeScale = 10;
      P1[0] = P[0];
      // The moment baseline sits Mm*qf below the shear axis. Q starts at midspan on that line,
      // which is where the first polyline vertex goes.
      tot_dist = trave_ca.Mm * qf;
      P1[1] = P1[1] - tot_dist;
      Q[0] = P1[0] + trave_ca.L * 100 / 2;
      Q[1] = P1[1];


      int j; int nmax = 20;
      double d;

      d = trave_ca.L * 100/nmax;
      double[] P0 = new double[2]; P0[0] = Q[0]; P0[1] = Q[1];
      pl = blk.AddPolyLine(P0);
      double ql; double dist; double x;
      // ql = 2V/L is the uniform load that produces end shear V. With segno = -1, x =
      // ql*(j*d)^2/20000, which is ql*s^2/2 with s = j*d/100, so the parabola rises from the
      // midspan level.
      ql = 2 * trave_ca.V / trave_ca.L;
      x = trave_ca.Ma;
      int segno = -1;
      dist = trave_ca.L * 100 / nmax;
      for (j = 0; j < nmax / 2; j++) {
        d = dist;
        // Each step moves one d = 5L to the right, but the rise uses j. The first vertex therefore
        // stays on the baseline. With L=5 and V=50 (ql=20, d=25), j=9 gives 20*81*625/20000 =
        // 50.6, which is multiplied by qf.
        x = 0.0 * trave_ca.Ma - segno * ql * j * j * d * d / 20000;
        Q[0] = Q[0] + d;
        Q[1] = P1[1] + x * qf;
        pl.AppendVertex(Q);
      }
      l1 = blk.AddLine(VD1.Utility.geomPolar(Q, 0, 5), VD1.Utility.geomPolar(Q, 0, 20));
      l1.PenStyle = VdConstPen.VD_PEN_DASHED;
      str = "Ma = " + System.Math.Round(trave_ca.Ma, 0).ToString() + " " + um + "m";
      txt = blk.AddText(str, VD1.Utility.geomPolar(Q, 0, 25), 10);
      pl.Invalidate();
      // Reversing the vertex order makes the midspan start point the last vertex, so the next
      // loop's AppendVertex calls continue the left half from midspan.
      pl.Reverse();
      Q[0] = P1[0] + trave_ca.L * 100 / 2;
      Q[1] = P1[1];
      l1 = blk.AddLine(VD1.Utility.geomPolar(Q, 0, -10), VD1.Utility.geomPolar(Q, 0, 10));
      l1.PenStyle = VdConstPen.VD_PEN_DASHED;
      str = "Mm = " + System.Math.Round(trave_ca.Mm, 0).ToString() + " " + um + "m";
      txt = blk.AddText(str, VD1.Utility.geomPolar(VD1.Utility.geomPolar(Q, -System.Math.PI / 2, 15), 0, 25), 10);
      // This loop mirrors the right half, stepping leftward from midspan with the same ordinates
      // back to x = 0.
      for (j = 0; j < nmax / 2; j++) {
        d = dist;
        x = 0.0 * trave_ca.Ma - segno * ql * j * j * d * d / 20000;
        Q[0] = Q[0] - d;
        Q[1] = P1[1] + x * qf;
        pl.AppendVertex(Q);
      }
      ins = VD1.ActiveDocument.Entities.InsertBlock(P, blk.Name, 1, 1, 0);

      VD1.CommandAction.Zoom("E");
      if (File.Exists(file_jpg)) File.Delete(file_jpg);
      bool stop;
      // SaveAs reports failure with a message. Independently, when no file exists afterwards, the
      // view is rendered to file_jpg as a bitmap.
      stop = VD1.ActiveDocument.SaveAs(file_jpg, VdConstFileVer.VD_R13);
      if (stop == false) {
        MessageBox.Show("Impossibile salvare l'immagine");
      }
      if (!File.Exists(file_jpg)) {
        crea_bitmap(file_jpg);
      }
    }


    /// <summary>
    /// Follows the same drawing steps as disegna_trave_ca, but reads local copies of the beam
    /// values. The load band keeps its coloured pen, and the SaveAs result is not checked.
    /// </summary>
    void disegna_trave_legno_acciaio() {
      vdRect r1; vdBlock blk; vdLine l1;
      vdInsert ins; vdText txt; vdPolyline pl;
      vdmatrix _mtx = (vdmatrix)VD1.CreateInstance(VdConstObjectType.VD_OBJ_MATRIX);
      vdDimension dim;

      double b = 0; double h = 0; double L = 0; double Mm = 0; double Ma = 0; double V = 0;
      string um_carico = "";
      string str = "";
      VD1.ActiveDocument.Entities.EraseAll();
      blk = VD1.ActiveDocument.Blocks.FindName("blk");
      if (blk != null) blk.Erase();
      double[] P1; double[] P2; double[] P3;
      double[] P = new double[2]; double[] Q = new double[2]; double[] R = new double[2]; double[] S = new double[2];
      P1 = P;
      P2 = Q;
      P3 = R;
      double[] Ps = S;
      blk = VD1.ActiveDocument.Blocks.Add("blk", P);

      // Values are filled only for "trave_legno", with b and h divided by 10. For any other
      // tipo_elemento, all sizes and forces stay 0.
      if (tipo_elemento == "trave_legno") {
        b = trave_legno.b/10; h = trave_legno.h/10; L = trave_legno.L; Mm = trave_legno.Mm; Ma = trave_legno.Ma; V = trave_legno.V;
        um_carico = trave_legno.q;
      }

      r1 = blk.AddRect(P, 100 * L, h);

      Q[0] = P[0] + L * 100 / 2 - 20;
      Q[1] = P[1] - 20;
      Ps = (double[])VD1.Utility.geomPolar(P, -System.Math.PI / 2, 20);
      str = "L = " + System.Math.Round(L * 100, 0) + " cm";
      txt = blk.AddText(str, Q, 12);

      Q[0] = P[0] + L * 100 + 30;
      Q[1] = P[1];
      r1 = blk.AddRect(Q, b, h);
      r1.FillMode = VdConstFill.VD_FILL_TRANSPARENT;

      R[0] = Q[0] + b / 2 - 2;
      R[1] = Q[1] - 15;
      txt = blk.AddText(b.ToString(), R, 10);
      R[0] = R[0] + b / 2 + 5;
      R[1] = Q[1] + h / 2 - 5;
      txt = blk.AddText(h.ToString(), R, 10);

      double zz;
      zz = 100 * L / 8;
      double qf;
      // Ma does not enter this scale, and only Mm and V are tested for zero before the 0.02
      // fallback.
      qf = System.Math.Max(zz / Mm, zz / V);
      qf = System.Math.Max(qf, zz / Mm);
      if (Mm == 0 || V == 0) qf = 0.02;

      Q[0] = P[0]; 
      Q[1] = P[1] + 1.5 * h;      
      double dl;
      dl = h * 3 / 2; 
      r1 = blk.AddRect(Q, 100 * L, dl);
      r1.PenColor.StringValue = "(128,0,0)";
      r1.FillMode = VdConstFill.VD_FILL_HATCH_SOLID;

      Q[0] = L / 10;
      Q[1] = Q[1] + dl + 10;
      str = "carico complessivo sulla trave: " + um_carico;
      txt = blk.AddText(str, Q, 20);

      P1 = new double[2]; P1[0] = P[0]; P1[1] = P[1] - h;
      P2 = new double[2]; P2[0] = P1[0] + L * 100; P2[1] = P1[1] - 2 * V * qf;
      l1 = blk.AddLine(P1, P2);
      string aux = str;
      if (um_carico.Split(' ').Length > 1) {
        aux = um_carico.Split(' ')[1];
      }
      aux = aux.Replace("/m", "");
      string um = aux;
      txt = blk.AddText("Vmax = " + System.Math.Round(V, 0).ToString() + " " + um, P1, 10);
      Q[0] = P1[0];
      Q[1] = (P1[1] + P2[1]) / 2;
      l1 = blk.AddLine(P1, Q);
      l1.PenStyle = VdConstPen.VD_PEN_DASHED;
      l1.LineTypeScale = 10;
      Q[0] = P2[0];
      double tot_dist;
      tot_dist = (P1[1] - P2[1]);
      l1 = blk.AddLine(VD1.Utility.geomPolar(Q, System.Math.PI / 2, tot_dist / 2), P2);
      l1.PenStyle = VdConstPen.VD_PEN_DASHED;
      l1.LineTypeScale = 5;
      P1[1] = Q[1];
      l1 = blk.AddLine(Q, P1);
      l1.PenStyle = VdConstPen.VD_PEN_DASHED;
      l1.LineTypeScale = 10;
      P1[0] = P[0];
      tot_dist = Mm * qf;
      P1[1] = P1[1] - tot_dist;
      Q[0] = P1[0] + L * 100 / 2;
      Q[1] = P1[1];


      int j; int nmax = 20;
      double d;

      d = L * 100 / nmax;
      double[] P0 = new double[2]; P0[0] = Q[0]; P0[1] = Q[1];
      pl = blk.AddPolyLine(P0);
      double ql; double dist; double x;
      ql = 2 * V / L;
      x = Ma;
      int segno = -1;
      dist = L * 100 / nmax;
      for (j = 0; j < nmax / 2; j++) {
        d = dist;
        x = 0.0 * Ma - segno * ql * j * j * d * d / 20000;
        Q[0] = Q[0] + d;
        Q[1] = P1[1] + x * qf;
        pl.AppendVertex(Q);
      }
      l1 = blk.AddLine(VD1.Utility.geomPolar(Q, 0, 5), VD1.Utility.geomPolar(Q, 0, 20));
      l1.PenStyle = VdConstPen.VD_PEN_DASHED;
      str = "Ma = " + System.Math.Round(Ma, 0).ToString() + " " + um + "m";
      txt = blk.AddText(str, VD1.Utility.geomPolar(Q, 0, 25), 10);
      pl.Invalidate();
      pl.Reverse();
      Q[0] = P1[0] + L * 100 / 2;
      Q[1] = P1[1];
      l1 = blk.AddLine(VD1.Utility.geomPolar(Q, 0, -10), VD1.Utility.geomPolar(Q, 0, 10));
      l1.PenStyle = VdConstPen.VD_PEN_DASHED;
      str = "Mm = " + System.Math.Round(Mm, 0).ToString() + " " + um + "m";
      txt = blk.AddText(str, VD1.Utility.geomPolar(VD1.Utility.geomPolar(Q, -System.Math.PI / 2, 15), 0, 25), 10);
      for (j = 0; j < nmax / 2; j++) {
        d = dist;
        x = 0.0 * Ma - segno * ql * j * j * d * d / 20000;
        Q[0] = Q[0] - d;
        Q[1] = P1[1] + x * qf;
        pl.AppendVertex(Q);
      }
      ins = VD1.ActiveDocument.Entities.InsertBlock(P, blk.Name, 1, 1, 0);

      VD1.CommandAction.Zoom("E");
      if (File.Exists(file_jpg)) File.Delete(file_jpg);
      // Whether crea_bitmap runs depends only on the file existing after this call.
      VD1.ActiveDocument.SaveAs(file_jpg, VdConstFileVer.VD_R13C1);
      if (!File.Exists(file_jpg)) {
        crea_bitmap(file_jpg);
      }
    }


    /// <summary>
    /// Renders the current document extents into a bitmap about 650 pixels wide and exports it to
    /// nome. The height is capped at 950 pixels, with the width reduced in proportion.
    /// </summary>
    void crea_bitmap(string nome) {
      double[] P1; double[] P2; 
      double[] P = new double[2]; double[] Q = new double[2]; 
      P1 = P;
      P2 = Q;
      P2[0] = VD1.Width;
      P2[1] = VD1.Height;
      double F;
      F = 10;
      double wi = 650;
      double hi;
      object z;
      double[] z1;
      // The extents array is read as two corners, (z1[0], z1[1]) and (z1[2], z1[3]), each pushed
      // out by a margin of F = 10. This replaces the control size written into P2 above.
      z = VD1.ActiveDocument.GetBoundExtends();
      z1 = (double[])z;
      P1[0] = z1[0] - F;
      P1[1] = z1[1] - F;
      P2[0] = z1[2] + F;
      P2[1] = z1[3] + F;

      // hi is first the height-to-width ratio of the extents. For example, extents 400 wide and
      // 800 tall give 2, so hi = 1300 and fac = 950/1300, which makes the bitmap 475 by 950. A
      // zero width keeps the ratio at 1.
      hi = 1;
      if (P1[0] != P2[0])
        hi = (P1[1] - P2[1]) / (P1[0] - P2[0]);
      hi = System.Math.Floor(hi * wi);
      double fac = 1;
      if (hi > (950))
        fac = (950) / hi;
      hi = System.Math.Floor(hi * fac);
      wi = System.Math.Floor(wi * fac);

      // Every layer pen is set to black in the document itself, so the change stays after the
      // export.
      if (stampa_img_colori == 0) {
        foreach (vdLayer c1 in VD1.ActiveDocument.Layers) {
          c1.PenColor.StringValue = "(0,0,0)";
        }
      }


      bool ok;
      // The floored doubles are converted to int through their text, which parses because Floor
      // leaves no fraction.
      ok = VD1.Utility.ExportPictureToFile(VD1.ActiveDocument.RenderToBitmap(int.Parse(wi.ToString()), int.Parse(hi.ToString()), P1, P2), nome);
      if (ok == false) {
        MessageBox.Show("Impossibile esportare il file immagine");
      }
    }

    /// <summary>
    /// Saves the drawing as nome with the R14 version for "dwg" and "dxf". For "bmp" or an empty
    /// mode, it saves with ".dwg" swapped to ".bmp", after blackening layers when bw is true. It
    /// returns the path written.
    /// </summary>
    string salva_bmp(string nome, bool ask, string mode, bool show, bool bw) {
      string rfile = nome;
      if (mode == "dwg") {
        VD1.ActiveDocument.SaveAs(rfile, VdConstFileVer.VD_R14);
      }
      if (mode == "dxf") {
        VD1.ActiveDocument.SaveAs(rfile, VdConstFileVer.VD_R14);
      }

      if (mode == "bmp" || mode == "") {

        if (bw) {
          foreach (vdLayer c1 in VD1.ActiveDocument.Layers) {
            c1.PenColor.StringValue = "(0,0,0)";
          }
        }

        rfile = rfile.Replace(".dwg", ".bmp");
        VD1.ActiveDocument.SaveAs(rfile, VdConstFileVer.VD_R13C1);
      }
      // Process.Start opens the file with its associated program. Any failure is shown in a
      // message rather than thrown.
      if (show) {
        try {
          System.Diagnostics.Process.Start(rfile);
        } catch (Exception ex) {
          MessageBox.Show("Impossibile aprire il file \n" + rfile + "\n\n" + ex.Message);
        }
      }
      return rfile;
    }


    private void button1_Click(object sender, EventArgs e) {
      cerca_elemento();
    } 


	}

  
}
