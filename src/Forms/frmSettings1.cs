/*
 * Loads the project data XML into a settings dialog, lets the user edit project data, per-report
 * options and print settings, and writes them back to the same file. The constructor fills the
 * combo lists first and then calls carica, which falls back to defaults for a missing file, root
 * or node. Each report's print parameters live in stampa_rel as four strings, and
 * stampa_rel_corrente names the report whose values are shown in the print text boxes.
 * memorizza_stampa_rel copies those boxes back into the dictionary before another report is shown
 * and before salva writes the file. salva creates the file when it does not exist, saves the XML
 * and updates the shared general print settings; the OK button then raises CommunicateEvent.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using System.Xml;

namespace briraDor
{
	/// <summary>
	/// Impostazioni del progetto: dati progetto (level 0), parametri generali
	/// delle relazioni (level 3), parametri di stampa (level 4).
	/// Legge e scrive il file xml dei dati progetto (frmMain.fileXML_DatiProgetto).
	/// </summary>
	public partial class frmSettings1 : Form
	{
        #region Delegates
        /// <summary>
        /// Raised by butOK_Click only after a successful save, with action "imposta_setting", an
        /// empty tag and a null object.
        /// </summary>
        public delegate void Communicate(string action, string tag, object obj);
        public event Communicate CommunicateEvent;
        #endregion

        /// <summary>
        /// Read in Load to pick the starting tab: 3 opens the reports tab, 4 the print tab, and any
        /// other value the project tab, so it must be set before the form is shown.
        /// </summary>
        public int level = 0;

        // relazioni gestite (nodi figli di RELAZIONI)
        private static readonly string[] relazioni = { "RTI", "RM", "TC", "RGF", "R102", "R8" };
        // parametri di stampa per relazione: NpagIn, margini (T|R|B|L), header, footer
        private Dictionary<string, string[]> stampa_rel = new Dictionary<string, string[]>();
        /// <summary>
        /// Empty means no report's print fields are on screen yet, and memorizza_stampa_rel then
        /// does nothing.
        /// </summary>
        private string stampa_rel_corrente = "";

        public frmSettings1()
		{
			InitializeComponent();
            // The lists must be filled before carica, because imposta_indice checks stored indices
            // against Items.Count and setting an index on an empty list would fail.
            imposta_liste();
            carica();
		}

        private void frmSettings1_Load(object sender, EventArgs e)
        {
            switch (level)
            {
                case 3: tabControl1.SelectedTab = tabPage_relazioni; break;
                case 4: tabControl1.SelectedTab = tabPage_stampa; break;
                default: tabControl1.SelectedTab = tabPage_progetto; break;
            }
        }

        private void imposta_liste()
        {
            clProgetto p = frmMain.Progetto;
            // With no project loaded, a new clProgetto is used only to supply the option lists.
            if (p == null) p = new clProgetto();
            cboNorma.Items.AddRange(p.Norme);
            cboProgettoTipo.Items.AddRange(p.Progetto_Tipi);
            cboTipoAnalisi.Items.AddRange(p.Calcolo_TipiAnalisi);
            cboSistemaSismoResistente.Items.AddRange(p.Progetto_SistemiSismoResistente);
            cboAnteoperam.Items.AddRange(p.Anteoperam_Tipi);
            // Index 0 is "sintetica" and index 1 "estesa"; carica selects by that order.
            cboTipoRM.Items.AddRange(new object[] { "sintetica", "estesa" });
            // Index 1 is mapped to formato 1 and anything else to 0, in both carica and salva.
            cboFormato.Items.AddRange(new object[] { ".doc (Word)", "RTF" });
            cboStampaRelazione.Items.AddRange(relazioni);
        }

        /// <summary>
        /// legge il file dei dati progetto e riempie i campi della form
        /// </summary>
        public void carica()
        {
            XmlNode root = null;
            if (!string.IsNullOrEmpty(frmMain.fileXML_DatiProgetto) && File.Exists(frmMain.fileXML_DatiProgetto))
            {
                XmlDocument doc = new XmlDocument();
                doc.Load(frmMain.fileXML_DatiProgetto);
                // The last child node is taken as the root, so an XML declaration before the root
                // element is skipped; with no file, root stays null and every field gets its
                // default.
                if (doc.ChildNodes.Count > 0) root = doc.ChildNodes[doc.ChildNodes.Count - 1];
            }

            // dati progetto
            txtDescrizioneSintetica.Text = nodo_testo(root, "Descrizione_sintetica");
            txtDescrizione.Text = nodo_testo(root, "Descrizione");
            txtProgettista1.Text = nodo_testo(root, "Progettista1");
            txtProgettista2.Text = nodo_testo(root, "Progettista2");
            txtGeologo.Text = nodo_testo(root, "Geologo");
            txtCommittente.Text = nodo_testo(root, "Committente");
            txtDirPrjCDS.Text = nodo_testo(root, "DirPrjCDS");
            // Norma, like the other index combos, is stored as the index in text form; it defaults
            // to index 1, the others to 0.
            imposta_indice(cboNorma, nodo_testo(root, "Norma"), 1);
            imposta_indice(cboProgettoTipo, nodo_testo(root, "Progetto_Tipo"), 0);
            txtMiglioramento.Text = nodo_attributo(root == null ? null : root.SelectSingleNode("Progetto_Tipo"), "miglioramento", "0.6");
            imposta_indice(cboTipoAnalisi, nodo_testo(root, "Calcolo_TipoAnalisi"), 0);
            imposta_indice(cboSistemaSismoResistente, nodo_testo(root, "Progetto_SistemaSismoResistente"), 0);
            // This value is stored as the item text rather than an index; IndexOf gives -1 for
            // unknown text, and Math.Max turns that into the first item.
            cboAnteoperam.SelectedIndex = Math.Max(0, cboAnteoperam.Items.IndexOf(nodo_testo(root, "Esistente_anteoperam")));

            // parametri generali relazioni
            XmlNode xRel = null;
            if (root != null)
            {
                xRel = root.SelectSingleNode("RELAZIONI");
                // Both spellings of the reports element are accepted.
                if (xRel == null) xRel = root.SelectSingleNode("Relazioni");
            }
            // genera is a dash-separated list of report names, and an "RCDS" token is read as TC;
            // with the default "RTI-RM-TC-RGF", four boxes are checked and R102 and R8 are not.
            string genera = nodo_attributo(xRel, "genera", "RTI-RM-TC-RGF").Replace("RCDS", "TC");
            chkAnteoperam.Checked = nodo_attributo(xRel, "anteoperam", "0") == "1";
            txtFooterGen.Text = nodo_attributo(xRel, "footer_gen", "");
            stampa_rel.Clear();
            foreach (string r in relazioni)
            {
                XmlNode x = xRel == null ? null : xRel.SelectSingleNode(r);
                // For TC only, an RCDS element is used when no TC element exists.
                if (x == null && r == "TC" && xRel != null) x = xRel.SelectSingleNode("RCDS");
                controllo_genera(r).Checked = genera.Contains(r);
                controllo_titolo(r).Text = nodo_attributo(x, "titolo", "");
                // Slots are: starting page number, margins as T|R|B|L, header, footer; the default
                // header for RM is "%%descrizione_sintetica_progetto%%|RM".
                stampa_rel[r] = new string[] {
                    nodo_attributo(x, "NpagIn", "1"),
                    nodo_attributo(x, "margini", "20|20|20|20"),
                    nodo_attributo(x, "header", "%%descrizione_sintetica_progetto%%|" + r),
                    nodo_attributo(x, "footer", "%%pie_pagina_generale%%") };
                // Any stored value other than "sintetica" selects "estesa".
                if (r == "RM") cboTipoRM.SelectedIndex = nodo_attributo(x, "tipo_relazione", "sintetica") == "sintetica" ? 0 : 1;
            }

            // parametri di stampa
            clStampaSetting ss = frmMain.StampaSetting_Gen;
            // The print controls are disabled when no general print settings object exists.
            cboFormato.Enabled = chkResizeImages.Enabled = txtScalaImmagini.Enabled = ss != null;
            if (ss != null)
            {
                cboFormato.SelectedIndex = ss.formato == 1 ? 1 : 0;
                chkResizeImages.Checked = ss.resize_images;
                txtScalaImmagini.Text = ss.images_scala.ToString(CultureInfo.InvariantCulture);
            }
            // The current report is cleared first, so the selection change that follows does not
            // store the previous text box contents over the values just loaded.
            stampa_rel_corrente = "";
            cboStampaRelazione.SelectedIndex = 0;
        }

        /// <summary>
        /// scrive i campi della form nel file dei dati progetto (e i parametri di stampa generali in frmMain.StampaSetting_Gen)
        /// </summary>
        public bool salva()
        {
            // Returning false keeps the dialog open in butOK_Click.
            if (string.IsNullOrEmpty(frmMain.fileXML_DatiProgetto))
            {
                MessageBox.Show("Attenzione! File dei dati del progetto non definito.");
                return false;
            }
            // Flushes the edits of the report on screen into stampa_rel, which the loop below
            // writes.
            memorizza_stampa_rel();

            XmlDocument doc = new XmlDocument();
            XmlNode root;
            if (File.Exists(frmMain.fileXML_DatiProgetto))
            {
                doc.Load(frmMain.fileXML_DatiProgetto);
                root = doc.ChildNodes[doc.ChildNodes.Count - 1];
            }
            else
            {
                // A new file gets a UTF-8 declaration and a DATI_PROGETTO root element.
                doc.AppendChild(doc.CreateXmlDeclaration("1.0", System.Text.Encoding.UTF8.WebName, null));
                root = doc.CreateElement("DATI_PROGETTO");
                doc.AppendChild(root);
            }

            // dati progetto
            XmlElement node;
            imposta_testo(nodo(root, "Descrizione_sintetica"), txtDescrizioneSintetica.Text);
            imposta_testo(nodo(root, "Descrizione"), txtDescrizione.Text);
            imposta_testo(nodo(root, "Progettista1"), txtProgettista1.Text);
            imposta_testo(nodo(root, "Progettista2"), txtProgettista2.Text);
            imposta_testo(nodo(root, "Geologo"), txtGeologo.Text);
            imposta_testo(nodo(root, "Committente"), txtCommittente.Text);
            imposta_testo(nodo(root, "DirPrjCDS"), txtDirPrjCDS.Text);

            node = nodo(root, "Progetto_Tipo");
            // A combo with nothing selected writes "-1", which carica later replaces with the
            // default index; descrizione keeps the displayed text alongside.
            node.InnerText = cboProgettoTipo.SelectedIndex.ToString();
            node.SetAttribute("miglioramento", txtMiglioramento.Text.Trim());
            node.SetAttribute("descrizione", cboProgettoTipo.Text);

            node = nodo(root, "Calcolo_TipoAnalisi");
            node.InnerText = cboTipoAnalisi.SelectedIndex.ToString();
            node.SetAttribute("descrizione", cboTipoAnalisi.Text);

            node = nodo(root, "Progetto_SistemaSismoResistente");
            node.InnerText = cboSistemaSismoResistente.SelectedIndex.ToString();
            node.SetAttribute("descrizione", cboSistemaSismoResistente.Text);

            node = nodo(root, "Norma");
            node.InnerText = cboNorma.SelectedIndex.ToString();
            node.SetAttribute("descrizione", cboNorma.Text);

            imposta_testo(nodo(root, "Esistente_anteoperam"), cboAnteoperam.Text);

            // parametri generali relazioni
            XmlElement xRel = (XmlElement)root.SelectSingleNode("RELAZIONI");
            if (xRel == null) xRel = (XmlElement)root.SelectSingleNode("Relazioni");
            // A new element is created as RELAZIONI only when neither spelling exists.
            if (xRel == null) xRel = nodo(root, "RELAZIONI");
            List<string> genera = new List<string>();
            foreach (string r in relazioni)
                if (controllo_genera(r).Checked) genera.Add(r);
            // The list is rebuilt in the order of relazioni, e.g. RTI and TC checked gives
            // "RTI-TC"; with none checked the attribute is written empty, and carica then checks
            // no box instead of using its default.
            xRel.SetAttribute("genera", string.Join("-", genera.ToArray()));
            xRel.SetAttribute("anteoperam", chkAnteoperam.Checked ? "1" : "0");
            imposta_attributo(xRel, "footer_gen", txtFooterGen.Text);

            foreach (string r in relazioni)
            {
                // TC is always written under a TC element; an existing RCDS element is left
                // unchanged.
                node = nodo(xRel, r);
                imposta_attributo(node, "titolo", controllo_titolo(r).Text.Trim());
                string[] v = stampa_rel[r];
                imposta_attributo(node, "NpagIn", v[0].Trim());
                // Trailing pipes and spaces are trimmed, e.g. "20|20||" becomes "20|20", and an
                // empty result removes the attribute.
                imposta_attributo(node, "margini", v[1].TrimEnd('|', ' '));
                imposta_attributo(node, "header", v[2]);
                imposta_attributo(node, "footer", v[3]);
                if (r == "RM") node.SetAttribute("tipo_relazione", cboTipoRM.Text);
            }

            // The file is saved before the print settings object is changed, so an exception here
            // leaves that object as it was.
            doc.Save(frmMain.fileXML_DatiProgetto);

            // parametri di stampa generali
            clStampaSetting ss = frmMain.StampaSetting_Gen;
            if (ss != null)
            {
                ss.formato = cboFormato.SelectedIndex == 1 ? 1 : 0;
                ss.resize_images = chkResizeImages.Checked;
                double scala;
                // A comma is turned into a dot so "0,5" and "0.5" both parse; text that does not
                // parse keeps the previous scale.
                if (double.TryParse(txtScalaImmagini.Text.Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture, out scala))
                    ss.images_scala = scala;
            }
            return true;
        }

        private void butOK_Click(object sender, EventArgs e)
        {
            try
            {
                // On false or on an exception the dialog stays open and no event is raised.
                if (!salva()) return;
            }
            catch (Exception ex)
            {
                MessageBox.Show("Impossibile salvare le impostazioni:" + "\n\n" + ex.Message);
                return;
            }
            if (CommunicateEvent != null) CommunicateEvent("imposta_setting", "", null);
            this.Close();
        }

        private void butAnnulla_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void butDirPrjCDS_Click(object sender, EventArgs e)
        {
            folderBrowserDialog1.SelectedPath = txtDirPrjCDS.Text;
            if (folderBrowserDialog1.ShowDialog() == DialogResult.OK)
                txtDirPrjCDS.Text = folderBrowserDialog1.SelectedPath;
        }

        private void cboStampaRelazione_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The fields of the report shown so far are stored first, then the new one's values
            // are loaded.
            memorizza_stampa_rel();
            stampa_rel_corrente = cboStampaRelazione.Text;
            string[] v;
            if (!stampa_rel.TryGetValue(stampa_rel_corrente, out v)) return;
            txtNpagIn.Text = v[0];
            // Missing parts leave their boxes blank, e.g. "20|15" fills top 20 and right 15 only.
            string[] m = v[1].Split('|');
            txtMargineT.Text = m.Length > 0 ? m[0] : "";
            txtMargineR.Text = m.Length > 1 ? m[1] : "";
            txtMargineB.Text = m.Length > 2 ? m[2] : "";
            txtMargineL.Text = m.Length > 3 ? m[3] : "";
            txtHeader.Text = v[2];
            txtFooter.Text = v[3];
        }

        // riporta i campi di stampa della relazione visualizzata in stampa_rel
        private void memorizza_stampa_rel()
        {
            if (stampa_rel_corrente == "" || !stampa_rel.ContainsKey(stampa_rel_corrente)) return;
            string margini = txtMargineT.Text.Trim() + "|" + txtMargineR.Text.Trim() + "|" + txtMargineB.Text.Trim() + "|" + txtMargineL.Text.Trim();
            // Four blank boxes give "" rather than "|||", so salva removes the attribute.
            if (margini == "|||") margini = "";
            stampa_rel[stampa_rel_corrente] = new string[] { txtNpagIn.Text, margini, txtHeader.Text, txtFooter.Text };
        }

        private CheckBox controllo_genera(string r)
        {
            switch (r)
            {
                case "RTI": return chkGenera_RTI;
                case "RM": return chkGenera_RM;
                case "TC": return chkGenera_TC;
                case "RGF": return chkGenera_RGF;
                case "R102": return chkGenera_R102;
                // Any name not matched above returns the R8 check box.
                default: return chkGenera_R8;
            }
        }

        private TextBox controllo_titolo(string r)
        {
            switch (r)
            {
                case "RTI": return txtTitolo_RTI;
                case "RM": return txtTitolo_RM;
                case "TC": return txtTitolo_TC;
                case "RGF": return txtTitolo_RGF;
                case "R102": return txtTitolo_R102;
                // Any name not matched above returns the R8 title box.
                default: return txtTitolo_R8;
            }
        }

        private static string nodo_testo(XmlNode padre, string nome)
        {
            // A null parent or a missing child gives "".
            if (padre == null) return "";
            XmlNode x = padre.SelectSingleNode(nome);
            return x == null ? "" : x.InnerText;
        }

        private static string nodo_attributo(XmlNode x, string nome, string def)
        {
            // The default is used only when the attribute is absent; an attribute that is present
            // but empty returns "".
            if (x == null || x.Attributes == null || x.Attributes.GetNamedItem(nome) == null) return def;
            return x.Attributes.GetNamedItem(nome).Value;
        }

        private static void imposta_indice(ComboBox cbo, string valore, int def)
        {
            int n;
            // A non-numeric or out-of-range value falls back to def, e.g. "7" on a three-item list
            // selects def.
            if (!int.TryParse(valore, out n) || n < 0 || n >= cbo.Items.Count) n = def;
            cbo.SelectedIndex = n;
        }

        // nodo figlio con il nome dato, creato se manca
        private static XmlElement nodo(XmlNode padre, string nome)
        {
            // The plain name matches a direct child element of padre.
            XmlNode x = padre.SelectSingleNode(nome);
            if (x == null)
            {
                x = padre.OwnerDocument.CreateElement(nome);
                padre.AppendChild(x);
            }
            return (XmlElement)x;
        }

        private static void imposta_testo(XmlElement x, string valore)
        {
            // IsEmpty removes the element's content and writes it as an empty element; the element
            // itself is kept.
            if (valore == "") x.IsEmpty = true;
            else x.InnerText = valore;
        }

        // valore vuoto = attributo rimosso (frmMain usa il proprio predefinito)
        private static void imposta_attributo(XmlElement x, string nome, string valore)
        {
            if (valore == "") x.RemoveAttribute(nome);
            else x.SetAttribute(nome, valore);
        }
	}
}
