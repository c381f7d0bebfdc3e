/*
 * Builds a printable report in RTF from an XML report definition, then opens the saved file.
 * stampa_RTF finds the XML file for the requested report and copies the report's attributes from
 * the project data file into the definition's settings element. When StampaSetting_Gen.formato is
 * 1 it passes the root element to stampa_relazione_RTF and stops there. Otherwise it uses
 * DW.RtfWriter to build the header, footer, title table, summary, numbered chapters with text,
 * tables and images, using the table and image helpers below. It then saves the result in the
 * project folder and starts it as a process. errore_id is updated as each stage begins, and the
 * final error message reports it.
 */
using System;
using System.IO;
using System.Diagnostics;
using System.Windows.Forms;
using System.Management;
using System.Xml;


using System.Collections.Generic;
using DW.RtfWriter;
using BorderStyle = DW.RtfWriter.BorderStyle;

namespace briraDor
{
    public partial class frmMain : System.Windows.Forms.Form
    {
        /// <summary>
        /// voci is passed through only to stampa_relazione_RTF. relazione selects the report by
        /// name and also names the output file. Every failure ends in a message box, not an
        /// exception thrown to the caller.
        /// </summary>
        public void stampa_RTF(string voci, string relazione)
        {
            // Controls the two-pass build loop below. It is false on the first pass and true on
            // the second.
            bool ok = false;
            // Progress code shown in the catch-all message, so a failure can be traced to the
            // stage that was running.
            string errore_id = "";
            // Collects the text of each page-marker paragraph during a pass. The summary page of
            // the next pass lists these entries.
            List<string> stampaSommario = new List<string>();
            try
            {
                XmlDocument xmldoc = new XmlDocument();
                // With no resolver, loading does not fetch DTDs or other external resources that
                // the file refers to.
                xmldoc.XmlResolver = null;
                string filein = "";
                filein = relazione;
                string filerelazione = "";
                clRelazione rist = new clRelazione();
                // For this name, rist keeps the freshly constructed instance, so it is not null
                // and the project-data merge below runs for it too. The File.Exists check is
                // skipped on this branch, so a missing file shows up as a load error with code
                // 23020.
                if (relazione == "Sintesi_Risultati")
                {
                    filein = Relazione_Xml_SintesiRisultati;
                }
                else
                {
                    // If no entry matches, rist becomes null and filein keeps the report name
                    // itself. The existence check then tests that name as a path.
                    rist = frmMain.Relazioni.Find(r => r.nome == relazione);
                    if (rist != null)
                    {
                        filein = rist.XmlFile;
                        filerelazione = rist.nome;
                        if (filerelazione == "") filerelazione = "relazione";
                        filerelazione = Path.Combine(DirTmp, filerelazione + ".rtf");
                    }
                    
                    // Stops with a message naming the report rather than the file path.
                    if (!File.Exists(filein))
                    {
                        MessageBox.Show("impossibile trovare il file " + relazione);
                        return;
                    }
                    
                }
                errore_id = "23001";

                // Header (row) and footer (rof) parts, filled later from the settings element.
                // Only the first two slots of each are used in the header text.
                string[] row = new string[3] { "", "", "" };
                string[] rof = new string[3] { "", "", "" };
                int rowFsize = 11, pFsize = 11;
                List<string> imglist = new List<string>();

                // Each pair holds a code and a condition parsed from a project-data attribute. The
                // default is code "0" with an empty condition.
                string [] MC=new string[2]{"0",""}, MN=new string[2]{"0",""} , NM=new string[2]{"0",""};
                string xcond = "", fcond = "",  specif;
                int iii = 0;
                int fonttableperc = 10;
                int nrigtable = 0, ncoltable = 0;
                int icoltable = 0;
                int ncolmerge = 0;
                int irigtablebis;
                int icoltablebis;
                int tbmergeindex = 0;
                string tableRowString = "";
                string tb_td_font = "";
                string imgelePath = "";
                errore_id = "23020";
                // Any load or parse error propagates to the outer catch and is reported as 23020.
                xmldoc.Load(filein);
                XmlNode nodi = xmldoc.SelectSingleNode("*");
                // A document with no root element ends the method silently.
                if (nodi == null) return;
                XmlNode xmln_settings;
                XmlNode xmln_paragrafi, xmln_subparagrafi;
                XmlNode xmltable_merge, xmltable_nodo;
                XmlNodeList xnmlist;
                XmlNodeList xmlF;
                XmlNode xmlF1;
                XmlNode xmlelenodi;
                XmlNode xml_node;
                int nrig, ncol;
                RtfTable tab;
                FontDescriptor tabfont;
                int tabfsiz;
                Align tabalign;
                xmln_settings = nodi.SelectSingleNode("settings");
                // A settings element is created and appended if missing. Later steps copy
                // attributes into it and read it back, so they can always find it.
                if (xmln_settings == null)
                {
                    xmln_settings = xmldoc.CreateElement("settings");

                    XmlElement newElem0 = xmldoc.CreateElement("settings");
                    nodi.AppendChild(xmln_settings);
                }
                                
                // In this format the RTF is produced by stampa_relazione_RTF. The root gets a
                // relazione attribute with the report name, or an empty string when no report
                // entry matched. Errors there are shown in a message box, and the method returns
                // in both cases.
                if (StampaSetting_Gen.formato == 1)
                {
                    try
                    {
                        ((System.Xml.XmlElement)nodi).SetAttribute("relazione", rist != null ? rist.nome : "");
                        stampa_relazione_RTF(voci, nodi);
                        this.Cursor = Cursors.Default;
                        labelHelp.Visible = false;
                    }
                    catch (Exception x)
                    {
                        MessageBox.Show("Impossibile stampare la relazione di calcolo:\n"+ x.Message);
                    }

                    this.Cursor = Cursors.Default;
                    return;
                }

                errore_id = "23030";
                // The project data file supplies per-report settings under a RELAZIONI or
                // Relazioni element. Each missing piece stops the method with its own error code.
                if (rist != null)
                {

                    XmlDocument xmldocdati = new XmlDocument();
                    xmldocdati.XmlResolver = null;
                    if (File.Exists(fileXML_DatiProgetto))
                    {
                        xmldocdati.Load(fileXML_DatiProgetto);

                        // Takes the last top-level node of the data file, which is normally the
                        // root element after any XML declaration, and selects it by name.
                        xmltable_nodo = xmldocdati.SelectSingleNode(xmldocdati.ChildNodes[xmldocdati.ChildNodes.Count - 1].Name);
                    }
                    else
                    {
                        MessageBox.Show("Attenzione! Impossibile leggere i dati del progetto. \n Err R45d");
                        return;
                    }
                    
                    if (xmltable_nodo == null)
                    {
                        MessageBox.Show("Attenzione! File dei dati del progetto non corretto. \n Err R45e");
                        return;
                    }
                    xmltable_merge = xmltable_nodo.SelectSingleNode("RELAZIONI");
                    if (xmltable_merge == null) xmltable_merge = xmltable_nodo.SelectSingleNode("Relazioni");
                    if (xmltable_merge == null)
                    {
                        MessageBox.Show("Attenzione! File dei dati del progetto non corretto. \n Err R45f");
                        return;
                    }
                    specif = "";
                    // Both the genera and anteoperam attributes must be present. If either is
                    // missing, the method returns with no message and no document.
                    if (xmltable_merge.Attributes.GetNamedItem("genera") == null) return;
                    specif = xmltable_merge.Attributes.GetNamedItem("genera").Value;
                    specif = "";
                    if (xmltable_merge.Attributes.GetNamedItem("anteoperam") == null) return;
                    specif = xmltable_merge.Attributes.GetNamedItem("anteoperam").Value;
                    //MC COLORE E CONDIZIONE
                    MC = new string[2] { "0", "" };
                    // The attribute value is split at the first '|'. For example, "3|x>0" gives MC
                    // = {"3", "x>0"}. A value without '|' only replaces the code, and any parts
                    // after the second are ignored. The same pattern follows for CDF into MN and
                    // NodMet into NM.
                    if (xmltable_merge.Attributes.GetNamedItem("CDP") != null)
                    {
                        xcond = xmltable_merge.Attributes.GetNamedItem("CDP").Value;
                        MC[0] = xcond.Split('|')[0];
                        if (xcond.Split('|').Length > 1) MC[1] = xcond.Split('|')[1];
                    }
                    //MN COLORE E CONDIZIONE
                    MN = new string[2] { "0", "" };
                    if (xmltable_merge.Attributes.GetNamedItem("CDF") != null)
                    {
                        fcond = xmltable_merge.Attributes.GetNamedItem("CDF").Value;
                        MN[0] = fcond.Split('|')[0];
                        if (fcond.Split('|').Length > 1) MN[1] = fcond.Split('|')[1];
                    }
                    //NM  COLORE E CONDIZIONE
                    NM = new string[2] { "0", "" };
                    if (xmltable_merge.Attributes.GetNamedItem("NodMet") != null)
                    {
                        fcond = xmltable_merge.Attributes.GetNamedItem("NodMet").Value;
                        NM[0] = fcond.Split('|')[0];
                        if (fcond.Split('|').Length > 1) NM[1] = fcond.Split('|')[1];
                    }

                    // The report's own settings live in a child element named after the report in
                    // upper case. For example, a report named Sintesi_Risultati is looked up as
                    // SINTESI_RISULTATI.
                    xmltable_nodo = xmltable_merge.SelectSingleNode(relazione.ToUpper());
                    if (xmltable_nodo == null)
                    {
                        MessageBox.Show("Attenzione! File dei dati del progetto non corretto. \n Err R45f");
                        return;
                    }
                    
                    //copia pie di pagina generale
                    string footergen = "";
                    // The shared footer text, used to fill the %%pie_pagina_generale%% placeholder
                    // below. It stays empty when the attribute is absent.
                    if (xmltable_merge.Attributes.GetNamedItem("footer_gen") != null)
                    {
                        footergen = xmltable_merge.Attributes.GetNamedItem("footer_gen").Value;
                    }
                    // Every attribute of the report element is copied onto settings, overwriting
                    // existing ones with the same name, after the two placeholders are replaced.
                    // For example, titolo="Relazione %%descrizione_sintetica_progetto%%" with
                    // project description "Ponte A" becomes titolo="Relazione Ponte A".
                    foreach (XmlAttribute xattf in xmltable_nodo.Attributes)
                    {
                        specif = xattf.Value;
                        specif = specif.Replace("%%descrizione_sintetica_progetto%%", frmMain.Progetto.descrizione_sintetica);
                        specif = specif.Replace("%%pie_pagina_generale%%", footergen);
                        ((System.Xml.XmlElement)xmln_settings).SetAttribute(xattf.Name, specif);
                    }
                }

                errore_id = "23040";
                clStampaSetting stampaSet;
                // Page settings are looked up first under "RTI", then under "default". If neither
                // exists, a new instance is added to the project's list.
                stampaSet = frmMain.Progetto.StampaSettings.Find(s => s.relazione == "RTI");
                if (stampaSet == null)
                {
                    stampaSet = frmMain.Progetto.StampaSettings.Find(s => s.relazione == "default");
                    if (stampaSet == null)
                    {
                        stampaSet = new clStampaSetting();
                        frmMain.Progetto.StampaSettings.Add(stampaSet);
                    }
                }
                //crea la riga caption image con i bordi vuoti come riempimento
                string[] rif = new string[4] { "", "BTLF", "", "" };

                int FormatoW = stampaSet.page_W;
                double mL = stampaSet.Margini_L;
                double mR = stampaSet.Margini_R;
                double mT = stampaSet.Margini_T;
                double mB = stampaSet.Margini_B;
                // Usable text width from the page settings, truncated. For example, page_W 595
                // with margins 50 and 50 gives W = 495. It is computed before the parametri_stampa
                // overrides below, so those overrides change the document margins but not W.
                double W = Math.Truncate(FormatoW - mL - mR);
                stampaSet.Wimg = int.Parse(W.ToString());
                xmln_settings = nodi.SelectSingleNode("settings");
                if (xmln_settings != null)
                {
                    xml_node = xmln_settings.SelectSingleNode("parametri_stampa");
                    if (xml_node != null)
                    {
                        if (xml_node.Attributes.GetNamedItem("mT") != null)
                        {
                            // Overrides must be whole numbers. A value such as "12.5" fails
                            // int.Parse, and the empty catch keeps the value from the page
                            // settings.
                            try { mT = int.Parse(xml_node.Attributes.GetNamedItem("mT").Value); }
                            catch { }
                        }
                        if (xml_node.Attributes.GetNamedItem("mB") != null)
                        {
                            try { mB = int.Parse(xml_node.Attributes.GetNamedItem("mB").Value); }
                            catch { }
                        }
                        if (xml_node.Attributes.GetNamedItem("mL") != null)
                        {
                            try { mL = int.Parse(xml_node.Attributes.GetNamedItem("mL").Value); }
                            catch { }
                        }
                        if (xml_node.Attributes.GetNamedItem("mR") != null)
                        {
                            try { mR = int.Parse(xml_node.Attributes.GetNamedItem("mR").Value); }
                            catch { }
                        }
                    }
                }
                errore_id = "23050";
                RtfDocument document;
                string docPathW;
                // The whole document is rebuilt on each pass, and only the document from the
                // second pass is saved. On that pass the summary can list the entries collected in
                // stampaSommario during the first pass.
                while (true)
                {
                    // Each pass starts from an empty A4 portrait document. Fonts and colours are
                    // registered on it because descriptors belong to the document that created
                    // them. color04, a light grey, is the one used for shaded table cells.
                    document = new RtfDocument(PaperSize.A4, PaperOrientation.Portrait, Lcid.Italian);
                    FontDescriptor roman = document.createFont("Times New Roman");
                    FontDescriptor arial = document.createFont("Arial");
                    FontDescriptor courier = document.createFont("Courier New");
                    ColorDescriptor color01 = document.createColor(new Color("ff0000"));
                    ColorDescriptor color02 = document.createColor(new Color(0, 0, 255));
                    ColorDescriptor color03 = document.createColor(new Color(0, 0, 0));
                    ColorDescriptor color04 = document.createColor(new Color(220, 220, 220));
                    ColorDescriptor color00 = document.createColor(new Color(220, 220, 220));
                    // Output path in the project folder, named after the report, for example
                    // "Sintesi_Risultati.rtf".
                    docPathW = frmMain.DirPrjCDS + "\\" + relazione + ".rtf";
                    errore_id = "23060";
                    // The margins go through a string to convert double to float. Values that came
                    // from int.Parse round-trip exactly.
                    document.Margins[Direction.Left] = float.Parse(mL.ToString());
                    document.Margins[Direction.Right] = float.Parse(mR.ToString());
                    document.Margins[Direction.Top] = float.Parse(mT.ToString());
                    document.Margins[Direction.Bottom] = float.Parse(mB.ToString());
                    errore_id = "23070";
                    // Reset on each pass so a size read on the previous pass does not carry over.
                    // A size attribute below 1 falls back to 12, not to this default.
                    rowFsize = 11;
                    if (xmln_settings != null)
                    {
                        xmlelenodi = xmln_settings.SelectSingleNode("header");
                        if (xmlelenodi != null)
                        {
                            row[0] = xmlelenodi.InnerText;
                            if (xmlelenodi.Attributes.GetNamedItem("size") != null) rowFsize = int.Parse(xmlelenodi.Attributes.GetNamedItem("size").Value);
                            if (rowFsize < 1) rowFsize = 12;
                        }
                        xmlelenodi = xmln_settings.SelectSingleNode("footer");
                        if (xmlelenodi != null)
                        {
                            rof[0] = xmlelenodi.InnerText;
                            // The footer size is read only when the footer element also has a
                            // numpag attribute.
                            if (xmlelenodi.Attributes.GetNamedItem("numpag") != null)
                            {
                                if (xmlelenodi.Attributes.GetNamedItem("size") != null) pFsize = int.Parse(xmlelenodi.Attributes.GetNamedItem("size").Value);
                                if (pFsize < 1) pFsize = 12;
                            }
                        }
                        if (xmln_settings.Attributes.GetNamedItem("header") != null)
                        {
                            // Header and footer attributes on settings take precedence over the
                            // element text, split at '|'. For example, "Titolo|Capitolo" gives row
                            // = {"Titolo", "Capitolo", ""}. Extra parts beyond three are dropped.
                            string[] tt = xmln_settings.Attributes.GetNamedItem("header").Value.Split('|');
                            for (iii = 0; iii < Math.Min(tt.Length, row.Length); iii++)
                            {
                                row[iii] = tt[iii];
                            }
                        }
                        if (xmln_settings.Attributes.GetNamedItem("footer") != null)
                        {
                            string[] tt = xmln_settings.Attributes.GetNamedItem("footer").Value.Split('|');
                            for (iii = 0; iii < Math.Min(tt.Length, rof.Length); iii++)
                            {
                                rof[iii] = tt[iii];
                            }
                        }
                    }
                    // Centered header text is the first part, plus " - " and the second part when
                    // one is present.
                    RtfParagraph par = document.Header.addParagraph();
                    specif = row[0];
                    if (row[1] != "") specif = specif + " - " + row[1];
                    par.Text = specif;
                    par.Alignment = Align.Center;
                    par.DefaultCharFormat.FontSize = rowFsize;
                    // The footer uses a fixed text ending in "Pag.   /      ".
                    par = document.Footer.addParagraph();
                    par.Text = "Meltania engineering / www.meltania.com - Pag.   /      ";
                    specif = rof[0];
                    if (rof[1] != "") specif = specif + "\n" + rof[1];
                    specif += "\n pag.   /      ";
                    par.Alignment = Align.Center;
                    // The two fields are placed by offsets counted back from the text length. The
                    // current page goes at length-9, inside the blanks after "Pag.", and the page
                    // total goes at length-7, where the slash is. If the fixed text is edited, it
                    // must keep that tail.
                    iii = par.Text.Length;
                    par.addControlWord(iii - 9, RtfFieldControlWord.FieldType.Page);
                    par.addControlWord(iii - 7, RtfFieldControlWord.FieldType.NumPages);
                    errore_id = "23080";
                    // The title goes into cell 0,0 of an eight-row, one-column table that is 20
                    // narrower than W. For example, W 495 gives a width of 475. The size attribute
                    // sets pFsize, while the cell text uses Arial 14.
                    xmlelenodi = nodi.SelectSingleNode("titolo");
                    if (xmlelenodi != null)
                    {
                        specif = xmlelenodi.InnerText;
                        pFsize = 24;
                        if (xmlelenodi.Attributes.GetNamedItem("size") != null) pFsize = int.Parse(xmlelenodi.Attributes.GetNamedItem("size").Value);
                        par = document.addParagraph();
                        nrig = 8; ncol = 1;
                        tab = stampa_rtf_impostatabella_old(document, nrig, ncol, arial, 14, int.Parse(W.ToString()) - 20, Align.Center);
                        tabfont = arial; tabfsiz = 14;
                        tabalign = Align.Center;
                        tab.TitleRowCount = 1;
                        tab.Alignment = Align.Center;
                        stampa_rtf_insertdatitabella(specif, tab, 0, 0, true, tabfont, tabfsiz, tabalign, rif);
                    }
                    errore_id = "23090";
                    // The summary begins on a new page under an H1 heading. It lists each titolo
                    // element of sommario, then the page-marker entries gathered in the previous
                    // pass. On the first pass that list is empty.
                    XmlNode iNde = nodi.SelectSingleNode("sommario");
                    par = document.addParagraph();
                    par.StartNewPage = true;
                    stampa_rtf_par_H1(par);
                    par.Text = "SOMMARIO";
                    if (iNde != null)
                    {
                        // Entries are added only when a sommario element exists. Without it, only
                        // the heading is printed.
                        foreach (XmlNode xt in iNde.SelectNodes("titolo"))
                        {
                            par = document.addParagraph();
                            stampa_rtf_par_p(par, "J", 11);
                            par.Text = xt.InnerText;
                        }
                        foreach (string ss in stampaSommario)
                        {
                            par = document.addParagraph();
                            stampa_rtf_par_p(par, "J", 11);
                            par.Text = ss;
                        }
                    }
                    // Applies to the last paragraph added above, which is the heading itself when
                    // there are no entries.
                    par.StartNewPage = true;

                    errore_id = "23100";
                    icoltable = 0;
                    ncolmerge = 0;
                    // icoltable numbers the chapters, and ncolmerge numbers the paragraphs inside
                    // the current chapter.
                    foreach (XmlNode xnodo in nodi.ChildNodes)
                    {
                        if (xnodo.Name == "testo")
                        {
                            stampa_rtf_insert_testo_old(xnodo, ref document);
                        }
                        
                        // A marker paragraph with a page field is added for every child node of
                        // the root, including settings and titolo. Its text is also appended to
                        // stampaSommario, which is never cleared, so the second pass adds to it
                        // again.
                        par = document.addParagraph();
                        par.Text = "pag                 ";
                        par.addControlWord(5, RtfFieldControlWord.FieldType.Page);
                        stampaSommario.Add(par.Text);
                        ncolmerge = 0;
                        // Only children with a paragrafi element increase the chapter number. For
                        // example, the second such child numbers its headings 2.x.
                        xmln_paragrafi = xnodo.SelectSingleNode("paragrafi");
                        if (xmln_paragrafi != null)
                        {
                            icoltable++;
                            foreach (XmlNode xnlistp in xmln_paragrafi.SelectNodes("paragrafo"))
                            {
                                // Only paragraphs whose numera is "1" advance the counter. Numera
                                // values 1, 0, 1 give headings 2.1, 2.1 and 2.2 in chapter 2.
                                if (xnlistp.SelectSingleNode("numera")!=null)
                                {
                                    if (xnlistp.SelectSingleNode("numera").InnerText == "1") ncolmerge++;
                                }

                                tableRowString = "";
                                // A paragraph without titolo still gets an empty H2 paragraph.
                                if (xnlistp.SelectSingleNode("titolo") != null) tableRowString = icoltable + "." + ncolmerge + " - " + xnlistp.SelectSingleNode("titolo").InnerText;
                                par = document.addParagraph();
                                stampa_rtf_par_H2(par);
                                par.Text = tableRowString;

                                xmln_subparagrafi = xnlistp.SelectSingleNode("subparagrafi");
                                // The children of subparagrafi are handled in document order.
                                // Testo, tabella and immagine elements each produce output, and
                                // other names are passed over.
                                if (xmln_subparagrafi != null) foreach (XmlNode xn in xmln_subparagrafi.ChildNodes)
                                {
                                    if (xn.Name == "testo")
                                    {
                                        // The size attribute updates rowFsize, but the text
                                        // paragraph is formatted by stampa_rtf_par_p with a fixed
                                        // size of 11.
                                        if (xn.Attributes.GetNamedItem("size") != null) rowFsize = int.Parse(xn.Attributes.GetNamedItem("size").Value);
                                        specif = xn.InnerText;
                                        par = document.addParagraph();
                                        stampa_rtf_par_p(par, "J", 11);
                                        // The "\n\r" suffix adds a line break after the text
                                        // inside the same paragraph.
                                        par.Text = xn.InnerText + "\n\r";
                                    }
                                    try
                                    {
                                        if (xn.Name == "tabella")
                                        {
                                            nrigtable = 0;
                                            ncoltable = 0;
                                            tbmergeindex = 0;
                                            // The row count comes from the rows attribute, or else
                                            // from the number of tr children.
                                            if (xn.Attributes.GetNamedItem("rows") != null)
                                            {
                                                nrigtable = int.Parse(xn.Attributes.GetNamedItem("rows").Value);
                                            }
                                            else
                                            {
                                                nrigtable = xn.SelectNodes("tr").Count;
                                            }
                                            // The column count comes from cols, or else from the
                                            // widest row. For example, rows with 3, 5 and 4 td
                                            // elements give 5 columns.
                                            if (xn.Attributes.GetNamedItem("cols") != null)
                                            {
                                                ncoltable = int.Parse(xn.Attributes.GetNamedItem("cols").Value);
                                            }
                                            else
                                            {
                                                xnmlist = xn.SelectNodes("tr");
                                                foreach (XmlNode xx in xnmlist)
                                                {
                                                    xmlF1 = (XmlNode)xx;
                                                    if (xmlF1.SelectNodes("td").Count > ncoltable) ncoltable = xmlF1.SelectNodes("td").Count;
                                                }
                                            }
                                            nrig = nrigtable;
                                            ncol = ncoltable;
                                            // The default column width is W divided by the column
                                            // count, rounded and capped at 50. For example, W 495
                                            // with 12 columns gives 41, and with 5 columns the cap
                                            // gives 50. With zero columns the double division
                                            // gives infinity, and the cap again yields 50.
                                            fonttableperc = (int)Math.Min(50, Math.Round(W / ncol, 0));
                                            // colw sets one width for all columns. colsw, applied
                                            // after table creation, sets them one by one from
                                            // dash-separated integers such as "100-200-150".
                                            if (xn.Attributes.GetNamedItem("colw") != null) fonttableperc = int.Parse(xn.Attributes.GetNamedItem("colw").Value);
                                            tab = stampa_rtf_impostatabella_old(document, nrig, ncol, arial, 10, fonttableperc, Align.Center);
                                            tabfont = arial; tabfsiz = 10;
                                            tabalign = Align.Center;
                                            tab.TitleRowCount = 1;
                                            if (xn.Attributes.GetNamedItem("colsw") != null)
                                            {
                                                string[] tarw = xn.Attributes.GetNamedItem("colsw").Value.Split('-');
                                                for (iii = 0; iii < tarw.Length; iii++)
                                                {
                                                    tab.setColWidth(iii, int.Parse(tarw[iii]));
                                                }
                                            }
                                            xmlF = xn.SelectNodes("tr");
                                            irigtablebis = 0;

                                            // irigtablebis is the table row of the current tr.
                                            // icoltablebis counts td elements and goes up by one
                                            // per td even after a merge.
                                            foreach (XmlNode x in xmlF)
                                            {
                                                tableRowString = ""; tb_td_font = "";
                                                icoltablebis = 0;
                                                xnmlist = x.SelectNodes("td");
                                                foreach (XmlNode xb in xnmlist)
                                                {
                                                    XmlNode a_merge;
                                                    // Only a font attribute changes the bold flag. A
                                                    // value containing "bold" sets it, and any other
                                                    // value clears it.
                                                    if (xb.Attributes.GetNamedItem("font") != null)
                                                    {
                                                        rif[0] = "";
                                                        if (xb.Attributes.GetNamedItem("font").Value.Contains("bold")) rif[0] = "B";
                                                    }
                                                    
                                                    a_merge = xb.Attributes.GetNamedItem("merge");                                                    
                                                    if (a_merge != null)
                                                    {
                                                        tb_td_font = xb.Attributes.GetNamedItem("merge").Value;
                                                        // A merge above 1 joins that many cells of the
                                                        // current row, starting at the current td's column.
                                                        if (int.Parse(tb_td_font) > 1)
                                                        {
                                                            tbmergeindex = icoltablebis;
                                                            // The span is clamped to the columns left. For
                                                            // example, with 4 columns, a merge of 5 at column 2
                                                            // becomes 2.
                                                            if (int.Parse(tb_td_font) > ncol - tbmergeindex) tb_td_font = (ncol - tbmergeindex).ToString();
                                                            tab.merge(irigtablebis, tbmergeindex, 1, int.Parse(tb_td_font));
                                                        }
                                                    }
                                                    
                                                    // A bgcolor attribute on either the row or the cell
                                                    // shades that cell in light grey. Its value is not
                                                    // read. It also sets the padding of the whole table
                                                    // to 10.
                                                    if (x.Attributes.GetNamedItem("bgcolor") != null || xb.Attributes.GetNamedItem("bgcolor") != null)
                                                    {
                                                        ((RtfBlockList)tab.cell(irigtablebis, icoltablebis)).DefaultCharFormat.BgColor = color04;
                                                        tab.CellPadding = 10f;
                                                    }
                                                    // Cell texts are joined with a trailing '|'. For
                                                    // example, cells A, B and C give "A|B|C|", which
                                                    // stampa_rtf_insertdatitabella receives as one row
                                                    // starting at column 0.
                                                    tableRowString = tableRowString + xb.InnerText + "|";
                                                    icoltablebis = icoltablebis + 1;
                                                }
                                                stampa_rtf_insertdatitabella(tableRowString, tab, irigtablebis, 0, true, tabfont, tabfsiz, tabalign, rif);
                                                icoltablebis = 0;
                                                irigtablebis = irigtablebis + 1;
                                            }
                                        }
                                        
                                    }
                                    catch (Exception e)
                                    {
                                        // Any exception while building a table shows one generic
                                        // message. The loop then moves on to the next element, so
                                        // the table may be left partly filled.
                                        MessageBox.Show("Errore in fase di stampa della tabella");
                                    }
                                    // The image path comes from the fullfilename attribute. A
                                    // missing attribute ends in the catch below, and a missing
                                    // file is skipped.
                                    if (xn.Name == "immagine")
                                    {
                                        try
                                        {
                                            imgelePath = xn.Attributes.GetNamedItem("fullfilename").Value;
                                            if (File.Exists(imgelePath))
                                            {
                                                par = document.addParagraph();
                                                par.Alignment = Align.Center;
                                                // The image sits between two empty paragraphs,
                                                // centered, with its width capped at W. A maxH of 0
                                                // leaves the height unchanged.
                                                stampa_insertImg(imgelePath, document, 0, Align.Center, int.Parse(W.ToString()));
                                                par = document.addParagraph();
                                            }
                                        }
                                        catch (Exception e)
                                        {
                                            MessageBox.Show("Errore in fase di stampa delle immagini");
                                        }
                                    }
                                }

                            }
                        }
                    }
                    errore_id = "23200";
                    // On the first pass ok is false, so it is set and the loop runs once more. The
                    // second pass breaks out with the finished document.
                    if (ok)
                    {
                        break;
                    }
                    ok = true;
                }
                errore_id = "23300";
                //salvataggio e stampa
                document.save(docPathW);
                errore_id = "23400";
                // The saved .rtf path itself is used as the process file name. Start reports
                // whether a new process was started.
                var ProgWord = new Process();
                ProgWord.StartInfo.FileName = docPathW;
                bool avviato = ProgWord.Start();
                errore_id = "23500";
                TimeSpan BefTime = new TimeSpan();
                if (avviato) BefTime = ProgWord.TotalProcessorTime;
                errore_id = "23600";
                bool EnOu = avviato && ProgWord.HasExited;
                // Each path in imglist is deleted as a file, then the list is cleared.
                foreach (string file in imglist)
                {
                    FileInfo filez = new FileInfo(file);
                    filez.Delete();
                }
                imglist.Clear();
                errore_id = "23700";
            }
            catch (Exception e)
            {
                // errore_id holds the last stage reached. For example, a malformed XML file is
                // reported as "Errore 23020".
                MessageBox.Show("Errore " + errore_id + " in fase di stampa : \n" + e.Message);
            }

        }
        //###############################################
        public static void stampa_insertImg(string imgpath, RtfDocument doc, int maxH, Align allinea, int Wimgmax)
        {
            
            // A missing file adds nothing. The image is always added as a JPG, and it is appended
            // to the document at its current end.
            if (!File.Exists(imgpath)) return;
            RtfImage toBeInserted = doc.addImage(imgpath, ImageFileType.Jpg);
            // The width is capped at Wimgmax. The height is capped only when maxH is positive, so
            // 0 means no height limit.
            if (toBeInserted.Width > Wimgmax) toBeInserted.Width = Wimgmax;
            if (toBeInserted.Heigth > maxH && maxH > 0) toBeInserted.Heigth = maxH;
            toBeInserted.StartNewPage = false;
            toBeInserted.Alignment = allinea;
        }
        /// <summary>
        /// The caller creates the table. Borders, widths, row heights and fonts come from
        /// StampaSetting_Gen, not from the size argument.
        /// </summary>
        private void stampa_rtf_impostatabella(ref RtfTable table,ref RtfDocument doc, int rows, int cols, FontDescriptor font, int size, int colw, int[] colsw, Align allinea)
        {
            int iii;
            // tabella_borders has the form "outer|inner". The codes are 0 none, 1 single, 2 double
            // and -1 dashed then dotted. Any other code leaves that border as it was.
            string[] sss = StampaSetting_Gen.tabella_borders.Split('|');
            ColorDescriptor colorborders = StampaSetting_Gen.color.grey;
            if (sss[0] == "0") table.setOuterBorder(BorderStyle.None, 0);
            if (sss[0] == "1") table.setOuterBorder(BorderStyle.Single, 1);
            if (sss[0] == "2") table.setOuterBorder(BorderStyle.Double, 1);
            // For -1, both the dashed and the dotted call run, in that order.
            if (sss[0] == "-1") table.setOuterBorder(BorderStyle.Dashed, 1);
            if (sss[0] == "-1") table.setOuterBorder(BorderStyle.Dotted, 1);
            if (sss.Length>1)
            {
                if (sss[1] == "0") table.setInnerBorder(BorderStyle.None, 0, colorborders);
                if (sss[1] == "1") table.setInnerBorder(BorderStyle.Single, 1, colorborders);
                if (sss[1] == "2") table.setInnerBorder(BorderStyle.Double, 1, colorborders);
                if (sss[1] == "-1") table.setInnerBorder(BorderStyle.Dashed, 1, colorborders);
                if (sss[1] == "-1") table.setInnerBorder(BorderStyle.Dotted, 1, colorborders);
            }
            

            

            table.Alignment = allinea;
            table.CellPadding = (float)StampaSetting_Gen.cell_paddings;
            // colsw overrides colw for the indexes it covers. colw keeps the last value, so
            // columns past the array reuse it. For example, colsw {100, 200} with 4 columns gives
            // widths 100, 200, 200 and 200.
            for (iii = 0; iii < cols; iii++)
            {
                if (colsw.Length>iii) colw = colsw[iii];
                table.setColWidth(iii, colw);
            }
            // Row height is twice the padding plus the paragraph font size. For example, padding 3
            // and size 10 give 16.
            int rh = StampaSetting_Gen.cell_paddings * 2 + StampaSetting_Gen.size.p;
            for (iii = 0; iii < rows; iii++)
            {
                table.setRowHeight(iii, rh);
            }
            // Every cell gets the given font at the paragraph size. Cell 0,0 is then set to the
            // first-row size in bold.
            for (iii = 0; iii < rows; iii++)
            {
                for (int jjj = 0; jjj < cols; jjj++)
                {
                    ((RtfBlockList)table.cell(iii, jjj)).DefaultCharFormat.Font = font;
                    ((RtfBlockList)table.cell(iii, jjj)).DefaultCharFormat.FontSize = StampaSetting_Gen.size.p;    
                }
                
            }
            table.TitleRowCount = 1;
            ((RtfBlockList)table.cell(0, 0)).DefaultCharFormat.Font = font;
            ((RtfBlockList)table.cell(0, 0)).DefaultCharFormat.FontSize = StampaSetting_Gen.size.table_1_row;
            ((RtfBlockList)table.cell(0, 0)).DefaultCharFormat.FontStyle.addStyle(FontStyleFlag.Bold);
            table.Margins[Direction.Bottom] = 5;
        }
        /// <summary>
        /// Creates the table on doc with fixed styling: thin grey inner borders, a darker 1-point
        /// outer border, equal column widths and rows 18 high. The size argument is not read, and
        /// cell 0,0 is always 14 bold.
        /// </summary>
        public static RtfTable stampa_rtf_impostatabella_old(RtfDocument doc, int rows, int cols, FontDescriptor font, int size, int colw, Align allinea)
        {
            int iii;
            // Border colours are registered on doc because colour descriptors are tied to the
            // document.
            ColorDescriptor colorborders = doc.createColor(new DW.RtfWriter.Color(50, 50, 50));
            ColorDescriptor coloroutborders = doc.createColor(new DW.RtfWriter.Color(10, 10, 10));
            RtfTable table = doc.addTable(rows, cols);
            table.Alignment = allinea;
            table.setInnerBorder(BorderStyle.Single, 0.2f, colorborders);
            table.setOuterBorder(BorderStyle.Single, 1f, coloroutborders);
            // Every column gets the same width, colw. Callers that need different widths call
            // setColWidth afterwards.
            for (iii = 0; iii < cols; iii++)
            {
                table.setColWidth(iii, colw);
            }
            for (iii = 0; iii < rows; iii++)
            {
                table.setRowHeight(iii, 18);
            }
            table.TitleRowCount = 1;
            ((RtfBlockList)table.cell(0, 0)).DefaultCharFormat.Font = font;
            ((RtfBlockList)table.cell(0, 0)).DefaultCharFormat.FontSize = 14;
            ((RtfBlockList)table.cell(0, 0)).DefaultCharFormat.FontStyle.addStyle(FontStyleFlag.Bold);
            table.Margins[Direction.Bottom] = 5;
            table.setInnerBorder(BorderStyle.Single, 0.2f, colorborders);
            table.setOuterBorder(BorderStyle.Single, 1f, coloroutborders);

            return table;
        }
        /// <summary>
        /// Same as stampa_insertImg, except that the width cap comes from Stampa.Wimg instead of a
        /// parameter.
        /// </summary>
        private void stampa_rtf_insertImg(string imgpath, ref RtfDocument doc, int maxH, Align allinea)
        {
            
            if (!File.Exists(imgpath)) return;
            RtfImage toBeInserted = doc.addImage(imgpath, ImageFileType.Jpg);
            // The height cap applies only when maxH is positive.
            if (toBeInserted.Width > Stampa.Wimg) toBeInserted.Width = Stampa.Wimg;
            if (toBeInserted.Heigth > maxH && maxH > 0) toBeInserted.Heigth = maxH;
            toBeInserted.StartNewPage = false;
            toBeInserted.Alignment = allinea;
        }

    }
}
