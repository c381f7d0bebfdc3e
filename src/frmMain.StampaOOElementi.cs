/*
 * Turns XML description nodes (tables, images, plain text, headings, attached files) into
 * OpenDocument content with the AODL library, appending paragraphs and tables to the TextDocument
 * passed by reference, in the order the methods are called. Most element methods first look up the
 * "RTI" print setting in Progetto.StampaSettings and write the usable page width into its Wimg. A
 * newpage attribute of "1" sends them through stampa_OO_insert_breakpage before any content is
 * added. stampa_OO_insert_testo hands its fileext attribute to stampa_OO_insert_file, which
 * appends the body of external .odt files, and stampa_OO_insert_allegato builds its heading
 * through stampa_OO_titolo_string. A separate path, stampa_delibera_10, fills an RTF template
 * through the RTB1 control and opens the result.
 */
using System;
using System.IO;
using System.Xml;
using System.Windows.Forms;
using System.Diagnostics;


using AODL;
using AODL.Document;
using AODL.Document.Collections;
using AODL.Document.Content;
using AODL.Document.Content.Tables;
using AODL.Document.Content.Text;
using AODL.Document.SpreadsheetDocuments;
using AODL.Document.Styles;
using AODL.Document.Styles.Properties;
using AODL.Document.TextDocuments;

using Regex = System.Text.RegularExpressions.Regex;


namespace briraDor
{
    public partial class frmMain : Form
    {
        //------------------------------------------------------------------
        // stampa su OpenOffice
        //

        public void stampa_OO_insert_tabella(XmlNode xTabella, ref TextDocument oDoc)
        {
            // iRows and iColumns hold the grid size; cSlide is the current row index in both
            // passes; i_r counts td elements within a row; iColSpan adds up the extra columns
            // taken by earlier merges in the same row.
            int iRows= 0,
                iColumns = 0,
                cSlide = 0,
                i_r = 0,
                iColSpan = 0;
            string[] sem;
            string[] lsFmt = new string[] {"", "BTLF","",""};
            string sFmt = "";
            string sAlign = "";
            string val = "";
            string strtext = "";
            string sTop="", sBottom="", sRigth="";
            int Bold = 0, Italic = 0, Underline=0;
            int rowBold = 0, rowItalic = 0, rowUnderline = 0;
            int iR_merge=0, iC_merge=0;
            int iW_Table = 0,
                Wimg = 0;
            int intFontsize;
            int intFontsizeT;
            XmlNodeList xNoder1;
            XmlNode xNode;
            int iRowsbef=0, iColumnsbef=0;
            int iH=0, iI=0, iM=0;
            int idim=0;
            int iMerge = 0;
            Paragraph oPara;
            FormatedText aText;


            // Uses the print setting whose relazione is "RTI", or a fresh default object when none
            // exists, so the reads below never meet a null setting.
            clStampaSetting ostampaSetting = Progetto.StampaSettings.Find(s => s.relazione == "RTI");
            if (ostampaSetting == null) ostampaSetting = new clStampaSetting();

            int page_W = ostampaSetting.page_W;
            int Margini_L = ostampaSetting.Margini_L;
            int Margini_R = ostampaSetting.Margini_R;
            int Margini_T = ostampaSetting.Margini_T;
            int Margini_B = ostampaSetting.Margini_B;
            // Usable width is the page width minus the left and right margins, e.g. page_W 210
            // with margins 20 and 15 gives 175; it is stored into the Wimg of whichever setting
            // object is in hand.
            int W_useful = page_W -Margini_L-Margini_R;
            ostampaSetting.Wimg = W_useful;

            // interrompe la pagina
            if (xTabella.Attributes != null)
            {
                if (xTabella.Attributes.GetNamedItem("newpage") != null)
                {
                    if (xTabella.Attributes.GetNamedItem("newpage").Value == "1")
                    {   // nuova pagina 
                        // A newpage value of exactly "1" calls the break helper with before=true
                        // and after=false, before the table is built or added.
                        stampa_OO_insert_breakpage(ref oDoc, true, false);
                    }
                }
            }


            // allineamento
            TextAlignments oAlign = TextAlignments.center;
            // Table alignment is chosen by the first letter of the lowercased value (c, l or r);
            // any other value, or no attribute, keeps center. Unlike rows, "j" is not recognised
            // here.
            if (xTabella.Attributes.GetNamedItem("align") != null)
            {   //presente l'allineamento
                sAlign = xTabella.Attributes.GetNamedItem("align").Value.ToLower();
                if (sAlign.StartsWith ("c")) oAlign = TextAlignments.center;
                if (sAlign.StartsWith("l")) oAlign = TextAlignments.left;
                if (sAlign.StartsWith("r")) oAlign = TextAlignments.right;
            }

            // oRowAlign starts from the table alignment and is reset from oAlign at the top of
            // every row.
            TextAlignments oRowAlign = oAlign;
            // calcolo il numero di righe 
            // il numero di colonne
            if (xTabella.Attributes.GetNamedItem("rows") != null)
            {   //il numero di righe
                // A rows attribute can only enlarge the count: with rows="3" and five tr elements
                // iRows is 5, with rows="8" it is 8. int.Parse throws on a non-numeric value.
                iRows = Math.Max(int.Parse(xTabella.Attributes.GetNamedItem("rows").Value), xTabella.SelectNodes("tr").Count);
            }
            else
            {   // calcolo il numero di righe 
                iRows = xTabella.SelectNodes("tr").Count;
            }
            if (xTabella.Attributes.GetNamedItem("cols") != null)
            {   //il numero di colonne
                // cols is only a starting value; the block that follows always runs and raises it
                // to the widest row, e.g. cols="2" with rows of 3 and 4 td gives 4.
                iColumns = int.Parse(xTabella.Attributes.GetNamedItem("cols").Value);
            }
            {   // calcolo il numero di colonne
                xNoder1 = xTabella.SelectNodes("tr");
                foreach (XmlNode xNode2 in xNoder1)
                {
                    if (xNode2.SelectNodes("td").Count > iColumns) iColumns = xNode2.SelectNodes("td").Count;
                }
            }
            // Returns without adding anything only when there are neither rows nor columns.
            if (iRows < 1 && iColumns <1  )return;
            iRowsbef = iRows;
            iColumnsbef = iColumns;
            // Every child node with fewer children than iColumns gets empty <td/> elements
            // appended to its InnerXml, so the source XML itself is changed; e.g. with 4 columns a
            // row of 2 cells receives "<td/><td/>". The count covers all child nodes, not only td.
            foreach (XmlNode x in xTabella.ChildNodes)
            {
                if (x.ChildNodes.Count < iColumns)
                {
                    sFmt = "";
                    for (int j = x.ChildNodes.Count; j < iColumns; j++)
                    {
                        sFmt += "<td/>";
                    }

                    x.InnerXml += sFmt;
                }
            }
            // Width per column is the usable width divided by the column count, rounded and capped
            // at 50: 175/4 = 43.75 gives 44, 175/2 = 87.5 gives 50. A parsable colw replaces it;
            // an unparsable one leaves the computed value.
            Wimg = (int)Math.Min(50,Math.Round((double)W_useful / iColumns,0));
            val = "";
            if (xTabella.Attributes.GetNamedItem("colw") != null)
            {
                val = xTabella.Attributes.GetNamedItem("colw").Value;
                try
                {
                    Wimg = int.Parse(val);
                }
                catch { }
            }
            // Default font size of 10, copied below into intFontsize and intFontsizeT as the
            // table-wide size.
            idim = 10 ;

            string strtest = "tabella";
            if (xTabella.Attributes.GetNamedItem("nome") != null)
            {   //il nome della tabella
                strtest = xTabella.Attributes.GetNamedItem("nome").Value;
            }

            // The table is named from the nome attribute (default "tabella") and gets one more row
            // than iRows; the build pass fills rows only from index 0 upward, one per tr.
            Table aTable = TableBuilder.CreateTextDocumentTable(oDoc, strtest, "table1", iRows+1, iColumns, 50,true, true);

            double b = 1;
            double Wb = 1;
            // bordi tabelle
            if (xTabella.Attributes.GetNamedItem("border") != null)
            {
                // border takes "W|b": "0.5|1" gives Wb 0.5 and b 1, while a single value such as
                // "2" sets both.
                string strBorder = xTabella.Attributes.GetNamedItem("border").Value;
                sem = strBorder.Split('|');
                Wb = func_converti_string_to_db (sem[0]);
                if (sem.Length > 1)
                {
                    b = func_converti_string_to_db(sem[1]);
                }
                else
                {
                    b = Wb;
                }
            }

            // larghezza colonne
            if (xTabella.Attributes.GetNamedItem("colsw") != null)
            {
                
                // colsw is a pipe-separated list of widths applied to the first min(entries,
                // columns) columns; blank, non-numeric or non-positive entries leave a column
                // unchanged. E.g. "30|abc|0|40" on 3 columns sets only column 0 to "30", and 40 is
                // ignored.
                val = xTabella.Attributes.GetNamedItem("colsw").Value;
                if (val.Trim() == "")
                {
                }
                else
                {
                    string[] lsw = xTabella.Attributes.GetNamedItem("colsw").Value.Split('|');
                    for (int x = 0; x < Math.Min (lsw.Length, aTable.ColumnCollection.Count); x++)
                    {
                        iW_Table = 0; 
                        try
                        {
                            iW_Table = int.Parse(lsw[x]); 
                        }
                        catch {
                            iW_Table = 0;
                        }
                        if (iW_Table >0) aTable.ColumnCollection[x].ColumnStyle.ColumnProperties.Width = iW_Table.ToString ();
                    }
                }
            }
                

            // il resto della tabella
            if (xTabella.Attributes.GetNamedItem("autofit") != null)
            {
                val = xTabella.Attributes.GetNamedItem("autofit").Value;
            }

            // costruisco la tabella
            cSlide = 0;
            // intFontsizeT keeps the table default so each row restarts from it and one row's size
            // does not carry into the next.
            intFontsize = idim;
            intFontsizeT = idim;
            // First pass: writes each non-empty cell's text into aTable.Rows[cSlide].Cells[i_r],
            // one table row per tr element.
            foreach (XmlNode x in xTabella.SelectNodes("tr"))
            {   // scorrere le righe 
                sFmt = "";
                strtext = "";
                i_r = 0;

                // Row alignment uses the same first-letter rule as the table and also accepts "j"
                // for justify.
                oRowAlign = oAlign;
                if (x.Attributes.GetNamedItem("align") != null)
                {   //presente l'allineamento
                    sAlign = x.Attributes.GetNamedItem("align").Value.ToLower();
                    if (sAlign.StartsWith("c")) oRowAlign = TextAlignments.center;
                    if (sAlign.StartsWith("l")) oRowAlign = TextAlignments.left;
                    if (sAlign.StartsWith("r")) oRowAlign = TextAlignments.right;
                    if (sAlign.StartsWith("j")) oRowAlign = TextAlignments.justify;
                }

                
                // Row flags are reset for every row; the font value is lowercased and searched for
                // substrings, so "Bold Italic" sets both bold and italic.
                rowBold = 0; rowUnderline = 0; rowItalic = 0;
                if (x.Attributes.GetNamedItem("font") != null)
                {   //presente il font
                    sFmt = x.Attributes.GetNamedItem("font").Value.ToLower();
                    if (sFmt.Contains("bold")) rowBold = 1;
                    if (sFmt.Contains("italic")) rowItalic = 1;
                    if (sFmt.Contains("underline")) rowUnderline = 1;
                }

                // The row flags are copied into the cell flags here and again for each cell, so
                // one cell's additions do not spill into the next cell.
                Underline = rowUnderline;
                Bold = rowBold;
                Italic = rowItalic;

                intFontsize = intFontsizeT;
                if (x.Attributes.GetNamedItem("size") != null)
                {   //presente la dimensione
                    sFmt = x.Attributes.GetNamedItem("size").Value.ToLower();

                    // int.Parse throws on a non-numeric size, which ends the whole table.
                    intFontsize = int.Parse(sFmt);
                }

                // Border values are kept in sBottom, sTop and sRigth and are not reset per row, so
                // a value stays until another row sets it.
                if (x.Attributes.GetNamedItem("border_bottom") != null)
                {   sBottom = x.Attributes.GetNamedItem("border_bottom").Value.ToLower();
                }
                if (x.Attributes.GetNamedItem("border_top") != null)
                {   sTop = x.Attributes.GetNamedItem("border_top").Value.ToLower();
                }
                if (x.Attributes.GetNamedItem("border_vertical") != null)
                {   sRigth = x.Attributes.GetNamedItem("border_vertical").Value.ToLower();
                }

                foreach (XmlNode xNode1 in x.SelectNodes("td"))
                {
                    Underline = rowUnderline;
                    Bold = rowBold;
                    Italic = rowItalic;

                    // A cell font can only add styles to the row's. This check is case-sensitive,
                    // unlike the row's, so "bold" on a row plus "italic" on a cell gives bold
                    // italic, but "Bold" on a cell matches nothing.
                    xNode = xNode1.Attributes.GetNamedItem("font");
                    if (xNode != null)
                    {
                        if (xNode.Value.Contains("bold")) Bold = 1;
                        if (xNode.Value.Contains("italic")) Italic = 1;
                        if (xNode.Value.Contains("underline")) Underline = 1;
                    }

                    // A cell size overrides the row size; otherwise the row size (the table
                    // default unless the row sets one) is used. int.Parse throws on bad input.
                    if (xNode1.Attributes.GetNamedItem("size") != null)
                    {   idim = int.Parse(xNode1.Attributes.GetNamedItem("size").Value);
                    }
                    else
                    {
                        idim = intFontsize;
                    }

                    strtext = xNode1.InnerText;
                    // Empty cells get no paragraph, but i_r still advances below so later text
                    // stays in the right column.
                    if (strtext.Length >0)
                    {
                        oPara = ParagraphBuilder.CreateStandardTextParagraph(oDoc);
                        // Uses the document's "Standard" style object when it exists; otherwise
                        // only the style name is set.
                        if (oDoc.Styles.GetStyleByName("Standard") != null) oPara.Style = oDoc.Styles.GetStyleByName("Standard");

                        aText = new FormatedText(oDoc, "P1", strtext);
                        aText.StyleName = "Standard";
                        if (oPara.Style == null) oPara.StyleName = "Standard";

                        // Size and bold, underline or italic go on the run's own text style, so
                        // each cell carries its own formatting.
                        aText.TextStyle.TextProperties.FontSize = idim.ToString();

                        if (Bold > 0) aText.TextStyle.TextProperties.Bold = "bold";
                        if (Underline > 0) aText.TextStyle.TextProperties.Underline = "underline";
                        if (Italic > 0) aText.TextStyle.TextProperties.Italic = "italic";

                        oPara.TextContent.Add(aText);

                        // Cell alignment follows the same letters. It writes into oAlign, which is
                        // also the row default's source, so the next row starts from the last
                        // alignment set here rather than from the table attribute.
                        xNode = xNode1.Attributes.GetNamedItem("align");
                        if (xNode != null)
                        {   //presente l'allineamento
                            lsFmt[0] = "";
                            if (xNode.Value.ToLower().StartsWith("c")) oAlign = TextAlignments.center;
                            if (xNode.Value.ToLower().StartsWith("l")) oAlign = TextAlignments.left;
                            if (xNode.Value.ToLower().StartsWith("r")) oAlign = TextAlignments.right;
                            if (xNode.Value.ToLower().StartsWith("j")) oAlign = TextAlignments.justify;
                        }
                        else
                        {
                            oAlign = oRowAlign;
                        }

                        // Text is placed by td position before any merging, so the merge pass
                        // below must work out positions on the reduced row.
                        aTable.Rows[cSlide].Cells[i_r].Content.Add(oPara);
                    }
                    i_r++;
                }
                i_r = 0;
                iMerge = 0;
                cSlide++;
            }
            
            // merge cell
            cSlide = 0;
            iMerge = 0;
            iColSpan = 0;
            foreach (XmlNode x in xTabella.SelectNodes("tr"))
            {   // scorrere le righe 
                sFmt = "";
                i_r = 0;
                iMerge = 0;
                iColSpan = 0;

                foreach (XmlNode xNode1 in x.SelectNodes("td"))
                {
                    xNode = xNode1.Attributes.GetNamedItem("merge");
                    if (xNode != null)
                    {
                        // merge is "C|R": C columns to span and an optional R. R only lets the
                        // merge go ahead when C is 0; the merge always spans columns only.
                        // int.Parse throws on non-numeric parts.
                        sFmt = xNode1.Attributes.GetNamedItem("merge").Value;
                        sem = sFmt.Split('|');
                        iR_merge = 0;
                        iC_merge = 0;
                        iC_merge = int.Parse(sem[0]);
                        if (sem.Length > 1) iR_merge = int.Parse(sem[1]);

                        if (iR_merge > 0 || iC_merge > 0)
                        {
                            // iH is the cell's current index after earlier merges: a first td with
                            // merge "3" at index 0 gives iH 0 and raises iColSpan to 2, so a later
                            // td at index 3 with merge "2" gets iH 1.
                            iH = i_r - iColSpan;
                            iM = iC_merge;
                            // massimo numero di colonne utilizzabili in riga
                            if (iM > iColumns - iH + 1) iM = iColumns - iH + 1;

                            iI = iH + iM - 1;
                            iI = Math.Min(iI, aTable.Rows[cSlide].Cells.Count);
                            if (iI > iH)
                                if (iH + iM > iColumns) iM = iColumns - iH;

                            // Merges only when the span fits in the row; otherwise it shows a
                            // message box and leaves the row as it is.
                            if (!(iH + iM > iColumns))
                                aTable.Rows[cSlide].MergeCells(oDoc, iH, iM, true);
                            else
                                MessageBox.Show("tabbbb");

                            // iColSpan grows by the requested C minus one, not by the capped iM.
                            iColSpan += iC_merge - 1;
                        }
                    }
                    i_r++;
                    iMerge += iM - 1;
                }
                cSlide++;
            }

            if (xTabella.Attributes.GetNamedItem("autofit") != null)
            {   // calcolo la larghezza delle colonne
                val = xTabella.Attributes.GetNamedItem("autofit").Value;
            }

            // The table is appended only after both passes, so any break requested by newpage
            // comes before it in the document.
            oDoc.Content.Add(aTable);
        }
        

        /// <summary>
        /// For an "immagine" node it adds a paragraph holding only the image's title text when
        /// fullfilename names an existing file; any other node name, a missing or blank
        /// fullfilename, or a missing file adds nothing.
        /// </summary>
        public void stampa_OO_insert_immagine(XmlNode xImg, ref TextDocument oDoc)
        {

            int iRows = 0,
                iColumns = 0, rSlide = 0, cSlide = 0, iColSpan = 0, iColH = 0;
            string[] sem;
            string val, sImgdesc ="";
			string[] lsFmt = new string[] {"", "BTLF","",""};
			XmlNodeList xNoder;
			XmlNode xNode;
			int iw_Table=0, iw_IMG =0, ih_Img = 0, Wimgmax = 0, Himgmax = 0, Mt = 0,Mb =0, Ml = 0, Mr=0,iAltezza = 0, Wim = 0, Wimg = 0, Height_IMG = 0;


            clStampaSetting ostampaSetting = Progetto.StampaSettings.Find(s => s.relazione == "RTI");
            if (ostampaSetting == null) ostampaSetting = new clStampaSetting();

            int page_W = ostampaSetting.page_W;
            int Margini_L = ostampaSetting.Margini_L;
            int Margini_R = ostampaSetting.Margini_R;
            int Margini_T = ostampaSetting.Margini_T;
            int Margini_B = ostampaSetting.Margini_B;
            int W_useful = page_W - Margini_L - Margini_R;
            ostampaSetting.Wimg = W_useful;

            // A newpage value of "1" calls the break helper before the node is checked any
            // further.
            if (xImg.Attributes != null)
            {
                if (xImg.Attributes.GetNamedItem("newpage") != null)
                {
                    if (xImg.Attributes.GetNamedItem("newpage").Value == "1")
                    {   // nuova pagina 
                        stampa_OO_insert_breakpage(ref oDoc, true, false);
                    }
                }
            }

            if (xImg.Name == "immagine")
            {   
                // immagine
                int sW_new=100, sH_new = 20, sW = 500, sH=350;
                val = "";

                // A node without fullfilename returns here or at the check below, whether or not
                // n_imagelist is present.
                if (xImg.Attributes.GetNamedItem("fullfilename") == null)
                {   // nodo inesistente
                    if (xImg.Attributes.GetNamedItem("n_imagelist") == null)
                    {
                        return;
                    }
                        
                }

                if (xImg.Attributes.GetNamedItem("fullfilename") == null || xImg.Attributes.GetNamedItem("fullfilename").Value.Trim() == "") return;
                string imgfilename = xImg.Attributes.GetNamedItem("fullfilename").Value;
                // Every "@" is replaced by the application startup folder plus "/", e.g.
                // "@img/a.png" becomes the startup folder followed by "/img/a.png".
                imgfilename = imgfilename.Replace("@", Application.StartupPath + "/");

                if (File.Exists(imgfilename) )
                {
                    // The lookup compares the expanded path exactly, so an entry in
                    // Progetto.Immagini matches only if it stores the same full path.
                    clImg oimg = Progetto.Immagini.Find(delegate(clImg di) { return di.fullfilename == imgfilename; });

                    string sfilename = "";
                    
                    if (oimg != null)
                    {
                        sfilename = oimg.titolo;
                    }
                    else
                    {
                        // Without a list entry the titolo attribute is used; with neither, the
                        // paragraph is added with empty text.
                        if (xImg.Attributes.GetNamedItem("titolo") !=null) sfilename =xImg.Attributes.GetNamedItem("titolo").Value ;
                    }
                     Paragraph oPara = new Paragraph(oDoc);
                    oPara.TextContent.Add(new SimpleText(oDoc,sfilename ));
                    oDoc.Content.Add(oPara);

                }
            }
          }
        /// <summary>
        /// inserisce un testo 
        /// testo standard con font
        /// file esterno (doc odt);
        /// </summary>
        /// <param name="xTesto"></param>
        /// <param name="oDoc"></param>
        public void stampa_OO_insert_testo(XmlNode xTesto, ref TextDocument oDoc)
        {
            // testo da stampare
            if (xTesto.Attributes.GetNamedItem("stampa") != null)
            {   
                // A stampa value of "0" skips the node completely, before any page break.
                if (xTesto.Attributes.GetNamedItem("stampa").Value == "0") return ;
            }

            

            string sFmt = "";
            string[] lsFmt = new string[] { "", "BTLF", "", "", "" };
            int intFontsize = 10;

            // interrompe la pagina

                 clStampaSetting ostampaSetting = Progetto.StampaSettings.Find(s => s.relazione == "RTI");
            // Same "RTI" lookup with a default fallback as the table method.
            if (ostampaSetting == null) ostampaSetting = new clStampaSetting();
            
            int page_W = ostampaSetting.page_W;          
            int Margini_L = ostampaSetting.Margini_L;
            int Margini_R = ostampaSetting.Margini_R;
            int Margini_T = ostampaSetting.Margini_T;
            int Margini_B = ostampaSetting.Margini_B;
            int W_useful = page_W - Margini_L - Margini_R;
            ostampaSetting.Wimg = W_useful;
            string sdd = "";

            if (xTesto.Attributes != null)
            {
                if (xTesto.Attributes.GetNamedItem("newpage") != null)
                {
                    if (xTesto.Attributes.GetNamedItem("newpage").Value == "1")
                    {   // nuova pagina 
                        stampa_OO_insert_breakpage(ref oDoc, true, false);
                    }
                }
            }

            // testo normale
            string sTesto = xTesto.InnerText;
            // The node's InnerText becomes a single formatted run, so the text of all child
            // elements is joined with no separators.
            Paragraph oPara = ParagraphBuilder.CreateStandardTextParagraph(oDoc);

            string awqerr11 = "Standard";
            // The document's "Standard" style object is used when present; otherwise only the name
            // is assigned at 511.
            if (oDoc.Styles.GetStyleByName(awqerr11) != null) oPara.Style = oDoc.Styles.GetStyleByName(awqerr11);

            awqerr11 = "";

            FormatedText aText  = new FormatedText(oDoc, "P1", sTesto);
            aText.StyleName = "Standard";
            if (oPara.Style == null) oPara.StyleName = "Standard";

            intFontsize = 10;
            if (xTesto.Attributes.GetNamedItem("size") != null)
            {
                // Font size defaults to 10; int.Parse throws on a non-numeric size.
                intFontsize = int.Parse(xTesto.Attributes.GetNamedItem("size").Value);
            }
            aText.TextStyle.TextProperties.FontSize = intFontsize.ToString();

            if (xTesto.Attributes.GetNamedItem("font") != null)
            {
                sFmt = xTesto.Attributes.GetNamedItem("font").Value;
                // Bold goes on the paragraph style and underline on the run; the match is
                // case-sensitive and italic is not handled here.
                if (sFmt.Contains("bold")) oPara.ParagraphStyle.TextProperties.Bold = "bold";
                if (sFmt.Contains("underline")) aText.TextStyle.TextProperties.Underline = "underline";
            }

            // paragraph align - interline
            sFmt = "";
            // The first letter of align (r, l, c, j, any case) sets the paragraph alignment; no
            // attribute or another letter leaves it unset.
            if (xTesto.Attributes.GetNamedItem("align") != null)
            {
                sFmt = xTesto.Attributes.GetNamedItem("align").Value;
            }
                        
            if (sFmt.ToLower().StartsWith("r")) oPara.ParagraphStyle.ParagraphProperties.Alignment =  TextAlignments.right.ToString();
            if (sFmt.ToLower().StartsWith("l")) oPara.ParagraphStyle.ParagraphProperties.Alignment =  TextAlignments.left.ToString();
            if (sFmt.ToLower().StartsWith("c")) oPara.ParagraphStyle.ParagraphProperties.Alignment =  TextAlignments.center.ToString();
            if (sFmt.ToLower().StartsWith("j")) oPara.ParagraphStyle.ParagraphProperties.Alignment =  TextAlignments.justify.ToString();
                

            // External files are added before this paragraph is appended, so their content comes
            // before the node's own text in the document.
            if (xTesto.Attributes.GetNamedItem("fileext") != null)
            {   // esiste un file esterno associato
                stampa_OO_insert_file(xTesto,ref oDoc,"");
            }
            oPara.Content.Add(aText);
            // A second run of two line breaks follows the text inside the same paragraph.
            aText = new FormatedText(oDoc,"P1","\n\n");
            oPara.Content.Add(aText);

            oDoc.Content.Add(oPara);
        }

        /// <summary>
        /// stampa il titolo
        /// </summary>
        /// <param name="xNode"></param>
        /// <param name="oDoc"></param>
        /// <param name="numerazione"></param>
        public void stampa_OO_insert_titolo(XmlNode xNode, ref TextDocument oDoc, string numerazione)
        {
            string sFmt = "";
            string[] lsFmt = new string[] { "", "BTLF", "","" };


            string sTitolo = "" ;
            Paragraph oPara = ParagraphBuilder.CreateStandardTextParagraph(oDoc);


            int page_W = 0;

            // Only when an "RTI" setting exists is its Wimg updated; no default is created here.
            clStampaSetting ostampaSetting = Progetto.StampaSettings.Find(s => s.relazione == "RTI");
            if (ostampaSetting != null)
            {
                page_W = ostampaSetting.page_W;
                int Margini_L = ostampaSetting.Margini_L;
                int Margini_R = ostampaSetting.Margini_R;
                int Margini_T = ostampaSetting.Margini_T;
                int Margini_B = ostampaSetting.Margini_B;
                int W_useful = page_W - Margini_L - Margini_R;
                ostampaSetting.Wimg = W_useful;
            }
            

            sFmt = "";
            XmlNode xNode1 = xNode.SelectSingleNode("titolo");

            // Numbering: a numera child of "1", or no numera child, prefixes numerazione and ". ";
            // any other value gives no prefix. E.g. "2.1" and titolo "Scopo" give "2.1. Scopo";
            // numera "0" gives "Scopo".
            if (xNode.SelectSingleNode("numera") != null)
            {
                if (xNode.SelectSingleNode("numera").InnerText == "1") sFmt = numerazione + ". ";
            }
                        
            if (xNode.SelectSingleNode("numera") == null) sFmt = numerazione + ". ";
            
            sTitolo = "";
            // Without a titolo child the text stays empty and the number prefix is dropped as
            // well.
            if (xNode.SelectSingleNode("titolo") != null)
            {
                sTitolo = sFmt + xNode.SelectSingleNode("titolo").InnerText;
            }

            if (xNode.Attributes != null)
            {
                if (xNode.Attributes.GetNamedItem("newpage") != null)
                {
                    if (xNode.Attributes.GetNamedItem("newpage").Value == "1")
                    {   // nuova pagina 
                        // The break helper runs before the heading paragraph is appended.
                        stampa_OO_insert_breakpage(ref oDoc, true, false);
                    }
                }
            }

            

            // testo form

            oPara.TextContent.Add(new SimpleText(oDoc, sTitolo));


            

            string sstyle = "";
            // The element name picks the heading style: capitolo, subcapitolo and paragrafo map to
            // the Heading_20_1, _2 and _3 names; any other name leaves an empty style name.
            if (xNode.Name == "capitolo") sstyle = Headings.Heading_20_1.ToString();
            if (xNode.Name == "subcapitolo") sstyle = Headings.Heading_20_2.ToString();
            if (xNode.Name == "paragrafo") sstyle = Headings.Heading_20_3.ToString();


            oPara.StyleName = sstyle;

            oDoc.Content.Add(oPara);
        }

        /// <summary>
        /// Appends one paragraph holding the given title. ostyle must be null or an object array,
        /// since the cast throws on anything else; the caller in this document passes null.
        /// </summary>
        private void stampa_OO_titolo_string(string titolo, ref TextDocument oDoc, object ostyle, int level, int dim, string sbreak,string align)
        {
            object[] lstrborder = (object[])ostyle;


            string sFmt = "";
            string[] lsFmt = new string[] { "", "BTLF","","" };
            Paragraph oPara = ParagraphBuilder.CreateStandardTextParagraph(oDoc);
            FormatedText aText;     
            // page dimensions
            int page_W = 0;
            clStampaSetting ostampaSetting = Progetto.StampaSettings.Find(s => s.relazione == "RTI");
            if (ostampaSetting != null)
            {
                 page_W = ostampaSetting.page_W;          
                int Margini_L = ostampaSetting.Margini_L;
                int Margini_R = ostampaSetting.Margini_R;
                int Margini_T = ostampaSetting.Margini_T;
                int Margini_B = ostampaSetting.Margini_B;
                int W_useful = page_W - Margini_L - Margini_R;
                ostampaSetting.Wimg = W_useful;
            }


            sFmt = "";
            
            // testo form

            aText  = new FormatedText(oDoc,"T1",titolo);
            string sstyle = "";
            // Levels 1 to 3 set a heading style name on the run; level 0 or any other value sets
            // none. dim above zero sets the font size.
            if (level == 1) sstyle = Headings.Heading_20_1.ToString();
            if (level == 2) sstyle = Headings.Heading_20_2.ToString();
            if (level == 3) sstyle = Headings.Heading_20_3.ToString();
            if (level == 0) sstyle = "";

            if (sstyle != "") aText.StyleName = sstyle;
            if (dim >0 ) aText.TextStyle.TextProperties.FontSize = dim.ToString ();
            
            // The alignment letter is case-sensitive, so only lowercase c, l, r or j have an
            // effect.
            if (align.StartsWith("c")) oPara.ParagraphStyle.ParagraphProperties.Alignment = TextAlignments.center.ToString();
            if (align.StartsWith("l")) oPara.ParagraphStyle.ParagraphProperties.Alignment = TextAlignments.left.ToString();
            if (align.StartsWith("r")) oPara.ParagraphStyle.ParagraphProperties.Alignment = TextAlignments.right.ToString();
            if (align.StartsWith("j")) oPara.ParagraphStyle.ParagraphProperties.Alignment = TextAlignments.justify.ToString();
                    
            oPara.TextContent.Add(aText);
            oDoc.Content.Add(oPara);
            // sbreak "page" calls the break helper with after=true, once the paragraph is already
            // in the document.
            if (sbreak == "page")
                {
            stampa_OO_insert_breakpage(ref oDoc, false, true);
            }
            else
            {
            }

        }


        /// <summary>
        /// Reads file, titolo, nome and descrizione from the node when it is not null; the file
        /// attribute replaces the filename argument.
        /// </summary>
        private void stampa_OO_insert_allegato(ref TextDocument oDoc, XmlNode xAllegato, string filename, bool btitolo)
        {

            string sFmt = "";
            string[] lsFmt = new string[] { "", "BTLF", "","" };
            string stitolo = "", nome = "", descrizione ="";

            int intFontsize = 10;
            if (xAllegato != null)
            {
                if (xAllegato.Attributes.GetNamedItem("file") != null)
                {
                    filename = xAllegato.Attributes.GetNamedItem("file").Value;
                }       
                if (xAllegato.Attributes.GetNamedItem("titolo") != null)
                {
                    stitolo = xAllegato.Attributes.GetNamedItem("titolo").Value;
                }       
                if (xAllegato.Attributes.GetNamedItem("nome") != null)
                {
                    nome= xAllegato.Attributes.GetNamedItem("nome").Value;
                }       
                if (xAllegato.Attributes.GetNamedItem("descrizione") != null)
                {
                    descrizione= xAllegato.Attributes.GetNamedItem("descrizione").Value;
                }
            }

            // Nothing is added when the resulting file does not exist.
            if (!File.Exists(filename)) return;

            
            // testo 

            sFmt = "";

            // testo form
            Paragraph oPara = ParagraphBuilder.CreateStandardTextParagraph(oDoc);


            bool bch = true;
            string sTitolo = "";
            if (btitolo)
            {
                sTitolo = stitolo +" \n\n";
                // With btitolo the title goes through stampa_OO_titolo_string as a level-2
                // heading, size 14, centered, with no break.
                stampa_OO_titolo_string(stitolo, ref oDoc, null, 2, 14, "", "c");
            }
        }

        /// <summary>
        /// fileext is split on "|", and each entry is handled on its own, so one missing or
        /// rejected file does not stop the ones after it.
        /// </summary>
        public void stampa_OO_insert_file(XmlNode xNode, ref TextDocument oDoc,string numerazione)
        {
            string sFmt = "";
            string[] lsFmt = new string[] { "", "BTLF","","" };

            // inserisce un file esterno all'interno del documento

            Paragraph oPara = ParagraphBuilder.CreateStandardTextParagraph(oDoc);

            int intFontsize = 10;
            if (xNode.Attributes.GetNamedItem("fileext") == null) return;

            string[] ssfile = xNode.Attributes.GetNamedItem("fileext").Value.Split('|');
            string filename="";
            foreach (string s in ssfile)
            {
                {
                    filename = s;
                    // An entry starting with "@" has every "@" replaced by DirFile_ext plus a
                    // backslash; the blank check comes after this substitution.
                    if (filename.StartsWith("@")) filename = filename.Replace("@", DirFile_ext + "\\");
                    if (filename.Trim() != "")
                    {

                        if (!File.Exists(filename))
                        {
                            MessageBox.Show("impossibile inserire il file " + filename + "\n File non trovato!");
                        }
                        else if (Path.GetExtension(filename) != ".odt")
                        {
                            MessageBox.Show("Impossibile inserire il file " + filename +
                                ". \n Tipo di file non compatibile. \n Sono ammessi solo i file tipo .odt");
                        }
                        else
                        {
                            //apro il file indicato 

                            string sOriginalfilename = filename;
                            TextDocument toDoc = new TextDocument();
                            toDoc.Load (filename);

                            // aggiungo al documento corrente
                            foreach (IContent ois in toDoc.Content) oDoc.Content.Add(ois);
                        }

                    }
                }
            }
        }



        /// <summary>
        /// Called with before=true by the element methods when newpage is "1", and with after=true
        /// by stampa_OO_titolo_string when sbreak is "page".
        /// </summary>
        private void stampa_OO_insert_breakpage(ref TextDocument oDoc, bool before , bool after)
        {
            Paragraph oPara = new Paragraph(oDoc);
        }





        // ***********************************************
        public void stampa_OO_test()
        {
        }


        public void stampa_delibera_10()
        {
            // The template is looked up by a fixed name in DirFile_ext; when it is missing only a
            // message box is shown.
            string sFilein = DirFile_ext + "\\SCHEDA_TECNICA_Delega_10.rtf";
            string sLavori = "";
            if (File.Exists(sFilein) == false)
            {
                MessageBox.Show("Impossibile trovare il file base delega");
            }
            else
            {
                RTB1.LoadFile(sFilein);
                sLavori = Progetto.nome_committente ;
                // The placeholder is replaced in the raw RTF string, so it must appear there as
                // literal characters, not split by formatting codes.
                RTB1.Rtf = RTB1.Rtf.Replace("%%committente%%",sLavori) ;

                // The output name is fixed, so every call overwrites the same test.rtf in DirDoc.
                string sFileout = DirDoc + "\\test.rtf";
                Stream file;
                string a, c;
                int i;
                bool bInErrore;
                bool bRitornaAlChiamanteImmediatamente;

                bool bw = true;
                bw = true;
                file = File.Open(sFilein, FileMode.Open);
                a = null;
                c = "";
                i = 0;

                bInErrore = false;
                bRitornaAlChiamanteImmediatamente = false;
                bw = true;
                bw = false;
              
                StreamWriter oStream;
                oStream = new StreamWriter (sFileout);
                using (StreamReader r = new StreamReader(file))
                {
                    a = r.ReadToEnd();


                    a.Replace("%x10%", "aa");
                    a.Replace("%x11%", "bb");
                    bw = true;
                    r.Close();
                    // The file written is the control's RTF after the replacement made at 810.
                    oStream.Write(RTB1.Rtf);
                    oStream.Close();
                    // Process.Start with a file path opens test.rtf in the application the system
                    // associates with .rtf files.
                    Process.Start(sFileout);

                }
            }
        }

    }

}
