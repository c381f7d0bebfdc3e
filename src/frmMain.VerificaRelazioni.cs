/*
 * Builds, checks and prints the XML that describes a calculation report. xTabCombCarichiSLE reads
 * the COMBINAZIONI_SLE nodes of the input XML file and turns each one into a "tabella" element.
 * Relazione_verifica_formatoXML walks the "testo" and "tabella" elements below a root node and
 * hands each to relazione_verifica_testo or relazione_verifica_tabella. Those two replace
 * variables through func_replace_text_var and record the outcome in attributes such as imgindex,
 * request, chkvalue and msg, and the file is then saved back. stampa_relazione_DOC picks direct
 * RTF output or the background worker, and stampa_report_RTF_old writes header, footer and chapter
 * nodes into an RTF file and opens it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;

namespace briraDor
{
    public partial class frmMain : Form
    {

        /// <summary>
        /// Returns one table per COMBINAZIONI_SLE node, or an empty list when the file is missing
        /// or has no such nodes. The tables are created by a local XmlDocument, so a caller must
        /// import them (for example with ImportNode) before appending them to another document.
        /// </summary>
        private List<XmlNode> xTabCombCarichiSLE()
        {
            // restituisce la collezione di nodi di tipo tabella formattati come da relazione
            XmlDocument xDoc = new XmlDocument();
            List<XmlNode> result = new List<XmlNode>();
            if (!File.Exists(fileCDSxml_Input)) return result;
            xDoc.Load(fileCDSxml_Input);

            string nCol_string = "";
            string tabTitle = "";
            int nRows = 0;
            int i = 0;
            int nCol = 0;

            // The search starts from the document's last top-level node, which skips any XML
            // declaration or processing instructions that come before the root element.
            XmlNodeList xCombSLE = xDoc.ChildNodes[xDoc.ChildNodes.Count - 1].SelectNodes("COMBINAZIONI_SLE");
            if (xCombSLE.Count == 0) return result;
            XmlNode xTr;
            XmlNode xTd;
    
            int z = 0;
            foreach (XmlNode xComb in xCombSLE)
            {
                z++;

                XmlNode xTabella = xDoc.CreateElement("tabella");
                // With three combination nodes, the second table is titled "Tabella combinazioni
                // di carico 2/3", followed by a space and the SL attribute when that attribute
                // exists.
                tabTitle = "Tabella combinazioni di carico " + z.ToString() + "/" + xCombSLE.Count.ToString();
                if (xComb.Attributes.GetNamedItem("SL") != null) tabTitle += " " + xComb.Attributes.GetNamedItem("SL").Value;
                ((XmlElement)xTabella).SetAttribute("titolo", tabTitle);
                // nCol is num_comb plus one. If num_comb is missing or is not an integer, the
                // empty catch leaves nCol as it was for the previous combination, or 0 for the
                // first one.
                if (xComb.Attributes.GetNamedItem("num_comb") != null)
                {
                    nCol_string = xComb.Attributes.GetNamedItem("num_comb").Value;
                    try
                    {
                        nCol = int.Parse(nCol_string) + 1;
                    }
                    catch
                    {
                    }
                }
                // The extra row is the title row. For example, 4 "carico" children give rows = 5.
                nRows = xComb.SelectNodes("carico").Count + 1;
                ((XmlElement)xTabella).SetAttribute("rows", nRows.ToString());
                ((XmlElement)xTabella).SetAttribute("cols", nCol.ToString());
                ((XmlElement)xTabella).SetAttribute("border", "2|1");
                // The width list starts with 120 and adds 50 for each column. With nCol = 3 it
                // becomes "120|50|50|50|".
                nCol_string = "120|";
                i = 0;
                for (; i < nCol; i++)
                {
                    nCol_string += "50|";
                }
                ((XmlElement)xTabella).SetAttribute("colsw", nCol_string);
                ((XmlElement)xTabella).SetAttribute("nome", "Tab_combcarichi_" + i.ToString());
                ((XmlElement)xTabella).SetAttribute("outlineborder", "2");
                ((XmlElement)xTabella).SetAttribute("size", "8");
                // Row Titolo
                xTr = xDoc.CreateElement("tr");
                xTabella.AppendChild(xTr);
                i = 0;
                // The title row has nCol cells. Only the first cell holds the title and merges
                // across all nCol columns; the others stay empty.
                for (; i < nCol; i++)
                {
                    xTd = xDoc.CreateElement("td");
                    xTr.AppendChild(xTd);
                    if (i == 0)
                    {
                        xTd.InnerXml = tabTitle;
                        ((XmlElement)xTd).SetAttribute("merge", nCol.ToString());
                        ((XmlElement)xTd).SetAttribute("font", "bold");
                        ((XmlElement)xTd).SetAttribute("size", "12");
                    }
                }
                // Every child node of the combination becomes a row. Each of its attributes except
                // "numero" becomes one cell, in the order the attributes appear.
                foreach (XmlNode xNode in xComb.ChildNodes)
                {
                    xTr = xDoc.CreateElement("tr");
                    xTabella.AppendChild(xTr);
                    foreach (XmlAttribute xLine in xNode.Attributes)
                    {
                        if (xLine.Name != "numero")
                        {
                            xTd = xDoc.CreateElement("td");
                            xTr.AppendChild(xTd);
                            xTd.InnerText = xLine.Value;
                        }
                    }
                }
                result.Add(xTabella);
            }
            return result;

        }
        /// <summary>
        /// Appends one "tr" to the table, with one trimmed "td" per array entry; an empty array
        /// gives an empty row. xDoc must be the document that owns xTabella, or AppendChild fails.
        /// </summary>
        private void xTabella_add_row(XmlNode xTabella, ref XmlDocument xDoc, string[] Arrline)
        {
            XmlNode xTr = xDoc.CreateElement("tr");
            xTabella.AppendChild(xTr);
            XmlNode xTd;
            int i = 0;
            for (; i < Arrline.Length; i++)
            {
                xTd = xDoc.CreateElement("td");
                xTr.AppendChild(xTd);
                xTd.InnerText = Arrline[i].Trim();
            }
        }
        /// <summary>
        /// Returns the missing-data messages that block a report; an empty list means the report
        /// can be generated. Checks run only for an empty report name or "rti" in any letter case.
        /// </summary>
        private List<string> Relazioni_verifica_generabilita(string relazione, string fase)
        {
            List<string> errori = new List<string>();

            if (relazione == "" || relazione.ToLower() == "rti")
            {
                // Analysis type and seismic-resistant system are required only when the selected
                // project type is not "calcolo non sismico". Index 0 is treated as "not chosen".
                if (Progetto.Calcolo_TipoAnalisi == 0 && Progetto.Progetto_Tipi[Progetto.Progetto_Tipo] != "calcolo non sismico") errori.Add("Indicare il tipo di analisi effettuata");
                if (Progetto.Progetto_SistemaSismoResistente == 0 && Progetto.Progetto_Tipi[Progetto.Progetto_Tipo] != "calcolo non sismico") errori.Add("Indicare il tipo di sistema costruttivo sismoresistente");
                if (Progetto.Progetto_Tipo == 0) errori.Add("Indicare il tipo di progetto");
            }

            return errori;
        }
        /// <summary>
        /// Shows a message and stops if the file is missing or Rootstr selects nothing. Otherwise
        /// it checks every text and table, then writes the changed attributes back to the same
        /// file.
        /// </summary>
        private void Relazione_verifica_formatoXML(string fileXML, string Rootstr)
        {
            string result = "";
            if (!File.Exists(fileXML))
            {
                MessageBox.Show("impossibile procedere con il controllo della relazione. \n file " + fileXML + " non trovato!");
                return;
            }

            string pathstr = "";
            XmlDocument xDoc = new XmlDocument();
            xDoc.Load(fileXML);
            XmlNode xCapitolo = xDoc.SelectSingleNode(Rootstr);
            int z = 0;
            if (xCapitolo == null)
            {
                MessageBox.Show("impossibile procedere con il controllo della relazione. \n file " + fileXML + " non corretto!");
                return;
            }
            // * testi
            List<XmlNode> xTestiCapitolo = new List<XmlNode>();
            pathstr = "";
            string strout = "";
            for (z = 0; z < 6; z++)
            {
                strout = "descendant::" + pathstr + "testo";

                foreach (XmlNode xTesto in xCapitolo.SelectNodes(strout))
                {
                    result += relazione_verifica_testo(xTesto);
                    result += "\n";
                }
                pathstr = pathstr + "*" + "/";
            }

            // * tabelle
            pathstr = "";
            result = "";
            for (z = 0; z < 6; z++)
            {
                strout = "descendant::" + pathstr + "tabella";
                foreach (XmlNode xTabella in xCapitolo.SelectNodes(strout))
                {
                    result = relazione_verifica_tabella(xTabella);
                }
                pathstr = pathstr + "*" + "/";
            }
            // Saving here stores the imgindex, request, chkvalue, msg and text changes that the
            // check methods made to the nodes.
            xDoc.Save(fileXML);
        }
        /// <summary>
        /// Sums up a paragraph by checking its own "testo" children and the "testo" children of its
        /// "subparagrafi" child. It returns "noprint", "request|" plus a message, a message, or
        /// "OK".
        /// </summary>
        private string relazione_verifica_paragrafo(XmlNode xParagrafo)
        {
            string result = "OK";
            List<XmlNode> arrTesti = new List<XmlNode>();
            XmlNodeList xTesti = xParagrafo.SelectNodes("testo");
            XmlNode xNode;
            foreach (XmlNode xTesto in xParagrafo.SelectNodes("testo"))
            {
                xNode = xTesto;
                arrTesti.Add(xNode);
            }
            xNode = xParagrafo.SelectSingleNode("subparagrafi");
            if (xNode != null)
            {
                foreach (XmlNode xTesto in xNode.SelectNodes("testo"))
                {
                    xNode = xTesto;
                    arrTesti.Add(xNode);
                }
            }

            string imgindex = "0";
            foreach (XmlNode xTesto in arrTesti)
            {
                string testo_out = "";
                testo_out = relazione_verifica_testo(xTesto);
                // relazione_verifica_testo returns text such as "request 1|msg: ...". Splitting on
                // '|' and removing "request" leaves "1", so request 1 takes priority over request
                // 2 when choosing the paragraph icon.
                if (testo_out.Split('|')[0].Replace("request", "").Trim() == "1") imgindex = "1";
                if (testo_out.Split('|')[0].Replace("request", "").Trim() == "2" && imgindex != "1") imgindex = "2";
                // The request attribute read here is the value after relazione_verifica_testo has
                // run. That method sets it to "0" once a required text is complete, so a completed
                // text no longer triggers the early return.
                if (xTesto.Attributes.GetNamedItem("request") != null && xTesto.Attributes.GetNamedItem("default") != null && xTesto.Attributes.GetNamedItem("msg") != null)
                {
                    if (xTesto.InnerText == "" || xTesto.InnerText == xTesto.Attributes.GetNamedItem("request").Value)
                    {
                        result = xTesto.Attributes.GetNamedItem("msg").Value;
                        // This early return skips the imgindex and stampa handling below, so the
                        // paragraph's own attributes are left unchanged.
                        if (xTesto.Attributes.GetNamedItem("request").Value == "1") return "request|" + result;
                    }
                }
            }
            // Request 1 maps to imgindex 11 and request 2 maps to 10. When neither appears, the
            // paragraph's imgindex is left as it was.
            if (imgindex == "1") ((XmlElement)xParagrafo).SetAttribute("imgindex", "11");
            if (imgindex == "2") ((XmlElement)xParagrafo).SetAttribute("imgindex", "10");
            // A paragraph with stampa="0" always ends as "noprint" with imgindex 2, overriding the
            // value set just above.
            if (xParagrafo.Attributes.GetNamedItem("stampa") != null)
            {
                if (xParagrafo.Attributes.GetNamedItem("stampa").Value == "0")
                {
                    ((XmlElement)xParagrafo).SetAttribute("imgindex", "2");
                    return "noprint";
                }
            }
            return result;
        }
        /// <summary>
        /// Returns "noprint" with imgindex 2 for texts marked stampa="0". Otherwise imgindex starts
        /// at 3 and becomes 11 when a problem is found. The result has the form "request
        /// &lt;r&gt;|msg: &lt;m&gt;"; for example, a complete text with request="1" gives "request
        /// 1|msg: " and has its request attribute reset to "0".
        /// </summary>
        private string relazione_verifica_testo(XmlNode xTesto)
        {
            // verifica che negli attributi tutte le variabili %%....%%
            // per ogni variabile trovata verifica se esibte
            // se non trovato blocca la stampa.
            string result = "";
            if (xTesto.Attributes.GetNamedItem("stampa") != null)
            {
                if (xTesto.Attributes.GetNamedItem("stampa").Value == "0")
                {
                    ((XmlElement)xTesto).SetAttribute("imgindex", "2");
                    return "noprint";
                }
            }
            ((XmlElement)xTesto).SetAttribute("imgindex", "3");

            string buffer = "";
            string str_variabili = "";
            string str_testo1 = "";
            string str_request = "";
            string str_chkvalue = "";
            string[] arr_attr;
            string attributoStr = "";
            string msg = "";
            string w_varOut = "";
            string[] arr_varOut;
            int testo_size = 500;
            bool imginserito = true;

            // A missing attribute leaves an empty string. For the checks below, an empty request
            // counts as active because it is not "0".
            if (xTesto.Attributes.GetNamedItem("request") != null) str_request = xTesto.Attributes.GetNamedItem("request").Value;
            if (xTesto.Attributes.GetNamedItem("chkvalue") != null) str_chkvalue = xTesto.Attributes.GetNamedItem("chkvalue").Value;
            if (xTesto.Attributes.GetNamedItem("chkvalue") != null) str_chkvalue = xTesto.Attributes.GetNamedItem("chkvalue").Value;

            if (xTesto.Attributes.GetNamedItem("variabili") != null)
            {
                arr_attr = (xTesto.Attributes.GetNamedItem("variabili").Value).Split('|');
                for (int i = 0; i < arr_attr.GetLength(0); i++)
                {
                    attributoStr = arr_attr[i];
                }
                // func_replace_text_var returns the substituted text at index 0 and a message at
                // index 1. Each non-empty message is added to msg with a trailing '|'.
                arr_varOut = func_replace_text_var(xTesto.InnerText);
                w_varOut = arr_varOut[1];
                str_testo1 = arr_varOut[0];
                xTesto.InnerText = str_testo1;
                if (w_varOut != "") msg = msg + w_varOut + "|";
                // If "%%" remains but no message came back, a generic message is used and
                // imginserito is cleared, so a request="1" text is not marked complete.
                if (xTesto.InnerText.Contains("%%") && msg == "")
                {
                    msg = "mencano alcune informazioni del progetto";
                    imginserito = false;
                }
            }

            if (msg != "")
            {
                ((XmlElement)xTesto).SetAttribute("imgindex", "11");
                w_varOut = msg;
            }

            // chkvalue is a placeholder string. While the text still contains it, the text is
            // flagged 11. Once it is gone, chkvalue is cleared so later runs skip this check.
            if (str_request != "0" && str_chkvalue != "" && str_chkvalue != "file/testo")
            {
                if (xTesto.InnerText.Contains(str_chkvalue))
                {
                    ((XmlElement)xTesto).SetAttribute("imgindex", "11");
                    imginserito = false;
                }
                else
                {
                    ((XmlElement)xTesto).SetAttribute("chkvalue", "");// come a dirgli ora non cè più errore perchè hai scritto non si sà cosa
                    ((XmlElement)xTesto).SetAttribute("imgindex", "3");
                }
            }
            // "file/testo" is satisfied by either non-empty text or a "fileext" attribute.
            if (str_request != "0" && str_chkvalue == "file/testo")
            {
                buffer = "";
                if (xTesto.Attributes.GetNamedItem("fileext") != null) buffer = xTesto.Attributes.GetNamedItem("fileext").Value;
                if (xTesto.InnerText.Length > 0 || buffer.Length > 0)
                {
                    ((XmlElement)xTesto).SetAttribute("chkvalue", "");// come a dirgli ora non cè più errore perchè hai inserito un file di testo
                    ((XmlElement)xTesto).SetAttribute("imgindex", "3");
                }
                else
                {
                    ((XmlElement)xTesto).SetAttribute("imgindex", "11");
                    imginserito = false;
                }
            }

            // Runs the same substitution again for "genera" texts. For the
            // "DC_Stati_limite_considerati_classe_01" generator, an empty use class is reported
            // through func_addreport under code 501, which is testo_size 500 plus 1.
            if (xTesto.Attributes.GetNamedItem("genera") != null)
            {
                string att = xTesto.Attributes.GetNamedItem("genera").Value;
                bool esitoGenera = true;
                string MessageBoxRettangol = "";
                testo_size = testo_size + 1;

                if (att == "DC_Stati_limite_considerati_classe_01")
                {
                    if (DatiGenerali.Cluso == "")
                    {
                        w_varOut = "Impossibile leggere la classe d'uso della struttura";
                        func_addreport(testo_size.ToString(), w_varOut, "1", "", "", true);
                        esitoGenera = false;
                    }
                }


                arr_attr = (xTesto.Attributes.GetNamedItem("genera").Value).Split('|');
                for (int i = 0; i < arr_attr.GetLength(0); i++)
                {
                    attributoStr = arr_attr[i];
                }
                arr_varOut = func_replace_text_var(xTesto.InnerText);
                w_varOut = arr_varOut[1];
                str_testo1 = arr_varOut[0];
                xTesto.InnerText = str_testo1;
                if (w_varOut != "") msg = msg + w_varOut + "|";
                if (xTesto.InnerText.Contains("%%") && msg == "")
                {
                    msg = "mencano alcune informazioni del progetto";
                    imginserito = false;
                }


            }

            if (msg != "")
            {
                ((XmlElement)xTesto).SetAttribute("imgindex", "11");
                w_varOut = msg;
            }

            // imginserito is cleared only by the leftover-"%%", placeholder and "file/testo"
            // cases. A message from func_replace_text_var alone does not stop request 1 from being
            // reset to 0.
            if (imginserito && str_request == "1") ((XmlElement)xTesto).SetAttribute("request", "0");


            // Request 2 always sets imgindex 10, replacing the 3 or 11 chosen above.
            if (str_request == "2") ((XmlElement)xTesto).SetAttribute("imgindex", "10");
            // The msg attribute is written only when there is something to report, so an earlier
            // msg value stays in place when this run finds nothing.
            if (w_varOut != "") ((XmlElement)xTesto).SetAttribute("msg", w_varOut);
            return "request " + str_request + "|" + "msg: " + w_varOut;
        }
        /// <summary>
        /// Returns "tabella inesistente" for a null node. Otherwise it returns the substitution
        /// messages joined with '|'. int.Parse throws if the rows or cols attribute is not an
        /// integer.
        /// </summary>
        private string relazione_verifica_tabella(XmlNode xTabella)
        {
            int rows = 0;
            int cols =0;
            string stampaMsg = "";
            string msg = "";

            if (xTabella == null) return "tabella inesistente";
            if (xTabella.Attributes.GetNamedItem("rows") != null) rows = int.Parse(xTabella.Attributes.GetNamedItem("rows").Value);
            if (xTabella.Attributes.GetNamedItem("cols") != null) cols = int.Parse(xTabella.Attributes.GetNamedItem("cols").Value);

            // The "rows" attribute is corrected to the real number of "tr" elements; for example,
            // rows="5" with 4 rows becomes "4".
            if (rows != xTabella.SelectNodes("tr").Count)
            {
                rows = xTabella.SelectNodes("tr").Count;
                ((XmlElement)xTabella).SetAttribute("rows", rows.ToString());
            }
            string[] arrStringout;
            foreach (XmlNode xrow in xTabella.SelectNodes("tr"))
            {
                foreach (XmlNode xcol in xrow.SelectNodes("td"))
                {
                    // Variable substitution runs only on cells that carry a "variabili" attribute.
                    // Other cells are left untouched.
                    if (xcol.Attributes.GetNamedItem("variabili") != null)
                    {
                        arrStringout = func_replace_text_var(xcol.InnerText);
                        msg = arrStringout[1];
                        xcol.InnerText = arrStringout[0];
                        if (msg != "") stampaMsg = stampaMsg + msg + "|";
                    }
                }
            }

            return stampaMsg;
        }
        /// <summary>
        /// Starts a hidden Word instance through COM and maps its version number to a release name.
        /// Any failure, such as Word not being installed, is swallowed and returns "none". Version
        /// strings not listed below return "Too Old!".
        /// </summary>
        public string GetOfficeVersion()
        {
            string versionString = string.Empty;

            versionString = "none";
            try
            {
                Microsoft.Office.Interop.Word.Application _wordApp = new Microsoft.Office.Interop.Word.Application();
                _wordApp.Visible = false;

                switch (_wordApp.Version)
                {
                    case "7.0":       // Microsoft Office 95
                        versionString = "95";
                        break;
                    case "8.0":       // Microsoft Office 97
                        versionString = "97";
                        break;
                    case "9.0":       // Microsoft Office 2000
                        versionString = "2000";
                        break;
                    case "10.0":      // Microsoft Office XP
                        versionString = "2002";
                        break;
                    case "11.0":      // Microsoft Office 2003
                        versionString = "2003";
                        break;
                    case "12.0":      // Microsoft Office 2007
                        versionString = "2007";
                        break;
                    case "14.0":      // Microsoft Office 2010
                        versionString = "2010";
                        break;
                    case "15.0":      // Microsoft Office 2013
                        versionString = "2013";
                        break;
                    case "16.0":      // Microsoft Office 2016
                        versionString = "2016";
                        break;
                    default:
                        versionString = "Too Old!";
                        break;
                }

                Object saveChanges = false;
                Object originalFormat = false;
                Object oMissing = System.Reflection.Missing.Value;
                // Word is closed without saving so that no hidden instance stays running.
                _wordApp.Quit(ref saveChanges, ref oMissing, ref oMissing);  // close the winword
                _wordApp = null;
            }
            catch
            {
                // word non installato.
                
            }
            return versionString;
           
        }
        /// <summary>
        /// Stores voci and relazione in fields because RunWorkerAsync is called without an
        /// argument, so the worker can only read them from there. It then shows a wait message and
        /// either prints RTF directly when formato is 1 or starts the background worker.
        /// </summary>
        private void stampa_relazione_DOC(string voci, string relazione)
        {
            stampa_voci = voci;// forzo la mano perchè non me la passa nella funzione bla bla. !?#%/&)
            stampa_relazione = relazione;
            
            this.Cursor = Cursors.WaitCursor;
            labelHelp.Text = "Stampa in corso.... Attendere.\n";
            if (relazione == "RTI") labelHelp.Text +=" \n La stampa RTI in formato .doc o .docx potrebbe richiedere alcuni minuti";
            labelHelp.Left = 300;
            labelHelp.Top = 300;
            labelHelp.Visible = true;

            if (StampaSetting_Gen.formato == 1)
            {
                stampa_RTF(voci, relazione);
                return;
            }else
            backgroundWorker1.RunWorkerAsync();
            
            return;

        }
        /// <summary>
        /// Starts Word with f as the raw argument string. A path containing spaces must be quoted
        /// by the caller.
        /// </summary>
        private static void OpenMicrosoftWord(string f)
        {
            System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo
            {
                FileName = "WINWORD.EXE",
                Arguments = f
            });
            return;
        }
        /// <summary>
        /// Appends a "testo" element to XParent, created through the parent's own document, and
        /// returns it, or returns null when the parent is null. Class and style are always set.
        /// Size is set only when greater than 0, newpage only when it is "1", and align only when
        /// it is not empty.
        /// </summary>
        private XmlNode stampa_xml_addText(string testo, ref XmlNode XParent,string newpage, string classe, int size, string style, string align = "", string extra = "")
        {
            XmlNode xTesto;
            string w_classe = "";
            int str_colonne = 4;
            int str_colonnaLarghezza = 0;
            string borders = StampaSetting_Gen.tabella_borders;

            if (XParent == null) return null;
            
            xTesto = XParent.OwnerDocument.CreateElement("testo");
            XParent.AppendChild(xTesto);
            xTesto.InnerText = testo;
            ((XmlElement)xTesto).SetAttribute("class", classe);
            ((XmlElement)xTesto).SetAttribute("style", style);
            if (size > 0) ((XmlElement)xTesto).SetAttribute("size", size.ToString());
            if (newpage == "1") ((XmlElement)xTesto).SetAttribute("newpage", newpage);
            if (align != "") ((XmlElement)xTesto).SetAttribute("align", align);

        
            return xTesto;

        }

        /// <summary>
        /// Writes an A4 portrait RTF report from the print XML: header, footer, then the children
        /// of the first "capitolo". Each node's error is shown in a message box and processing
        /// continues with the next node. The file is saved and then opened together with its
        /// folder.
        /// </summary>
        private void stampa_report_RTF_old(string voci, XmlNode xStampa)
        {
            bool rtf = false;
            DW.RtfWriter.RtfDocument doc46 = new DW.RtfWriter.RtfDocument(DW.RtfWriter.PaperSize.A4, DW.RtfWriter.PaperOrientation.Portrait, DW.RtfWriter.Lcid.ItalianItaly);
            // Uses the "RTI" print settings, falling back to "default". If neither exists, new
            // default settings are created and added to the project's list, so the project itself
            // changes.
            clStampaSetting StampaSetting = Progetto.StampaSettings.Find(delegate(clStampaSetting setting) { return setting.relazione == "RTI"; });
            if (StampaSetting == null)
            {
                StampaSetting = Progetto.StampaSettings.Find(delegate(clStampaSetting setting) { return setting.relazione == "default"; });
                if (StampaSetting == null)
                {
                    StampaSetting = new clStampaSetting();
                    Progetto.StampaSettings.Add(StampaSetting);
                }
            }
            StampaSetting.imposta_doc(ref doc46);
            DW.RtfWriter.FontDescriptor times = StampaSetting.font.times;
            DW.RtfWriter.FontDescriptor arial = StampaSetting.font.arial;
            DW.RtfWriter.FontDescriptor courier = StampaSetting.font.courier;
            DW.RtfWriter.FontDescriptor courierNew = StampaSetting.font.calibri;
            DW.RtfWriter.FontDescriptor verdana = StampaSetting.font.verdana;
            DW.RtfWriter.FontDescriptor fontdef = StampaSetting.font.font;
            DW.RtfWriter.ColorDescriptor red = StampaSetting.color.red;
            DW.RtfWriter.ColorDescriptor blue = StampaSetting.color.blue;
            DW.RtfWriter.ColorDescriptor black = StampaSetting.color.nero;
            DW.RtfWriter.ColorDescriptor grey = StampaSetting.color.grey;
            
            string directory = "";
            string Dir_temp = System.Windows.Forms.Application.StartupPath + "\\temp\\";
            string[] files = new string[] { "tempimg", "jpg" };
            List<string> arrFileTemp = new List<string>();
            string fileNomeStr = "";
            string stampaMsg = "";
            double docheight = 0.0;
            bool intestazione = true;
            int t = 10;
            int b = 10;
            int s = 10;
            int c = 200;
            int pie = 2;
            double xImg0 = 0.0;
            string[] caratteri_spceciali = new string[] { "", "BTLF", "", "" };
        
            // A4 600 px
            int W = 600;
            int Ml = 45;
            int Mr = 45;
            int Mb = 45;
            int Mt = 45;
            // Usable image width: 600 − (45 + 45) = 510. It is published through Stampa.Wimg for
            // the insertion helpers.
            int Wimg = W-(Ml + Mr);
            Stampa.Wimg = Wimg;

            doc46.Margins[DW.RtfWriter.Direction.Left] = (float)(StampaSetting.Margini_L);
            doc46.Margins[DW.RtfWriter.Direction.Right] = (float)(StampaSetting.Margini_R);
            doc46.Margins[DW.RtfWriter.Direction.Top] = (float)(StampaSetting.Margini_T);
            doc46.Margins[DW.RtfWriter.Direction.Bottom] = (float)(StampaSetting.Margini_B);
            
            // Each "testo" and "tabella" child of an optional "header" node is printed into the
            // header. Without that node, a one-line default header is built instead.
            XmlNode xBlock = xStampa.SelectSingleNode("header");
           
            DW.RtfWriter.RtfParagraph par;
            
            if (xBlock != null)
            {
                foreach (XmlNode xNode in xBlock)
                {
                    if (xNode.Name == "testo")
                    {
                        try
                        {
                            stampa_rtf_insert_testo(xNode, ref doc46, "header");
                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show("Impossibile stampare il testo \n" + ex.Message);
                        }
                    }
                    if (xNode.Name == "tabella")
                    {
                        try
                        {
                            stampa_rtf_tabella(ref doc46, xNode, fontdef, "header");
                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show("Impossibile stampare la tabella \n" + ex.Message);
                        }
                    }
                }
            }
            else
            {
                par = ((DW.RtfWriter.RtfBlockList)doc46.Header).addParagraph();
                par.Text = "melriTor rel. " + SwRel + " - Relazione di calcolo - " + Progetto.titolo + " - ";
                // A non-empty project title replaces the whole default header line rather than
                // being added to it.
                if (Progetto.titolo.Length > 0) par.Text = Progetto.titolo;
                par.Alignment = DW.RtfWriter.Align.Center;
                par.DefaultCharFormat.FontSize = 10;
                par.DefaultCharFormat.Font = fontdef;
            }
            
            par = ((DW.RtfWriter.RtfBlockList)doc46.Footer).addParagraph();
            par.Text = "Meltania engineering / www.meltania.com - \n Pag.   /      ";
            par.Alignment = DW.RtfWriter.Align.Center;
            // Both field positions are counted back from the end of the footer text. Changing the
            // spacing of the trailing "Pag.   /      " moves where the page number (ref_l − 9) and
            // page count (ref_l − 7) fields land.
            int ref_l = par.Text.Length;
            par.addControlWord(ref_l - 9, DW.RtfWriter.RtfFieldControlWord.FieldType.Page);
            par.addControlWord(ref_l - 7, DW.RtfWriter.RtfFieldControlWord.FieldType.NumPages);
            par.DefaultCharFormat.Font = fontdef;
            par.DefaultCharFormat.FontSize = 10;

            foreach (XmlNode xNode in xStampa.SelectSingleNode("capitolo"))
            {
                if (xNode.Name == "breakPage")
                {
                    par = ((DW.RtfWriter.RtfBlockList)doc46).addParagraph();
                    par.StartNewPage = true;
                }
                if (xNode.Name == "testo")
                {
                    try
                    {
                        stampa_rtf_insert_testo(xNode, ref doc46, "");
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show("Impossibile stampare il testo \n" + ex.Message);
                    }
                }
                // Images go in at a width of 500, centered, and only when the "img" path exists;
                // otherwise the node is skipped without a message.
                if (xNode.Name == "img")
                {
                    try
                    {
                        fileNomeStr = "";
                        if (xNode.Attributes.GetNamedItem("img") != null)
                        {
                            fileNomeStr = xNode.Attributes.GetNamedItem("img").Value;
                            if (File.Exists(fileNomeStr)) stampa_rtf_insertImg(fileNomeStr, ref doc46, 500, DW.RtfWriter.Align.Center);
                        }
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show("Impossibile stampare il testo \n" + ex.Message);
                    }
                }
                if (xNode.Name == "tabella")
                {
                    string tabellaNome = "";
                    if (xNode.Attributes.GetNamedItem("nome") != null) tabellaNome = xNode.Attributes.GetNamedItem("nome").Value;
                    try
                    {
                        stampa_rtf_tabella(ref doc46, xNode, fontdef, "");
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show("Impossibile stampare la tabella \n" + ex.Message);
                    }
                }

            }

            fileNomeStr = "Relazione.rtf";
             directory = DirPrjCDS;
            // A "relazione" attribute overrides "filename"; for example, relazione="RTI" gives
            // "RelazioneRTI.rtf".
            if (xStampa.Attributes.GetNamedItem("filename") != null) fileNomeStr = xStampa.Attributes.GetNamedItem("filename").Value;
            if (xStampa.Attributes.GetNamedItem("relazione") != null) fileNomeStr = "Relazione" + xStampa.Attributes.GetNamedItem("relazione").Value + ".rtf";
            
            if (directory == "") directory = DirPrjCDS;
            // When the project folder does not exist, the user picks a file. A name that does not
            // point to an existing file falls back to the temp folder. The chosen folder also
            // becomes DirPrjCDS when that folder is missing.
            if (!Directory.Exists(directory))
            {
                // SAVE AS ...
                string nomexcel = fileNomeStr;
                string strfiltro = "file rtf (*.rtf)|*.rtf";
                openFileDialog1.DefaultExt = "*.rtf";
                openFileDialog1.FileName = nomexcel;
                openFileDialog1.Filter = strfiltro;

                openFileDialog1.RestoreDirectory = true;
                openFileDialog1.Multiselect = false;
                openFileDialog1.Title = "relazione di calcolo";
                openFileDialog1.ShowDialog();
                //save
                if (!File.Exists(openFileDialog1.FileName)) fileNomeStr = System.Windows.Forms.Application.StartupPath + "\\temp\\Relazione_legno.rtf";
                else fileNomeStr = openFileDialog1.FileName;
                FileInfo fPath = new FileInfo(fileNomeStr);
                directory = fPath.Directory.FullName;
                fileNomeStr = fPath.Name;
                if (!Directory.Exists(DirPrjCDS)) DirPrjCDS = directory;
            }


            fileNomeStr = directory + "\\" + fileNomeStr;
            System.Diagnostics.Process process = new System.Diagnostics.Process(); // classe che gestisce processi interni 
            try
            {
                // A failed save only shows a message. Opening is still attempted afterwards, which
                // opens any earlier file left at the same path.
                doc46.save(fileNomeStr);
            }
            catch (Exception ex)
            {
                MessageBox.Show("Impossibile stampare la relazione.\n Assiscurarsi che il file non sia già aperto.\n\n" + ex.Message);
            }
            try
            {
                // Opens the saved report and then the folder that contains it.
                process.StartInfo.FileName = fileNomeStr;
                process.Start();
                FileInfo nomefile = new FileInfo(fileNomeStr);
                System.Diagnostics.Process.Start(nomefile.Directory.FullName);
            }
            catch (Exception ex)
            {
                MessageBox.Show("Impossibile aprire la relazione.\n Assiscurarsi che il file non sia già aperto.\n\n" + ex.Message);
            }
            return;
        }

    }

}
