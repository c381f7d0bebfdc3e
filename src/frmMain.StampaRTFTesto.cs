/*
 * Turns XML print markup into paragraphs and tables of a DW.RtfWriter RtfDocument, as part of
 * frmMain. stampa_rtf_insert_testo adds one paragraph to the body, header or footer, taking
 * spacing, font, size, style and alignment from the node's class and attributes.
 * stampa_rtf_tabella_Inner builds a table from a node with tr/td children in several steps. It
 * sizes the grid with func_count_cols_rows_tabella and pads short rows in the XML itself. It then
 * hands sizes and widths to stampa_rtf_impostatabella, fills the cells row by row, and applies
 * cell merges in a last pass. Both methods read StampaSetting_Gen for fonts, sizes, page width and
 * margins, and the table method writes the usable width back into its Wimg.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Drawing.Printing;
using AODL.Document.TextDocuments;
using AODL.Document.SpreadsheetDocuments;
using AODL.Document.Content.Tables;
using AODL.Document.Styles;
using AODL.Document.Collections;
using AODL.Document;
using AODL.Document.Content;
using System.Xml;
using DW.RtfWriter;
using iTextSharp.text;
using iTextSharp.text.pdf;
using iTextSharp.text.xml;

namespace briraDor
{
    public partial class frmMain : Form
    {
    #region "funzioni RTF"
        /// <summary>
        /// Adds one paragraph built from xTesto to doc; header "header" targets doc.Header,
        /// "footer" targets doc.Footer, and any other value the body, compared case-sensitively.
        /// Attributes are applied in a fixed order: class defaults, then size, font, style and
        /// align. A later one overrides an earlier one, e.g. class="H1" align="left" ends
        /// left-aligned but still bold.
        /// </summary>
        public void stampa_rtf_insert_testo(XmlNode xTesto, ref RtfDocument doc, string header)
        {
            // The check runs before any addParagraph call, so a node with stampa="0" leaves no
            // empty paragraph behind.
            if (xTesto.Attributes.GetNamedItem("stampa") != null)
            {
                if (xTesto.Attributes.GetNamedItem("stampa").Value == "0") return;
            }
            string testo = "";
            string[] ss = { "", "BTLF", "", "" };
            int Tab=10;
      
            RtfParagraph newParagraph;
            if (header == "header")
            {
                newParagraph = doc.Header.addParagraph();
            }
            else if (header == "footer")
            {
                newParagraph = doc.Footer.addParagraph();
            }
            else
            {
                newParagraph = doc.addParagraph();
            }
            string sf = "";
            if (xTesto.Attributes != null)
            {
                if (xTesto.Attributes.GetNamedItem("newpage") != null)
                {
                    if (xTesto.Attributes.GetNamedItem("newpage").Value == "1")
                    {
                        newParagraph.StartNewPage = true;
                    }
                }
            }
            // InnerText concatenates the text of all nested child elements without their tags, so
            // inline markup inside the node is flattened to plain text.
            testo = xTesto.InnerText;
            //----------------------------------
            //regole per class
            //---------------------------------
            string classe = "p";
            if (xTesto.Attributes.GetNamedItem("class") != null)
            {
                classe = xTesto.Attributes.GetNamedItem("class").Value;
            }
            // Body defaults are set first so the heading branches only need to override what
            // differs.
            newParagraph.LineSpacing = (Single)12;
            newParagraph.FirstLineIndent = (Single)10;
            newParagraph.DefaultCharFormat.Font = StampaSetting_Gen.font.font;
            newParagraph.DefaultCharFormat.FontSize = StampaSetting_Gen.size.p;
            if (classe == "H1")
            {
                newParagraph.FirstLineIndent = (Single)15;
                newParagraph.LineSpacing = (Single)30;
                newParagraph.DefaultCharFormat.FontSize = StampaSetting_Gen.size.H1;
                newParagraph.DefaultCharFormat.FontStyle.addStyle(FontStyleFlag.Bold);
                newParagraph.Alignment = Align.Center;
            }
            //--------------------------------------
            if (classe == "H3")
            {
                // H3 gets line spacing 20 and the configured H2 size, otherwise bold and centred
                // like H1.
                newParagraph.FirstLineIndent = (Single)15;
                newParagraph.LineSpacing = (Single)20;
                newParagraph.DefaultCharFormat.FontSize = StampaSetting_Gen.size.H2;
                newParagraph.DefaultCharFormat.FontStyle.addStyle(FontStyleFlag.Bold);
                newParagraph.Alignment = Align.Center;
            }
            newParagraph.Text = testo;
            // A size attribute replaces any class size, including the heading sizes set above.
            if (xTesto.Attributes.GetNamedItem("size") != null) newParagraph.DefaultCharFormat.FontSize = clFunctionGen.func_converti_string_to_int(xTesto.Attributes.GetNamedItem("size").Value);
            sf = "";
            if (xTesto.Attributes.GetNamedItem("font") != null) sf = xTesto.Attributes.GetNamedItem("font").Value;
            // Font words are matched case-sensitively as substrings, so "bold underline" sets
            // both, while "Bold" sets nothing.
            if (sf.Contains("bold")) newParagraph.DefaultCharFormat.FontStyle.addStyle(FontStyleFlag.Bold);
            if (sf.Contains("underline")) newParagraph.DefaultCharFormat.FontStyle.addStyle(FontStyleFlag.Underline);
            //----------------------
            if (sf.Contains("underline")) newParagraph.DefaultCharFormat.FontStyle.addStyle(FontStyleFlag.Underline); 
            sf = "";
            if (xTesto.Attributes.GetNamedItem("style") != null) sf = xTesto.Attributes.GetNamedItem("style").Value;
            // Style letters are matched anywhere in the value: "bi" gives bold and italic, and any
            // value containing the letter b adds bold.
            if (sf.Contains("i")) newParagraph.DefaultCharFormat.FontStyle.addStyle(FontStyleFlag.Italic);
            if (sf.Contains("b")) newParagraph.DefaultCharFormat.FontStyle.addStyle(FontStyleFlag.Bold);
            if (sf.Contains("u")) newParagraph.DefaultCharFormat.FontStyle.addStyle(FontStyleFlag.Underline);

            sf = "";
            if (xTesto.Attributes.GetNamedItem("align") != null) sf = xTesto.Attributes.GetNamedItem("align").Value;
            // Only the first letter counts, case-insensitively: "Right" or "r" gives Right. An
            // unmatched or missing value keeps the class alignment, e.g. Center for headings.
            if (sf.ToLower().StartsWith("r")) newParagraph.Alignment = Align.Right;
            if (sf.ToLower().StartsWith("l")) newParagraph.Alignment = Align.Left;
            if (sf.ToLower().StartsWith("c")) newParagraph.Alignment = Align.Center;
            if (sf.ToLower().StartsWith("j")) newParagraph.Alignment = Align.Justify;

            sf = "";
            if (xTesto.Attributes.GetNamedItem("newpage") != null) sf = xTesto.Attributes.GetNamedItem("newpage").Value;
            if (sf == "1") newParagraph.StartNewPage = true;
        }
        /// <summary>
        /// Returns {rows, cols} for a table node. Rows is the larger of the rows attribute and the
        /// number of direct tr children. Cols is the larger of the cols attribute and the td count
        /// of the widest tr. Example: rows="2", no cols, three tr with 2, 4 and 3 td gives {3, 4}.
        /// A missing attribute starts the comparison from 0.
        /// </summary>
        private int[] func_count_cols_rows_tabella(ref XmlNode xTabella)
        {
            XmlNodeList xnl;
            int num_rows = 0;
            if (xTabella.Attributes.GetNamedItem("rows") != null) num_rows=clFunctionGen.func_converti_string_to_int(xTabella.Attributes.GetNamedItem("rows").Value);

            num_rows = Math.Max(num_rows, xTabella.SelectNodes("tr").Count);
            int num_cols=0;
            if (xTabella.Attributes.GetNamedItem("cols") != null) num_cols = clFunctionGen.func_converti_string_to_int(xTabella.Attributes.GetNamedItem("cols").Value);
            bool b = false;
            xnl = xTabella.SelectNodes("tr");
            foreach (XmlNode x in xnl)
            {
                if (x.SelectNodes("td").Count > num_cols) num_cols = x.SelectNodes("td").Count;
            }
            return new int[] { num_rows, num_cols };
        }
        /// <summary>
        /// Fills tabella from xTabella, applying font to every cell. The XML is changed along the
        /// way, because short rows get empty td elements appended.
        /// </summary>
        private void stampa_rtf_tabella_Inner(ref RtfTable tabella,ref RtfDocument doc,  XmlNode xTabella,  FontDescriptor font)
        {
            

            int[] wcoli;
            string[] scoli;
            Align aligntab =  Align.Left;
            int psize = 0;
            int pTop = 0;
            int pLeft = 0;
            int Margini_L = 0;
            int Margini_R = 0;
            int Margini_T = 0;
            int Margini_B = 0;
            int rows = 0;
            int maxcols = 0;
            string sf = "";
            string sh="";
            string[] words;
            string[] ss = { "", "BTLF", "", "" };
            int weight = 0;
            float height = 0;
            int bold=0;
            int underline = 0;
            int italic = 0;
            int underlineRow = 0;
            int boldRow = 0;
            int italicRow = 0;
            int breakaftercolumn=1;
            XmlNode xTr;
            XmlNode xTd;
            int PbaseTitoloW = 0;
            int PbaseTitoloH = 0;
            int PbaseH = 0;
            int PcaseH = 0;
            int PcaseW = 0;
            int Piconaw = 0;
            int Piconah = 0;
            int BordoLeft = 0;
            int BordoRight = 0;
            int BordoTop = 0;
            int BordoBottom = 0;
            int imgw = 0;
            int imgh = 0;
            int posY = 0;
            int posRow = 0;
            int posCol = 0;
            int imgymax = 0;
            int tdwidth = 0;
            int sizeFont = 0;
            // With no shared settings a fresh clStampaSetting is used, and then the Wimg written
            // below goes only to that local object instead of StampaSetting_Gen.
            clStampaSetting s = StampaSetting_Gen;
            if (s == null) s = new clStampaSetting();
            int page_W = s.page_W;
            Margini_L =s.Margini_L;
            Margini_R =s.Margini_R;
            Margini_T = s.Margini_T;
            Margini_B=s.Margini_B;
            // Usable width between the margins, e.g. page_W 600 with left and right margins of 50
            // gives 500.
            int w = page_W - Margini_L - Margini_R;
            s.Wimg = w;
            pLeft = 0;
            pTop = 0;
            maxcols = 0;
            rows = 0;
            sizeFont = 12;
            // Table-wide font size, default 12; rows and cells without their own size fall back to
            // it.
            if (xTabella.Attributes.GetNamedItem("size") != null) sizeFont = clFunctionGen.func_converti_string_to_int(xTabella.Attributes.GetNamedItem("size").Value);
            if (xTabella.Attributes.GetNamedItem("font") != null) {
             sf=xTabella.Attributes.GetNamedItem("font").Value;
            }
            Align talign=Align.Left;
            
            
             // The table alignment compares the first letter case-sensitively, unlike the row and
             // cell checks below, which lowercase first. talign keeps this value so each row can
             // restart from it.
             if (xTabella.Attributes.GetNamedItem("align") != null) {
                sf = xTabella.Attributes.GetNamedItem("align").Value;
              
                if (sf.StartsWith("l")) aligntab = Align.Left;
                if (sf.StartsWith("c")) aligntab = Align.Center;
                if (sf.StartsWith("r")) aligntab = Align.Right;
                if (sf.StartsWith("j")) aligntab = Align.Justify;
                if (sf.StartsWith("d")) aligntab = Align.Distributed;
            }

            talign = aligntab;
            int[] res = func_count_cols_rows_tabella(ref xTabella);
            rows=res[0];
            maxcols=res[1];
            // Appends "<td/>" elements until a row has maxcols children, e.g. maxcols 4 and a row
            // with 2 gets two more. This edits the caller's XML document. The test counts every
            // child node of the row, not only td elements.
            foreach (XmlNode xRow in xTabella.SelectNodes("tr"))
            {
                if (xRow.ChildNodes.Count < maxcols)
                {
                    sf = "";
                    for (int xc = xRow.ChildNodes.Count; xc < maxcols; xc++)
                    {
                        sf += "<td/>";
                    }
                    xRow.InnerXml += sf;
                }
            }
            wcoli = new int[maxcols];
            posY = (int)pTop;
            double diff = 0;
            // Default column weight is the usable width split evenly, capped at 50: w=500 and 4
            // columns gives 125, so 50; w=120 and 4 columns gives 30.
            weight = (int)Math.Min(50, (double)Math.Round((double)w / (double)maxcols, 0));
            sf = "";
            // colw sets one weight for all columns; if conversion throws, the computed default
            // stays.
            if (xTabella.Attributes.GetNamedItem("colw") != null)
            {
                sf = xTabella.Attributes.GetNamedItem("colw").Value;
                try
                {
                    weight = clFunctionGen.func_converti_string_to_int(sf);
                }
                catch
                {
                }
            }
            // colsw lists per-column widths separated by "|". Entries beyond maxcols are ignored,
            // and columns without an entry keep 0: "30|70" with 3 columns gives {30, 70, 0}.
            if (xTabella.Attributes.GetNamedItem("colsw") != null)
            {
                sf = xTabella.Attributes.GetNamedItem("colsw").Value;
                scoli = sf.Split('|');
                for (int xc = 0; xc < Math.Min(maxcols,scoli.Length); xc++)
                {
                    wcoli[xc] = clFunctionGen.func_converti_string_to_int(scoli[xc]);
                }
            }
            int xr = 0;
            int xcols = 0;
            int sw = 0;
            int sh2 = 0;
            int xs = 0;
            int yt = 0;
            int sblu = 0;
            int sred = 0;
            int sgreen = 0;
            string sbgColor = "";
            string scolor = "";
            string bidopath="";

          
            int[] TabSize=func_count_cols_rows_tabella(ref xTabella);
           
            // From here on the code works on the tabella left by this call, so page-break and
            // border settings come after it.
            stampa_rtf_impostatabella(ref tabella, ref doc, rows, maxcols, font, sizeFont, weight, wcoli,  aligntab);
          
            
            if (xTabella.Attributes.GetNamedItem("newpage") != null) {
                 if (xTabella.Attributes.GetNamedItem("newpage").Value == "1") {
              tabella.StartNewPage = true;
             }
            }
             // border="outer|inner" takes codes 0 none, 1 simple, 2 dot, and -1, which calls
             // DOUBLE and then RAISED. The inner part is only read when a second value is present;
             // other codes change nothing.
             if (xTabella.Attributes.GetNamedItem("border") != null)
            {
                sf =xTabella.Attributes.GetNamedItem("border").Value;
                ss = sf.Split('|');
                if (ss[0] == "0") tabella.setOuterBorder(DW.RtfWriter.BorderStyle.NONE, 0);
                if (ss[0] == "1") tabella.setOuterBorder(DW.RtfWriter.BorderStyle.SIMPLE, 1);
                if (ss[0] == "2") tabella.setOuterBorder(DW.RtfWriter.BorderStyle.DOT, 1);
                if (ss[0] == "-1") tabella.setOuterBorder(DW.RtfWriter.BorderStyle.DOUBLE, 1);
                if (ss[0] == "-1") tabella.setOuterBorder(DW.RtfWriter.BorderStyle.RAISED, 1);
                if (ss.Length > 1)
                {
                    if (ss[1] == "0") tabella.setInnerBorder(DW.RtfWriter.BorderStyle.NONE, 0);
                    if (ss[1] == "1") tabella.setInnerBorder(DW.RtfWriter.BorderStyle.SIMPLE, 1);
                    if (ss[1] == "2") tabella.setInnerBorder(DW.RtfWriter.BorderStyle.DOT, 1);
                    if (ss[1] == "-1") tabella.setInnerBorder(DW.RtfWriter.BorderStyle.DOUBLE, 1);
                    if (ss[1] == "-1") tabella.setInnerBorder(DW.RtfWriter.BorderStyle.RAISED, 1);
                }
            }
            //prima riga della tabella solitamente è da intendersi come riga di intestazione
            rows = 0;
            // yt keeps the table size as the fallback for every row, while xs becomes the current
            // row's size.
            xs=sizeFont;
            yt = sizeFont;
            string ssIntestazione = "";
            string sstrSize = "";
            string sNewPage = "";
            foreach (XmlNode xRow in xTabella.SelectNodes("tr"))
            {
                //ottengo le intestazioni
                sf = "";
                sh = "";
                xcols = 0;
                ssIntestazione = "";
                // Each row starts again from the table alignment, so one row's align attribute
                // does not carry into the next.
                aligntab = talign;
                if (xRow.Attributes.GetNamedItem("align") != null)
                {
                    sf = xRow.Attributes.GetNamedItem("align").Value.ToLower();
                    if (sf.StartsWith("c")) aligntab = Align.Center;
                    if (sf.StartsWith("d")) aligntab = Align.Distributed;
                    if (sf.StartsWith("j")) aligntab = Align.Justify;
                    if (sf.StartsWith("l")) aligntab = Align.Left;
                    if (sf.StartsWith("r")) aligntab = Align.Right;
                }

                // Row flags are reset per row so a bold or italic row does not affect the rows
                // after it.
                boldRow = 0;
                italicRow = 0;
                underlineRow = 0;
                if (xRow.Attributes.GetNamedItem("font") != null)
                {
                    sf = xRow.Attributes.GetNamedItem("font").Value.ToLower();
                    if (sf.Contains("bold")) boldRow = 1;
                    if (sf.Contains("italic")) italicRow = 1;
                    if (sf.Contains("underline")) underlineRow = 1;

                }
                underline = underlineRow;
                bold = boldRow;
                italic = italicRow;
                xs = yt;
                if (xRow.Attributes.GetNamedItem("size") != null)
                {
                    sf = xRow.Attributes.GetNamedItem("size").Value.ToLower();
                    xs = clFunctionGen.func_converti_string_to_int(sf);
                }

                // xcols indexes cells in XML order and stays below maxcols, because maxcols was
                // taken from the widest row.
                foreach (object ccol in xRow.SelectNodes("td"))
                {
                    xTd = (XmlNode)ccol;
                    // Each cell starts from the row flags; a cell font attribute can add styles
                    // but not remove a row's style, and it is matched case-sensitively.
                    underline = underlineRow;
                    bold = boldRow;
                    italic = italicRow;
                    XmlNode xIn = xTd.Attributes.GetNamedItem("font");
                    tabella.cell(rows, xcols).DefaultCharFormat.Font  = font;
                    if (xIn != null)
                    {
                        if (xIn.Value.Contains("bold")) bold = 1;
                        if (xIn.Value.Contains("italic")) italic = 1;
                        if (xIn.Value.Contains("underline")) underline = 1;
                    }
                    //--------------------
                    //imposto lo stile
                    
                      
                        try { 
                        // Exceptions from setting alignment or styles are swallowed so the cell
                        // still gets its image, text and size below.
                        tabella.cell(rows, xcols).Alignment = aligntab;
                            if (bold == 1) tabella.cell(rows, xcols).DefaultCharFormat.FontStyle.addStyle(FontStyleFlag.Bold);
                            if (italic == 1) tabella.cell(rows, xcols).DefaultCharFormat.FontStyle.addStyle(FontStyleFlag.Italic);
                            if (underline == 1) tabella.cell(rows, xcols).DefaultCharFormat.FontStyle.addStyle(FontStyleFlag.Underline);
                        }
                    catch{ }
                    //-----------------------------
                    if (xTd.Attributes.GetNamedItem("img") != null)
                    {
                        scolor = xTd.Attributes.GetNamedItem("img").Value;
                        bidopath = scolor;
                        imgw = 0;
                        imgh = 0;
                        // A path that does not exist is skipped without notice; an existing file
                        // is always added as JPEG whatever its extension.
                        if (File.Exists(bidopath))
                        {
                            RtfImage image = tabella.cell(rows, xcols).addImage(bidopath, ImageFileType.JPEG);
                            // The scale factor is never below 1, so wider images shrink to the
                            // cell width and smaller ones keep their size: 400x300 in a 100-wide
                            // cell gives ratio 4, so 100x75.
                            double ratio = Math.Max(1, image.Width / tabella.cell(rows, xcols).Width);
                            image.Width =Single.Parse(Math.Floor(image.Width / ratio).ToString());
                            image.Heigth = (Single)Math.Floor(image.Heigth / ratio);
                            image.StartNewPage = false;
                            image.Alignment = talign;
                        }
                        
                    }
                    ssIntestazione=xTd.InnerText;
                    // Text goes into a new paragraph after any image; an empty td adds no
                    // paragraph.
                    if (ssIntestazione.Length > 0) tabella.cell(rows, xcols).addParagraph().Text=ssIntestazione;
                    //----------------------------------------------------
                    if (xTd.Attributes.GetNamedItem("size") != null)
                    {
                        // Size precedence is cell, then row (xs), then table (yt); sizeFont is
                        // reused, so after the loop it holds the last cell's size.
                        sizeFont = clFunctionGen.func_converti_string_to_int(xTd.Attributes.GetNamedItem("size").Value);
                    }
                    else
                    {
                        sizeFont = xs;
                    }
                    tabella.cell(rows, xcols).DefaultCharFormat.FontSize = sizeFont;
                    xIn = xTd.Attributes.GetNamedItem("font");

                    // A cell align attribute overrides the row alignment already set on the cell.
                    // An unmatched value such as "d" leaves the row alignment in place.
                    xIn = xTd.Attributes.GetNamedItem("align");
                    if (xIn != null)
                    {
                        if (xIn.Value.ToLower().StartsWith("c")) tabella.cell(rows, xcols).Alignment = Align.Center;
                        if (xIn.Value.ToLower().StartsWith("l")) tabella.cell(rows, xcols).Alignment = Align.Left;
                        if (xIn.Value.ToLower().StartsWith("r")) tabella.cell(rows, xcols).Alignment = Align.Right;
                        if (xIn.Value.ToLower().StartsWith("j")) tabella.cell(rows, xcols).Alignment = Align.Justify;
                    }
                    else
                    {
                         tabella.cell(rows, xcols).Alignment = aligntab;
                    }
                    xcols++;
                }
                xcols = 1;
                sNewPage = "";
                posCol++;
                // rows advances once per tr, keeping it equal to the table row index used by
                // cell().
                rows++;
            }
            rows = 0;
            xcols = 0;
            yt = 0;
            int xm = 0;
            // Merges run in a separate pass after every cell has its content and formatting.
            foreach (object rr in xTabella.SelectNodes("tr"))
            {
                xTr = (XmlNode)rr;
                sf ="";
                xcols = 0;
                yt = 0;
               
                xm = 0;
                foreach (object ccol in xTr.SelectNodes("td"))
                {
                    xTd = (XmlNode)ccol;
                    
                    if (xTd.Attributes.GetNamedItem("merge") != null)
                    {
                        //imposto l'element
                        sf =xTd.Attributes.GetNamedItem("merge").Value;
                        // merge="a|b" puts a in xr and b in xm, and merge receives them as (row,
                        // column, xm, xr). A single value such as "2" throws on ss[1], but the
                        // catch keeps xr=2 and xm=1, so merge(row, col, 1, 2) still runs.
                        ss = sf.Split('|');
                        xm = 1;
                        xr = 1;
                        try
                        {
                            xr = clFunctionGen.func_converti_string_to_int(ss[0]);
                            if (ss.Length > 0)
                            {
                                xm = clFunctionGen.func_converti_string_to_int(ss[1]);
                            }
                        }
                        catch
                        {
                        }
                       
                        if(xr>1 || xm>1){
                            tabella.merge(rows,xcols,xm,xr);
                        }
                    }
                    // Every td counts, including cells covered by an earlier merge, so column
                    // indices follow XML positions after padding.
                    xcols++;
                }
                rows++;
            }
        }
        //-----------------------------------------
    #endregion
    }
}
