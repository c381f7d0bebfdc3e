/*
 * Event handlers of the main form that send menu, toolbar, tree and grid actions to the project
 * routines of the class, and that write the whole project out as one XML file. Menu items, tree
 * nodes, context items and the save button carry their meaning in Tag strings, checked by prefix
 * or split on '|', and the handlers parse them to pick an action and its arguments. Property grid
 * edits are copied by reflection into the public field of the same name on Progetto, DatiGenerali
 * or StampaSetting_Gen. Salva_progetto refreshes the project-data XML first, then copies it and
 * the other XML files of the project into one document, and records the filename and configuration
 * only after the write succeeds.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using System.Xml;

namespace briraDor
{
    public partial class frmMain : Form
    {
        #region eventi form e menu

        private void frmMain_Load(object sender, EventArgs e)
        {
            PG1.InplaceButtonDown += new AxXtremePropertyGrid._DPropertyGridEvents_InplaceButtonDownEventHandler(PG1_InplaceButtonDown);
            imposta_header("");
        }

        private void menuTop_ClickedItem(object sender, ToolStripItemClickedEventArgs e)
        {
            if (e.ClickedItem == null || e.ClickedItem.Tag == null) return;
            string tag = e.ClickedItem.Tag.ToString();
            // Recent-project items carry "ProgettoRecente-" followed by the path, so cutting the
            // prefix leaves the path: "ProgettoRecente-a.kip" opens "a.kip". Every other tag is
            // ignored.
            if (tag.StartsWith("ProgettoRecente-")) file_apri_progetto(tag.Substring("ProgettoRecente-".Length));
        }

        /// <summary>
        /// Each recent-project item wraps itself in a ToolStripItemClickedEventArgs so it can reuse
        /// menuTop_ClickedItem; the cast throws if the sender is not a ToolStripItem.
        /// </summary>
        private void progetto1ToolStripMenuItem_Click(object sender, EventArgs e) { menuTop_ClickedItem(sender, new ToolStripItemClickedEventArgs((ToolStripItem)sender)); }
        private void progetto2ToolStripMenuItem_Click(object sender, EventArgs e) { menuTop_ClickedItem(sender, new ToolStripItemClickedEventArgs((ToolStripItem)sender)); }
        private void progetto3ToolStripMenuItem_Click(object sender, EventArgs e) { menuTop_ClickedItem(sender, new ToolStripItemClickedEventArgs((ToolStripItem)sender)); }
        private void progetto4ToolStripMenuItem_Click(object sender, EventArgs e) { menuTop_ClickedItem(sender, new ToolStripItemClickedEventArgs((ToolStripItem)sender)); }
        private void progetto5ToolStripMenuItem_Click(object sender, EventArgs e) { menuTop_ClickedItem(sender, new ToolStripItemClickedEventArgs((ToolStripItem)sender)); }
        private void progetto6ToolStripMenuItem_Click(object sender, EventArgs e) { menuTop_ClickedItem(sender, new ToolStripItemClickedEventArgs((ToolStripItem)sender)); }
        private void progetto7ToolStripMenuItem_Click(object sender, EventArgs e) { menuTop_ClickedItem(sender, new ToolStripItemClickedEventArgs((ToolStripItem)sender)); }
        private void progetto8ToolStripMenuItem_Click(object sender, EventArgs e) { menuTop_ClickedItem(sender, new ToolStripItemClickedEventArgs((ToolStripItem)sender)); }

        // menu che aprono solo il proprio sottomenu
        private void fileToolStripMenuItem_Click(object sender, EventArgs e) { }
        private void progettiRecentiToolStripMenuItem_Click(object sender, EventArgs e) { }
        private void inputToolStripMenuItem1_Click(object sender, EventArgs e) { }
        private void relazioniToolStripMenuItem_Click(object sender, EventArgs e) { }
        private void generaRelazioniDaProgettoCDSToolStripMenuItem_Click(object sender, EventArgs e) { }
        private void controlliToolStripMenuItem_Click(object sender, EventArgs e) { }
        private void splitContainer5_Rel_Panel2_Paint(object sender, PaintEventArgs e) { }

        private void nuovoProgettoToolStripMenuItem_Click(object sender, EventArgs e) { nuovo_progetto(true); }
        private void nuovoToolStripButton_Click(object sender, EventArgs e) { nuovo_progetto(true); }
        /// <summary>
        /// This is the same opener the recent items use, but it gets an empty path instead of a
        /// stored one.
        /// </summary>
        private void apriToolStripButton_Click(object sender, EventArgs e) { file_apri_progetto(""); }
        private void datiProgettoToolStripMenuItem_Click(object sender, EventArgs e) { }
        private void direcoryDiLavoroCDSToolStripMenuItem_Click(object sender, EventArgs e) { file_apri_dirCDS(true); }
        /// <summary>
        /// One loader serves the three CDS sources, chosen by the key "input", "output" or
        /// "outputPO".
        /// </summary>
        private void apriFileToolStripMenuItem_Click(object sender, EventArgs e) { file_carica_daCDS("input", true); }
        private void tXTToolStripMenuItem_Click(object sender, EventArgs e) { file_carica_daCDS("output", true); }
        private void outputPushoverToolStripMenuItem1_Click(object sender, EventArgs e) { file_carica_daCDS("outputPO", true); }
        private void progettoCDSToolStripMenuItem_Click(object sender, EventArgs e) { controlla_progetto_CDS(); }
        private void relazioneRTIToolStripMenuItem_Click(object sender, EventArgs e) { controlla_RTI(); }
        /// <summary>
        /// TV1_compila runs only after the RTI creation returns, so the tree is rebuilt from what
        /// that step left.
        /// </summary>
        private void creaRTIDaXmlToolStripMenuItem_Click(object sender, EventArgs e) { Relazione_crea_RTI_xml(); TV1_compila(""); }
        private void creaWordDocToolStripMenuItem_Click(object sender, EventArgs e) { docToolStripMenuItem_Click(sender, e); }
        private void creRTIDocToolStripMenuItem_Click(object sender, EventArgs e) { docToolStripMenuItem_Click(sender, e); }
        private void risultatiPushoverToolStripMenuItem_Click(object sender, EventArgs e) { PG1_compila("RisultatiPO"); }
        private void datiGeneraliToolStripMenuItem_Click(object sender, EventArgs e) { PG1_compila_input_DatiGenerali(); }
        private void parametriDiCalcoloToolStripMenuItem_Click(object sender, EventArgs e) { PG1_compila_Progetto_ParametriCalcolo(); }

        private void convertiRTFInTxtToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The chosen path is read back from openFileDialog1.FileName. The && stops
            // file_RTF_txt from running when that file does not exist, and the text always goes to
            // filetxt_temp.
            file_apri("rtf", DirPrjCDS);
            if (File.Exists(openFileDialog1.FileName) && file_RTF_txt(openFileDialog1.FileName, filetxt_temp))
                MessageBox.Show("File convertito in: " + filetxt_temp);
        }

        private void immaginiToolStripMenuItem_Click(object sender, EventArgs e) { apriFrmImgToolStripMenuItem_Click(sender, e); }

        private void apriFrmImgToolStripMenuItem_Click(object sender, EventArgs e)
        {
            frmImmagini frm = new frmImmagini();
            frm.showmode = "noimport";
            // The handler is attached before ShowDialog, which blocks until the dialog closes, so
            // any CommunicateEvent raised while the dialog is open reaches ComminicateFrm.
            frm.CommunicateEvent += new frmImmagini.Communicate(ComminicateFrm);
            frm.ShowDialog();
        }

        #endregion

        #region editor relazioni

        private void TVleft_AfterSelect(object sender, TreeViewEventArgs e)
        {
            if (e.Node == null || e.Node.Tag == null) return;
            string tag = e.Node.Tag.ToString();
            // A tag starting with "testo|" shows a text and one starting with "file|" shows a
            // file. No tag can start with both, so at most one viewer runs, and any other tag does
            // nothing.
            if (tag.StartsWith("testo|")) visualizza_testo(tag);
            if (tag.StartsWith("file|")) visualizza_file_testo(tag);
        }

        private void butRelSave_Click(object sender, EventArgs e)
        {
            // A missing Tag counts as empty and falls through to salva_paragrafo(true). A
            // "savecap|" tag needs at least three parts, chapter then report: "savecap|Intro|RTI"
            // calls salva_capitolo("Intro", "RTI").
            string tag = butRelSave.Tag == null ? "" : butRelSave.Tag.ToString();
            if (tag.StartsWith("savetesto|") || tag.StartsWith("savefile|"))
            {
                salva_testo(tag, true);
                salva_paragrafo(false);     // riporta nella relazione il paragrafo del file temporaneo (immagini e file aggiunti)
            }
            else if (tag.StartsWith("savecap|"))
                salva_capitolo(tag.Split('|')[1], tag.Split('|')[2]);
            else
                salva_paragrafo(true);
        }

        //salva nel capitolo (o subcapitolo) della relazione il titolo e il campo stampa della vista del capitolo
        private void salva_capitolo(string capname, string relazione)
        {
            // This picks the first report whose nome matches. With no such report, or when its XML
            // file does not exist, it returns silently, whereas a missing chapter is reported to
            // the user.
            clRelazione rel = Relazioni.Find(delegate(clRelazione l) { return (l.nome == relazione); });
            if (rel == null || !File.Exists(rel.XmlFile)) return;
            XmlDocument xXML = new XmlDocument();
            xXML.Load(rel.XmlFile);
            // The document's last child node is taken as the root, which holds only when the root
            // element comes after the declaration and nothing follows it.
            XmlNode xNode = xXML.ChildNodes[xXML.ChildNodes.Count - 1];
            // A capitolo is searched for before a subcapitolo, so when both carry the name the
            // capitolo is the one updated.
            XmlNode xCap = func_xml_cerca_childnode(xNode, "capitolo[@nome='" + capname + "']", 5);
            if (xCap == null) xCap = func_xml_cerca_childnode(xNode, "subcapitolo[@nome='" + capname + "']", 5);
            if (xCap == null) { MessageBox.Show("impossibile salvare il capitolo. \n capitolo non trovato"); return; }
            //il titolo dove lo legge visualizza_capitolo: nodo titolo, altrimenti attributo
            if (xCap.SelectSingleNode("titolo") != null) xCap.SelectSingleNode("titolo").InnerText = txt_titolo.Text;
            else ((XmlElement)xCap).SetAttribute("titolo", txt_titolo.Text);
            ((XmlElement)xCap).SetAttribute("stampa", chkRel_stampa.Checked ? "1" : "0");
            // The file is written before the tree node is renamed, so if Save throws, the tree
            // still shows the old title.
            xXML.Save(rel.XmlFile);
            if (TV1.SelectedNode != null) TV1.SelectedNode.Text = txt_titolo.Text;
        }

        private void button_refresh_Click(object sender, EventArgs e)
        {
            // This replays AfterSelect on the current node to reload its view; with nothing
            // selected it does nothing.
            if (TV1.SelectedNode != null) TV1_AfterSelect(TV1, new TreeViewEventArgs(TV1.SelectedNode));
        }

        private void button_Rel_addImg_Click(object sender, EventArgs e)
        {
            frmImmagini frm = new frmImmagini();
            // Unlike apriFrmImgToolStripMenuItem_Click, this fills the dialog with the tag shown
            // in lblTag instead of setting a show mode.
            frm.carica_Tag(lblTag.Text);
            frm.CommunicateEvent += new frmImmagini.Communicate(ComminicateFrm);
            frm.ShowDialog();
        }

        private void ContextMenu1_item_Click(object sender, EventArgs e)
        {
            // tag della voce (lbl_gen_MouseClick): azione|testo_fileext|nome testo|file|temp|xml
            ToolStripItem voce = (ToolStripItem)sender;
            if (voce.Tag == null) return;
            string[] par = voce.Tag.ToString().Split('|');
            // Items with fewer than six fields are ignored, so every index used below is in range.
            // The view action opens par[3] with Process.Start only when that file exists.
            if (par.Length < 6) return;
            if (par[0] == "elimina_fileext_from_testo")
            {
                // A par[4] equal to "temp" selects the temporary copy. For example,
                // "elimina_fileext_from_testo|x|cap1|a.png|temp|rel.xml" removes a.png from cap1,
                // then shows cap1 again with the tag "testo|cap1|rel.xml", the same form
                // TVleft_AfterSelect handles.
                func_xml_elimina_file_from_testo(par[2], par[4] == "temp", par[3]);
                visualizza_testo("testo|" + par[2] + "|" + par[5]);
            }
            else if (par[0] == "visualizza_fileext_from_testo" && File.Exists(par[3])) Process.Start(par[3]);
        }

        #endregion

        #region property grid

        private void PG1_ValueChanged(object sender, AxXtremePropertyGrid._DPropertyGridEvents_ValueChangedEvent e)
        {
            // il tag della voce e' il nome del dato del progetto / dati generali / stampa
            if (e.item == null || e.item.Tag == null) return;
            string tag = e.item.Tag.ToString();
            // The Tag is the field name, and GetField finds only public fields, so a property of
            // that name is never set. The loop does not stop at the first match: a name present on
            // more than one of the three objects is set on each of them.
            foreach (object dati in new object[] { Progetto, DatiGenerali, StampaSetting_Gen })
            {
                if (dati == null) continue;
                var campo = dati.GetType().GetField(tag);
                if (campo == null) continue;
                try
                {
                    // Conversion uses the current culture, so under an Italian culture "2,5"
                    // becomes 2.5 for a double field. A value that cannot be converted shows its
                    // error and leaves the field with its old value.
                    campo.SetValue(dati, Convert.ChangeType(e.item.Value, campo.FieldType, System.Globalization.CultureInfo.CurrentCulture));
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Valore non valido: " + e.item.Value + "\n" + ex.Message);
                }
            }
            // Only descrizione and nome_ fields call salva_Xml_DatiProgetto here, and the call
            // runs even when the conversion above failed.
            if (tag == "descrizione" || tag.StartsWith("nome_")) salva_Xml_DatiProgetto();
        }

        private void PG1_DBClick(object sender, EventArgs e)
        {
            // This acts only while the grid's Tag says it shows Progetto_DatiCDS.
            if (PG1.Tag != null && PG1.Tag.ToString() == "Progetto_DatiCDS") PG1_InplaceButtonAction("CDSDir");
        }

        #endregion

        #region salvataggio progetto

        private void Salva_progetto(string filename)
        {
            // An empty name, "XXX", or a name not ending in "." + KipExtension (the test is
            // case-sensitive) goes through the save-as dialog, which calls back here. A chosen
            // name with another extension opens the dialog again, and cancelling ends the cycle.
            if (filename == "" || filename == "XXX" || !filename.EndsWith("." + KipExtension))
            {
                salva_progetto_con_nome();
                return;
            }
            // This runs first so that fileXML_DatiProgetto, which is copied below, holds the
            // current project data.
            salva_Xml_DatiProgetto();

            // The layout is a Progetto root holding Dati_Progetto, Files/RelazioniCDS, Immagini,
            // DatiCDS, RELAZIONI, PG and REPORT, in that order.
            XmlDocument d = new XmlDocument();
            d.AppendChild(d.CreateXmlDeclaration("1.0", System.Text.Encoding.UTF8.WebName, null));
            XmlElement p = d.CreateElement("Progetto");
            d.AppendChild(p);

            // dati progetto come li scrive salva_Xml_DatiProgetto, con il nome delle stampe CDS
            XmlElement n = xml_add_file_progetto(d, p, "Dati_Progetto", fileXML_DatiProgetto);
            // If the copied file already has a DirPrjCDS child, xml_nodo_progetto reuses it, so
            // the path is overwritten rather than duplicated.
            XmlElement x = xml_nodo_progetto(d, n, "DirPrjCDS", DirPrjCDS);
            x.SetAttribute("NomeStampaCDS", NomeStampaCDS);

            n = d.CreateElement("Files");
            p.AppendChild(n);
            XmlElement r = d.CreateElement("RelazioniCDS");
            n.AppendChild(r);
            xml_nodo_progetto(d, r, "RelazioneCDS_input", fileCDS_input);
            xml_nodo_progetto(d, r, "RelazioneCDS_output", fileCDS_output);
            xml_nodo_progetto(d, r, "RelazioneCDS_PO", fileCDS_outputPO);
            xml_nodo_progetto(d, r, "RelazioneCDS_frequenze", fileCDS_frequenze);
            xml_nodo_progetto(d, r, "RelazioneCDS_muratura", fileCDS_murature);
            xml_nodo_progetto(d, r, "RelazioneCDG", fileCDG);
            xml_nodo_progetto(d, r, "fileKipRelazioni_anteoperam", fileKipRelazioni_anteoperam);
            xml_nodo_progetto(d, r, "fileCDF", fileCDF);
            xml_nodo_progetto(d, r, "fileCDP", fileCDP);
            xml_nodo_progetto(d, r, "fileCDS_unioni_met", fileCDS_unioni_met);
            xml_nodo_progetto(d, r, "fileCDS_tamponature", fileCDS_tamponature);
            xml_nodo_progetto(d, r, "fileCDS_setti", fileCDS_setti);
            xml_nodo_progetto(d, r, "fileCDS_fuoco", fileCDS_fuoco);
            xml_nodo_progetto(d, r, "fileCDS_Dutt_ca", fileCDS_Dutt_ca);
            xml_nodo_progetto(d, r, "fileCDS_Dutt_acciaio", fileCDS_Dutt_acciaio);
            xml_nodo_progetto(d, r, "DirRelazioni", Progetto.DirRelazioni);
            xml_nodo_progetto(d, r, "dirCDS", DirPrjCDS);

            n = d.CreateElement("Immagini");
            p.AppendChild(n);
            r = d.CreateElement("DirImmaginiList");
            n.AppendChild(r);
            // Each folder gets its own dir element, because xml_nodo_progetto never reuses a node
            // named dir.
            foreach (string dir in Progetto.DirImmaginiList) xml_nodo_progetto(d, r, "dir", dir);
            r = d.CreateElement("ImmaginiList");
            n.AppendChild(r);
            foreach (clImg img in Progetto.Immagini)
            {
                x = d.CreateElement("immagine");
                r.AppendChild(x);
                x.SetAttribute("nome", img.nome);
                x.SetAttribute("fullfilename", img.fullfilename);
                x.SetAttribute("autonum", img.autoNum.ToString());
                xml_nodo_progetto(d, x, "filename", img.filename);
                xml_nodo_progetto(d, x, "titolo", img.titolo);
                xml_nodo_progetto(d, x, "tipo", img.tipo);
                xml_nodo_progetto(d, x, "dir", img.dir);
            }

            n = d.CreateElement("DatiCDS");
            p.AppendChild(n);
            // DatiCDS gets all six elements even when a file is missing, in which case the element
            // stays empty. RELAZIONI below gets an element only for each report file that exists.
            xml_add_file_progetto(d, n, "INPUT", fileCDSxml_Input);
            xml_add_file_progetto(d, n, "OUTPUT", fileCDSxml_output);
            xml_add_file_progetto(d, n, "OUTPUT_PO", fileCDSxml_RisPO);
            xml_add_file_progetto(d, n, "MURATURE", fileCDSxml_murature);
            xml_add_file_progetto(d, n, "CDG", fileCDGxml);
            xml_add_file_progetto(d, n, "FREQUENZE", fileCDSxml_frequenze);

            n = d.CreateElement("RELAZIONI");
            p.AppendChild(n);
            string[,] relazioni = { { "RTI", Relazione_Xml_RTI }, { "RM", Relazione_Xml_RM }, { "TC", Relazione_Xml_RCDS }, { "RGF", Relazione_Xml_RGF }, { "R102", Relazione_Xml_R102 }, { "R8", Relazione_Xml_R8 } };
            for (int i = 0; i < relazioni.GetLength(0); i++)
                if (File.Exists(relazioni[i, 1])) xml_add_file_progetto(d, n, relazioni[i, 0], relazioni[i, 1]);

            xml_add_file_progetto(d, p, "PG", fileXML_PG);
            xml_add_file_progetto(d, p, "REPORT", fileXML_Report);

            // Only the write is guarded. A malformed source file has already thrown in
            // xml_add_file_progetto, before anything was written.
            try
            {
                d.Save(filename);
            }
            catch (Exception ex)
            {
                MessageBox.Show("Impossibile salvare il progetto.\n" + ex.Message);
                return;
            }
            // This is reached only after a successful save, so the filename and configuration
            // change only then.
            Progetto.filename = filename;
            file_salva_config(false);
            file_leggi_config();
            imposta_header("");
        }

        private void salva_progetto_con_nome()
        {
            // Clearing FileName keeps the dialog from offering the previous name.
            saveFileDialog1.FileName = "";
            saveFileDialog1.Filter = "Progetto Relazioni (*." + KipExtension + ")|*." + KipExtension;
            saveFileDialog1.DefaultExt = KipExtension;
            if (saveFileDialog1.ShowDialog() != DialogResult.OK) return;
            Salva_progetto(saveFileDialog1.FileName);
        }

        /// <summary>copia il contenuto di un file xml in un nuovo nodo del progetto</summary>
        private XmlElement xml_add_file_progetto(XmlDocument d, XmlNode padre, string nome, string file)
        {
            // The element is appended even when the file is missing or has no root, so callers
            // always get a node. The root is renamed to nome: a root <OUTPUT a="1"><x/></OUTPUT>
            // copied with nome OUTPUT_PO becomes <OUTPUT_PO a="1"><x/></OUTPUT_PO>.
            XmlElement e = d.CreateElement(nome);
            padre.AppendChild(e);
            if (!File.Exists(file)) return e;
            XmlDocument f = new XmlDocument();
            f.Load(file);
            if (f.DocumentElement == null) return e;
            e.InnerXml = f.DocumentElement.InnerXml;
            foreach (XmlAttribute a in f.DocumentElement.Attributes) e.SetAttribute(a.Name, a.Value);
            return e;
        }

        private XmlElement xml_nodo_progetto(XmlDocument d, XmlNode padre, string nome, string valore)
        {
            // An existing child of that name is reused and overwritten, except dir, which always
            // gets a new element so lists can repeat it. Two calls with fileCDF leave one element
            // holding the second value, while two calls with dir leave two elements. A null value
            // is written as empty text.
            XmlElement e = (XmlElement)padre.SelectSingleNode(nome);
            if (e == null || nome == "dir")
            {
                e = d.CreateElement(nome);
                padre.AppendChild(e);
            }
            e.InnerText = valore ?? "";
            return e;
        }

        #endregion

        #region utilita

        /// <summary>cifra (o decifra) un testo con la chiave della licenza; il testo cifrato e' in base64</summary>
        private string func_encrypt_text(string testo, bool decifra)
        {
            var kipCripta = new NorvaVio.clCripta();
            Rijndael rijn = Rijndael.Create();
            // Key and IV are the UTF-8 bytes of the clCripta strings, so they must come to 16, 24
            // or 32 bytes for the key and 16 for the IV, or creating the transform below throws.
            byte[] key = Encoding.UTF8.GetBytes(kipCripta.keystr);
            byte[] iv = Encoding.UTF8.GetBytes(kipCripta.IVstr);
            // Rijndael.Create defaults to CBC mode with PKCS7 padding, so decrypting the Base64
            // result of an encryption gives back the text. Input that is not Base64 throws
            // FormatException, and a wrong ciphertext usually throws CryptographicException on the
            // padding.
            ICryptoTransform t = decifra ? rijn.CreateDecryptor(key, iv) : rijn.CreateEncryptor(key, iv);
            byte[] dati = decifra ? Convert.FromBase64String(testo) : Encoding.UTF8.GetBytes(testo);
            byte[] ris = t.TransformFinalBlock(dati, 0, dati.Length);
            return decifra ? Encoding.UTF8.GetString(ris) : Convert.ToBase64String(ris);
        }

        /// <summary>legge le verifiche di duttilita' c.a. (righe a colonne separate da tab) nel file xml di output CDS</summary>
        private void file_carica_dati_output_Dutt_ca()
        {
            // A random number names the scratch file in DirTmp. The RTF is converted into it, and
            // nothing changes when the conversion fails.
            string ftmp = DirTmp + "\\" + new Random().Next().ToString() + ".dat";
            if (!file_RTF_txt(fileCDS_Dutt_ca, ftmp)) return;
            XmlDocument xDoc = new XmlDocument();
            if (File.Exists(fileCDSxml_output)) xDoc.Load(fileCDSxml_output);
            // When there is no output file yet, the document starts from a bare OUTPUT root.
            if (xDoc.DocumentElement == null) xDoc.AppendChild(xDoc.CreateElement("OUTPUT"));
            XmlNode xDutt = xDoc.DocumentElement.SelectSingleNode("DUTTILITA_CA");
            // Any earlier DUTTILITA_CA is removed first, so reloading replaces the rows instead of
            // adding to them.
            if (xDutt != null) xDoc.DocumentElement.RemoveChild(xDutt);
            xDutt = xDoc.CreateElement("DUTTILITA_CA");
            xDoc.DocumentElement.AppendChild(xDutt);
            foreach (string riga in File.ReadAllLines(ftmp))
            {
                // Only lines containing a tab are kept, trimmed of outer whitespace: "1\t0.85\tOK"
                // becomes one riga, while a title line without a tab is skipped.
                if (!riga.Contains("\t")) continue;
                XmlElement xRiga = xDoc.CreateElement("riga");
                xRiga.InnerText = riga.Trim();
                xDutt.AppendChild(xRiga);
            }
            xDoc.Save(fileCDSxml_output);
        }

        /// <summary>
        /// DoWork runs on a thread-pool thread, so stampa_OO_relazione runs off the UI thread.
        /// </summary>
        private void backgroundWorker1_DoWork(object sender, DoWorkEventArgs e)
        {
            // stampa (formato ODT) la relazione e le voci impostate da stampa_relazione_DOC
            stampa_OO_relazione();
        }

        #endregion
    }
}
