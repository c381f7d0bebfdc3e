/*
 * Turns XML markup into RTF content through DW.RtfWriter: tables from `<tabella>` elements, text
 * paragraphs from `<testo>`, heading and body paragraph styles, and lookups of external files.
 * stampa_rtf_tabella reads the page size and margins, and it writes the usable body width back
 * into the settings object as Wimg, which Tcolw uses when no width is passed. It pads the caller's
 * XML rows to a common column count and works out column widths. It then builds the table in the
 * body, header or footer, fills each cell with formatting passed down from table to row to cell,
 * and merges cells in a second pass over the same rows. The static helpers fill tables and style
 * paragraphs without any shared state, while stampa_rtf_insert_testo_old and
 * stampa_rtf_insert_file read project-wide settings through Progetto.
 */
namespace briraDor
{
    using System;
    using System.Drawing;
    using System.IO;
    using System.Linq;
    using System.Runtime.CompilerServices;
    using System.Windows.Forms;
    using System.Xml;
    using DW.RtfWriter;
    using AODL.Document.Content.Tables;
    using Ionic.Zip;
    using Microsoft.Office.Interop.Word;
    using BorderStyle = DW.RtfWriter.BorderStyle;

    public partial class frmMain : System.Windows.Forms.Form
    {
        /// <summary>
        /// Shared settings read by stampa_rtf_tabella for the default font size, cell padding and
        /// image rescaling; the same object also receives the body width written into Wimg.
        /// </summary>
        public static clStampaSetting StampaSetting_Gen = new clStampaSetting(); // stampa_setting da usare


        /// <summary>
        /// Builds one RTF table from a `&lt;tabella&gt;` node and adds it to the document body,
        /// header or footer according to header ("header", "footer", anything else means body).
        /// Because padding cells are appended to the node's rows, the caller's XmlNode is changed
        /// in place.
        /// </summary>
        private void stampa_rtf_tabella(ref DW.RtfWriter.RtfDocument Doc, System.Xml.XmlNode xTabella, DW.RtfWriter.FontDescriptor font, string header)
        {
            //<tabella cols="3" header="1"  cellpadding="3" border="2|3" colsw="10|10" align="c" size="8" font="courier" newpage="1">
            //  <tr header="1" align="c">
            //	  <td font="bold">SCHEDA RIASSUNTIVA</td>
            //	  <td font="bold italic">SCHEDA RIASSUNTIVA</td>
            //	  <td font="underline">SCHEDA RIASSUNTIVA</td>
            //  </tr>
            //	<tr header="1" align="c">   <td>SCHEDA RIASSUNTIVA</td>  
            //			                      <td>SCHEDA RIASSUNTIVA</td>  
            //			                      <td>SCHEDA RIASSUNTIVA</td>  
            //  </tr>
            //</tabella>
            int[] colsWMM; string[] arrStr;
            DW.RtfWriter.Align pos = Align.Left;
            // r starts as the points-per-pixel factor but is set to 1 for every cell before any
            // image is scaled.
            double r = StampaSetting_Gen.r_punti_pixel;
            int tBord0 = 0; int tBord1 = 0;
            int i, posaxt, capM, col, row; int n0 = 0;
            string str = ""; string str2; string pn;
            string[] arrs;
            string txt = "";
            string[] bordersTab = new string[] { "", "BTLF", "", "" };  // i-body, o-outer, lineW=0, col=2;
            float col0w = 0; float col0minW;
            int tw = 0; int tsize = 0; int wpf;
            int colw = 0; int nCol = 0; int tfSize;
            int nCellColaggi = 0;
            int tRows = 1; int tCols = 1;
            XmlNodeList nl;
            XmlNode fontAttr;
            int Parr0 = 0; int Parr1 = 0, nPag, PW, PH, TM, TR, TL, TB, TBody;
            clStampaSetting oSetting = StampaSetting_Gen;
            // Guards the null case so the page and margin reads below always have an object, even
            // though later reads go through StampaSetting_Gen directly.
            if (oSetting == null) oSetting = new clStampaSetting();
            nPag = oSetting.page_W;
            PW = oSetting.page_W; TL = oSetting.Margini_L;
            PH = oSetting.page_H; TR = oSetting.Margini_R;
            TM = oSetting.Margini_T; TB = oSetting.Margini_B;
            // Body width is the page width minus the left and right margins, for example 210 - 20
            // - 20 = 170; it drives every default column width below.
            TBody = PW - TL - TR;
            // Stores the body width on the shared settings, so Tcolw falls back to it when called
            // with wpf below 1.
            oSetting.Wimg = TBody;
            Parr0 = 0; Parr1 = 0;
            tsize = StampaSetting_Gen.size.p;
            // A table-level size attribute replaces the global default point size; rows and cells
            // can override it again further down.
            if (xTabella.Attributes.GetNamedItem("size") != null) tsize = clFunctionGen.func_converti_string_to_int(xTabella.Attributes.GetNamedItem("size").Value);
            if (xTabella.Attributes.GetNamedItem("font") != null) { str = xTabella.Attributes.GetNamedItem("font").Value; }
            Align align = Align.Left;
            // Only the first letter is checked, so "center" and "c" both give Center; an unknown
            // letter leaves Left. This value becomes the default for rows and the alignment of
            // every image.
            if (xTabella.Attributes.GetNamedItem("align") != null)
            {
                str = xTabella.Attributes.GetNamedItem("align").Value; // "l"; "c"; "r"; or "j"
                if (str.StartsWith("l")) align = Align.Left;
                if (str.StartsWith("c")) align = Align.Center;
                if (str.StartsWith("r")) align = Align.Right;
                if (str.StartsWith("j")) align = Align.FullyJustify;
                if (str.StartsWith("d")) align = Align.Distributed;
            }
            pos = align;
            tRows = 0;
            if (xTabella.Attributes.GetNamedItem("rows") != null) tRows = clFunctionGen.func_converti_string_to_int(xTabella.Attributes.GetNamedItem("rows").Value);
            if (tRows == 0) tRows = xTabella.SelectNodes("tr").Count;
            // The row count used to build the table is always the number of tr children, whatever
            // the rows attribute says.
            tRows = xTabella.SelectNodes("tr").Count;
            tCols = 0;
            // The cols attribute acts only as a minimum: the widest row raises it, so cols="3"
            // with one five-cell row gives tCols = 5.
            if (xTabella.Attributes.GetNamedItem("cols") != null) tCols = clFunctionGen.func_converti_string_to_int(xTabella.Attributes.GetNamedItem("cols").Value);

            // aggiungi cellule per raggiungere colonne
            foreach (XmlNode nr in xTabella.SelectNodes("tr")) 
            {
                if (nr.SelectNodes("td").Count > tCols) tCols = nr.SelectNodes("td").Count;
            }
            foreach (System.Xml.XmlNode nr in xTabella.SelectNodes("tr"))
            {
                // ChildNodes counts every child node, not only td elements, and short rows are
                // topped up with empty td elements so each row has tCols cells. For example, with
                // tCols = 3 a row holding one td gets "<td/><td/>" appended.
                if (nr.ChildNodes.Count < tCols)
                {
                    str = "";
                    for (i = nr.ChildNodes.Count; i < tCols; i++) { str += "<td/>"; }
                    nr.InnerXml += str;
                }
            }
            // The default width is the even share of the body, capped at 50: 170 / 3 = 56.67
            // rounds to 57, which the cap reduces to 50.
            colw = (int)Math.Min(50, Math.Round((double)TBody / tCols, 0));  //massima larghezza colonna pari a 50
            str = "";
            if (xTabella.Attributes.GetNamedItem("colw") != null) //larghezza stabilita colonne
            {
                str = xTabella.Attributes.GetNamedItem("colw").Value;
                // If the colw value cannot be converted and the call throws, the computed default
                // above is kept.
                try
                {
                    colw = clFunctionGen.func_converti_string_to_int(str);
                }
                catch { }
            }
            // Holds one width per column, either from colsw or from an even split of the body.
            colsWMM = new int[tCols];  //contiene larghezza colonne in valori relativi
            tw = 0; // larghezza colonne impostate

            if (xTabella.Attributes.GetNamedItem("colsw") != null)
            {
                str = xTabella.Attributes.GetNamedItem("colsw").Value;
                arrStr = str.Split('|');
                // Only the first min(tCols, entries) values are read; each slot is preset to colw
                // so a value that fails to convert keeps colw and is not added to tw.
                for (i = 0; i < Math.Min(tCols, arrStr.Length); i++)
                {
                    colsWMM[i] = colw;
                    try
                    {
                        colsWMM[i] = clFunctionGen.func_converti_string_to_int(arrStr[i]);
                        tw += colsWMM[i];
                    }
                    catch { }
                }
                // The columns that colsw does not cover share what is left of the body width. For
                // example, colsw="30|40" with 4 columns and a 170 body gives tw = 70 and capM =
                // (170 - 70) / 2 = 50 for columns 2 and 3. If there are more entries than columns,
                // posaxt is negative and nothing is shared out.
                posaxt = tCols - arrStr.Length; capM = 0;
                if (posaxt > 0) capM = (oSetting.page_W - oSetting.Margini_L - oSetting.Margini_R - tw) / posaxt;
                // A remaining width of zero or less leaves those columns at 0.
                for (i = arrStr.Length; i < tCols; i++) { if (capM > 0) colsWMM[i] = capM; }
            }
            else // larghezza colonne non impostate     // calcolo in rapporto alla larghezza pagina
            {
                // TBody / tCols is integer division done before the conversion to double, so 170 /
                // 3 gives 56 rather than 56.67.
                double pWc = TBody / tCols;
                for (i = 0; i < tCols; i++) { colsWMM[i] = (int)Math.Round(pWc, 0); }
            }

            DW.RtfWriter.RtfTable tab;
            if (header == "header") tab = Doc.Header.addTable(tRows, tCols, 800.0f);
            else if (header == "footer") tab = Doc.Footer.addTable(tRows, tCols, 800.0f);
            else tab = Doc.addTable(tRows, tCols);
            // Passes the computed row and column counts, font, size, default width, per-column
            // widths and alignment to the table setup step.
            stampa_rtf_impostatabella(ref tab, ref Doc, tRows, tCols, font, tsize, colw, colsWMM, align);
            if (xTabella.Attributes.GetNamedItem("newpage") != null)
            {
                if (xTabella.Attributes.GetNamedItem("newpage").Value == "1")
                {
                    tab.StartNewPage = true;
                }
            }
            if (xTabella.Attributes.GetNamedItem("border") != null)
            {
                // The first part sets the outer border and the optional second part sets the inner
                // grid: 0 none, 1 single, 2 double, -1 a broken line. Any other value leaves the
                // table's current border.
                str = xTabella.Attributes.GetNamedItem("border").Value;    //"0" or "1"; "0|1"; "1|2"; "0|0"
                arrStr = str.Split('|');
                if (arrStr[0] == "0") tab.setOuterBorder(BorderStyle.None, 0.0f);
                if (arrStr[0] == "1") tab.setOuterBorder(BorderStyle.Single, 1.0f);
                if (arrStr[0] == "2") tab.setOuterBorder(BorderStyle.Double, 1.0f);
                if (arrStr[0] == "-1") tab.setOuterBorder(BorderStyle.Dashed, 1.0f);
                if (arrStr[0] == "-1") tab.setOuterBorder(BorderStyle.Dotted, 1.0f);
                if (arrStr.Length > 1)
                {
                    if (arrStr[1] == "0") tab.setInnerBorder(BorderStyle.None, 0.0f);
                    if (arrStr[1] == "1") tab.setInnerBorder(BorderStyle.Single, 1.0f);
                    if (arrStr[1] == "2") tab.setInnerBorder(BorderStyle.Double, 1.0f);
                    if (arrStr[1] == "-1") tab.setInnerBorder(BorderStyle.Dashed, 1.0f);
                    if (arrStr[1] == "-1") tab.setInnerBorder(BorderStyle.Dotted, 1.0f);
                }
            }
            if (xTabella.Attributes.GetNamedItem("cellpadding") != null)
            {
                str = xTabella.Attributes.GetNamedItem("cellpadding").Value;
                // The global padding is the fallback only when a cellpadding attribute exists but
                // cannot be converted; without the attribute, padding is not touched.
                int cpaddings = StampaSetting_Gen.cell_paddings;
                try
                {
                    cpaddings = clFunctionGen.func_converti_string_to_int(str);
                }
                catch
                { }
                tab.CellPadding = cpaddings;
            }

            row = 0;
            int sizetxt = tsize;
            int current_row_size = tsize;
            str = ""; str2 = ""; pn = "";

            // First pass over rows: fills text, images and nested tables and sets formatting.
            // Merging is left to a second pass so that every cell exists and is filled first.
            foreach (System.Xml.XmlNode nr in xTabella.SelectNodes("tr"))
            {
                str = ""; txt = "";
                col = 0;
                // Row alignment starts from the table alignment and is replaced only by a
                // recognised first letter of the row's align attribute.
                pos = align;
                if (nr.Attributes.GetNamedItem("align") != null)
                {
                    str = nr.Attributes.GetNamedItem("align").Value.ToLower();
                    if (str.StartsWith("c")) pos = Align.Center;
                    if (str.StartsWith("d")) pos = Align.Distributed;
                    if (str.StartsWith("j")) pos = Align.FullyJustify;
                    if (str.StartsWith("l")) pos = Align.Left;
                    if (str.StartsWith("r")) pos = Align.Right;
                }
                int rowBold, rowUnderline, rowItalic;
                rowBold = 0; rowUnderline = 0; rowItalic = 0;
                // Row font flags are found by substring, so "bold italic" turns on both; cells
                // start from these flags and can only add styles, never remove them.
                if (nr.Attributes.GetNamedItem("font") != null)
                {
                    str = nr.Attributes.GetNamedItem("font").Value.ToLower(); //"b|u|i"
                    if (str.Contains("bold")) rowBold = 1;
                    if (str.Contains("italic")) rowItalic = 1;
                    if (str.Contains("underline")) rowUnderline = 1;
                }
                int cellUnderline = rowUnderline, cellBold = rowBold, cellItalic = rowItalic;
                current_row_size = tsize;
                // A row size replaces the table size for its cells unless a cell has its own size.
                if (nr.Attributes.GetNamedItem("size") != null)
                {
                    str = nr.Attributes.GetNamedItem("size").Value.ToLower();
                    current_row_size = clFunctionGen.func_converti_string_to_int(str);
                }

                foreach (System.Xml.XmlNode nd in nr.SelectNodes("td"))
                {
                    // Flags are reset to the row values for each cell, so a bold cell does not
                    // carry over to the next one in the row.
                    cellUnderline = rowUnderline; cellBold = rowBold; cellItalic = rowItalic;
                    tab.cell(row, col).DefaultCharFormat.Font = font;
                    fontAttr = nd.Attributes.GetNamedItem("font");
                    if (fontAttr != null)
                    {
                        if (fontAttr.Value.Contains("bold")) cellBold = 1;
                        if (fontAttr.Value.Contains("italic")) cellItalic = 1;
                        if (fontAttr.Value.Contains("underline")) cellUnderline = 1;
                    }
                    // Any exception while setting the alignment or styles is swallowed, and the
                    // cell is still filled below.
                    try
                    {
                        tab.cell(row, col).Alignment = pos;
                        if (cellBold == 1) tab.cell(row, col).DefaultCharFormat.FontStyle.addStyle(FontStyleFlag.Bold);
                        if (cellItalic == 1) tab.cell(row, col).DefaultCharFormat.FontStyle.addStyle(FontStyleFlag.Italic);
                        if (cellUnderline == 1) tab.cell(row, col).DefaultCharFormat.FontStyle.addStyle(FontStyleFlag.Underline);
                    }
                    catch { }

                    r = 1;

                    // The image file is added with the JPEG file type only when the path exists; a
                    // missing file is skipped silently.
                    if (nd.Attributes.GetNamedItem("img") != null)
                    {
                        pn = nd.Attributes.GetNamedItem("img").Value;
                        if (System.IO.File.Exists(pn))
                        {
                            DW.RtfWriter.RtfImage img = tab.cell(row, col).addImage(pn, DW.RtfWriter.ImageFileType.Jpeg);
                            double Wcell = tab.cell(row, col).Width;
                            double Wfoto = img.Width;
                            // Scales the image down to the cell width but never up: a 400-wide
                            // image in a 100-wide cell gives 0.25, while an 80-wide image gives
                            // 1.25 and is capped to 1.
                            double scl2 = Wcell / Wfoto;
                            scl2 = Math.Min(1.0, scl2);
                            scl2 *= r;
                            // The global image scale is applied on top only when resize_ifbigger
                            // is 0, resize_images is set and images_scala is positive; for
                            // example, 0.25 × 0.8 = 0.2.
                            if (StampaSetting_Gen.resize_ifbigger == 0 && StampaSetting_Gen.resize_images && StampaSetting_Gen.images_scala > 0) scl2 *= StampaSetting_Gen.images_scala;
                            // Width and height use the same factor and are floored, which keeps
                            // the aspect ratio to within a pixel.
                            img.Width = float.Parse(Math.Floor(img.Width * scl2).ToString());
                            img.Heigth = (float)Math.Floor(img.Heigth * scl2);
                            img.StartNewPage = false;
                            img.Alignment = align;
                        }
                    }
                    // Joins the text of every child except nested tabella elements, so that text
                    // from a nested table is not repeated in the outer cell's paragraph.
                    txt = string.Concat(nd.ChildNodes.Cast<XmlNode>().Where(c => c.Name != "tabella").Select(c => c.InnerText));
                    if (txt.Length > 0) 
                    {
                        try
                        {
                            // If the text cannot be added, a message shows the failing text and
                            // the error, and the table carries on with the next step.
                            tab.cell(row, col).addParagraph().Text = txt;
                        }
                        catch (System.Exception ex) { MessageBox.Show("testo non stampabile:\n" + txt + "\n\n" + ex.Message); }

                    }
                    if (nd.SelectNodes("tabella").Count > 0)
                    {
                        foreach (System.Xml.XmlNode nd_tab in nd.SelectNodes("tabella"))
                        {
                            // Each nested tabella gets its own 1x1 table inside this cell, which
                            // the inner routine then fills from the nested node.
                            DW.RtfWriter.RtfTable tab_inner = tab.cell(row, col).addTable(1, 1, 100.0f);
                            stampa_rtf_tabella_Inner(ref tab_inner, ref Doc, nd_tab, font);
                        }
                    }
                    // Size precedence is cell, then row, then table; for example, a cell size of
                    // 10 wins over a row size of 12.
                    if (nd.Attributes.GetNamedItem("size") != null)
                        tfSize = clFunctionGen.func_converti_string_to_int(nd.Attributes.GetNamedItem("size").Value);
                    else tfSize = current_row_size;
                    tab.cell(row, col).DefaultCharFormat.FontSize = (float)tfSize;
                    fontAttr = nd.Attributes.GetNamedItem("font");

                    if (nd.Attributes.GetNamedItem("align") != null)
                    {
                        str = nd.Attributes.GetNamedItem("align").Value; // "l"; "c"; "r"; or "j"

                        bordersTab[0] = "";
                        if (str.ToLower().StartsWith("c")) tab.cell(row, col).Alignment = Align.Center;
                        if (str.ToLower().StartsWith("l")) tab.cell(row, col).Alignment = Align.Left;
                        if (str.ToLower().StartsWith("r")) tab.cell(row, col).Alignment = Align.Right;
                        if (str.ToLower().StartsWith("j")) tab.cell(row, col).Alignment = Align.FullyJustify;
                    }
                    else
                    {
                        tab.cell(row, col).Alignment = pos;
                    }
                    col += 1;
                }
                col = 1; nCellColaggi = 0;
                row += 1;
            }
            //<td merge="3|1">   <-- (n cols | n rows)
            row = 0; col = 0; nCellColaggi = 0;
            int merge0 = 0, merge1 = 0;
            // Second pass: applies merge="cols|rows" spans. The col index counts td elements,
            // which works because padding gave every row tCols cells.
            foreach (System.Xml.XmlNode nr in xTabella.SelectNodes("tr"))
            {
                str = "";
                col = 0;
                nCellColaggi = 0;
                merge0 = 0;
                foreach (System.Xml.XmlNode nd in nr.SelectNodes("td"))
                {
                    if (nd.Attributes.GetNamedItem("merge") != null)
                    {
                        str = nd.Attributes.GetNamedItem("merge").Value; //"3|1"   --> cols=3; rows=1 
                        arrs = str.Split('|');
                        merge1 = 1;
                        merge0 = 1;
                        try
                        {
                            merge0 = clFunctionGen.func_converti_string_to_int(arrs[0]);
                            // A column count of 0 means "to the end of the row"; for example, with
                            // 4 columns, col = 1 and "0|2", merge0 becomes 3.
                            if (merge0 == 0) merge0 = tCols - col;
                            // A value with no "|" part ends in the catch when arrs[1] is read, so
                            // merge1 keeps its default of 1.
                            if (arrs.Length > 0)
                            {
                                merge1 = clFunctionGen.func_converti_string_to_int(arrs[1]);
                            }
                        }
                        catch { }
                        // Spans are clamped to the columns and rows that remain from this cell,
                        // and a 1x1 span is not merged at all.
                        if (merge0 > 1 || merge1 > 1)
                        {
                            merge0 = Math.Min(tCols - col, merge0);
                            merge1 = Math.Min(tRows - row, merge1);
                            tab.merge(row, col, merge1, merge0);  //  (row, col, n rows, n cols)
                        }
                    }
                    col += 1;
                }
                row += 1;
            }
        }
        /// <summary>
        /// Adds one text paragraph from a `&lt;testo&gt;` node; stampa="0" returns before any
        /// paragraph is added.
        /// </summary>
        public void stampa_rtf_insert_testo_old(System.Xml.XmlNode xTesto, ref DW.RtfWriter.RtfDocument doc)
        {
            //<testo newpage='1' font="bold" size="12">questo è il testo del documento</testo>
            if (xTesto.Attributes.GetNamedItem("stampa") != null) { if (xTesto.Attributes.GetNamedItem("stampa").Value == "0") return; }
            string str = "";
            string[] bordersTab = new string[] { "", "BTLF", "", "" };  // i-body, o-outer, lineW,col
            int from;
            DW.RtfWriter.RtfParagraph par = doc.addParagraph();
            // Takes the settings whose relazione is "RTI", or default settings if none match, and
            // writes their body width into Wimg.
            clStampaSetting oSetting = Progetto.StampaSettings.Find(delegate (clStampaSetting s) { return s.relazione == "RTI"; });
            if (oSetting == null) oSetting = new clStampaSetting();
            int nPag = oSetting.page_W;
            int PW = oSetting.page_W; int TL = oSetting.Margini_L;
            int PH = oSetting.page_H; int TR = oSetting.Margini_R;
            int TM = oSetting.Margini_T; int TB = oSetting.Margini_B;
            int TBody = PW - TL - TR;
            oSetting.Wimg = TBody;
            string page_num = "";
            if (xTesto.Attributes != null)
            {

                if (xTesto.Attributes.GetNamedItem("newpage") != null)
                {
                    if (xTesto.Attributes.GetNamedItem("newpage").Value == "1")
                    {
                        par.StartNewPage = true;
                    }
                }
            }

            str = xTesto.InnerText;
            par.Text = str;
            par.LineSpacing = 12.0f;
            par.FirstLineIndent = 10.0f;
            // The size is read with int.Parse, so a non-numeric value throws out of this method.
            if (xTesto.Attributes.GetNamedItem("size") != null) par.DefaultCharFormat.FontSize = int.Parse(xTesto.Attributes.GetNamedItem("size").Value);
            page_num = "";
            // page_num is reused as scratch space: first for the font string, where only the
            // "bold" and "underline" substrings are checked, then for the alignment letter.
            if (xTesto.Attributes.GetNamedItem("font") != null) page_num = xTesto.Attributes.GetNamedItem("font").Value;
            if (page_num.Contains("bold")) par.DefaultCharFormat.FontStyle.addStyle(DW.RtfWriter.FontStyleFlag.Bold);
            if (page_num.Contains("underline")) par.DefaultCharFormat.FontStyle.addStyle(DW.RtfWriter.FontStyleFlag.Underline);
            page_num = "";
            // The alignment is matched on its first letter, ignoring case; a missing or unknown
            // value leaves the paragraph's alignment unchanged.
            if (xTesto.Attributes.GetNamedItem("align") != null) page_num = xTesto.Attributes.GetNamedItem("align").Value; // "l"; "c"; "r"; or "j"
            if (page_num.ToLower().StartsWith("r")) par.Alignment = DW.RtfWriter.Align.Right;
            if (page_num.ToLower().StartsWith("l")) par.Alignment = DW.RtfWriter.Align.Left;
            if (page_num.ToLower().StartsWith("c")) par.Alignment = DW.RtfWriter.Align.Center;
            if (page_num.ToLower().StartsWith("j")) par.Alignment = DW.RtfWriter.Align.FullyJustify;
        }
        /// <summary>
        /// Works out one column width from an available width wpf, or from stampa.Wimg when wpf is
        /// below 1, minus a first column col0w. When col0w is below 1, one extra share is reserved.
        /// For example, wpf = 170, col0w = 0 and ncol = 4 give 170 / 5 = 34. The result is raised
        /// to minColW and lowered to maxColw only when those limits are positive.
        /// </summary>
        public static int Tcolw(int col0w, int ncol, int minColW, int maxColw, int wpf, clStampaSetting stampa)
        {
            int pWc;
            int TBody;
            double colw;
            if (wpf < 1) wpf = stampa.Wimg;
            TBody = wpf - col0w;
            pWc = ncol;
            if (col0w < 1) pWc++;
            // TBody / pWc is integer division, so the remainder is dropped before the value
            // reaches colw.
            colw = TBody / pWc;
            pWc = int.Parse(Math.Floor(colw).ToString());
            if (pWc < minColW && minColW > 0) pWc = minColW;
            if (pWc > maxColw && maxColw > 0) pWc = maxColw;
            return pWc;
        }
        /// <summary>
        /// Writes the "|"-separated values of str into consecutive cells: across a row from col_in
        /// when horiz is true, otherwise down a column from row_in. Extra values beyond the table
        /// edge are dropped.
        /// </summary>
        public static void stampa_rtf_insertdatitabella(string str, DW.RtfWriter.RtfTable tab, int row_in, int col_in, bool horiz, FontDescriptor font, int size, Align pos, string[] stile)
        {
            int i; int ni;
            string[] arrs = str.Split('|');
            int arrn = arrs.GetLength(0);
            string test = "";
            if (horiz)
            {
                for (i = col_in; i < Math.Min(col_in + arrn, tab.ColCount); i++)
                {
                    test = arrs[i - col_in];
                    // Inline "<b>" and "<i>" markers turn the whole cell bold or italic and are
                    // removed from the text.
                    if (test.Contains("<b>"))
                    {
                        tab.cell(row_in, i).DefaultCharFormat.FontStyle.addStyle(FontStyleFlag.Bold);
                        test = test.Replace("<b>", "");
                    }; if (test.Contains("<i>"))
                    {
                        tab.cell(row_in, i).DefaultCharFormat.FontStyle.addStyle(FontStyleFlag.Italic);
                        test = test.Replace("<i>", "");
                    }
                    // Empty or single-space values add no paragraph, but the cell still gets its
                    // font, size, alignment and borders.
                    if (test != "" && test != " ") tab.cell(row_in, i).addParagraph().Text = test;
                    tab.cell(row_in, i).DefaultCharFormat.Font = font;
                    tab.cell(row_in, i).DefaultCharFormat.FontSize = (float)size;
                    tab.cell(row_in, i).Alignment = pos;
                    // A side gets a single border only when its letter is missing from stile[1].
                    // With the usual "BTLF" value, only the right side gets one.
                    if (!stile[1].Contains("B")) tab.cell(row_in, i).Borders[Direction.Bottom].Style = BorderStyle.Single;
                    if (!stile[1].Contains("L")) tab.cell(row_in, i).Borders[Direction.Left].Style = BorderStyle.Single;
                    if (!stile[1].Contains("R")) tab.cell(row_in, i).Borders[Direction.Right].Style = BorderStyle.Single;
                    if (!stile[1].Contains("T")) tab.cell(row_in, i).Borders[Direction.Top].Style = BorderStyle.Single;
                    // Lower-case letters in stile[0] make every cell in the run bold ("b") or
                    // italic ("i").
                    if (stile[0].Contains("b")) tab.cell(row_in, i).DefaultCharFormat.FontStyle.addStyle(FontStyleFlag.Bold);
                    if (stile[0].Contains("i")) tab.cell(row_in, i).DefaultCharFormat.FontStyle.addStyle(FontStyleFlag.Italic);
                };
            }
            else
            {
                // The vertical fill applies no markers or stile values; each cell gets a dashed
                // bottom border and no other borders.
                for (i = row_in; i < Math.Min(row_in + arrn, tab.RowCount); i++)
                {
                    tab.cell(i, col_in).addParagraph().Text = arrs[i - row_in];
                    tab.cell(i, col_in).DefaultCharFormat.Font = font;
                    tab.cell(i, col_in).DefaultCharFormat.FontSize = (float)size;
                    tab.cell(i, col_in).Alignment = pos;
                    tab.cell(i, col_in).Borders[Direction.Bottom].Style = BorderStyle.Dashed;
                    tab.cell(i, col_in).Borders[Direction.Left].Style = BorderStyle.None;
                    tab.cell(i, col_in).Borders[Direction.Right].Style = BorderStyle.None;
                    tab.cell(i, col_in).Borders[Direction.Top].Style = BorderStyle.None;
                }
            }
        }
        /// <summary>
        /// Sets the level-one heading style: 14 pt bold Arial, left aligned, with a 15 first-line
        /// indent and a line spacing of 30. Each call builds a new A4 portrait Italian RtfDocument
        /// and takes the Arial descriptor from it.
        /// </summary>
        public static void stampa_rtf_par_H1(DW.RtfWriter.RtfParagraph par)
        {
            DW.RtfWriter.RtfDocument MyDoc = new DW.RtfWriter.RtfDocument(DW.RtfWriter.PaperSize.A4, DW.RtfWriter.PaperOrientation.Portrait, DW.RtfWriter.Lcid.Italian);
            DW.RtfWriter.FontDescriptor myFontTimes = MyDoc.createFont("Times New Roman");
            DW.RtfWriter.FontDescriptor myFontArial = MyDoc.createFont("Arial");
            DW.RtfWriter.FontDescriptor myFontCourier = MyDoc.createFont("Courier New");
            DW.RtfWriter.FontDescriptor f_temp; DW.RtfWriter.Align position;
            DW.RtfWriter.ColorDescriptor myColorRed = MyDoc.createColor(new DW.RtfWriter.Color("ff0000"));
            DW.RtfWriter.ColorDescriptor myColorBlue = MyDoc.createColor(new DW.RtfWriter.Color((byte)0, (byte)0, (byte)255));
            DW.RtfWriter.ColorDescriptor myColorBlack = MyDoc.createColor(new DW.RtfWriter.Color((byte)0, (byte)0, (byte)0));
            DW.RtfWriter.ColorDescriptor myColorGrey = MyDoc.createColor(new DW.RtfWriter.Color((byte)220, (byte)220, (byte)220));
            par.FirstLineIndent = 15.0f;
            par.LineSpacing = 30.0f;
            par.DefaultCharFormat.FontSize = 14.0f;
            par.DefaultCharFormat.FontStyle.addStyle(FontStyleFlag.Bold);
            par.Alignment = Align.Left;
            par.DefaultCharFormat.Font = myFontArial;
        }
        /// <summary>
        /// Sets the level-two heading style: 12 pt bold Arial, left aligned, with a 12 first-line
        /// indent and a line spacing of 20. The font descriptor comes from a new local document, as
        /// in the level-one style.
        /// </summary>
        public static void stampa_rtf_par_H2(DW.RtfWriter.RtfParagraph par)
        {
            DW.RtfWriter.RtfDocument MyDoc = new DW.RtfWriter.RtfDocument(DW.RtfWriter.PaperSize.A4, DW.RtfWriter.PaperOrientation.Portrait, DW.RtfWriter.Lcid.Italian);
            DW.RtfWriter.FontDescriptor myFontTimes = MyDoc.createFont("Times New Roman");
            DW.RtfWriter.FontDescriptor myFontArial = MyDoc.createFont("Arial");
            DW.RtfWriter.FontDescriptor myFontCourier = MyDoc.createFont("Courier New");
            DW.RtfWriter.FontDescriptor f_temp; DW.RtfWriter.Align position;
            DW.RtfWriter.ColorDescriptor myColorRed = MyDoc.createColor(new DW.RtfWriter.Color("ff0000"));
            DW.RtfWriter.ColorDescriptor myColorBlue = MyDoc.createColor(new DW.RtfWriter.Color((byte)0, (byte)0, (byte)255));
            DW.RtfWriter.ColorDescriptor myColorBlack = MyDoc.createColor(new DW.RtfWriter.Color((byte)0, (byte)0, (byte)0));
            DW.RtfWriter.ColorDescriptor myColorGrey = MyDoc.createColor(new DW.RtfWriter.Color((byte)220, (byte)220, (byte)220));
            par.FirstLineIndent = 12.0f;
            par.LineSpacing = 20.0f;
            par.DefaultCharFormat.FontSize = 12.0f;
            par.DefaultCharFormat.FontStyle.addStyle(FontStyleFlag.Bold);
            par.Alignment = Align.Left;
            par.DefaultCharFormat.Font = myFontArial;
        }
        /// <summary>
        /// Sets the body paragraph style in Arial; a size of 0 becomes 12, and the alignment codes
        /// j, c, n, l and d map to their Align values while any other code gives Left.
        /// </summary>
        public static void stampa_rtf_par_p(DW.RtfWriter.RtfParagraph par, string align, int size)
        {
            DW.RtfWriter.RtfDocument MyDoc = new DW.RtfWriter.RtfDocument(DW.RtfWriter.PaperSize.A4, DW.RtfWriter.PaperOrientation.Portrait, DW.RtfWriter.Lcid.Italian);
            DW.RtfWriter.FontDescriptor myFontTimes = MyDoc.createFont("Times New Roman");
            DW.RtfWriter.FontDescriptor myFontArial = MyDoc.createFont("Arial");
            DW.RtfWriter.FontDescriptor myFontCourier = MyDoc.createFont("Courier New");
            if (size == 0) size = 12;
            DW.RtfWriter.FontDescriptor f_temp; DW.RtfWriter.Align position;
            DW.RtfWriter.ColorDescriptor myColorRed = MyDoc.createColor(new DW.RtfWriter.Color("ff0000"));
            DW.RtfWriter.ColorDescriptor myColorBlue = MyDoc.createColor(new DW.RtfWriter.Color((byte)0, (byte)0, (byte)255));
            DW.RtfWriter.ColorDescriptor myColorBlack = MyDoc.createColor(new DW.RtfWriter.Color((byte)0, (byte)0, (byte)0));
            DW.RtfWriter.ColorDescriptor myColorGrey = MyDoc.createColor(new DW.RtfWriter.Color((byte)220, (byte)220, (byte)220));
            par.FirstLineIndent = 12.0f;
            par.LineSpacing = 10.0f;
            par.DefaultCharFormat.FontSize = (float)size;
            switch (align)
            {
                case "j":
                    par.Alignment = Align.FullyJustify;
                    break;
                case "c":
                    par.Alignment = Align.Center;
                    break;
                case "n":
                    par.Alignment = Align.None;
                    break;
                case "l":
                    par.Alignment = Align.Left;
                    break;
                case "d":
                    par.Alignment = Align.Distributed;
                    break;
                default:
                    par.Alignment = Align.Left;
                    break;
            }
            par.DefaultCharFormat.Font = myFontArial;
        }
        /// <summary>
        /// Checks the "|"-separated paths in the fileext attribute and shows a message for each one
        /// that does not exist. A node without fileext returns at once.
        /// </summary>
        public void stampa_rtf_insert_file(System.Xml.XmlNode xNode, ref DW.RtfWriter.RtfDocument oDoc, string numerazione)
        {
            string test;
            string[] bordersTab = new string[] { "", "BTLF", "", "" };  // i-body, o-outer, lineW,col
            // The base directory depends on Progetto.Norma: 1 selects the 2018 folder and 0 the
            // older one; any other value leaves DirFile_ext as it was.
            if (Progetto.Norma == 1) DirFile_ext = System.IO.Path.Combine(System.Windows.Forms.Application.StartupPath, "file_ext_2018");
            if (Progetto.Norma == 0) DirFile_ext = System.IO.Path.Combine(System.Windows.Forms.Application.StartupPath, "file_ext");
            string fileStart;
            int pageSize = 0;

            if (xNode.Attributes.GetNamedItem("fileext") == null) return;
            string[] arr = xNode.Attributes.GetNamedItem("fileext").Value.Split('|');
            string testo = "";

            foreach (string f in arr)
            {
                testo = f;
                // Every "@" in an entry is replaced with the base directory plus a backslash, so
                // "@a.rtf" becomes "<DirFile_ext>\a.rtf". Blank entries are skipped.
                if (testo.StartsWith("@")) testo = testo.Replace("@", DirFile_ext + "\\");
                if (testo.Trim() != "")
                {
                    if (!System.IO.File.Exists(testo)) { MessageBox.Show("impossibile inserire il file " + testo + "\n File non trovato!"); }
                    else
                    {
                        // fileStart ends the loop holding the last entry that exists on disk.
                        fileStart = testo;
                    }
                }
            }
        }

    }
}
