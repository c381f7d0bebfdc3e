/*
 * Builds the TV1 tree of reports and project images, fills the text image and table panels, and
 * edits report XML (the CDG summary table, %%name%% substitution and REPORT_CALCOLO rows).
 * TV1_compila reads each report's XML and, through the recursive TV1_compila_nodi, stores each
 * node's target in its Tag as pipe-separated fields. TV1_AfterSelect splits that Tag and calls the
 * matching visualizza_ method, so both sides must keep the same field order. func_addreport
 * reloads and saves the report file on every call. The rest dispatch report creation by code and
 * probe Testatina.doc through Word.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml;
using Word = Microsoft.Office.Interop.Word;

namespace briraDor
{
    public partial class frmMain : Form
    {
        #region TreeView TV1 compila
        /// <summary>
        /// compila l'albero TV1: RELAZIONI (per ogni relazione con il file xml in doc: capitoli, subcapitoli, paragrafi, immagini)
        /// e IMMAGINI del progetto. mode "progettisti": visualizza anche progettisti e firme nel PG1
        /// </summary>
        private void TV1_compila(string mode)
        {
            // The tree is rebuilt from scratch each time, so any expansion or selection state in
            // TV1 is lost.
            TV1.Nodes.Clear();
            TreeNode nodoRelazioni = TV1.Nodes.Add("RELAZIONI", "RELAZIONI");
            // Root tags carry no pipe and TV1_AfterSelect has no case for them, so selecting a
            // root does nothing.
            nodoRelazioni.Tag = "relazioni";
            foreach (clRelazione rel in Relazioni)
            {
                // The node is keyed by rel.nome, and the Tag "relazione|nome" gives
                // TV1_AfterSelect the name in field 1.
                TreeNode nodoRel = nodoRelazioni.Nodes.Add(rel.nome, rel.nome + " - " + rel.titolo);
                nodoRel.Tag = "relazione|" + rel.nome;
                // A report without its XML file still appears, just with no children.
                if (!File.Exists(rel.XmlFile)) continue;
                XmlDocument xDoc = new XmlDocument();
                xDoc.Load(rel.XmlFile);
                // The walk starts at level 0, so direct children of the document element get
                // paragraph level 0.
                TV1_compila_nodi(nodoRel, xDoc.DocumentElement, rel.nome, 0);
            }

            TreeNode nodoImmagini = TV1.Nodes.Add("IMMAGINI", "IMMAGINI");
            nodoImmagini.Tag = "immagini";
            foreach (clImg img in Progetto.Immagini)
                nodoImmagini.Nodes.Add(img.nome).Tag = "immagine|0|" + img.numero;   // letto da visualizza_immagine

            // Only the "progettisti" mode also loads the general project data into PG1.
            if (mode == "progettisti") PG1_compila("Progetto_DatiGenerali");
        }

        /// <summary>
        /// aggiunge a nodo i capitoli, subcapitoli, paragrafi e immagini contenuti in xNodo
        /// liv = profondita' dei figli sotto la radice (livello di visualizza_paragrafo, max 3)
        /// </summary>
        private void TV1_compila_nodi(TreeNode nodo, XmlNode xNodo, string rel, int liv)
        {
            foreach (XmlNode x in xNodo.ChildNodes)
            {
                // Text, comments and the settings and sommario blocks are kept out of the visible
                // outline.
                if (x.NodeType != XmlNodeType.Element || x.Name == "settings" || x.Name == "sommario") continue;
                // A missing nome attribute yields "", which then ends up in the Tag fields.
                string nome = x.Attributes.GetNamedItem("nome") != null ? x.Attributes.GetNamedItem("nome").Value : "";
                string titolo = nome;
                if (x.Attributes.GetNamedItem("titolo") != null) titolo = x.Attributes.GetNamedItem("titolo").Value;
                // Titles take precedence in this order: nome, then a titolo attribute, then a
                // child titolo element, which wins when present.
                if (x.SelectSingleNode("titolo") != null) titolo = x.SelectSingleNode("titolo").InnerText;

                // For other element names figlio stays nodo, so their descendants attach to the
                // current tree node while liv still grows by one.
                TreeNode figlio = nodo;
                if (x.Name == "capitolo" || x.Name == "subcapitolo")
                {
                    figlio = nodo.Nodes.Add(titolo);
                    // The Tag format is kind|report|name, for example "capitolo|RTI|cap1", which
                    // TV1_AfterSelect reads as fields 1 and 2.
                    figlio.Tag = x.Name + "|" + rel + "|" + nome;
                }
                if (x.Name == "paragrafo")
                {
                    figlio = nodo.Nodes.Add(titolo);
                    // The level is capped at 3: a paragrafo directly under a root capitolo gets
                    // level 1, while one five elements deep still gets 3.
                    figlio.Tag = "paragrafo|" + rel + "|" + nome + "|" + Math.Min(liv, 3);
                }
                if (x.Name == "immagine")
                {
                    //solo le immagini del progetto: visualizza_immagine le cerca per numero
                    string file = x.Attributes.GetNamedItem("fullfilename") != null ? x.Attributes.GetNamedItem("fullfilename").Value : "";
                    // Images are matched by exact fullfilename, and those not in Progetto.Immagini
                    // are left out of the tree.
                    clImg img = Progetto.Immagini.Find(i => i.fullfilename == file);
                    // An empty title falls back to the project image name.
                    if (img != null) nodo.Nodes.Add(titolo == "" ? img.nome : titolo).Tag = "immagine|0|" + img.numero;
                    // Image elements are leaves, and their contents are never walked.
                    continue;
                }
                TV1_compila_nodi(figlio, x, rel, liv + 1);
            }
        }

        //selezione di un nodo: visualizza relazione, capitolo, subcapitolo, paragrafo o immagine
        private void TV1_AfterSelect(object sender, TreeViewEventArgs e)
        {
            if (e.Node == null || e.Node.Tag == null) return;
            // Field 0 picks the view; paragrafo passes field 3, the level string from
            // TV1_compila_nodi, while immagine receives the whole Tag.
            string[] tag = e.Node.Tag.ToString().Split('|');
            switch (tag[0])
            {
                case "relazione": visualizza_relazione(tag[1]); break;
                case "capitolo": visualizza_capitolo(tag[1], tag[2]); break;
                case "subcapitolo": visualizza_subcapitolo(tag[1], tag[2]); break;
                case "paragrafo": visualizza_paragrafo(tag[1], tag[2], tag[3], false); break;
                case "immagine": visualizza_immagine(e.Node.Tag.ToString()); break;
            }
        }

        //trascina il nodo (letto da TV1_DragDrop come TreeNode)
        private void TV1_ItemDrag(object sender, ItemDragEventArgs e)
        {
            // The TreeNode itself is the drag data, and it is offered only as a move.
            DoDragDrop(e.Item, DragDropEffects.Move);
        }
        #endregion

        #region gp testo immagini e tabelle
        //visualizza nel gruppo immagini del testo le immagini che seguono il testo
        private void func_compila_gp_immagini(List<XmlNode> XnodeLista)
        {
            // Thumbnails are 100x100 at y 22, placed left to right every 105 px from x 10, so the
            // third shown image sits at x 220.
            int x_img = 10;
            foreach (XmlNode n in XnodeLista)
            {
                string file = n.Attributes.GetNamedItem("fullfilename") != null ? n.Attributes.GetNamedItem("fullfilename").Value.Trim() : "";
                // Missing files are skipped without advancing x, so no gap is left.
                if (!File.Exists(file)) continue;
                PictureBox gp_img = new PictureBox();
                gp_img.Image = Image.FromFile(file);
                gp_img.SizeMode = PictureBoxSizeMode.Zoom;
                gp_img.SetBounds(x_img, 22, 100, 100);
                gp_img.Tag = "testo_immagine|" + file;
                // Pictures are appended to the group's existing controls, and nothing here removes
                // earlier ones.
                this.gp_Testo_immagini.Controls.Add(gp_img);
                x_img = x_img + 105;
            }
        }

        //elenca nel pannello tabelle del testo le tabelle che seguono il testo
        private void func_compila_gp_tabelle(List<XmlNode> XnodeLista)
        {
            int yl = 0;
            foreach (XmlNode n in XnodeLista)
            {
                Label xlbl = new Label();
                xlbl.Text = "tabella";
                // Label text takes precedence in this order: "tabella", then nome, then titolo.
                if (n.Attributes.GetNamedItem("nome") != null) xlbl.Text = n.Attributes.GetNamedItem("nome").Value;
                if (n.Attributes.GetNamedItem("titolo") != null) xlbl.Text = n.Attributes.GetNamedItem("titolo").Value;
                xlbl.Font = new Font(xlbl.Font.FontFamily, 8, xlbl.Font.Style);
                xlbl.AutoSize = true;
                xlbl.Top = yl;
                // The Tag is testo_tabella| followed by the shown text, not a file or an index.
                xlbl.Tag = "testo_tabella|" + xlbl.Text;
                this.panel_gp_testo_tabelle.Controls.Add(xlbl);
                // Labels stack downward with 5 px between them, using each label's auto-sized
                // height.
                yl = yl + xlbl.Height + 5;
            }
        }
        #endregion

        #region sintesi CDG
        /// <summary>
        /// crea nel paragrafo la tabella di sintesi delle verifiche geotecniche CDG (fileCDGxml, Sintesi_Verifiche)
        /// se aggiungi riporta ogni verifica in sintesi: {verifica, coeff. sicurezza minimo, esito}
        /// restituisce "" o il messaggio di errore
        /// </summary>
        private string xml_crea_rintesi_CDG(XmlNode xParagrafo, XmlDocument xDoc, List<string[]> sintesi, bool aggiungi)
        {
            // Errors are returned as strings rather than thrown, and "" means the table was
            // written.
            if (!File.Exists(fileCDGxml)) return "Dati CDG non caricati";
            XmlDocument xCDG = new XmlDocument();
            xCDG.Load(fileCDGxml);
            // Each element under VERIFICHE is one check, and its attributes and child elements
            // fill the rows.
            XmlNodeList xVerifiche = xCDG.SelectNodes("CDG/Sintesi_Verifiche/VERIFICHE/*");
            if (xVerifiche.Count == 0) return "Nessuna verifica CDG";

            // An existing Tab_sintesi_CDG table is reused and emptied, so repeated calls replace
            // it rather than duplicate it.
            XmlNode xTabella = xParagrafo.SelectSingleNode("tabella[@nome='Tab_sintesi_CDG']");
            if (xTabella == null)
            {
                xTabella = xDoc.CreateElement("tabella");
                xParagrafo.AppendChild(xTabella);
            }
            xTabella.InnerXml = "";
            string titolo = "Sintesi delle verifiche geotecniche (CDG)";
            ((XmlElement)xTabella).SetAttribute("nome", "Tab_sintesi_CDG");
            ((XmlElement)xTabella).SetAttribute("titolo", titolo);
            ((XmlElement)xTabella).SetAttribute("cols", "2");
            ((XmlElement)xTabella).SetAttribute("colsw", "300|100");
            ((XmlElement)xTabella).SetAttribute("border", "2|1");
            ((XmlElement)xTabella).SetAttribute("outlineborder", "2");
            // The title row is added first, and its first cell is then marked merge 2 and bold so
            // it spans both columns.
            xTabella_add_row(xTabella, ref xDoc, new string[] { titolo, "" });
            ((XmlElement)xTabella.FirstChild.FirstChild).SetAttribute("merge", "2");
            ((XmlElement)xTabella.FirstChild.FirstChild).SetAttribute("font", "bold");

            foreach (XmlNode xVer in xVerifiche)
            {
                string esito = xVer.Attributes.GetNamedItem("valore") != null ? xVer.Attributes.GetNamedItem("valore").Value : "";
                // Checks with no outcome, or marked as not performed, add no rows and no summary
                // entry.
                if (esito == "" || esito == "Verifica NON effettuata") continue;
                string descr = xVer.Attributes.GetNamedItem("descrizione") != null ? xVer.Attributes.GetNamedItem("descrizione").Value : xVer.Name;
                xTabella_add_row(xTabella, ref xDoc, new string[] { descr, esito });
                string coeff = "";
                // Each child adds a description/value row; moltipl_min or coeff_sic_minimo
                // supplies the minimum coefficient, the later one winning if both exist, and it
                // stays "" if neither does.
                foreach (XmlNode xSub in xVer.ChildNodes)
                {
                    string valore = xSub.Attributes.GetNamedItem("valore") != null ? xSub.Attributes.GetNamedItem("valore").Value : "";
                    string descrSub = xSub.Attributes.GetNamedItem("descrizione") != null ? xSub.Attributes.GetNamedItem("descrizione").Value : xSub.Name;
                    xTabella_add_row(xTabella, ref xDoc, new string[] { descrSub, valore });
                    if (xSub.Name == "moltipl_min" || xSub.Name == "coeff_sic_minimo") coeff = valore;
                }
                // An entry looks like {"Verifica geotecnica: " + descr, "2.1", esito}; with
                // aggiungi false the table is still rebuilt but sintesi is untouched.
                if (aggiungi) sintesi.Add(new string[] { "Verifica geotecnica: " + descr, coeff, esito });
            }
            ((XmlElement)xTabella).SetAttribute("rows", xTabella.SelectNodes("tr").Count.ToString());
            return "";
        }
        #endregion

        #region variabili testo e report
        /// <summary>
        /// sostituisce nel testo le variabili %%nome%% con i valori del progetto (campi di DatiGenerali e Progetto con quel nome)
        /// restituisce [0] testo sostituito, [1] variabili mancanti ("" se tutte presenti)
        /// </summary>
        private string[] func_replace_text_var(string testo)
        {
            // Missing names accumulate as "manca il dato X " and are trimmed on return.
            string mancanti = "";
            // The pattern \w+ allows only letters, digits and underscores, so %%data inizio%% is
            // not treated as a variable.
            foreach (Match m in Regex.Matches(testo, "%%(\\w+)%%"))
            {
                string valore = "";
                // DatiGenerali is searched before Progetto, and a null, array or empty value in
                // the first falls through to the second.
                foreach (object dati in new object[] { DatiGenerali, Progetto })
                {
                    FieldInfo campo = dati.GetType().GetField(m.Groups[1].Value, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
                    PropertyInfo prop = dati.GetType().GetProperty(m.Groups[1].Value, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
                    // A public field wins over a property of the same name, and names match
                    // ignoring case, so %%comune%% finds Comune.
                    object v = campo != null ? campo.GetValue(dati) : (prop != null ? prop.GetValue(dati, null) : null);
                    if (v != null && !(v is Array)) valore = v.ToString();
                    if (valore != "") break;
                }
                // An unresolved token stays in the text as is, while a resolved one is replaced at
                // every occurrence, so later matches of the same token change nothing.
                if (valore == "") mancanti += "manca il dato " + m.Groups[1].Value + " ";
                else testo = testo.Replace(m.Value, valore);
            }
            return new string[] { testo, mancanti.Trim() };
        }

        /// <summary>
        /// report di calcolo (fileXML_Report, nodo REPORT_CALCOLO): aggiungi = true scrive la riga id
        /// (livello "1" errore, "0" avviso), aggiungi = false toglie la riga id (dato letto)
        /// </summary>
        private void func_addreport(string id, string msg, string livello, string relazione, string paragrafo, bool aggiungi)
        {
            // Without the report file the call does nothing and reports no error.
            if (!File.Exists(fileXML_Report)) return;
            XmlDocument xDoc = new XmlDocument();
            xDoc.Load(fileXML_Report);
            XmlNode xRoot = xDoc.DocumentElement;
            XmlNode xReport = xRoot.SelectSingleNode("REPORT_CALCOLO");
            if (xReport == null)
            {
                xReport = xDoc.CreateElement("REPORT_CALCOLO");
                xRoot.AppendChild(xReport);
            }
            XmlNode xRiga = xReport.SelectSingleNode("report[@id='" + id + "']");
            // Any previous row with this id is dropped first, so adding replaces it and removing
            // clears it.
            if (xRiga != null) xReport.RemoveChild(xRiga);
            if (aggiungi)
            {
                xRiga = xDoc.CreateElement("report");
                ((XmlElement)xRiga).SetAttribute("id", id);
                ((XmlElement)xRiga).SetAttribute("livello", livello);
                ((XmlElement)xRiga).SetAttribute("relazione", relazione);
                ((XmlElement)xRiga).SetAttribute("paragrafo", paragrafo);
                xRiga.InnerText = msg;
                xReport.AppendChild(xRiga);
            }
            // The whole file is reloaded and saved on every call, including pure removals.
            xDoc.Save(fileXML_Report);
        }
        #endregion

        #region genera relazione
        //crea il file xml della relazione rel (RTI crea anche testatina e sintesi dei risultati, RM sceglie da sè la base/estesa)
        private void file_imposta_relazione(string rel)
        {
            // Unknown codes do nothing, and TC is produced by the RCDS builder.
            switch (rel)
            {
                case "RTI": Relazione_crea_RTI_xml(); break;
                case "RM": Relazione_crea_RM_xml(); break;
                case "TC": Relazione_crea_RCDS_xml(); break;
                case "RGF": Relazione_crea_RGF_xml(); break;
                case "R102": Relazione_crea_R102_xml(); break;
            }
        }
        #endregion

        #region test Word
        //test stampe Word: crea dalla testatina (file_ext\Testatina.doc) un documento di prova in temp
        private void TEST_STAMPE_WORD()
        {
            clRelazione relTest = new clRelazione();
            relTest.nome = "TEST";
            relTest.titolo = "TEST STAMPE WORD";
            // An empty return from Relazione_crea_Testatina is treated as failure.
            string file = Relazione_crea_Testatina(ref relTest);
            MessageBox.Show(file == "" ? "Impossibile creare il documento di test da " + DirFile_ext + "\\Testatina.doc" : "Documento di test creato: " + file);
        }

        //test Word: apre file_ext\Testatina.doc e cerca i campi dell'intestazione (leggi_footer) o della tabella (leggi_tabella)
        private void testword(string cosa)
        {
            object file = DirFile_ext + "\\Testatina.doc";
            if (!File.Exists((string)file)) { MessageBox.Show("File non trovato: " + file); return; }
            // Word's COM methods take optional arguments by ref, hence the boxed Missing, false
            // and true.
            object oMissing = System.Reflection.Missing.Value, oFalse = false, oTrue = true;
            Word.Application oWord = new Word.Application();
            Word.Document oDoc = oWord.Documents.Open(ref file, ref oMissing, ref oMissing, ref oMissing, ref oMissing, ref oMissing,
                ref oMissing, ref oMissing, ref oMissing, ref oMissing, ref oMissing, ref oMissing, ref oMissing, ref oMissing, ref oMissing, ref oMissing);
            string msg = cosa + " (" + file + "):\n";
            // The same eight placeholders are checked whatever cosa is, since cosa only labels the
            // message.
            foreach (string campo in new string[] { "<pr>", "<comune>", "<descrizione progetto>", "<relazione>", "<R>", "<committente>", "<Progettista 1>", "<prog & dir lav arch>" })
            {
                object testo = campo;
                // The search runs forward over the whole content, case-insensitive, not whole-word
                // and without wildcards.
                bool trovato = oDoc.Content.Find.ExecuteOld(ref testo, ref oFalse, ref oFalse, ref oFalse, ref oFalse, ref oFalse,
                    ref oTrue, ref oMissing, ref oFalse, ref oMissing, ref oMissing);
                msg += campo + (trovato ? ": presente" : ": assente") + "\n";
            }
            // The document is closed and Word is quit before the result is shown.
            oDoc.Close(ref oMissing, ref oMissing, ref oMissing);
            oWord.Quit(ref oMissing, ref oMissing, ref oMissing);
            MessageBox.Show(msg);
        }
        #endregion
    }
}
